/*
 * Static upgrades for an imploding-bomb satellite, each returning false when the object has no
 * ImplodingBombSatellite. Bomb changes go through GetBomb, which clones the bomb the satellite
 * will fire next, so each upgrade stacks on the earlier ones and later shots instantiate the
 * changed copy. Reload time lives on the satellite itself, so that upgrade needs no clone.
 */
using UnityEngine;

public class BuilderImplodingBomb {

	public static bool EnableExplode(GameObject satellite){
		ImplodingBombSatellite bombSatellite = satellite.GetComponent<ImplodingBombSatellite>();
		if (bombSatellite == null)
			return false;
		GameObject go = GetBomb (bombSatellite);
		go.GetComponent<ImplodingBomb> ().explode = true;
		return true;
	}
	
	public static bool SetRadius(GameObject satellite, float radius){
		ImplodingBombSatellite bombSatellite = satellite.GetComponent<ImplodingBombSatellite>();
		if (bombSatellite == null)
			return false;
		GameObject go = GetBomb (bombSatellite);
		go.GetComponent<ImplodingBomb> ().radius = radius;
		return true;
	}
	
	public static bool SetTimeToImplode(GameObject satellite, float time){
		ImplodingBombSatellite bombSatellite = satellite.GetComponent<ImplodingBombSatellite>();
		if (bombSatellite == null)
			return false;
		Debug.Log (time);
			GameObject go = GetBomb (bombSatellite);
		go.GetComponent<ImplodingBomb> ().timeToImplode = time;
		return true;
	}
	
	public static bool SetReoladingTime(GameObject satellite, float reloadingTime){
		ImplodingBombSatellite bombSatellite = satellite.GetComponent<ImplodingBombSatellite>();
		if (bombSatellite == null)
			return false;
		bombSatellite.reloadTime = reloadingTime;
		return true;
	}

	
	/// <summary>
	/// Clones currentBomb, or the base bomb when none is set, deactivates the clone so it stays an
	/// inert template in the scene, and makes it the new currentBomb.
	/// </summary>
	private static GameObject GetBomb(ImplodingBombSatellite ms){
		GameObject go;
		if (ms.currentBomb != null)
			go = 
				GameObject.Instantiate (ms.currentBomb, Vector3.zero, ms.transform.rotation) as
					GameObject;
		else
			go =
				GameObject.Instantiate (ms.bomb, Vector3.zero, ms.transform.rotation) as
					GameObject;
		go.SetActive (false);
		ms.currentBomb = go;
		return go;
	}
}
