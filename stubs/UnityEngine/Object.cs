// Stand-in for Unity's engine (UnityEngine): the base of every engine object, with Unity's null rule, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId = 1;

        internal bool m_Destroyed;
        string m_Name = string.Empty;
        internal int m_InstanceId = s_NextId++;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        internal static int NextId()
        {
            return s_NextId++;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.m_Destroyed;
            bool bNull = (object)b == null || b.m_Destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.m_Destroyed;
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (other != null && (object)o == null)
                return false;
            return this == o;
        }

        public override int GetHashCode()
        {
            return m_InstanceId;
        }

        // Destroys at the end of the frame (or after t seconds).
        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj)
                EngineHost.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj)
                EngineHost.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if ((object)go == null && target is Component c)
                go = c.gameObject;
            if (go)
                go.transform.root.gameObject.m_KeepOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, position, rotation);
        }
    }

    // Copies an object; for a GameObject the whole hierarchy with its components, as Instantiate does.
    static class Cloner
    {
        const BindingFlags FieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

        public static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (!original)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if ((object)go == null && (object)comp == null)
            {
                Object copy = (Object)CopyAsset(original);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            if ((object)comp != null)
                go = comp.gameObject;

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            GameObject clone = CloneObjects(go, null, map);
            clone.name = go.name + "(Clone)";
            clone.m_Cloned = true;
            Transform src = go.transform;
            Transform dst = clone.transform;
            dst.localPosition = position ?? src.position;
            dst.localRotation = rotation ?? src.rotation;
            dst.localScale = src.localScale;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            }
            EngineHost.RefreshActivation(clone);
            return (object)comp != null ? map[comp] : clone;
        }

        static object CopyAsset(Object original)
        {
            // MemberwiseClone makes a shallow copy, so the copy's reference fields point to the
            // same arrays, lists and objects as the original's. Unity instead copies the asset's
            // serialized fields.
            MethodInfo mc = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            Object copy = (Object)mc.Invoke(original, null);
            copy.m_InstanceId = Object.NextId();
            return copy;
        }

        static GameObject CloneObjects(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject dst = new GameObject(src.name, true);
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.m_Placeholder = src.m_Placeholder;
            dst.m_Tag = src.m_Tag;
            dst.layer = src.layer;
            map[src] = dst;
            map[src.transform] = dst.transform;
            if ((object)parent != null)
            {
                dst.transform.AttachTo(parent);
                dst.transform.localPosition = src.transform.localPosition;
                dst.transform.localRotation = src.transform.localRotation;
                dst.transform.localScale = src.transform.localScale;
            }
            foreach (Component c in src.m_Components.ToArray())
            {
                if (c is Transform || c.m_Destroyed)
                    continue;
                map[c] = dst.AddComponentSilently(c.GetType());
            }
            foreach (Transform child in src.transform.m_Children.ToArray())
                CloneObjects(child.gameObject, dst.transform, map);
            return dst;
        }

        static List<FieldInfo> FieldsOf(Type type)
        {
            List<FieldInfo> list;
            if (s_Fields.TryGetValue(type, out list))
                return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(FieldFlags))
                {
                    // Private fields are copied whether or not they carry SerializeField, and so
                    // are auto-property backing fields. Unity's Instantiate copies only public and
                    // SerializeField fields and leaves the rest at their initial values.
                    if (f.IsInitOnly || f.IsLiteral || Attribute.IsDefined(f, typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType))
                        continue;
                    Type ft = f.FieldType;
                    // Like the engine's serializer: other collections keep what the constructor made.
                    if (ft.IsGenericType && ft.GetGenericTypeDefinition() != typeof(List<>) && !ft.IsValueType && typeof(IEnumerable).IsAssignableFrom(ft))
                        continue;
                    list.Add(f);
                }
            }
            s_Fields[type] = list;
            return list;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour fb)
                ((Behaviour)to).m_Enabled = fb.m_Enabled;
            foreach (FieldInfo f in FieldsOf(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null)
                return null;
            if (value is Object o)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                if (typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                {
                    for (int i = 0; i < copy.Length; i++)
                        copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                }
                return copy;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                    copy.Add(item is Object ? CopyValue(item, map) : item);
                return copy;
            }
            // Any other reference, such as an instance of a Serializable class, is shared by the
            // original and the clone, and so are such elements inside a copied array or list.
            // Unity gives the clone its own copy of serialized class fields.
            return value;
        }
    }

    sealed class ReferenceComparer : IEqualityComparer<Object>
    {
        public static readonly ReferenceComparer Instance = new ReferenceComparer();

        public bool Equals(Object a, Object b)
        {
            return ReferenceEquals(a, b);
        }

        public int GetHashCode(Object o)
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);
        }
    }
}
