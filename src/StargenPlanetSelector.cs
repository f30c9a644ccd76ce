/*
 * Rotates the Stargen planet every frame and exposes, through a singleton, the dictionary where
 * Module components register their child sprites.
 */
using System.Collections.Generic;
using UnityEngine;

public class StargenPlanetSelector : MonoBehaviour {
	public static StargenPlanetSelector Instance;
	public Dictionary<EModules, GameObject> modules;

	public float rotationSpeed;

	void Awake () {
		if (Instance != null) {
			Debug.Log("StargenPlanetSelector already exists!");
			// Unlike PlanetSelector, the whole duplicate game object is destroyed here.
			Destroy(gameObject);
			return;
		} else {
			Instance = this;
		}
		modules = new Dictionary<EModules, GameObject>();
	}
	
	void Update () {
		// rotationSpeed is in degrees per second around the z axis.
		transform.Rotate(Vector3.forward, rotationSpeed * Time.deltaTime);
	}
}
