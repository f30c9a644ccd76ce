/*
 * One mouth of a wormhole. Activate opens its "Zone" for activeTime seconds, then it reloads.
 * While open, a meteor inside the zone leaves from the twin's zone, flying out of it with its
 * speed times multiplier; with duplicate a copy of the meteor leaves beside it.
 */
using UnityEngine;
using System.Collections;

public class PortalSatellite : ArtificialSatellite {

	public PortalSatellite twin;
	public float activeTime;
	public float multiplier = 1;
	public bool duplicate;

	private bool open = false;
	private Transform zone;

	public override void Start(){
		base.Start ();
		zone = transform.FindChild("Zone");
		zone.gameObject.SetActive(false);
		Reloading = false;
	}

	public override void Update(){
		if (open) {
			foreach (Collider c in Physics.OverlapSphere(zone.position, zone.lossyScale.x / 2)) {
				if (c.CompareTag(ETags.Meteor.ToString()))
					twin.Expel(c.gameObject, c.rigidbody.velocity.magnitude * multiplier, duplicate);
			}
		}
		base.Update ();
	}

	public override bool Activate(){
		if (Reloading || open)
			return false;
		StartCoroutine(Open());
		return true;
	}

	IEnumerator Open(){
		open = true;
		zone.gameObject.SetActive(true);
		yield return new WaitForSeconds(activeTime);
		open = false;
		zone.gameObject.SetActive(false);
		Reloading = true;
		reloadCounter = reloadTime;
	}

	/// <summary>
	/// Puts the meteor just outside this mouth, flying away from it.
	/// </summary>
	void Expel(GameObject meteor, float speed, bool copy){
		Vector3 exit = zone.position + transform.up * (zone.lossyScale.y / 2 + meteor.transform.localScale.x);
		meteor.transform.position = exit;
		meteor.rigidbody.velocity = transform.up * speed;
		if (copy) {
			GameObject clone = Instantiate(meteor, exit + transform.right * meteor.transform.localScale.x, meteor.transform.rotation) as GameObject;
			clone.rigidbody.velocity = Quaternion.AngleAxis(-20, Vector3.forward) * transform.up * speed;
			clone.GetComponent<Meteor>().AddListener(Control.Instance.Generator);
			Control.Instance.Generator.meteorz.Add(clone);
		}
	}

	public override ESatellite GetSatelliteEnum(){
		return ESatellite.Portal;
	}
}
