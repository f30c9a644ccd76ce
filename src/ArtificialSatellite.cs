/*
 * Base for satellites that can be fired. Shoot tells every non-null listener, calls the subclass's
 * Activate and, if that succeeds and sound effects are on, plays a random clip;
 * ContinuousSatellite is excluded because it plays its own loop. Firing subclasses set Reloading
 * and reloadCounter, and Update counts the counter down by frame time and clears Reloading once it
 * reaches zero.
 */
using UnityEngine;

public abstract class ArtificialSatellite: Satellite {
	
	public AudioClip[] clips;

	public float reloadTime, reloadCounter;
	private bool reloading = false;

	public abstract bool Activate();
	public abstract ESatellite GetSatelliteEnum();

	public void PlayClip(){
		// Random.Range with ints excludes the upper bound, so any index of clips can come up;
		// clips must not be empty.
		GetComponent<AudioPool>().PlayClip(clips[Random.Range(0,clips.Length)]);
	}

	public override void Start ()
	{
		base.Start ();
	}
	public virtual void Update(){
		if (reloading) {
			reloadCounter-= Time.deltaTime;
			if(reloadCounter <= 0){
				Reloading = false;
			}
		}
	}
	public void SetRotation ()
	{
		transform.up = transform.position.normalized;
	}
	/// <summary>
	/// Shoot the specified weapon.
	/// </summary>
	public bool Shoot ()
	{
		NotifySatelliteShot ();
		bool ret = Activate ();
		if (ret && !(this is ContinuousSatellite) && DataManager.Instance.SoundFX) {
			GetComponent<AudioPool>().PlayClip(clips[Random.Range(0,clips.Length)]);
		}
		return ret;
	}

	#region Getters and Setters
	/// <summary>
	/// Gets a value indicating whether this <see cref="ArtificialSatellite"/> is reloading
	/// </summary>
	/// <value><c>true</c> if reloading; otherwise, <c>false</c>.</value>
	public bool Reloading {
		get {
			return reloading;
		}
		set {
			reloading = value;
		}
	}
	#endregion


	public void DestroySatellite(){
		Destroy (this.gameObject);
	}
	
	#region Listener Management
	private void NotifySatelliteShot(){
		foreach (var listener in listeners) {
			if(listener != null) listener.SatelliteShot(this);
		}
	}
	#endregion

}
