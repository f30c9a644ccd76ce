/*
 * Starts the tutorial level: once the orbits are ready it enables the input and brings a first
 * meteor in front of the planet; the player's first shot starts the level.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour, IControlListener {

	private static Tutorial instance;
	public EMeteor firstMeteor = EMeteor.small;

	public static Tutorial Instance {
		get { return instance; }
	}

	void Awake() {
		instance = this;
	}

	void Start() {
		Control.Instance.AddControlListener( this );
	}

	public void SatelliteReady() {
		Control.Instance.ActivateInput( true );
		Control.Instance.Generator.InstantiateMeteorTutorial( firstMeteor );
	}

	public void SatelliteActivate() {
		Control.Instance.StartLevel();
	}

	public void WaveActivate() {
	}
}
