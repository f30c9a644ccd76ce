/*
 * Passive satellite whose Activate never fires. A meteor entering its trigger loses its target,
 * and its velocity is mirrored about the satellite's up axis and scaled by multiplier, so
 * multiplier 1.5 turns speed 4 into 6.
 */
using UnityEngine;

public class BouncerSatellite :ArtificialSatellite {

	public float multiplier;

	private bool on = true;

	public override bool Activate(){
		return false;
	}

	void OnTriggerEnter(Collider c){
		if (on && c.tag == "Meteor") {
			var meteor = c.transform.GetComponent<Meteor>();
			if(meteor != null) meteor.Target = null;
			Vector3 reflected = Vector3.Reflect(c.rigidbody.velocity, this.transform.up);
			c.rigidbody.velocity = reflected * multiplier;
			if(DataManager.Instance.SoundFX) PlayClip();
		}
	}

	public override ESatellite GetSatelliteEnum(){
		return ESatellite.Bouncer;
	}
}
