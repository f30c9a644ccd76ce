using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Top level object responsible for generating the game's meteors.
public class MeteorGenerator : MonoBehaviour, IMeteorListener
{
    //Prefabs for different kinds of meteors
    public GameObject smallMeteorPrefab;

    public GameObject midMeteorPrefab;
    public GameObject largeMeteorPrefab;
    public GameObject cometPrefab;

    //Probabilities for the meteors to appear
    public float smallChance;

    public float midChance;
    public float largeChance;

    //Set to true while meteors are being generated.
    private bool activeGenerator;

    //Curernt number of meteors
    private volatile int meteorCount;

    public List<GameObject> meteorz;

    //Dictionary to quickly access each meteor's prefab given the meteor type.
    private Dictionary<EMeteor, GameObject> meteorzDictionary;

    //Delay between each meteor appearing.
    public float timeDelta;

    public float minInitialForce;
    public float maxInitialForce;
    public float maxTiltAngle;

    public bool pointToPlanet;

    public float acceleration;

    public Vector3 defaultDirection;

    private GameObject meteors;

    public Rect visibleArea;

    public int minQuadrant = 1;
    public int maxQuadrant = 4;

    private List<IGeneratorListener> listeners = new List<IGeneratorListener>();

    // Init Meteor dictionary and parent meteor folder
    private void Awake()
    {
        meteorz = new List<GameObject>();
        SetVisibleArea();
        meteors = new GameObject("Meteors");
        meteorzDictionary = new Dictionary<EMeteor, GameObject>();
        meteorzDictionary.Add(EMeteor.small, smallMeteorPrefab);
        meteorzDictionary.Add(EMeteor.medium, midMeteorPrefab);
        meteorzDictionary.Add(EMeteor.large, largeMeteorPrefab);
        meteorzDictionary.Add(EMeteor.comet, cometPrefab);
    }

    //Get the visible area of the camera parent to resize the background collider.
    private void SetVisibleArea()
    {
        visibleArea = CameraHelper.GetOrthogonalCameraVisibleArea(transform.parent.GetComponent<Camera>());
        ((BoxCollider)collider).size = new Vector3(visibleArea.width * 1.2f, visibleArea.height * 1.2f, 0.5f);
    }

    // Add generator listener
    public void AddGeneratorListener(IGeneratorListener listener)
    {
        if (!listeners.Contains(listener))
        {
            listeners.Add(listener);
        }
    }

    // Remove generator listener
    public void RemoveGeneratorListener(IGeneratorListener listener)
    {
        listeners.Remove(listener);
    }

    // Notify new meteor
    public void NotifyNewMeteor(GameObject meteor)
    {
        meteorCount++;
        foreach (IGeneratorListener l in listeners)
        {
            l.MeteorGenerated(meteor);
        }
    }

    // Notify the generator was activated or deactivated
    public void NotifyActivateGenerator(bool activated)
    {
        foreach (IGeneratorListener l in listeners)
        {
            l.GeneratorActivated(activated);
        }
    }

    //Coroutine to instanticate meteors every timeDelta seconds.
    public IEnumerator MeteorInstantiator()
    {
        while (activeGenerator)
        {
            InstantiateMeteor();
            yield return new WaitForSeconds(timeDelta);
        }
    }

    // Meteor will appear from any valid quadrant.
    public GameObject InstantiateMeteor()
    {
        float random = Random.Range(0f, 1f);
        EMeteor meteor;
        float d = smallChance;
        if (d >= random)
        {
            meteor = EMeteor.small;
        }
        else
        {
            d += midChance;
            if (d >= random)
            {
                meteor = EMeteor.medium;
            }
            else
            {
                d += largeChance;
                if (d >= random)
                {
                    meteor = EMeteor.large;
                }
                else
                {
                    meteor = EMeteor.comet;
                }
            }
        }
        return InstantiateMeteor(meteor);
    }

    // Meteor will appear from any valid quadrant.
    public GameObject InstantiateMeteor(EMeteor meteor)
    {
        Vector3 position = Rad2Pos(meteorzDictionary[meteor].transform.localScale.x,
                                   (EQuadrants)Random.Range(minQuadrant, maxQuadrant + 1));
        return InstantiateMeteorAt(meteor, position);
    }

