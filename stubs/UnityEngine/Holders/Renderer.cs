// Stand-in for Unity's Renderer: keeps its material and enabled flag; draws nothing.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m_Material;
        // True once m_Material is this renderer's own copy; a clone (Instantiate) makes its own again.
        [NonSerialized] bool instanced;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return m_Material; }
            set { m_Material = value; instanced = false; }
        }

        /// <summary>As Unity: the first read makes and keeps a copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (!instanced)
                {
                    m_Material = m_Material == null ? new Material() : new Material(m_Material);
                    instanced = true;
                }
                return m_Material;
            }
            set { sharedMaterial = value; }
        }
    }
}
