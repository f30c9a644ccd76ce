using UnityEngine;
using UnityEngine.Advertisements;
using System;

public class AdvertisingManager : MonoBehaviour
{
	public static AdvertisingManager Instance;

	void Awake() {
		if (Advertisement.isSupported) { // If the platform supports Unity Ads
			Advertisement.allowPrecache = true;
			Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false); // Production ID
		} else {
			Debug.Log("Platform not supported");
		}

		if(Instance == null) {
			Instance = this;
		}
	}
	
	public bool ShowAdvertising (Action<ShowResult> callBack){
		if (Advertisement.isReady ()) { // Check if Unity Ads has an ad to display
			ShowOptions options = new ShowOptions { pause = true, resultCallback = result => callBack (result) };
			Advertisement.Show (null, options);
			return true;
		} else {
			return false;
		}
	}
}
