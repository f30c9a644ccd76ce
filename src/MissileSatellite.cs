/*
 * Fires a fan of copies of currentMissile, missiles copies per shot; Start defaults currentMissile
 * to the base missile and makes the "Missiles" object that parents them. A volley fails while
 * reloading; otherwise it starts the reload countdown after firing.
 */
using UnityEngine;

public class MissileSatellite : ArtificialSatellite {



	public GameObject currentMissile;
	public GameObject missile;

	public float fireImpulseForce;
	public int missiles;
	public float angleRange = 30;

	private GameObject gmissiles;

	public static bool homingDevice = false;



	public override void Start(){
		base.Start ();
		if (currentMissile == null)
						currentMissile = missile;
		gmissiles = new GameObject ("Missiles");
		Reloading = false;
	}


	private bool FireMissile(){
		if (Reloading) {
			return false;
		}
		float angle = angleRange / missiles;

		for(int i = 0; i< missiles ; i++){
			// Missiles are spaced angleRange/missiles apart around -90°: a range of 30 with 3
			// missiles gives -80°, -90° and -100° from -right, each placed one unit out.
			Quaternion q = Quaternion.AngleAxis(-angle*i+(-90+angleRange/2-angle/2),Vector3.forward);
			Vector3 v = q*(transform.right*-1);

			GameObject _missile = Instantiate (currentMissile) as GameObject;
			_missile.SetActive(true);
			_missile.transform.position = transform.position + v;
			Vector3 impulseDirection = _missile.transform.position - transform.position;
			// Turns the missile so its up axis points along its outward direction.
			_missile.transform.Rotate(Vector3.forward,Mathf.Atan2(impulseDirection.y, impulseDirection.x)*Mathf.Rad2Deg-90);
			_missile.rigidbody.AddForce(impulseDirection.normalized * fireImpulseForce,
			                            ForceMode.Impulse);
			_missile.transform.parent = gmissiles.transform;
		}
		this.Reloading = true;
		this.reloadCounter = reloadTime;
		return true;
	}

	/// <summary>
	/// Activate turret's Special Abilitie
	/// </summary>
	public override bool Activate(){
		return FireMissile();
	}

	public override ESatellite GetSatelliteEnum(){
		return ESatellite.Missile;
	}
}