    //Meteor will use a specific quadrant
    public GameObject InstantiateMeteor(EMeteor meteor, EQuadrants quadrant)
    {
        Vector3 position = Rad2Pos(meteorzDictionary[meteor].transform.localScale.x, quadrant);
        return InstantiateMeteorAt(meteor, position);
    }

    public GameObject InstantiateMeteorTutorial(EMeteor meteor)
    {
        Vector3 position = Rad2Pos(meteorzDictionary[meteor].transform.localScale.x, EQuadrants.Right);
        position.y = 0;
        return InstantiateMeteorAt(meteor, position);
    }

    //Actual method responsible for the instantiaton of the meteors
    public GameObject InstantiateMeteorAt(EMeteor meteor, Vector3 position)
    {
        var instance = (GameObject)Instantiate(meteorzDictionary[meteor],
                                        position,
                                        meteorzDictionary[meteor].transform.rotation);
        instance.rigidbody.angularVelocity = Vector3.forward * Random.Range(-1f, 1f);
        instance.transform.parent = meteors.transform;
        var m = instance.GetComponent<Meteor>();
        m.acceleration = acceleration;

        AngleVelocity(instance);
        NotifyNewMeteor(instance);
        m.AddListener(this);
        meteorz.Add(instance);

        return instance;
    }

    public GameObject InstantiateComet()
    {
        return InstantiateMeteor(EMeteor.comet);
    }

    private bool CheckPosition(Vector3 position, float radius)
    {
        Collider[] c = Physics.OverlapSphere(position, radius, 1 << LayerMask.NameToLayer("Meteorz"));
        return c.Length == 0;
    }

    //Convert quadrant to a position.
    private Vector3 Rad2Pos(float scale, EQuadrants quadrant)
    {
        scale /= 2;

        switch (quadrant)
        {
            case EQuadrants.Right:
                return new Vector3(visibleArea.xMax + scale, Random.Range(visibleArea.yMin, visibleArea.yMax));

            case EQuadrants.Up:
                return new Vector3(Random.Range(visibleArea.xMin, visibleArea.xMax), visibleArea.yMax + scale);

            case EQuadrants.Left:
                return new Vector3(visibleArea.xMin - scale, Random.Range(visibleArea.yMin, visibleArea.yMax));

            case EQuadrants.Down:
                return new Vector3(Random.Range(visibleArea.xMin, visibleArea.xMax), visibleArea.yMin - scale);

            default:
                return new Vector3(visibleArea.xMax + scale, visibleArea.yMax + scale);
        }
    }

    //Either angle the meteor's velocity to hit its target(planet) OR use the given default direction + random tilting.
    private void AngleVelocity(GameObject g)
    {
        Vector3 direction;
        if (pointToPlanet)
        {
            //Add a small tilt to the movement
            var qTilt = Quaternion.Euler(new Vector3(0, 0, Random.Range(-maxTiltAngle, maxTiltAngle)));
            direction = (Extractor.Instance.Planet.transform.position - g.transform.position).normalized;
            direction = qTilt * direction.normalized;
        }
        else
        {
            direction = defaultDirection;
        }

        g.rigidbody.AddForce(direction * Random.Range(minInitialForce, maxInitialForce), ForceMode.Impulse);
    }

    public int MeteorCount
    {
        get
        {
            return meteorCount;
        }
    }

    //Start/Stop coroutine
    public bool ActiveGenerator
    {
        get
        {
            return activeGenerator;
        }
        set
        {
            activeGenerator = value;
            if (activeGenerator)
            {
                StopCoroutine("MeteorInstantiator");
                StartCoroutine("MeteorInstantiator");
            }
            NotifyActivateGenerator(value);
        }
    }

    //Listener of the Meteors
    public void MeteorDestroyed(Meteor meteor, GameObject collider)
    {
        meteorz.Remove(meteor.gameObject);
        meteorCount--;
    }

    //Wrapper for setting activeGenerator to false.
    internal void EndGeneration()
    {
        ActiveGenerator = false;
        for (int i = meteorz.Count - 1; i >= 0; i--)
        {
            GameObject m = meteorz[i];
            if (m != null)
            {
                m.GetComponent<Meteor>().ExplodeMeteor(true, gameObject);
            }
        }
    }

    public void MeteorHit(Meteor meteor, GameObject collider)
    {
    }
}
