/*
 * Pushes a mine with force each frame toward the first meteor to enter its trigger; the child's
 * scale is set from radius at start.
 */
using UnityEngine;

public class MineHomingDevice : MonoBehaviour {

	GameObject target;
	public float radius;


	public float speed;
	// Use this for initialization
	void Start () {
		transform.GetChild(0).transform.localScale = new Vector3(radius/2, radius/2, radius/2);
	}
	
	// Update is called once per frame
	void Update () {

		if(target != null){
			Vector3 dir = (target.transform.position - transform.position).normalized;
			rigidbody.AddForce(dir * speed * Time.deltaTime);

		}


	}

	void OnTriggerEnter(Collider collision)
	{
		
		if(target == null && collision.gameObject.tag == ETags.Meteor.ToString()){
			target = collision.gameObject;
		}
	}
}
