/*
 * A sprite sheet of sequences, one sprite each: SetSequence shows the chosen one on the object's
 * SpriteRenderer. Sequences past the last show the last.
 */
using UnityEngine;

public class MonsterAnimationSprite : MonoBehaviour {

	public Sprite[] sequences;

	public void SetSequence (int sequence) {
		GetComponent<SpriteRenderer>().sprite = sequences[Mathf.Clamp(sequence, 0, sequences.Length - 1)];
	}
}
