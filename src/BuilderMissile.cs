/*
 * Static upgrades for a missile satellite, each returning false when the object has no
 * MissileSatellite. Missile changes go through GetMissile, which clones the missile the satellite
 * will fire next, deactivates the clone and stores it as currentMissile, so upgrades stack and
 * later volleys use the changed copy. Missile count and reload time are set on the satellite
 * itself.
 */
using UnityEngine;

/// <summary>
/// Builder of the class MissileSatellite
/// </summary>
public class BuilderMissile{

	public static bool AddPuncture(GameObject satellite, float radius){
		MissileSatellite missileSatellite = satellite.GetComponent<MissileSatellite>();
		if (missileSatellite == null)
			return false;
		GameObject go = GetMissile (missileSatellite);
 
		go.GetComponent<Missile>().Puncture = true;
		return true;
	}
	
	public static bool SetMissiles(GameObject satellite, int missiles){
		MissileSatellite missileSatellite = satellite.GetComponent<MissileSatellite>();
		if (missileSatellite == null)
			return false;
		missileSatellite.missiles = missiles;
		return true;
	}
	
	public static bool UpgradeFireRate(GameObject satellite, float percentage){
		MissileSatellite missileSatellite = satellite.GetComponent<MissileSatellite>();
		if (missileSatellite == null)
			return false;
		// Reload shrinks by a fraction: 2 seconds with 0.25 becomes 1.5.
		missileSatellite.reloadTime-= missileSatellite.reloadTime*percentage;
		return true;
	}
	
	public static bool UpgradeDamage(GameObject satellite, float percentage){
		MissileSatellite missileSatellite = satellite.GetComponent<MissileSatellite>();
		if (missileSatellite == null)
			return false;
		Missile missile = GetMissile (missileSatellite).GetComponent<Missile>();
		// Damage grows by a fraction, so 10 with 0.5 becomes 15; the base missile reference is
		// also pointed at the clone.
		missile.damage+= missile.damage * percentage;
		missileSatellite.missile = missile.gameObject;
		return true;
	}

	
	private static GameObject GetMissile(MissileSatellite ms){
				GameObject go;
		if (ms.currentMissile != null)
						go = 
								GameObject.Instantiate (ms.currentMissile, Vector3.zero, ms.transform.rotation) as
										GameObject;
				else
						go =
								GameObject.Instantiate (ms.missile, Vector3.zero, ms.transform.rotation) as
										GameObject;
				go.SetActive (false);
				ms.currentMissile = go;
				return go;
	}

}
