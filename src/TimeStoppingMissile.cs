/*
 * The Stopper's missile: where it hits a meteor it leaves an active copy of stoppingArea.
 */
using UnityEngine;

public class TimeStoppingMissile : MonoBehaviour {

	public GameObject stoppingArea;

	void OnCollisionEnter(Collision collision){
		if (collision.gameObject.CompareTag(ETags.Meteor.ToString())) {
			GameObject area = Instantiate(stoppingArea, transform.position, Quaternion.identity) as GameObject;
			area.SetActive(true);
		}
	}
}
