// Stand-in for Unity's GameObject: components, tag, layer, active state, Find and the old shortcuts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool prefabRoot, dontDestroyOnLoad;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Simulation.objects.Add(this);
        }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Part of a prefab (template) hierarchy: not in the scene.</summary>
        internal bool isPrefab
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.gameObject.prefabRoot) return true;
                return false;
            }
        }

        /// <summary>Live scene objects (no prefabs), inactive ones included; a snapshot.</summary>
        internal static IEnumerable<GameObject> SceneObjects
        {
            get { return Simulation.objects.Where(g => !g.destroyed && !g.isPrefab).ToList(); }
        }

        public void SetActive(bool value)
        {
            if (value == activeSelfValue) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            // Deactivating sends no OnDisable to the scripts here, unlike Unity, which does.
            if (!was && activeInHierarchy) Simulation.WakeHierarchy(this, true);
        }

        internal void Attach(Component c)
        {
            components.Add(c);
            c.owner = this;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb) Simulation.Wake(mb, false);
            return c;
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

        public T[] GetComponents<T>() where T : class { return components.OfType<T>().ToArray(); }

        /// <summary>Depth first through this object and its children; active objects only (Unity 4).</summary>
        public T GetComponentInChildren<T>() where T : class
        {
            if (!activeInHierarchy) return null;
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
                found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            return found;
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        /// <summary>An active scene object by name, or by a path of names ("A/B") ending at it.</summary>
        public static GameObject Find(string name)
        {
            // The leading slash is trimmed, so "/A" matches an A at any depth here, whereas Unity
            // takes it to mean a root object.
            string[] path = name.Trim('/').Split('/');
            return SceneObjects.FirstOrDefault(g => g.activeInHierarchy && EndsWithPath(g.transform, path));
        }

        static bool EndsWithPath(Transform t, string[] path)
        {
            for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.name != path[i]) return false;
            return true;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // Any string is accepted as a tag and an unmatched one gives null, unlike Unity, which
            // throws for a tag that is not defined.
            return SceneObjects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        }

        /// <summary>Calls a message on every script of the object (physics' trigger and collision messages).</summary>
        internal void SendMessageToScripts(string method, object arg)
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
                if (!mb.destroyed) mb.Send(method, arg);
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
    }
}
