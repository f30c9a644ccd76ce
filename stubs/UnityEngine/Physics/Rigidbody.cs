// Stand-in for Unity's Rigidbody: velocity, spin, mass, drag and forces, moved once a frame by
// Physics.Step (no gravity is applied: the game is flat space).
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        const float MaxAngularVelocity = 7f; // Unity's default maxAngularVelocity, radians per second

        [SerializeField] float m_Mass = 1f;
        [SerializeField] float m_Drag;
        [SerializeField] float m_AngularDrag = 0.05f;
        [SerializeField] bool m_IsKinematic;
        [SerializeField] bool m_UseGravity = true;
        [NonSerialized] Vector3 force, torque; // clones start still, as in Unity

        public float mass { get { return m_Mass; } set { m_Mass = value; } }
        public float drag { get { return m_Drag; } set { m_Drag = value; } }
        public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
        public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
        [field: NonSerialized] public Vector3 velocity { get; set; }
        [field: NonSerialized] public Vector3 angularVelocity { get; set; } // radians per second

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Impulse) velocity += force / m_Mass;
            else this.force += force;
        }

        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Impulse) angularVelocity += torque / m_Mass;
            else this.torque += torque;
        }

        /// <summary>One physics step: apply this frame's forces and drag, then move and turn.</summary>
        internal void Integrate(float dt)
        {
            if (!m_IsKinematic)
            {
                velocity = (velocity + force * (dt / m_Mass)) * Math.Max(0f, 1f - m_Drag * dt);
                angularVelocity = (angularVelocity + torque * (dt / m_Mass)) * Math.Max(0f, 1f - m_AngularDrag * dt);
                float spin = angularVelocity.magnitude;
                if (spin > MaxAngularVelocity)
                {
                    angularVelocity *= MaxAngularVelocity / spin;
                    spin = MaxAngularVelocity;
                }
                transform.position += velocity * dt;
                if (spin > 0f)
                    transform.rotation = Quaternion.AngleAxis(spin * dt * Mathf.Rad2Deg, angularVelocity / spin) * transform.rotation;
            }
            force = Vector3.zero;
            torque = Vector3.zero;
        }
    }
}
