/*
 * The quartz left by a destroyed comet: it flies to the quartz counter (finalPosition), adds the
 * quartz to the Extractor there and is destroyed.
 */
using UnityEngine;

public class QuartzParticle : MonoBehaviour {

	public static Vector3 finalPosition;
	public float speed = 10f;

	void Update() {
		transform.position = Vector3.MoveTowards( transform.position, finalPosition, speed * Time.deltaTime );
		if( transform.position == finalPosition ) {
			Extractor.Instance.AddQuart();
			Destroy( gameObject );
		}
	}
}
