/*
 * Slides the object along its own right axis at speed units per second, regardless of frame rate.
 */
using UnityEngine;

public class IntroRocket : MonoBehaviour 
{
	public float speed = 5.0f;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		gameObject.transform.Translate (Vector3.right * Time.deltaTime * speed);
	}
}
