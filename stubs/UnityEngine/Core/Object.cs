// Stand-in for Unity's Object: name, null-equality once destroyed, Instantiate (hierarchy cloning) and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        /// <summary>A member-wise copy; types with their own copy rules override it (Material).</summary>
        internal virtual Object CloneObject() { return (Object)MemberwiseClone(); }

        /// <summary>Takes effect at the end of the frame (or once t seconds of game time have passed).</summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj) Simulation.QueueDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        /// <summary>The active objects of a type in the scene (as Unity's; the host uses it to find buttons and texts).</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            return GameObject.SceneObjects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c)).ToArray();
        }

        public static Object Instantiate(Object original) { return Clone(original, null, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, position, rotation);
        }

        static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // A null original throws NullReferenceException here, and a destroyed GameObject is
            // copied member-wise as a plain object instead of as a hierarchy; Unity's Instantiate
            // throws ArgumentException for both.
            if (source == null) return original.CloneObject();
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone;
            Simulation.cloning++;
            try
            {
                clone = CloneHierarchy(source, map);
                clone.name = source.name + "(Clone)";
                foreach (var pair in map)
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
                if (position.HasValue) clone.transform.position = position.Value;
                if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            }
            finally { Simulation.cloning--; }
            Simulation.WakeHierarchy(clone, false);
            return map[original];
        }

        static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            go.activeSelfValue = source.activeSelf;
            map[source] = go;
            Transform from = source.transform, to = go.transform;
            map[from] = to;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in from.children)
                CloneHierarchy(child.gameObject, map).transform.AttachTo(to);
            return go;
        }

        static readonly Assembly StandIn = typeof(Object).Assembly;

        /// <summary>Stand-in types keep all their fields (serialized native data); scripts their serialized ones.</summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            bool all = from.GetType().Assembly == StandIn;
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            for (Type t = from.GetType(); t != null && t != typeof(object) && t != typeof(MonoBehaviour)
                 && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    if (!all && !((f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        /// <summary>What Unity would serialize in a script: plain values, Objects, stand-in data, arrays and lists of them.</summary>
        static bool Serializable(Type t)
        {
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface) return false;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || t.Assembly == StandIn || (t.IsSerializable && !t.IsGenericType && t.Assembly != typeof(object).Assembly);
        }

        static readonly MethodInfo ShallowCopy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>Objects of the cloned hierarchy map to their copies; collections and stand-in data are copied.</summary>
        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object m) ? m : o;
                case string _: case Delegate _: return value;
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map), i);
                    return array;
            }
            Type t = value.GetType();
            if (t.IsValueType) return value;
            if (value is IList list && t.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (value is IDictionary dict && t.IsGenericType)
            {
                var copy = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in dict) copy[e.Key] = CopyValue(e.Value, map);
                return copy;
            }
            // A script-defined serializable class instance that is not a list or dictionary comes
            // back as the same reference, so the original and the clone share it; Unity's
            // serializer gives the clone its own copy.
            if (t.Assembly != StandIn) return value;
            object data = ShallowCopy.Invoke(value, null);
            CopyFields(value, data, map);
            return data;
        }
    }
}
