/*
 * Declares animation event kinds and a callback interface for sprite-sheet sequence progress.
 */
using UnityEngine;

public enum MonsterAnimationEvent{
	End,
	Frame
}

public interface ISpriteSheetListener
{
	void SequenceEnded(MonsterAnimationSprite spriteSheet);
	void DisplayedFrame(int secuence, int frame, MonsterAnimationSprite spritesheet);
}
