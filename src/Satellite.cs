/*
 * Holds a base for satellites that take damage, with virtual Awake, Start and TakeDamage hooks and
 * a list of ISatelliteListener objects that are told when the satellite is hit or destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class Satellite : MonoBehaviour {

	public GameObject explosionGO;
	public float health;

	protected List<ISatelliteListener> listeners;

	// Use this for initialization
	// solo se ejecuta cuando el objeto nace
	public virtual void Awake () {
		// The list only exists after Awake, so overrides must call base.Awake, and AddListener or
		// RemoveListener cannot be used before Awake.
		listeners = new List<ISatelliteListener>();
	}
	
	// Use this for initialization
	// se ejecuta cuando el objeto esta activo justo antes de que se ejecute el update
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public virtual void TakeDamage(float damage){
	
	}

	public void AddListener(ISatelliteListener listener){
		listeners.Add(listener);
	}

	public void RemoveListener(ISatelliteListener listener){
		listeners.Remove(listener);
	}

	protected void NotifySatellitedHit(){
		foreach(ISatelliteListener listener in listeners){
			listener.SatelliteHit(this);
		}
	}

	protected void NotifySatelliteDestroyed(){
		foreach(ISatelliteListener listener in listeners){
			listener.SatelliteDestroyed(this);
		}
	}

}
