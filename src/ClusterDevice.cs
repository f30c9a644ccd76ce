/*
 * Releases a ring of bombs when the carrier hits a meteor or SetBombs is called.
 */
using UnityEngine;

public class ClusterDevice : MonoBehaviour {

	public float explotionImpulseForce;
	public GameObject bomb;
	public int bombs;

	void OnCollisionEnter(Collision collision)
	{
		if (collision.collider.gameObject.CompareTag(ETags.Meteor.ToString()))
		{
			SetBombs();
		}
	}


	public void SetBombs(){
		float a = 0;
		// With bombs = 4, n is 90, so bombs start one unit out at 0, 90, 180 and 270 degrees, each
		// pushed outward with impulse 5.
		float n = 360.0f / bombs;
		for(int i = 0; i< bombs; i++){
			GameObject b = (GameObject)Instantiate(bomb);
			Vector3 vec = transform.position;
			vec.x += 1;
			b.transform.position = vec;
			b.transform.RotateAround(transform.position, Vector3.forward, a);
			a+= n;
			b.rigidbody.drag = 0;
			b.rigidbody.AddForce( (b.transform.position - transform.position).normalized * 5, ForceMode.Impulse);
		}
	}
}
