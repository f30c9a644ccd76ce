// Stand-in for Unity's AudioSource: plays nothing, but is "playing" until its clip's length of game time has passed.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [NonSerialized] bool playing;
        [NonSerialized] float startTime;

        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public bool loop { get; set; }

        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Time.time - startTime < clip.length); }
        }

        public void Play() { playing = true; startTime = Time.time; }
        public void Stop() { playing = false; }
    }
}
