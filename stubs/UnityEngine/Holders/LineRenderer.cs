// Stand-in for Unity's LineRenderer and TrailRenderer: keep the line's points, widths and colours.
namespace UnityEngine
{
    /// <summary>
    /// Stores these settings but draws no line, unlike Unity's renderer.
    /// </summary>
    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];
        float startWidth = 1f, endWidth = 1f;
        Color startColor = Color.white, endColor = Color.white;

        public bool useWorldSpace { get; set; } = true;

        public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    public class TrailRenderer : Renderer { }
}
