/*
 * Drives an implosion bomb: after timeToImplode seconds it turns black, plays a random clip, and
 * each frame pulls every meteor within radius toward its centre, shrinking them as they near and
 * blowing up any within one unit. A separate coroutine ends its life after liveTime seconds,
 * stopping the particles one second early and, if explode is set, damaging meteors still in range
 * before the bomb is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent (typeof (Rigidbody))]
public class ImplodingBomb : MonoBehaviour {

	public float timeToImplode;

	bool start;

	public bool explode; // determina si explota o solo se contrae
	public float radius = 10;

	public float orbitDistance;
	public GameObject planet;

	static public  float damage;
	static public float speed = 500;

	public AudioClip[] clips;

	List<GameObject> meteors = new List<GameObject>();

	public float liveTime;


	void Awake(){
		ParticleSystem ps = GetComponent<ParticleSystem>();
		ps.Stop();
		// The particles wait the same delay as WaitToBegin, so the effect starts with the pull.
		ps.startDelay = timeToImplode;
		ps.Play();
	}


	void Start () {
		rigidbody.angularVelocity = Vector3.forward*1;
		planet = GameObject.FindGameObjectWithTag("Planet");
		Physics.IgnoreLayerCollision(gameObject.layer, (int)ELayers.Satellites);
		Physics.IgnoreLayerCollision(gameObject.layer, (int)ELayers.Asteroids);
		StartCoroutine(Implode());
		start = false;
		StartCoroutine(WaitToBegin());
	}

	IEnumerator WaitToBegin(){
		if(timeToImplode > 0)
			yield return new WaitForSeconds(timeToImplode);

		start = true;
		if(DataManager.Instance.SoundFX){
			audio.clip = clips[Random.Range(0, clips.Length)];
			audio.Play();
		}
			
		Material m = (Material)Instantiate(renderer.material);
		m.color = Color.black;
		renderer.material = m;

	}
		
	void Update () {
		if(start){
			meteors.Clear();
			Collider[] col = Physics.OverlapSphere(transform.position, radius );
			foreach(Collider c in col)
			{
				
				if (c.gameObject.CompareTag("Meteor"))
				{
					meteors.Add(c.gameObject);
					Meteor m = c.gameObject.GetComponent<Meteor>();
					m.Target = null;
					m.Target = gameObject; // si tiene una bomba de implosion la coloco como objetvo para que vaya a ella
				}
			}

			for(int i = 0; i< meteors.Count; i++){

				GameObject meteo = meteors[i];
				if(meteo == null) continue;
				if((meteo.transform.position - transform.position).magnitude < 1){

					meteo.GetComponent<Meteor>().ExplodeMeteor(false, gameObject);
					continue;
				}

				// The factor is the distance to the meteor's near edge over radius. A meteor 6
				// units away with scale 2 and radius 10 gives (6-1)/10 = 0.5, so its size becomes
				// half its Meteor.scale, applied only if smaller than now, so meteors never grow
				// back.
				float scale = ((transform.position - meteo.transform.position).magnitude - meteo.transform.localScale.x/2)/ radius;
				if(meteo.GetComponent<Meteor>().scale * scale < meteo.transform.localScale.x){

					meteo.transform.localScale = Vector3.one * meteo.GetComponent<Meteor>().scale * scale;
				}
				// Velocity is overwritten each frame rather than added to, and speed is static, so
				// all bombs share it.
				meteo.rigidbody.velocity = (transform.position - meteo.transform.position).normalized * speed * Time.deltaTime;

			}
		}

	}

	public IEnumerator Implode()
	{
		yield return new WaitForSeconds(liveTime - 1);
		ParticleSystem ps = GetComponent<ParticleSystem>();
		ps.Stop();
		yield return new WaitForSeconds(1);
		if(explode){
			Collider[] col = Physics.OverlapSphere(transform.position, radius );
			foreach(Collider c in col)
			{
				if (c.gameObject.CompareTag("Meteor"))
				{
					c.GetComponent<Meteor>().TakeDamage(damage,gameObject);
				}
			}
		}
		
		Destroy(gameObject);

	}



}
