/*
 * Activates the controlled satellite a single time, when Begin is called.
 */
using UnityEngine;

public class KeepActivated : SatelliteAI {
    public override void Begin(int controlled)
    {
        Control.Instance.ActivateSatellite(controlled);
    }
}
