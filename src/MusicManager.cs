/*
 * Plays background music for each scene and short interface sounds through two audio sources,
 * taking their mute states from DataManager. Each scene load calls SetMusic, which picks a random
 * track for the loaded scene. For the menu, it instead plays an intro clip once and then loops the
 * first menu track. Each sound effect picks a random clip from its array and replaces whatever
 * effect is already playing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MusicManager : MonoBehaviour {
	
	
	public AudioSource musicSource;
	public AudioSource soundSource;
	
	public AudioClip preMenu;
	public AudioClip[] menu;
	
	public AudioClip[] planetSelector;
	public AudioClip[] level;
	
	public AudioClip[] tutorial;
	public AudioClip[] credits;
	
	// SOUNDS
	public AudioClip[] buttons;
	public AudioClip[] backButtons;
	
	
	public AudioClip[] planetSelect;
	public AudioClip[] select;
	
	
	public static MusicManager Instance =null;
	
	
	void Awake () {
		// A later copy leaves Instance unchanged, and OnLevelWasLoaded refreshes music only for
		// the registered instance.
		if(Instance == null){
			Instance = this;
		}
	}
	
	void Start() {
		SetMusic();
		SoundMute = !DataManager.Instance.SoundFX;
	}
	
	public void PlayButton(){
		// Random.Range with integers excludes its upper bound, so any index of the array can be
		// chosen. An empty array would throw here.
		PlaySound(buttons[Random.Range(0,buttons.Length)]);
	}
	
	public void PlayBackButton(){
		PlaySound(backButtons[Random.Range(0,backButtons.Length)]);
	}
	
	public void PlaySelect(){
		PlaySound(select[Random.Range(0,select.Length)]);
	}
	
	public void PlayPlanetSelect(){
		PlaySound(planetSelect[Random.Range(0,planetSelect.Length)]);
	}
	
	public void PlaySound(AudioClip clip){
		soundSource.Stop();
		soundSource.clip = clip;
		soundSource.Play();
	}
	
	void OnLevelWasLoaded(int level){
		if(this == Instance)
			SetMusic();
	}
	
	void SetMusic(){
		// This stops a PlayPreLoop still pending from an earlier scene, so it cannot swap in the
		// menu loop later.
		StopAllCoroutines();
		musicSource.loop = true;
		MusicMute = !DataManager.Instance.Music;
		AudioClip[] clips;
		switch(Application.loadedLevelName){
			case "Menu": 
				StartCoroutine(PlayPreLoop(preMenu,menu[0]));
				return;
			case "PlanetSelector": clips = planetSelector; break;
			case "Level": clips = level; break;
			case "Tutorial": clips = tutorial; break;
			case "Credits": clips = credits; break;
			default: return;
		}
		musicSource.Stop();
		if(clips.Length == 0) return;
		musicSource.clip = clips[Random.Range(0,clips.Length)];
		musicSource.Play();
	}
	
	IEnumerator PlayPreLoop(AudioClip pre, AudioClip loop){
		musicSource.Stop();
		musicSource.clip = pre;
		float length = pre.length;
		musicSource.loop = false;
		musicSource.Play();
		// Sleeps until half a second before the intro ends, then polls each frame until it stops.
		// For example, a 10 s intro waits 9.5 s and then polls.
		yield return new WaitForSeconds(length-0.5f);
		while(musicSource.isPlaying){
			yield return new WaitForEndOfFrame();
		}
		musicSource.clip = loop;
		musicSource.Play();
		musicSource.loop = true;
	}
	
	
	
	public bool MusicMute{
		get{return musicSource.mute;}
		set{musicSource.mute = value;}
	}
	
	public bool SoundMute{
		get{return soundSource.mute;}
		set{soundSource.mute = value;}
	}
}
