/*
 * Static upgrades for a tractor beam, each returning false when the object has no
 * TractorBeamSatellite; the magnetism upgrade enables the beam's collider and sets attract.
 */
using UnityEngine;

public class BuilderTractorBeam {

	public static bool EnablePierce(GameObject satellite){
		TractorBeamSatellite tb = satellite.GetComponent<TractorBeamSatellite>();
		if (tb == null)
						return false;

		tb.pierce = true;
		return true;
	}
	
	public static bool UpgradeRange(GameObject satellite, float percentage){
		TractorBeamSatellite tb = satellite.GetComponent<TractorBeamSatellite>();
		if (tb == null)
			return false;
		tb.range +=tb.range *percentage;
		// The collider must be a BoxCollider or the cast throws. Its y size and y centre grow by
		// the same fraction, so size 4 and centre 2 with 0.5 become 6 and 3.
		BoxCollider bc = (BoxCollider)tb.collider;
		bc.size += new Vector3(0, bc.size.y * percentage, 0);
		bc.center += new Vector3(0, bc.center.y * percentage, 0);
		return true;
	}

	public static bool EnableMagnetism(GameObject satellite){
		TractorBeamSatellite tb = satellite.GetComponent<TractorBeamSatellite>();
		if (tb == null)
						return false;
		tb.collider.enabled = true;
		tb.attract = true;
		return true;
	}
}
