/*
 * Scrolls this renderer's texture sideways by speed texture widths per second.
 */
using UnityEngine;

public class IntroMovingBackground : MonoBehaviour {
    public float speed;
    float offset;
    Material m;
    void Start(){
        // A private copy, so other renderers that share the material do not scroll.
        m = (Material)Instantiate(renderer.material);
        renderer.material = m;
    }

    void Update(){
        offset = (offset + Time.deltaTime * speed) % 1;
        m.SetTextureOffset("_MainTex", new Vector2(offset, 0f));
    }
}
