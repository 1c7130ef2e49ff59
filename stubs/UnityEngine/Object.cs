// Stand-in for UnityEngine.Object: compares equal to null once destroyed; Instantiate deep-copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        string objectName = string.Empty;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static void Destroy(Object obj)
        {
            Engine.QueueDestroy(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // Any object here marks its root as persistent, while Unity applies DontDestroyOnLoad
            // only to root objects and warns for others.
            if (go != null) go.transform.root.gameObject.persistent = true;
        }

        /// <summary>
        /// Copies a GameObject tree (or the tree of a component's object) with its components and
        /// their field values; references inside the tree point into the copy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Object, Object>>();
            CreateCopies(source, map, pairs);
            foreach (var pair in pairs) CopyFields(pair.Key, pair.Value, map);
            GameObject copy = (GameObject)map[source];
            copy.name = source.name + "(Clone)";
            copy.transform.parentTransform = null;
            copy.persistent = false;
            Engine.Register(copy);
            if (original is GameObject) return (T)(Object)copy;
            return (T)map[original];
        }

        static void CreateCopies(GameObject go, Dictionary<Object, Object> map, List<KeyValuePair<Object, Object>> pairs)
        {
            var copy = (GameObject)RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
            map[go] = copy;
            pairs.Add(new KeyValuePair<Object, Object>(go, copy));
            foreach (Component c in go.components)
            {
                Type type = c.GetType();
                Object cc = type.Assembly == typeof(Object).Assembly
                    ? (Object)RuntimeHelpers.GetUninitializedObject(type)
                    : (Object)Activator.CreateInstance(type, true);
                map[c] = cc;
                pairs.Add(new KeyValuePair<Object, Object>(c, cc));
            }
            foreach (Transform child in go.transform.children) CreateCopies(child.gameObject, map, pairs);
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            Assembly engine = typeof(Object).Assembly;
            for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute))) continue;
                    bool engineField = t.Assembly == engine;
                    // User-type fields are copied only when public, so a private field marked
                    // [SerializeField] keeps its constructor value in the clone, while Unity
                    // copies it.
                    if (!engineField && (!f.IsPublic || typeof(Delegate).IsAssignableFrom(f.FieldType))) continue;
                    f.SetValue(to, MapValue(f.GetValue(from), map));
                }
            }
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            // Delegates reached through engine-assembly fields are copied and retargeted to the
            // clone, while Unity serializes no delegates and so copies none.
            if (value is Delegate d) return MapDelegate(d, map);
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(MapValue(item, map));
                return copy;
            }
            if (value.GetType().Assembly == typeof(Object).Assembly && !value.GetType().IsValueType)
            {
                object copy = RuntimeHelpers.GetUninitializedObject(value.GetType());
                foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    f.SetValue(copy, MapValue(f.GetValue(value), map));
                }
                return copy;
            }
            return value;
        }

        static Delegate MapDelegate(Delegate d, Dictionary<Object, Object> map)
        {
            Delegate result = null;
            foreach (Delegate single in d.GetInvocationList())
            {
                Delegate mapped = single;
                if (single.Target is Object target && map.TryGetValue(target, out Object copy))
                {
                    mapped = Delegate.CreateDelegate(single.GetType(), copy, single.Method);
                }
                result = Delegate.Combine(result, mapped);
            }
            return result;
        }
    }
}
