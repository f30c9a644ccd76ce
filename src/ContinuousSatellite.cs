/*
 * Base for satellites that stay on after firing. Clips form groups of three: Activate picks a
 * random group and loops its second clip, and Deactivate stops that audio and plays the group's
 * third clip. Update replaces the base countdown; while active, it only resets a counter below
 * reloadTime to zero.
 */
using UnityEngine;

 
public abstract class ContinuousSatellite : ArtificialSatellite {
	
	protected bool activatedSatellite = false;
	private int sequence;
	public abstract bool TurnOn();
	
	public virtual void Deactivate(){
		reloadCounter = 0f;
        if (DataManager.Instance.SoundFX)
        {
            GetComponent<AudioPool>().StopLastAudio();
            GetComponent<AudioPool>().PlayClip(clips[sequence * 3 + 2]);
        }
    }

	public override bool Activate ()
	{
		bool activate = TurnOn();
		if (activate && DataManager.Instance.SoundFX) {
			sequence = Random.Range(0,clips.Length/3);
			GetComponent<AudioPool>().Loopable(true);
			GetComponent<AudioPool>().PlayClip(clips[sequence * 3 + 1]);
		}
		return activate;
	}
	public override void Update ()
	{
		 
		if (activatedSatellite && reloadCounter < reloadTime) {
			reloadCounter = 0.0f;
		}
	}
}
