/*
 * Steers the parent device toward the first meteor to enter this object's trigger, whose scale
 * comes from radius.
 */
using UnityEngine;

public class HomingDevice : MonoBehaviour {

	GameObject target;
	public float radius;

	public GameObject device;


	public float speed;
	// Use this for initialization
	void Start () {
		transform.localScale = new Vector3(radius/2, radius/2, radius/2);
		if(transform.parent != null){
			device = transform.parent.gameObject;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(target != null){
			Vector3 dir = (target.transform.position - transform.position).normalized;
			// Velocity is turned toward the target keeping its magnitude, and force is added only
			// while slower than speed, so the device accelerates up to about speed.
			device.rigidbody.velocity = dir * device.rigidbody.velocity.magnitude;
			if(device.rigidbody.velocity.magnitude < speed)
				device.rigidbody.AddForce(dir * speed);

		}


	}

	void OnTriggerEnter(Collider collision)
	{
		
		if(target == null && collision.gameObject.tag == ETags.Meteor.ToString()){
			target = collision.gameObject;
		}
	}
}
