// Stand-in for Unity's Collider: the base of the sphere and box shapes that Physics steps and queries.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] bool m_IsTrigger;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

        /// <summary>The Rigidbody on this object or on the nearest parent that has one.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        /// <summary>The collider's shape in world space now.</summary>
        internal abstract Physics.Shape WorldShape();

        internal Physics.Shape NewShape()
        {
            return new Physics.Shape { collider = this, body = attachedRigidbody, layer = gameObject.layer };
        }
    }
}
