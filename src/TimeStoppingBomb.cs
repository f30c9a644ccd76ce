/*
 * A time-freezing area: meteors inside stop moving and lose DPS health a second until its life
 * ends; then they move on as they were and the area is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TimeStoppingBomb : MonoBehaviour {

	public float DPS;
	public float life;

	private List<Rigidbody> stopped = new List<Rigidbody>();
	private List<Vector3> velocities = new List<Vector3>();

	void Start () {
		StartCoroutine(Live());
	}

	void OnTriggerStay(Collider c){
		if (c.CompareTag(ETags.Meteor.ToString())) {
			if (!stopped.Contains(c.rigidbody)) {
				stopped.Add(c.rigidbody);
				velocities.Add(c.rigidbody.velocity);
				c.rigidbody.isKinematic = true;
			}
			c.rigidbody.velocity = Vector3.zero;
			if (DPS > 0)
				c.GetComponent<Meteor>().TakeDamage(DPS * Time.deltaTime, gameObject);
		}
	}

	IEnumerator Live(){
		yield return new WaitForSeconds(life);
		for (int i = 0; i < stopped.Count; i++) {
			if (stopped[i] != null) {
				stopped[i].isKinematic = false;
				stopped[i].velocity = velocities[i];
			}
		}
		Destroy(gameObject);
	}
}
