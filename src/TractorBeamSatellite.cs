/*
 * A beam that, while on, holds the nearest meteor within range in front of the satellite (every
 * meteor along it with pierce) and carries it with the orbit as a shield. With attract, meteors in
 * its BoxCollider are pulled onto the beam.
 */
using UnityEngine;
using System.Collections.Generic;

public class TractorBeamSatellite : ContinuousSatellite {

	public float range;
	public bool pierce;
	public bool attract;
	public float pullSpeed = 4;

	/// <summary>
	/// held and distances are parallel lists: distances[i] is how far in front of the satellite
	/// held[i] is kept, so every add, remove and clear touches both and keeps their indices
	/// aligned.
	/// </summary>
	private List<GameObject> held = new List<GameObject>();
	private List<float> distances = new List<float>();
	private LineRenderer beam;

	public override void Start(){
		base.Start ();
		beam = GetComponent<LineRenderer>();
		activatedSatellite = false;
		Reloading = false;
	}

	public override void Update(){
		// The line renderer is drawn exactly while the beam is on.
		beam.enabled = activatedSatellite;
		if (activatedSatellite) {
			// Catch runs before Hold so a meteor caught this frame is already snapped onto the
			// beam in the same frame.
			Catch();
			Hold();
			beam.SetPosition(0, transform.position);
			beam.SetPosition(1, transform.position + transform.up * range);
		}
		base.Update ();
	}

	public override bool TurnOn(){
		if (!Reloading && !activatedSatellite) {
			activatedSatellite = true;
			return true;
		}
		return false;
	}

	void Catch(){
		// Without pierce the beam holds one meteor at a time and casts no new ray until it is let
		// go; with pierce it keeps adding meteors.
		if (held.Count > 0 && !pierce)
			return;
		RaycastHit[] hits = Physics.RaycastAll(new Ray(transform.position, transform.up), range);
		if (hits.Length == 0)
			return;
		// RaycastAll returns hits in no set order; sorting nearest first is what lets the break
		// below take the closest meteor. Hits that are not meteors are skipped rather than
		// stopping the search.
		hits = RaycastHelper.SortByDistance(hits, gameObject);
		foreach (RaycastHit hit in hits) {
			GameObject meteor = hit.collider.gameObject;
			if (meteor.CompareTag(ETags.Meteor.ToString()) && !held.Contains(meteor)) {
				held.Add(meteor);
				// The distance is taken to the meteor's centre, not the hit point, and stays fixed
				// while it is held.
				distances.Add(Vector3.Distance(transform.position, meteor.transform.position));
				if (!pierce)
					break;
			}
		}
	}

	void Hold(){
		// Walking backwards lets RemoveAt drop destroyed meteors (a destroyed Unity object
		// compares equal to null) without skipping the next entry.
		for (int i = held.Count - 1; i >= 0; i--) {
			if (held[i] == null) {
				held.RemoveAt(i);
				distances.RemoveAt(i);
				continue;
			}
			// The position is rebuilt from the current transform.up every frame, so as the
			// satellite turns the meteor sweeps round with it; zeroing the velocity keeps physics
			// from pulling it off the beam.
			held[i].transform.position = transform.position + transform.up * distances[i];
			held[i].rigidbody.velocity = Vector3.zero;
		}
	}

	void OnTriggerStay(Collider c){
		if (attract && activatedSatellite && c.CompareTag(ETags.Meteor.ToString())) {
			// Projects the meteor onto the beam's line: with the meteor at offset (3, 4, 0) and up
			// (0, 1, 0) the dot is 4, so it is pulled sideways toward position + (0, 4, 0) at
			// pullSpeed units a second.
			Vector3 onBeam = transform.position + transform.up * Vector3.Dot(c.transform.position - transform.position, transform.up);
			c.transform.position = Vector3.MoveTowards(c.transform.position, onBeam, pullSpeed * Time.deltaTime);
		}
	}

	public override void Deactivate(){
		activatedSatellite = false;
		// Clearing both lists lets held meteors go: Hold stops repositioning them.
		held.Clear();
		distances.Clear();
		base.Deactivate();
	}

	public override ESatellite GetSatelliteEnum(){
		return ESatellite.Tractor;
	}
}
