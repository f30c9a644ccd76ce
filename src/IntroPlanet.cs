/*
 * Tints an intro planet with either the inspector colour or a random palette colour, and spins it
 * about Z at a random rate.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class IntroPlanet : MonoBehaviour {

    public Color color;
    public bool randomColor;

    public GameObject ship;
    public GameObject stargen;
    private AudioSource source;
    public AudioClip explosion; 
    private float rot;

    void Start(){
        if (randomColor){
            // The palette colour is halved in brightness, and alpha is reset to 1 so the planet
            // stays opaque.
            Color c = MeteorzHelper.colors[Random.Range(0,MeteorzHelper.colors.Length)] * 0.5f;
            c.a = 1;
            renderer.material.SetColor("_TintColor", c);
        }
        else{
            renderer.material.SetColor("_TintColor", color);
        }
        // Degrees per second, between 3 and 10.
        rot = Random.Range(3f,10f);
    }

    void Update(){
        transform.Rotate(new Vector3(0, 0, rot * Time.deltaTime));
    }
}
