// Stand-in for Unity's ParticleSystem: keeps its settings; Play and Stop emit nothing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public float startDelay { get; set; }
        public Color startColor { get; set; } = Color.white;

        public void Play() { }
        public void Stop() { }
    }
}
