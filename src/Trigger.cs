/*
 * After Begin, activates the controlled satellite whenever something in mask is ahead of its aim,
 * at most once per fireRate seconds. The timer starts full, so a target seen on the first frame is
 * shot at once.
 */
using UnityEngine;


public class Trigger : SatelliteAI {

    public LayerMask mask;
    
    public float radius = 1;
    public float distance = 25;
    public float fireRate = 1;

    private bool firing;
    private int controlled;
    private float elapsed;
    

    public override void Begin (int controlled) 
    {
        this.controlled = controlled;
        firing = true;
        elapsed = fireRate;
	}

    public virtual void Update()
    {
        if (firing)
        {
            if (elapsed >= fireRate && CheckAhead())
            {
                Control.Instance.ActivateSatellite(controlled);
                elapsed = 0;
            }
            else
            {
                elapsed += Time.deltaTime;
            }


        }
    }

    bool CheckAhead()
    {
        // Turning up by the satellite's z rotation gives its facing, so rotation 0 aims straight
        // up.
        Vector3 dir = Quaternion.Euler(0, 0, Control.Instance.GetRotation(controlled)) * Vector3.up;
        RaycastHit hit;
        return Physics.SphereCast(transform.position + dir.normalized * -5f, radius, dir, out hit, distance, mask.value);
    }

}
