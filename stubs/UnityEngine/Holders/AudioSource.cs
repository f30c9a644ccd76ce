// Stand-in for Unity's AudioSource: plays nothing, but is "playing" until its clip's length of game time has passed.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        [NonSerialized] bool playing;
        [NonSerialized] float startTime, oneShotEnd;

        public AudioClip clip { get; set; }
        public bool mute { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;

        public bool isPlaying
        {
            get { return Time.time < oneShotEnd || playing && clip != null && (loop || Time.time - startTime < clip.length); }
        }

        public void Play() { playing = true; startTime = Time.time; }
        public void Stop() { playing = false; oneShotEnd = 0f; }

        /// <summary>Plays a clip over the current one, leaving clip as it is.</summary>
        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null) oneShotEnd = Math.Max(oneShotEnd, Time.time + oneShot.length);
        }
    }
}
