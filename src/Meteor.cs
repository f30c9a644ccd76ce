/*
 * A falling meteor: it accelerates toward its target (the planet unless something sets another),
 * takes damage from weapons and other meteors, and tells its listeners when it is hit and, once,
 * when it is destroyed. Hitting the planet only destroys it (the planet takes the damage).
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent( typeof( Rigidbody ) )]
public class Meteor : MonoBehaviour {

	public float health;
	public float scale;		// tamano del meteoro entero
	public float acceleration;
	public int metalQty;

	private GameObject target;
	private bool exploded = false;
	private List<IMeteorListener> listeners = new List<IMeteorListener>();

	void Awake() {
		target = GameObject.FindGameObjectWithTag( ETags.Planet.ToString() );
		if( Extractor.Instance != null )
			AddListener( Extractor.Instance );
	}

	void Update() {
		if( target != null )
			rigidbody.AddForce( ( target.transform.position - transform.position ).normalized * acceleration );
	}

	void OnCollisionEnter( Collision collision ) {
		if( collision.gameObject.CompareTag( ETags.Planet.ToString() ) ) {
			exploded = true;
			Explosion();
			Destroy( gameObject );
		}
		else if( collision.gameObject.CompareTag( ETags.Meteor.ToString() ) ) {
			if( DataManager.Instance.SoundFX ) {
				AudioClip[] bumps = Control.Instance.bumpAS;
				audio.clip = bumps[Random.Range( 0, bumps.Length )];
				audio.Play();
			}
			TakeDamage( collision.gameObject.GetComponent<Meteor>().scale, collision.gameObject );
		}
	}

	public void AddListener( IMeteorListener listener ) {
		if( !listeners.Contains( listener ) )
			listeners.Add( listener );
	}

	public void TakeDamage( float damage, GameObject collider ) {
		health -= damage;
		foreach( IMeteorListener l in listeners )
			l.MeteorHit( this, collider );
		if( health <= 0 )
			ExplodeMeteor( true, collider );
	}

	/// <summary>
	/// Destruye el meteoro avisando a los observadores una sola vez
	/// </summary>
	/// <param name="explosion">Si se muestra la explosion (no si se lo traga una bomba)</param>
	public void ExplodeMeteor( bool explosion, GameObject collider ) {
		if( exploded )
			return;
		exploded = true;
		foreach( IMeteorListener l in listeners )
			l.MeteorDestroyed( this, collider );
		if( explosion )
			Explosion();
		Destroy( gameObject );
	}

	// Deja la explosion (con su sonido) donde estaba el meteoro
	private void Explosion() {
		Control control = Control.Instance;
		GameObject expl = (GameObject) Instantiate( control.explosion, transform.position, Quaternion.identity );
		expl.transform.localScale = transform.localScale;
		if( DataManager.Instance.SoundFX ) {
			AudioClip[] clips = GetComponent<Comet>() != null ? control.cometAS : control.explosionsAS;
			expl.audio.clip = clips[Random.Range( 0, clips.Length )];
			expl.audio.Play();
		}
		Destroy( expl, 2f );
	}

	public GameObject Target {
		get { return target; }
		set { target = value; }
	}

	public int MetalQty {
		get { return metalQty; }
	}
}
