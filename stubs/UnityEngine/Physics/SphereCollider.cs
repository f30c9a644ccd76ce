// Stand-in for Unity's SphereCollider: a sphere (center, radius) scaled by the largest axis of its transform.
using System;

namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] float m_Radius = 0.5f;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public float radius { get { return m_Radius; } set { m_Radius = value; } }

        internal override Physics.Shape WorldShape()
        {
            Vector3 s = transform.lossyScale;
            Physics.Shape shape = NewShape();
            shape.center = transform.TransformPoint(m_Center);
            shape.radius = m_Radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            return shape;
        }
    }
}
