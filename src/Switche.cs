/*
 * After Begin, keeps the controlled satellite activated while something in mask lies ahead of its
 * aim and deactivates it when nothing does. Calls are made only when that state changes.
 */
using UnityEngine;

public class Switche : SatelliteAI {

    public LayerMask mask;
    public float radius = 1;
    public float distance = 25;

    private bool firing;
    private int controlled;
    private bool on;
    

    public override void Begin (int controlled) 
    {
        this.controlled = controlled;
        firing = true;
	}

    public virtual void Update()
    {
        if (firing)
        {
            if (!on && CheckAhead())
            {
                Control.Instance.ActivateSatellite(controlled);
                on = true;
            }
            else if(on && !CheckAhead())
            {
                Control.Instance.DeactivateSatellite(controlled);
                on = false;
            }
        }
    }

    bool CheckAhead()
    {
        Vector3 dir = Quaternion.Euler(0, 0, Control.Instance.GetRotation(controlled)) * Vector3.up;
        RaycastHit hit;
        // The cast starts 5 units behind the satellite along its aim, so colliders already
        // touching it are still swept, and it travels distance units from there.
        return Physics.SphereCast(transform.position + dir.normalized * -5f, radius, dir, out hit, distance, mask.value);
    }

}
