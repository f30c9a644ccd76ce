/*
 * Static upgrades for a MissileSatellite whose missile carries a TimeStoppingMissile; each returns
 * false when the satellite component is missing. Every effect upgrade clones the missile the
 * satellite will fire next, or the base missile, and then clones that missile's stopping area. It
 * changes the area, links it back into the missile clone and stores the missile as currentMissile,
 * so upgrades stack. Both clones are deactivated so they stay inert templates.
 */
using UnityEngine;

public class BuilderTimeStoppingBomb {

	public static bool SetDPS(GameObject satellite, float DPS){
		MissileSatellite missileSatellite = satellite.GetComponent<MissileSatellite>();
		if (missileSatellite == null)
			return false;
		GameObject go;

		if (missileSatellite.currentMissile != null)
			go = missileSatellite.currentMissile;
		else
			go = missileSatellite.missile;
		GameObject missile = GameObject.Instantiate (go, Vector3.zero, satellite.transform.rotation) as GameObject;
		missile.SetActive (false);
		// Cloning the area gives this missile its own copy, so the change does not touch the area
		// the previous missile refers to.
		GameObject StopArea = GameObject.Instantiate(missile.GetComponent<TimeStoppingMissile>().stoppingArea, Vector3.zero, satellite.transform.rotation) as GameObject;
		StopArea.SetActive(false);
		missile.GetComponent<TimeStoppingMissile>().stoppingArea = StopArea;
		StopArea.GetComponent<TimeStoppingBomb> ().DPS = DPS;
		missileSatellite.currentMissile = missile;
		return true;
	}

	public static bool UpgradeArea(GameObject satellite, float percentage){
		MissileSatellite missileSatellite = satellite.GetComponent<MissileSatellite>();
		if (missileSatellite == null)
			return false;

		GameObject go;
		if (missileSatellite.currentMissile != null)
			go = missileSatellite.currentMissile;
		else
			go = missileSatellite.missile;
		GameObject missile = GameObject.Instantiate (go, Vector3.zero, satellite.transform.rotation) as GameObject;
		missile.SetActive (false);
		// The missile and its area get a fixed scale of 8 whatever the percentage.
		missile.transform.localScale = Vector3.one*8;
		GameObject StopArea = GameObject.Instantiate(missile.GetComponent<TimeStoppingMissile>().stoppingArea, Vector3.zero, satellite.transform.rotation) as GameObject;
		StopArea.SetActive(false);
		missile.GetComponent<TimeStoppingMissile>().stoppingArea = StopArea;
		StopArea.transform.localScale = Vector3.one*8;
		missileSatellite.currentMissile = missile;

		return true;
	}

	public static bool UpgradeLife(GameObject satellite, float percentage){
		MissileSatellite missileSatellite = satellite.GetComponent<MissileSatellite>();
		if (missileSatellite == null)
			return false;
		GameObject go;
		if (missileSatellite.currentMissile != null)
			go = missileSatellite.currentMissile;
		else
			go = missileSatellite.missile;
		GameObject missile = GameObject.Instantiate (go, Vector3.zero, satellite.transform.rotation) as GameObject;
		missile.SetActive (false);
		GameObject StopArea = GameObject.Instantiate(missile.GetComponent<TimeStoppingMissile>().stoppingArea, Vector3.zero, satellite.transform.rotation) as GameObject;
		StopArea.SetActive(false);
		// Life grows by the fraction: 5 with 0.2 becomes 6.
		StopArea.GetComponent<TimeStoppingBomb>().life*= percentage +1;
		missile.GetComponent<TimeStoppingMissile>().stoppingArea = StopArea;
		missileSatellite.currentMissile = missile;
		return true;
	}
	
	public static bool UpgradeFireTate(GameObject satellite, float percentage){
		MissileSatellite missileSatellite = satellite.GetComponent<MissileSatellite>();
		if (missileSatellite == null)
			return false;
		// Reload shrinks by a fraction: 2 with 0.25 becomes 1.5.
		missileSatellite.reloadTime-= missileSatellite.reloadTime*percentage;
		return true;
	}
}
