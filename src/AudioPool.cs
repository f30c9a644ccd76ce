/*
 * Plays clips on the free AudioSources of its object, adding one when all are busy, so sounds of
 * one satellite overlap instead of cutting each other off.
 */
using UnityEngine;

public class AudioPool : MonoBehaviour {

	private AudioSource lastSource;
	private bool loopNext;

	public void PlayClip (AudioClip clip) {
		AudioSource source = null;
		foreach (AudioSource s in GetComponents<AudioSource>()) {
			if (!s.isPlaying) {
				source = s;
				break;
			}
		}
		if (source == null) {
			source = gameObject.AddComponent<AudioSource>();
		}
		source.clip = clip;
		source.loop = loopNext;
		loopNext = false;
		source.Play();
		lastSource = source;
	}

	/// <summary>
	/// Whether the next clip played loops.
	/// </summary>
	public void Loopable (bool loop) {
		loopNext = loop;
	}

	public void StopLastAudio () {
		if (lastSource != null) {
			lastSource.Stop();
			lastSource.loop = false;
		}
	}
}
