/*
 * Runs a white-to-gray tint ping-pong on this object's material and picks its animation sequence
 * from the player's level.
 */
using UnityEngine;

public class EnergyStar : MonoBehaviour {
	public float speed;

	float counter;
	bool pong;

	// Use this for initialization
	void Start () {
		MonsterAnimationSprite mas = GetComponent<MonsterAnimationSprite>();
		// The level is truncated, so 2.7 selects sequence 2.
		int level = (int) Control.GetLevel();
		mas.SetSequence(level);

	}
	
	// Update is called once per frame
	void Update () {
		// Both branches give the same color for the same counter value, so the tint sweeps
		// continuously between white and gray, one sweep every 1/speed seconds.
		if (pong) {
			renderer.material.SetColor("_TintColor", Color.Lerp(Color.white, Color.gray, counter));
			counter += Time.deltaTime * speed;
			if (counter >= 1.0f) {
				pong = false;
			}	
		} else {
			renderer.material.SetColor("_TintColor", Color.Lerp(Color.gray, Color.white, 1-counter));
			counter -= Time.deltaTime * speed;
			if (counter <= 0.0f) {
				pong = true;
			}
		}
	}
}
