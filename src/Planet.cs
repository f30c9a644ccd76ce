/*
 * The level's planet: its data, colour and health come from LevelSettings. Meteors hitting it
 * lower its health by their size (a comet by its whole initial health) and its listeners hear
 * each hit and, once, its destruction. It also runs the quartz wave and the no-quartz swell.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Planet : MonoBehaviour {

	public float meteorDamage = 3f;	// dano por unidad de tamano del meteoro
	public float energyPerSecond = 5f;	// energia por segundo de extraccion
	public float waveTime = .5f;
	public bool waveActive = false;

	private AdventurePlanetData data;
	private float initialHealth;
	private float health;
	private bool destroyed = false;
	private Vector3 normalScale;
	private List<IPlanetListener> listeners = new List<IPlanetListener>();

	void Awake() {
		data = LevelSettings.Instance.PlanetData;
		initialHealth = LevelSettings.Instance.HealthMultiplier * AdventurePlanetData.maxHealth;
		health = initialHealth;
		normalScale = transform.localScale;
		renderer.material.SetColor( "_TintColor", LevelSettings.Instance.Color );
	}

	void OnCollisionEnter( Collision collision ) {
		if( collision.gameObject.CompareTag( ETags.Meteor.ToString() ) ) {
			if( collision.gameObject.GetComponent<Comet>() != null )
				health -= initialHealth;
			else
				health -= meteorDamage * collision.transform.localScale.x;

			foreach( IPlanetListener l in listeners )
				l.PlanetHit( this );

			if( health <= 0 && !destroyed ) {
				destroyed = true;
				renderer.enabled = false;
				foreach( IPlanetListener l in listeners )
					l.PlanetDestroyed();
			}
		}
	}

	public void AddListener( IPlanetListener listener ) {
		if( !listeners.Contains( listener ) )
			listeners.Add( listener );
	}

	/// <summary>
	/// La ola de cuarzo: gasta un cuarzo y destruye los meteoros que se ven
	/// </summary>
	public IEnumerator ExplosionActivation( Camera camera ) {
		waveActive = true;
		Control.Instance.CallExplosion( false );

		Rect area = CameraHelper.GetOrthogonalCameraVisibleArea( camera );
		foreach( GameObject m in Control.Instance.Generator.meteorz.ToArray() ) {
			if( m != null && area.Contains( m.transform.position ) )
				m.GetComponent<Meteor>().ExplodeMeteor( true, gameObject );
		}
		yield return new WaitForSeconds( waveTime );
		waveActive = false;
	}

	/// <summary>
	/// El planeta se hincha un momento
	/// </summary>
	public IEnumerator Pump() {
		for( int i = 1; i <= 10; i++ ) {
			transform.localScale = normalScale * ( 1f + .15f * Mathf.Sin( Mathf.PI * i / 10f ) );
			yield return null;
		}
		transform.localScale = normalScale;
	}

	public AdventurePlanetData Data {
		get { return data; }
	}

	public float InitialHealth {
		get { return initialHealth; }
	}

	public float Health {
		get { return health; }
		set { health = value; }
	}

	/// <summary>
	/// Energia que da el nivel: crece con la extraccion
	/// </summary>
	public float Energy {
		get { return Extractor.Instance.TimeCounter * energyPerSecond; }
	}
}
