/*
 * Applies one acceleration of speed to the controlled satellite when Begin runs.
 */
using UnityEngine;

public class KeepMoving : SatelliteAI {

    public float speed;

    public override void Begin(int controlled)
    {
        Control.Instance.AccelerateSatellite(speed, controlled);
    }
}
