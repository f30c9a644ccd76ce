// Stand-in for Unity's Material: keeps named colours and texture offsets; draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Has no shader and offers a parameterless constructor that Unity's Material lacks;
    /// Instantiate copies it through the copy constructor.
    /// </summary>
    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }

        /// <summary>An unset colour reads as white.</summary>
        public Color GetColor(string propertyName)
        {
            Color c;
            return colors.TryGetValue(propertyName, out c) ? c : Color.white;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }

        internal override Object CloneObject() { return new Material(this); }
    }
}
