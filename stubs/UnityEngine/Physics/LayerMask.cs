// Stand-in for Unity's LayerMask: a bit mask of layers, and the names of the project's layers.
namespace UnityEngine
{
    public struct LayerMask
    {
        [SerializeField] int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator LayerMask(int mask) { return new LayerMask { m_Mask = mask }; }

        public static int NameToLayer(string layerName)
        {
            switch (layerName)
            {
                case "Default": return 0;
                case "Satellites": return 8;
                case "Meteorz": return 9;
                default: return -1;
            }
        }
    }
}
