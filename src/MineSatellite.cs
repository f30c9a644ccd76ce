/*
 * Launches one copy of currentMine per shot; Start defaults currentMine to the base mine so
 * builder clones can replace it. A shot fails while reloading. Otherwise the copy is activated,
 * placed half the satellite's x scale along up (scale 2 gives 1 unit), pushed outward with
 * fireImpulseForce, and the reload countdown starts.
 */
using UnityEngine;

public class MineSatellite : ArtificialSatellite {

	public GameObject currentMine;
	public GameObject mine;

	public float fireImpulseForce;

	public override void Start(){
		base.Start ();
		if (currentMine == null)
						currentMine = mine;
	}


	private bool LaunchMine(){
		if (!Reloading) {
			GameObject _mine = Instantiate (currentMine) as GameObject;
			_mine.SetActive(true);
			_mine.transform.position = transform.position + transform.up*(transform.localScale.x/2);
			_mine.transform.rotation = transform.rotation;
			Vector3 impulseDirection = _mine.transform.position - transform.position;
			_mine.rigidbody.AddForce(impulseDirection.normalized * fireImpulseForce,
			                         ForceMode.Impulse);
			this.Reloading = true;
			this.reloadCounter = reloadTime;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Activate turret's Special Abilitie
	/// </summary>
	public override bool Activate(){
		return LaunchMine();
	}
	
	public override ESatellite GetSatelliteEnum(){
		return ESatellite.Mine;
	}

}
