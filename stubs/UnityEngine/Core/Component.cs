// Stand-in for Unity's Component and Behaviour: a part of a GameObject, forwarding to it; Behaviour adds enabled.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public Component GetComponent(System.Type type) { return owner.GetComponent(type); }
        public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() where T : class { return owner.GetComponents<T>(); }
        public T GetComponentInChildren<T>() where T : class { return owner.GetComponentInChildren<T>(); }
        public bool CompareTag(string tag) { return owner.CompareTag(tag); }

        public Renderer renderer { get { return owner.renderer; } }
        public Rigidbody rigidbody { get { return owner.rigidbody; } }
        public Collider collider { get { return owner.collider; } }
        public AudioSource audio { get { return owner.audio; } }
        public Camera camera { get { return owner.camera; } }
        public ParticleSystem particleSystem { get { return owner.particleSystem; } }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;

        /// <summary>Enabling an awake script on an active object sends it OnEnable.</summary>
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (value == enabledValue) return;
                enabledValue = value;
                // Disabling sends nothing here, unlike Unity, which calls OnDisable on an enabled
                // script of an active object when it is disabled.
                if (value && this is MonoBehaviour mb && mb.awake && owner.activeInHierarchy) mb.Send("OnEnable");
            }
        }
    }
}
