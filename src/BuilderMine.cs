/*
 * Static upgrades for a mine satellite, each returning false when the object has no MineSatellite.
 * Most go through GetMine, which clones the mine the satellite will launch next, deactivates the
 * clone and stores it as currentMine, so upgrades stack and later launches use the changed copy.
 * Fire rate is cut on the satellite itself: reload 2 with 0.25 becomes 1.5.
 */
using UnityEngine;

public class BuilderMine {
	
	public static GameObject cluster;

	public static bool AddProximityDevice(GameObject satellite, float radius, float speed){
		MineSatellite mine = satellite.GetComponent<MineSatellite>();
		if (mine == null)
			return false;
		GameObject go = GetMine (mine);
		// The homing child is scaled to the diameter, so radius 3 gives a scale of 6, and it
		// points back at the mine through device.
		GameObject homing = GameObject.Instantiate(go.GetComponent<Mine>().homming, go.transform.position, go.transform.rotation) as GameObject;
		homing.transform.parent = go.transform;
		homing.GetComponent<HomingDevice>().radius = radius;
		homing.transform.localScale = Vector3.one*radius*2;
		homing.GetComponent<HomingDevice>().device = go;
		homing.GetComponent<HomingDevice>().speed = speed;
		return true;
	}

	public static bool AddClusterDevice(GameObject satellite, int bombNumber){
		MineSatellite mine = satellite.GetComponent<MineSatellite>();
		if (mine == null)
						return false;
		GameObject go = GetMine (mine);
		ClusterDevice cluster = go.AddComponent<ClusterDevice> ();
		cluster.bombs = bombNumber;
		cluster.bomb = go.GetComponent<Mine>().clusterBomb;
		return true;
	}
	
	public static bool UpgradeRadius(GameObject satellite, float percentage){
		MineSatellite mine = satellite.GetComponent<MineSatellite>();
		if (mine == null)
			return false;
		GameObject go = GetMine (mine);
		Mine m = go.GetComponent<Mine>();
		m.scopExplosionRadius+= m.scopExplosionRadius * percentage;
		// The base mine reference is also replaced with the clone.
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

	private static GameObject GetMine(MineSatellite ms){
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
