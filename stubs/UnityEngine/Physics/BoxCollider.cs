// Stand-in for Unity's BoxCollider: a box (center, size) turned and scaled by its transform.
using System;

namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        [SerializeField] Vector3 m_Center;
        [SerializeField] Vector3 m_Size = Vector3.one;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }

        internal override Physics.Shape WorldShape()
        {
            Vector3 s = transform.lossyScale;
            Quaternion r = transform.rotation;
            Physics.Shape shape = NewShape();
            shape.center = transform.TransformPoint(m_Center);
            shape.axes = new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward };
            shape.half = new[] { Math.Abs(m_Size.x * s.x) / 2, Math.Abs(m_Size.y * s.y) / 2, Math.Abs(m_Size.z * s.z) / 2 };
            return shape;
        }
    }
}
