// Stand-in for Unity's (legacy) Animation: remembers that it was played; animates nothing.
using System;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        [NonSerialized] bool played;

        public bool isPlaying { get { return played; } }

        public bool Play() { played = true; return true; }
    }
}
