// Stand-in for Unity's engine (UnityEngine): finds a script's method by name (any access, as the engine does for Awake, Update, SendMessage...) and calls it, logging what it throws.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Messages
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<(Type, string), MethodInfo[]> s_Cache = new Dictionary<(Type, string), MethodInfo[]>();

        // The methods of that name with at most one parameter, from the most derived class that declares one.
        static MethodInfo[] Find(Type type, string name)
        {
            MethodInfo[] found;
            if (s_Cache.TryGetValue((type, name), out found))
                return found;
            found = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                List<MethodInfo> list = new List<MethodInfo>();
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
                        list.Add(m);
                }
                if (list.Count > 0)
                {
                    found = list.ToArray();
                    break;
                }
            }
            s_Cache[(type, name)] = found;
            return found;
        }

        static MethodInfo Pick(MethodInfo[] methods, object value)
        {
            MethodInfo none = null;
            MethodInfo one = null;
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                    none = none ?? m;
                else if (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))
                    one = one ?? m;
            }
            if (value != null)
                return one ?? none;
            return none ?? one;
        }

        // Calls the method; returns what it returns (null when there is none or it threw).
        public static object Call(MonoBehaviour target, string name, object value)
        {
            object result;
            Invoke(target, name, value, out result);
            return result;
        }

        // Calls the method if the script has one; says whether it had.
        public static bool Send(MonoBehaviour target, string name, object value)
        {
            object result;
            return Invoke(target, name, value, out result);
        }

        static bool Invoke(MonoBehaviour target, string name, object value, out object result)
        {
            result = null;
            MethodInfo[] methods = Find(target.GetType(), name);
            if (methods == null)
                return false;
            MethodInfo m = Pick(methods, value);
            if (m == null)
                return false;
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            try
            {
                result = m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            return true;
        }
    }
}
