/*
 * Static upgrades for a bouncer, each returning false when the object has no BouncerSatellite. The
 * size upgrade sets a fixed scale and collider size whatever the percentage; the force upgrade
 * grows multiplier by a fraction, so 2 with 0.5 becomes 3.
 */
using UnityEngine;

/// <summary>
/// Builder bouncer.
/// </summary>
public class BuilderBouncer{

	public static bool UpgradeWithSize(GameObject satellite, float persentage){
		BouncerSatellite bs = satellite.GetComponent<BouncerSatellite>();
		if (bs == null)
						return false;
		satellite.transform.localScale = new Vector3 (2, 2, 1);
		BoxCollider bc = satellite.GetComponent<BoxCollider>();
		bc.size = new Vector3(1.5f, 0.25f, 2);
		return true;
	}

	public static bool UpgradeForce(GameObject satellite, float percentage){
		BouncerSatellite bs = satellite.GetComponent<BouncerSatellite>();
		if (bs == null)
			return false;
		bs.multiplier+= bs.multiplier * percentage;
		return true;
	}
}
