// Stand-in for Unity's Collision: what OnCollisionEnter is told about the other side of a contact.
namespace UnityEngine
{
    public class Collision
    {
        internal Collision(Collider other, Rigidbody otherBody)
        {
            collider = other;
            rigidbody = otherBody;
        }

        public Collider collider { get; private set; }
        public Rigidbody rigidbody { get; private set; }

        // As in Unity: the other side's rigidbody object when it has one, else the collider's.
        public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider.transform; } }
        public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
    }
}
