/*
 * Steers a satellite toward the most urgent meteor inside its trigger sphere. Once Begin has run,
 * the trigger callbacks compare each overlapping meteor against the current target by a weighted
 * score. Update then turns the controlled satellite toward the target's bearing each frame, either
 * instantly or by lerping.
 */
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class Aim : SatelliteAI {

    public float distancePriority = 1;
    public float directionPriority = 1;
    public float speedPriority = 1;
    public float chooseClosestPriority;
    public float lerpSpeed = 2f;

    public float minDistance;
    public float maxDistance;
    public float minSpeed;
    public float maxSpeed;


    public bool jump;

    private Meteor target;
    private bool aiming;
    private int controlled;

    public override void Begin(int controlled)
    {
        this.controlled = controlled;
        aiming = true;
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (aiming && target)
        {
            float rot = Pos2Deg(target.transform.position);
            if (jump)
            {
                Control.Instance.JumpRotateSatellite(rot, controlled);
            }
            else
            {
                Control.Instance.LerpRotateSatellite(rot, lerpSpeed, controlled);
            }
        }
	}

    /// <summary>
    /// Dada uma posição no espaço, retorna o angulo para o qual ele está rotacionado
    /// em relação a esta posição.
    /// </summary>
    private float Pos2Deg(Vector3 position)
    {
        Vector3 distance = position - transform.position;
        // Atan2 measures from +x, so subtracting 90 makes 0 mean straight up; a meteor directly
        // above gives 90 - 90 = 0.
        return (Mathf.Atan2(distance.y, distance.x) * Mathf.Rad2Deg) - 90;
    }

    void OnTriggerEnter(Collider other)
    {
        if (aiming)
        {
            UpdateTarget(other);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (aiming)
        {
            UpdateTarget(other);
        }
    }

    /// <summary>
    /// update target to the meteor with the highest priority
    /// </summary>
    void UpdateTarget(Collider other)
    {
        if (other.CompareTag("Meteor"))
        {
            Meteor m = other.GetComponent<Meteor>();
            // A missing target, or one whose collider is gone, is replaced outright; otherwise
            // another meteor must score strictly higher to take over.
            if (!target || !target.collider || (target != m && MeasurePriority(m) > MeasurePriority(target)))
            {
                target = m;
            }
        }
    }

    float MeasurePriority(Meteor m)
    {
        float pondDist = PonderateDistance((m.transform.position - transform.position).magnitude);
        float pondDirec = PonderateDirection(m);
        float pondSpeed = PonderateSpeed(m.rigidbody.velocity.magnitude);
        float pondClos = PonderateCloseness(Pos2Deg(m.transform.position));
        float pondTotal = (pondDist * distancePriority) + (pondDirec * directionPriority) + (pondSpeed * speedPriority) + (pondClos * chooseClosestPriority);
        float pondQuant = distancePriority + directionPriority + speedPriority + chooseClosestPriority;
        // Weighted scores are averaged over the weights and scaled by 100; with all four weights 1
        // and scores summing to 2, this gives 2 * 10 / 4 * 10 = 50.
        return (pondTotal * 10 / pondQuant) * 10;
    }

    float PonderateCloseness(float rot)
    {
        float last = Mathf.Max((rot + 360) % 360, Control.Instance.GetRotation() % 360);
        float first = Mathf.Min((rot + 360) % 360, Control.Instance.GetRotation() % 360);
        float difference = last-first;
        if(difference > 180)
        {
            // Takes the shorter way around the circle: 350 and 10 differ by 340, folded to 10 +
            // 360 - 350 = 20.
            difference = first + 360 - last;
        }
        // Equal angles score 1 and opposite sides score 0.
        return (180 - difference)/180;
    }

    float PonderateSpeed(float s)
    {
        // Slower meteors score higher; with minSpeed 0 and maxSpeed 10, speed 0 gives 1 and speed
        // 10 gives 0.
        return (maxSpeed - (s - minSpeed)) / (maxSpeed - minSpeed);
    }

    float PonderateDirection(Meteor m)
    {
        Vector3 velocity = m.rigidbody.velocity.normalized;
        Vector3 trajectory = (transform.position - m.transform.position).normalized;
        float angleBetween = Vector3.Angle(velocity, trajectory);
        // Scores 1 when the meteor heads straight at this satellite and 0 when it moves directly
        // away.
        return (180 - angleBetween ) / 180;
    }

    float PonderateDistance(float d)
    {
        // With minDistance 0 and maxDistance 20, a meteor 5 away scores (20 - 5) / 20 = 0.75.
        return (maxDistance - (d - minDistance)) / (maxDistance - minDistance);
    }

}
