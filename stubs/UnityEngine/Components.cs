// Stand-in for Unity's engine (UnityEngine): colliders, renderers, audio and particles as plain holders of their state (nothing collides, draws or sounds).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Renderer : Component
    {
        Material m_Material;

        public Material sharedMaterial { get; set; }

        // The renderer's own copy of its shared material, made on first use.
        public Material material
        {
            get
            {
                if ((object)m_Material == null)
                {
                    m_Material = sharedMaterial == null ? new Material() : Object.Instantiate(sharedMaterial);
                    sharedMaterial = m_Material;
                }
                return m_Material;
            }
        }
    }

    public class Material : Object
    {
        internal Material()
        {
        }

        public Material(Shader shader)
        {
        }

        public Color color { get; set; } = Color.white;
        public int renderQueue { get; set; }
    }

    public class Shader : Object
    {
        static readonly System.Collections.Generic.Dictionary<string, Shader> s_Shaders = new System.Collections.Generic.Dictionary<string, Shader>();

        // The shader of that name (one object per name).
        public static Shader Find(string name)
        {
            Shader s;
            if (!s_Shaders.TryGetValue(name, out s))
            {
                s = new Shader();
                s.name = name;
                s_Shaders[name] = s;
            }
            return s;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }

        // Records playing; a clip never ends by itself.
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class AudioClip : Object
    {
    }

    public class ParticleSystem : Component
    {
        public float emissionRate { get; set; } = 10f;

        public void Play()
        {
        }

        public void Stop()
        {
        }

        public void Clear()
        {
        }
    }
}
