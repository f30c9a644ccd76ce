/*
 * Runs a per-level countdown which, when it reaches its limit, marks the level won after a short
 * delay and notifies registered listeners. The single instance is reachable through Instance and
 * registers with its planet in Start, so the planet field must be assigned before then. Metal
 * accumulates from meteor destruction events, and quartz changes through its property or AddQuart,
 * each raising listener notifications. If the planet is destroyed first, the level is saved as
 * lost and the countdown stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Extractor : MonoBehaviour, IMeteorListener, IPlanetListener {
	
	//Singleton
	private static Extractor instance;
	
	//Listeners
	private List<IExtractorListener> listeners;
	
	//Planet
	public Planet planet;
	
	//Extractor
	private float timeCounter;
	private float maxTime;
	private int metal;
	private int quartz;
	private bool complete;
	private bool planetDestroyed;
	public bool activeGenerator;
	
	private void Awake(){
		if(instance == null){
			instance = this;
		}else{
			Destroy (this);
		}
		
		this.listeners = new List<IExtractorListener>();
		// For a level value of 2, the limit is 60 + 20 = 80 seconds.
		this.maxTime = 60f + (Control.GetLevel() * 10f);
	}
	
	private void Start () {
		this.complete = false;
		this.planetDestroyed = false;
		this.planet.AddListener(this);
	}

	private void Update () {
		
		// Nothing advances, not even the E shortcut, until activeGenerator is set.
		if(!activeGenerator)
			return;
		
		// E forces completion at once while the level is still on; setting complete keeps the
		// countdown branch below from also firing.
		if(Input.GetKeyDown(KeyCode.E) && !complete && !planetDestroyed){
			this.timeCounter = this.maxTime;
			this.complete = true;
			PlanetCompleted();
		}
		
		if (!complete && !planetDestroyed) {
			if (this.timeCounter < this.maxTime) {
				this.timeCounter += Time.deltaTime;
			} else {
				this.complete = true;
				PlanetCompleted();
				planet.Health = float.MaxValue;
			}
		}
	}
	
	/// <summary>
	/// Returns a fraction, not a percent: 40 of 80 seconds gives 0.5.
	/// </summary>
	public float GetCompletionPercentage(){
		return this.timeCounter / this.maxTime;
	}
	
	public void PlanetCompleted() {
		StartCoroutine(End());
	}
	
	IEnumerator End(){
		// Listeners hear of completion only 2.5 seconds after it is triggered.
		yield return new WaitForSeconds(2.5f);
		
		if (planet.Data != null)
			planet.Data.IsComplete = EPlanetState.Won;
		
		NotifyPlanetCompleted ();
	}
	
	#region "Listener"
	public void AddListener (IExtractorListener listener) {
		listeners.Add (listener);
	}
	
	public void RemoveListener (IExtractorListener listener) {
		listeners.Remove (listener);
	}
	
	private void NotifyPlanetCompleted () {
		foreach (IExtractorListener listener in listeners) {
			listener.LevelComplete();
		}
	}
	
	private void NotifyQuartzAcquired () {
		foreach (IExtractorListener listener in listeners) {
			listener.QuartzAcquired();
		}
	}
	
	private void NotifyQuartzChanged () {
		foreach (IExtractorListener listener in listeners) {
			listener.QuartzChanged();
		}
	}
	
	private void NotifyMetalAcquired () {
		foreach (IExtractorListener listener in listeners) {
			listener.MetalAcquired();
		}
	}
	
	
	public void MeteorDestroyed (Meteor meteor, GameObject collider) {
		// Metal counts only before completion, only when the other collider is not a meteor, and
		// only when the meteor carries some metal.
		if (!complete && !collider.gameObject.CompareTag (ETags.Meteor.ToString()) && meteor.MetalQty > 0) {
			metal += meteor.MetalQty;
			NotifyMetalAcquired();
			
		}
	}
	public void MeteorHit (Meteor meteor, GameObject collider) {
	}
	
	public void PlanetHit (Planet planet){
	}
	
	public void PlanetSelected () {
	}
	
	public void PlanetDestroyed () {
		Planet.Data.IsComplete = EPlanetState.Lost;
		DataManager.Instance.SaveUser ();
		// Setting this stops the countdown in Update, so the level can no longer be won by time.
		planetDestroyed = true;
	}
	#endregion
	
	public float TimeCounter{
		get{
			return this.timeCounter;
		}
		
		set{
			this.timeCounter = value;
		}
	}
	
	public float MaxTime{
		get{
			return this.maxTime;
		}
		set {
			this.maxTime = value;
		}
	}
	
	public int Metal{
		get{
			return this.metal;
		}
		set {
			// Writes after completion are ignored.
			if(!complete)
				this.metal = value;
		}
	}
	
	public int Quartz{
		get{ return quartz; }
		set { 
			// Listeners hear QuartzChanged only when the value actually differs.
			var hasChanged = value != this.quartz;
			quartz = value;
			
			if(hasChanged)
				NotifyQuartzChanged();
		}
	}
	
	public void AddQuart()
	{
		quartz++;
		// Unlike the Quartz setter, this raises QuartzAcquired and not QuartzChanged.
		NotifyQuartzAcquired();
	}
	
	public static Extractor Instance{
		get {return instance;}
	}
	
	public Planet Planet{
		get{
			return this.planet;
		}
	}
}
