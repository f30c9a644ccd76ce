// Stand-in for Unity's Texture2D: an image asset that only knows its size.
namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
}
