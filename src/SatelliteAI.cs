/*
 * Base for behaviours that AIController starts by calling Begin with a satellite index.
 */
using UnityEngine;

public abstract class SatelliteAI : MonoBehaviour {
    public abstract void Begin(int controlled);
}
