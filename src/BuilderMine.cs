using UnityEngine;

public class BuilderMine {
	
	public static GameObject cluster;

	public static bool AddProximityDevice(GameObject satellite, float radius, float speed){
		MineSatellite mine = satellite.GetComponent<MineSatellite>();
		if (mine == null)
			return false;
		GameObject go = GetMissile (mine);
		GameObject bal = GameObject.Instantiate(go.GetComponent<Mine>().homming, go.transform.position, go.transform.rotation) as GameObject;
		bal.transform.parent = go.transform;
		bal.GetComponent<HomingDevice>().radius = radius;
		bal.transform.localScale = Vector3.one*radius*2;
		bal.GetComponent<HomingDevice>().device = go;
		bal.GetComponent<HomingDevice>().speed = speed;
		return true;
	}

	public static bool AddClusterDevice(GameObject satellite, int bombNumber){
		MineSatellite mine = satellite.GetComponent<MineSatellite>();
		if (mine == null)
						return false;
		GameObject go = GetMissile (mine);
		ClusterDevice cluster = go.AddComponent<ClusterDevice> ();
		cluster.bombs = bombNumber;
		cluster.bomb = go.GetComponent<Mine>().clusterBomb;
		return true;
	}
	
	public static bool UpgradeRadius(GameObject satellite, float percentage){
		MineSatellite mine = satellite.GetComponent<MineSatellite>();
		if (mine == null)
			return false;
		GameObject go = GetMissile (mine);
		Mine m = go.GetComponent<Mine>();
		m.scopExplosionRadius+= m.scopExplosionRadius * percentage;
		mine.mine = go;
		return true;
	}
	
	public static bool UpgradeFireRate(GameObject satellite, float percentage){
		MineSatellite mine = satellite.GetComponent<MineSatellite>();
		if (mine == null)
			return false;
		mine.reloadTime -= mine.reloadTime * percentage;
		return true;
	}

	private static GameObject GetMissile(MineSatellite ms){
		GameObject go;
		if (ms.currentMine != null)
			go = 
				GameObject.Instantiate (ms.currentMine, Vector3.zero, ms.transform.rotation) as
					GameObject;
		else
			go =
				GameObject.Instantiate (ms.mine, Vector3.zero, ms.transform.rotation) as
					GameObject;
		go.SetActive (false);
		ms.currentMine = go;
		return go;
	}
	

}
