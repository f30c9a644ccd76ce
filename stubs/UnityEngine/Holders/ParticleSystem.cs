// Stand-in for Unity's ParticleSystem: keeps its play state and settings; emits nothing.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [NonSerialized] bool playing;

        public bool isPlaying { get { return playing; } }
        public float startDelay { get; set; }
        public Color startColor { get; set; } = Color.white;

        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }
}
