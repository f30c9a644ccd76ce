/*
 * Applies a stored scale, default (1,1,1), at Start and whenever Scale is set; trigger entries are
 * only logged.
 */
using UnityEngine;

public class Shield : MonoBehaviour {

	private Vector3 scale = new Vector3(1,1,1);
	void Start () {
		transform.localScale = scale;
	}

	public Vector3 Scale{
		set{ scale = value;
			transform.localScale = scale;}
		get{ return scale;}
	}


	void OnTriggerEnter(Collider c){
		Debug.Log(c.name);
		
	}

}
