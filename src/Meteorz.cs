/*
 * Keeps one game object alive across scene loads that holds the full-version flag and hides the
 * cursor. It also gates ads: clearing ShouldShowAd starts a timer that sets it back to true after
 * adReloadtime seconds.
 */
using UnityEngine;
using System.Collections;

public class Meteorz : MonoBehaviour {

	public static Meteorz Instance = null;
	// VERSIONS
	public bool fullVersion;
	
	
	// ADS
	private bool shouldShowAd;
	public int adReloadtime;

	void Awake(){
		// A second copy, such as one loaded with a later scene, destroys itself, so Instance stays
		// the first one.
		if (Instance != null && Instance != this) {
			Destroy (this.gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad (this.gameObject);
	}
	
	void Start () {
	if (!fullVersion) {
			this.shouldShowAd = true;
		}
	Screen.showCursor = false;
	}
	

	public IEnumerator AdReloadtime(){
		yield return new WaitForSeconds(adReloadtime);
		this.shouldShowAd = true;
	}

	#region accessors
	public bool ShouldShowAd{
		get{return shouldShowAd;}
		set{
			this.shouldShowAd = value;
			if(!value){
				// Stopping the coroutine by name first restarts the countdown instead of running
				// two timers at once.
				StopCoroutine("AdReloadtime");
				StartCoroutine("AdReloadtime");
			}
		}
	}
	#endregion
}
