// Stand-in for Unity's engine (UnityEngine): an object in the scene with its components, active state, tag, layer, messages and searches.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        // A prefab loaded as an asset: neither it nor its children are in the scene.
        internal bool m_IsAsset;
        // Blank stand-in for art that is not shipped: Transform.Find makes missing children, GetComponent adds missing components.
        internal bool m_Placeholder;
        // The root of a copy made by Instantiate (a list's item cloned from one item).
        internal bool m_Cloned;
        internal bool m_KeepOnLoad;
        internal string m_Tag = "Untagged";
        Transform m_Transform;

        public GameObject(string name)
            : this(name, true)
        {
        }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            m_Transform = (Transform)AddComponentSilently(typeof(Transform));
            if (register)
                EngineHost.Register(this);
        }

        /// <summary>
        /// Any int is kept here; Unity reports an error for a layer outside 0 to 31.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// Any string is accepted and compared as-is here (also by CompareTag); Unity throws for a
        /// tag that is not defined in its tag manager.
        /// </summary>
        public string tag
        {
            get { return m_Tag; }
            set { m_Tag = value; }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform t = m_Transform;
                while (true)
                {
                    if (!t.gameObject.m_ActiveSelf || t.gameObject.m_Destroyed)
                        return false;
                    if ((object)t.m_Parent == null)
                        return !t.gameObject.m_IsAsset;
                    t = t.m_Parent;
                }
            }
        }

        /// <summary>
        /// Read-only here, unlike Unity's obsolete active property, which could also be set.
        /// </summary>
        public bool active
        {
            get { return activeInHierarchy; }
        }

        public ParticleSystem particleSystem
        {
            get { return GetComponent<ParticleSystem>(); }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
                return;
            m_ActiveSelf = value;
            EngineHost.RefreshActivation(this);
        }

        public bool CompareTag(string tag)
        {
            return m_Tag == tag;
        }

        // Adds without calling Awake or OnEnable (the caller does, or the object is being cloned).
        internal Component AddComponentSilently(Type type)
        {
            Component.s_Owner = this;
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            finally
            {
                Component.s_Owner = null;
            }
            c.m_GameObject = this;
            m_Components.Add(c);
            if (c is MonoBehaviour mb)
                EngineHost.AddBehaviour(mb);
            return c;
        }

        public Component AddComponent(Type type)
        {
            return AddComponent(type, false);
        }

        Component AddComponent(Type type, bool blankAssets)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(rc.m_Type0) == null)
                    AddComponent(rc.m_Type0);
            }
            Component c = AddComponentSilently(type);
            if (blankAssets)
                FillBlankAssets(c);
            EngineHost.RefreshComponent(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component FindComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                    return c;
            }
            return null;
        }

        // On a placeholder, a missing concrete component is added (for a collider, a box over a widget of NGUI's
        // default 100x100 size).
        public Component GetComponent(Type type)
        {
            Component c = FindComponent(type);
            if ((object)c == null && m_Placeholder && !m_Destroyed && type == typeof(Collider))
            {
                c = AddComponent(typeof(BoxCollider), true);
                ((BoxCollider)c).size = new Vector3(100f, 100f, 0f);
            }
            else if ((object)c == null && m_Placeholder && !m_Destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface)
                c = AddComponent(type, true);
            return c;
        }

        // A component of the missing art holds blank text assets where the art would reference shipped ones; a game
        // script of it references the art's objects and widgets as set in the inspector: placeholder children named
        // after the fields; its serialized lists and arrays are empty, not null, as Unity deserializes them.
        static void FillBlankAssets(Component c)
        {
            bool gameScript = c.GetType().Assembly != typeof(GameObject).Assembly;
            foreach (System.Reflection.FieldInfo f in c.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public))
            {
                if (f.FieldType == typeof(TextAsset) && f.GetValue(c) == null)
                    f.SetValue(c, new TextAsset(f.Name, new byte[0]));
                else if (gameScript && f.GetValue(c) == null && !f.IsNotSerialized && f.FieldType.Assembly == typeof(GameObject).Assembly
                    && (f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType)))
                {
                    GameObject child = c.transform.Find(f.Name).gameObject;
                    f.SetValue(c, f.FieldType == typeof(GameObject) ? child : child.GetComponent(f.FieldType));
                }
                else if (gameScript && f.GetValue(c) == null && !f.IsNotSerialized
                    && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
                    f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
            }
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
            {
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                {
                    if (t.Name == type && !c.m_Destroyed)
                        return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in m_Components)
            {
                if (c is T t && !c.m_Destroyed)
                    list.Add(t);
            }
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            CollectInChildren(m_Transform, includeInactive, list);
            return list.ToArray();
        }

        static void CollectInChildren<T>(Transform t, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy)
                return;
            foreach (Component c in t.gameObject.m_Components)
            {
                if (c is T v && !c.m_Destroyed)
                    list.Add(v);
            }
            foreach (Transform child in t.m_Children)
                CollectInChildren(child, includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
            {
                if (!t.gameObject.activeInHierarchy)
                    continue;
                Component c = t.gameObject.FindComponent(typeof(T));
                if ((object)c != null)
                    return (T)(object)c;
            }
            return default(T);
        }

        // Calls the method of that name on every script of this object (not when the object is inactive).
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in m_Components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.m_Destroyed && Messages.Send(mb, methodName, value))
                        received = true;
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        // By name, or by path "a/b/c" from an object named "a" ("/a/b" from a root); only active objects in the scene.
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject go in EngineHost.LiveObjects())
                {
                    if (go.name == name && go.activeInHierarchy)
                        return go;
                }
                return null;
            }
            bool rootOnly = name[0] == '/';
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            string rest = slash < 0 ? string.Empty : path.Substring(slash + 1);
            foreach (GameObject go in EngineHost.LiveObjects())
            {
                if (go.name != first || !go.activeInHierarchy)
                    continue;
                if (rootOnly && (object)go.transform.m_Parent != null)
                    continue;
                Transform t = rest.Length == 0 ? go.transform : go.transform.Find(rest);
                if ((object)t != null && t.gameObject.activeInHierarchy)
                    return t.gameObject;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        /// <summary>
        /// A tag that is not defined simply matches nothing here, whereas Unity throws for it.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in EngineHost.LiveObjects())
            {
                if (go.m_Tag == tag && go.activeInHierarchy)
                    return go;
            }
            return null;
        }
    }
}
