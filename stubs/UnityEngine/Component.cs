// Stand-in for Unity's engine (UnityEngine): a part attached to a GameObject (Component), and one that can be switched on and off (Behaviour).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        // The object being given a new component, so that constructors already see it.
        [ThreadStatic]
        internal static GameObject s_Owner;

        internal GameObject m_GameObject;

        public Component()
        {
            m_GameObject = s_Owner;
        }

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return (object)m_GameObject == null ? null : m_GameObject.transform; }
        }

        public override string name
        {
            get { return (object)m_GameObject == null ? base.name : m_GameObject.name; }
            set
            {
                if ((object)m_GameObject == null)
                    base.name = value;
                else
                    m_GameObject.name = value;
            }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public ParticleSystem particleSystem
        {
            get { return GetComponent<ParticleSystem>(); }
        }

        public Camera camera
        {
            get { return GetComponent<Camera>(); }
        }

        public bool CompareTag(string tag)
        {
            return m_GameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public Component GetComponent(string type)
        {
            return m_GameObject.GetComponent(type);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return m_GameObject.GetComponentInParent<T>();
        }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                EngineHost.RefreshComponent(this);
            }
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }
}
