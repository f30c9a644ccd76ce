/*
 * The player's input in a level: while enabled, the current orbit turns toward the pointer
 * (measured around center), a press fires its satellites and a release stops a continuous one.
 * A double tap on the planet calls the quartz wave.
 */
using UnityEngine;

public class ComputerInput : MonoBehaviour {

	public static bool InputEnabled = false;
	public static Vector2 center = new Vector2( Screen.width / 2, Screen.height / 2 );
	public float doubleTapTime = .4f;

	private float lastPlanetTap = -1f;

	void Awake() {
		InputEnabled = false;
		center = new Vector2( Screen.width / 2, Screen.height / 2 );
	}

	void Update() {
		if( !InputEnabled )
			return;

		Vector2 pointer = (Vector2) Input.mousePosition - center;
		Control.Instance.RotateSatellite( Mathf.Atan2( pointer.y, pointer.x ) * Mathf.Rad2Deg - 90f );

		if( Input.GetMouseButtonDown( 0 ) ) {
			if( OnPlanet() ) {
				if( lastPlanetTap >= 0 && Time.time - lastPlanetTap <= doubleTapTime )
					Control.Instance.ActivateExplosion();
				lastPlanetTap = Time.time;
			}
			else
				Control.Instance.ActivateSatellite();
		}
		if( Input.GetMouseButtonUp( 0 ) )
			Control.Instance.DeactivateSatellite();
	}

	// Si el puntero esta sobre el planeta
	private bool OnPlanet() {
		Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );
		foreach( RaycastHit hit in Physics.RaycastAll( ray ) ) {
			if( hit.collider.CompareTag( ETags.Planet.ToString() ) )
				return true;
		}
		return false;
	}
}
