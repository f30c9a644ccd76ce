/*
 * Instantiates the controller prefab paired with the controlled satellite as a child, and Begin
 * later starts every SatelliteAI on that instance with the satellite's index.
 */
using UnityEngine;
using System.Collections.Generic;
public class AIController : MonoBehaviour {

    public int controlled;
    public List<ESatellite> satellites;
    public List<GameObject> controllers;

    private GameObject controllerGO;
	// Use this for initialization
	void Start () {

        if (LevelSettings.Instance.Satellites.Count == 1)
        {
            Destroy(gameObject);
            return;
        }
        ESatellite se = LevelSettings.Instance.Satellites[controlled];
        // Pairing is by position: controllers[i] belongs to satellites[i], so both lists must
        // share one order.
        controllerGO = Instantiate(controllers[satellites.IndexOf(se)]) as GameObject;
        controllerGO.transform.parent = this.transform;
	}

    public void Begin()
    {
        SatelliteAI[] ais = controllerGO.GetComponents<SatelliteAI>();
        foreach (SatelliteAI ai in ais)
        {
            ai.Begin(controlled);
        }
    }
}
