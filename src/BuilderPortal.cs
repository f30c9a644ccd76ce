/*
 * Static upgrades for a portal satellite, each returning false when the object has no
 * PortalSatellite. Duration and duplicate changes are written to both the portal and its twin, so
 * twin must be set first.
 */
using UnityEngine;
/// <summary>
/// Builder of the Satellite PortalSatellite
/// </summary>
public class BuilderPortal {

	public static bool UpgradeArea(GameObject satellite, float persentage){
		PortalSatellite ps = satellite.GetComponent<PortalSatellite>();
		if (ps == null)
			return false;
		Transform zone = ps.transform.FindChild ("Zone");
		// The child named Zone grows by the fraction and moves up by its old y scale times that
		// fraction: a y scale of 2 with 0.5 becomes 3, and the zone shifts by 1.
		Vector3 pos = new Vector3 (zone.localPosition.x,zone.localPosition.y + zone.localScale.y*persentage,zone.localPosition.z);
		Vector3 scale = zone.localScale;
		scale += scale * persentage;
		zone.localScale = scale;
		zone.localPosition = pos;
		// Twin now refers to this portal itself, so later writes through twin reach the same
		// object.
		ps.twin = ps;
		return true;
	}

	public static bool UpgradeDuration(GameObject satellite, float duration){
		PortalSatellite ps = satellite.GetComponent<PortalSatellite>();
		if (ps == null)
			return false;
		ps.activeTime = duration;
		ps.twin.activeTime = duration;
		return true;

	}

	public static bool UpgradeSpeed(GameObject satellite, float persentage){
		PortalSatellite ps = satellite.GetComponent<PortalSatellite>();
		if (ps == null)
			return false;
		ps.multiplier += ps.multiplier * persentage;
		ps.twin = ps;
		return true;

	}

	public static bool EnableDuplicate(GameObject satellite){
		PortalSatellite ps = satellite.GetComponent<PortalSatellite>();
		if (ps == null)
			return false;
		ps.duplicate = true;
		ps.twin.duplicate = true;
		return true;
	}
}
