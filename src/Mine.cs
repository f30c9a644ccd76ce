/*
 * Runs a mine: it flies until a meteor hits it or Explode is called, then becomes a growing
 * translucent trigger sphere. While growing it damages meteors inside it and sets off unexploded
 * mines it reaches, so explosions chain, and it is destroyed once its scale nears
 * scopExplosionRadius.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]
public class Mine : MonoBehaviour {

	public GameObject clusterBomb;
	public GameObject homming;

	public float orbitDistance;
	public GameObject planet;
	public float damage;
	public float scopExplosionRadius;
	public Sprite explosion;

	bool exploted;

	public AudioClip[] clipsLaunch;
	public AudioClip[] clipsExplode;

	// Use this for initialization
	void Start () {
		if(DataManager.Instance.SoundFX){
			audio.clip = clipsLaunch[Random.Range(0, clipsLaunch.Length)];
			audio.Play();
		}

		planet = GameObject.FindGameObjectWithTag("Planet");
		Physics.IgnoreLayerCollision(gameObject.layer, (int)ELayers.Satellites);
	}
	
	// Update is called once per frame
	void Update () {
		if(exploted){
			// Lerp covers a fixed share of the remaining gap each frame, so growth slows near the
			// target; the 0.2 margin below lets it end.
			transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * scopExplosionRadius, Time.deltaTime * 2);
		}
		if(transform.localScale.x >= scopExplosionRadius - 0.2){
			Destroy(gameObject);
		}

	}

	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.CompareTag(ETags.Meteor.ToString()))
		{
			rigidbody.isKinematic = true;
			col.gameObject.GetComponent<Meteor>().TakeDamage(damage,gameObject);
			Explode();
		}
	}

	void OnTriggerStay(Collider c)
	{
		if(exploted){
			if (c.gameObject.CompareTag(ETags.Meteor.ToString()))
			{
				// Scaled by deltaTime, so a meteor loses about damage*2 per second while inside.
				c.gameObject.GetComponent<Meteor>().TakeDamage(damage * 2 * Time.deltaTime,gameObject);
			}else if(c.gameObject.CompareTag(ETags.Mine.ToString()) && !c.gameObject.GetComponent<Mine>().exploted){
				// Shrinking the distance by 20% lets a mine count as reached slightly before half
				// the blast's scale covers its centre.
				float dist = Vector3.Distance(transform.position, c.transform.position) * 0.8f;
				if(dist <= transform.localScale.x/2){
					c.gameObject.GetComponent<Mine>().Explode();
				}
			}
		}

	}

	public void Explode(){
		// The guard keeps chained or repeated calls from replaying the sound or spawning cluster
		// bombs again.
		if(exploted) return;

		Destroy(collider);

		HomingDevice hd = GetComponentInChildren<HomingDevice>();
		if(hd != null)
			Destroy(hd);

		if(DataManager.Instance.SoundFX){
			audio.clip = clipsExplode[Random.Range(0, clipsExplode.Length)];
			audio.Play();
		}

		ClusterDevice cd = GetComponent<ClusterDevice>();
		if(cd != null){
			cd.SetBombs();
		}

		Destroy(GetComponent<Animator>());

		exploted = true;

		transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		sr.color = new Color(1, 240/255f,115/255f,0.5f);
		sr.sprite = explosion;

		SphereCollider sc = gameObject.AddComponent<SphereCollider>();
		sc.isTrigger = true;

		rigidbody.isKinematic = true;
	}


}
