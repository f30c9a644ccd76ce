/*
 * Plays a random launch sound, damages meteors it hits, then removes its collider and visuals at
 * once while the object lives until its sound ends.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (Rigidbody))]
public class Missile : MonoBehaviour {

	public float damage;

	bool puncture = false;		// agujerear el objeto

	public AudioClip[] clips;

	// Use this for initialization
	void Start () {
		if(DataManager.Instance.SoundFX){
			audio.clip = clips[Random.Range(0, clips.Length)];
			audio.Play();
		}
		Physics.IgnoreLayerCollision(gameObject.layer, (int)ELayers.Satellites);
	}

	void OnCollisionEnter(Collision collision)
	{
		
		// Any contact except another missile removes the collider, so it hits once; meteors take
		// damage and bombs are destroyed.
		if (collision.gameObject.tag != ETags.Missile.ToString()){
			Destroy(collider);

			if (collision.gameObject.tag == ETags.Meteor.ToString())
			{
				collision.gameObject.GetComponent<Meteor>().TakeDamage(damage, gameObject);
				StartCoroutine(DestroyMissile());
			}
			else if(collision.gameObject.tag == ETags.Bomb.ToString() || collision.gameObject.tag == ETags.Missile.ToString())
			{
				Destroy(collision.collider.gameObject);
				StartCoroutine(DestroyMissile());
			}
		}
	}

	/// <summary>
	/// When Puncture makes the collider a trigger, meteors are damaged on entry without stopping
	/// the missile.
	/// </summary>
	void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.tag == ETags.Meteor.ToString())
		{
			collider.gameObject.GetComponent<Meteor>().TakeDamage(damage, gameObject);
		}
	}
	
	IEnumerator DestroyMissile(){
		Destroy(renderer);
		Destroy(GetComponent<TrailRenderer>());

		// Polls every 0.1 s so destroying the object does not cut off the sound.
		while(audio.isPlaying){
			yield return new WaitForSeconds(0.1f);
		}

		Destroy(gameObject);
	}

	public bool Puncture
	{
		get { return this.puncture; }
		set { this.puncture = value; collider.isTrigger = value;}
	}
}
