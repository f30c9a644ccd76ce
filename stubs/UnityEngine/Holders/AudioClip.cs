// Stand-in for Unity's AudioClip: a named sound that only knows its length in seconds.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>Stand-in constructor (Unity loads clips as assets).</summary>
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }
}
