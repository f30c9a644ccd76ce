using UnityEngine;

public class BuilderImplodingBomb {

	public static bool EnableExplode(GameObject satellite){
		ImplodingBombSatellite mine = satellite.GetComponent<ImplodingBombSatellite>();
		if (mine == null)
			return false;
		GameObject go = GetMissile (mine);
		go.GetComponent<ImplodingBomb> ().explode = true;
		return true;
	}
	
	public static bool SetRadius(GameObject satellite, float radius){
		ImplodingBombSatellite mine = satellite.GetComponent<ImplodingBombSatellite>();
		if (mine == null)
			return false;
		GameObject go = GetMissile (mine);
		go.GetComponent<ImplodingBomb> ().radius = radius;
		return true;
	}
	
	public static bool SetTimeToImplode(GameObject satellite, float time){
		ImplodingBombSatellite mine = satellite.GetComponent<ImplodingBombSatellite>();
		if (mine == null)
			return false;
		Debug.Log (time);
			GameObject go = GetMissile (mine);
		go.GetComponent<ImplodingBomb> ().timeToImplode = time;
		return true;
	}
	
	public static bool SetReoladingTime(GameObject satellite, float reloadingTime){
		ImplodingBombSatellite mine = satellite.GetComponent<ImplodingBombSatellite>();
		if (mine == null)
			return false;
		mine.reloadTime = reloadingTime;
		return true;
	}

	
	private static GameObject GetMissile(ImplodingBombSatellite ms){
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
