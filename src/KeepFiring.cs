/*
 * Activates the controlled satellite repeatedly after Begin, with fireRate seconds between
 * activations; shootOnStart pre-fills the timer so the first shot comes on the first frame.
 */
using UnityEngine;

public class KeepFiring : SatelliteAI {

    public float fireRate;
    public bool shootOnStart;

    private int controlled;
    private bool firing;
    private float elapsed;

    public override void Begin(int controlled)
    {
        this.controlled = controlled;
        if (shootOnStart)
        {
            elapsed = fireRate;
        }
        firing = true;
    }

	void Update () 
    {
        if (firing)
        {
            if (elapsed >= fireRate)
            {
                Control.Instance.ActivateSatellite(controlled);
                elapsed = 0;
            }
            else
            {
                // Frames that fire add no time, so each gap is slightly over fireRate.
                elapsed += Time.deltaTime;
            }
        }
	}
}
