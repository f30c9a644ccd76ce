// Stand-in for Unity's SpriteRenderer and Sprite: keeps the sprite and its tint; draws nothing.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Sprite : Object { }
}
