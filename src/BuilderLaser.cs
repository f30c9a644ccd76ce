/*
 * Static upgrades that write straight into a LaserSatellite's fields and return false when the
 * component is missing. Range and damage grow by a fraction, so range 10 with 0.2 gives 12. The
 * range upgrade also sets a blue tint and the damage upgrade a width of 5; both values are read
 * when Start builds the line template.
 */
using UnityEngine;

public class BuilderLaser {
	
	public static bool SetLasersNumber(GameObject satellite, int lasers){
		LaserSatellite laser = satellite.GetComponent<LaserSatellite>();
		if (laser == null)
			return false;
		laser.lasers = lasers;
		return true;
	}

	public static bool EnablePierce(GameObject satellite){
		LaserSatellite laser = satellite.GetComponent<LaserSatellite>();
		if (laser == null)
						return false;
		laser.pierce = true;
		return true;
	}

	public static bool UpgradeRange(GameObject satellite, float percentage){
		LaserSatellite laser = satellite.GetComponent<LaserSatellite>();
		if (laser == null)
			return false;
		laser.laserColor = new Color (0.1f, 0.1f, 1);
		laser.range += laser.range * percentage;
		return true;
	}
	
	public static bool UpgradeDamage(GameObject satellite, float percentage){
		LaserSatellite laser = satellite.GetComponent<LaserSatellite>();
		if (laser == null)
			return false;
		laser.damage += laser.damage * percentage;
		laser.laserWidth = 5;
		return true;
	}
}
