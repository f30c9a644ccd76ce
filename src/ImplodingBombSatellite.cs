/*
 * Fires one copy of currentBomb per shot; Start defaults currentBomb to the base bomb so builder
 * clones can replace it. A shot fails while reloading; otherwise it spawns 0.5 units along up,
 * pushes outward with fireImpulseForce and starts the reload countdown.
 */
using UnityEngine;

public class ImplodingBombSatellite : ArtificialSatellite {
	
	public float fireImpulseForce;
	public GameObject bomb;
	public GameObject currentBomb;
	
	public override void Start(){
		base.Start ();
		if (currentBomb == null)
			currentBomb = bomb;
	}
	
	
	private bool FireBomb(){
		if (Reloading) {
			return false;
		}
		GameObject _bomb = Instantiate (currentBomb) as GameObject;
		_bomb.transform.position = transform.position + transform.up*0.5f;
		_bomb.transform.rotation = transform.rotation;
		// The copy must be activated because builder templates are kept inactive.
		_bomb.SetActive(true);
		Vector3 impulseDirection = _bomb.transform.position - transform.position;
		_bomb.rigidbody.AddForce(impulseDirection.normalized * fireImpulseForce,
		                         ForceMode.Impulse);
		this.Reloading = true;
		this.reloadCounter = reloadTime;
		return true;
	}
	
	/// <summary>
	/// Activate turret's Special Abilitie
	/// </summary>
	public override bool Activate(){
		return FireBomb();
	}
	
	public override ESatellite GetSatelliteEnum(){
		return ESatellite.Imploding;
	}
}
