/*
 * On each left click, casts a ray from the main camera through the mouse and detonates every
 * Mine-tagged object along it, not just the nearest.
 */
using UnityEngine;

public class ExplodeDevice : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetMouseButtonDown(0)){
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit[] hits = Physics.RaycastAll(ray);
			foreach(RaycastHit hit in hits){

				if (hit.collider.gameObject.CompareTag(ETags.Mine.ToString()))
				{
					hit.collider.gameObject.GetComponent<Mine>().Explode();
				}

			}
			
		}


	}
}
