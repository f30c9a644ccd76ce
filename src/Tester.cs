/*
 * Sets up a test level from inspector values. Awake builds a planet with the chosen colour, type
 * and health, gives it to LevelSettings with the main satellite and the optional support
 * satellite, and records both as the user's last picks. Start then sets the difficulty and the
 * meteor size chances on Control's generator.
 */
using UnityEngine;

public class Tester : MonoBehaviour {

    private AdventurePlanetData planet;
    public bool supportEnabled;
    public float energy;
    public Color color;
    public EPlanetType type;
    public ESatellite mainSat;
    public ESatellite supportSat;
    public float difficulty;
    public float smallMeteorChance;
    public float mediumMeteorChance;
    public float largeMeteorChance;
    public float planetHealth;

    // Use this for initialization
    void Awake () {
        planet = new AdventurePlanetData(this.color, this.type);
        planet.Health = planetHealth;
        LevelSettings.Instance.SetStats(planet);
        LevelSettings.Instance.Satellites.Add(mainSat);
        if (supportEnabled)
        {
            LevelSettings.Instance.Satellites.Add(supportSat);
        }
        DataManager.Instance.CurrentUser.Adventure.LastSupport = supportSat;
        DataManager.Instance.CurrentUser.Adventure.LastPrimary = mainSat;
    }

    // Use this for initialization
    void Start () {
        Control.Instance.ChangeDifficulty(difficulty);
        Control.Instance.Generator.smallChance = smallMeteorChance;
        Control.Instance.Generator.midChance = mediumMeteorChance;
        Control.Instance.Generator.largeChance = largeMeteorChance;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
