using UnityEngine;

public class Comet : MonoBehaviour, IMeteorListener {

    public GameObject quartzParticle;

	// Use this for initialization
	void Start () {
        GetComponent<Meteor>().AddListener(this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void MeteorDestroyed(Meteor meteor, GameObject collider)
    {
        GameObject couraca = Instantiate(quartzParticle) as GameObject;
        couraca.transform.position = transform.position;

        // Vai destruir o quartzo.
        transform.GetChild(0).gameObject.SetActive(false);
    }

    public void MeteorHit(Meteor meteor, GameObject collider)
    {
        
    }
}
