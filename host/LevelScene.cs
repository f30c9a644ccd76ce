// Scenes "Level" and "Tutorial", and the test level (a host start option): the level as its Unity
// scenes hold it - camera with the Control, planet, extractor, orbits, meteor prefabs, AI and GUI.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static class LevelScene
{
    /// <summary>The level the planet selector's Play loads (LevelSettings holds the planet and satellites).</summary>
    public static void Build() => BuildLevel();

    /// <summary>The first Play: a small-meteor planet and one Missile satellite, set by a Tester before
    /// Control wakes; the Tutorial starts the level after the first shot.</summary>
    public static void BuildTutorial()
    {
        // The Tester adds to LevelSettings: start from none, as the first play does.
        LevelSettings.Instance.ClearStats();
        GameObject go = Make("Tutorial");
        Tester tester = Add<Tester>(go);
        tester.mainSat = ESatellite.Missile;
        tester.type = EPlanetType.SmallMeteorz;
        tester.color = MeteorzHelper.colors[1];
        tester.planetHealth = 0.5f;
        tester.smallMeteorChance = 0.85f;
        tester.mediumMeteorChance = 0.15f;
        Add<Tutorial>(go);
        BuildLevel();
    }

    const string TestUsage =
        "Usage: --test-level MAIN [SUPPORT] [--planet TYPE] [--difficulty D] [--chances SMALL MEDIUM LARGE] [--health H]";

    /// <summary>With "--test-level ..." among the start arguments, builds the level from a Tester set
    /// by them and loads it; otherwise does nothing.</summary>
    public static void StartTest(string[] args)
    {
        int at = Array.IndexOf(args, "--test-level");
        if (at < 0) return;
        Action<Tester> set = t =>
        {
            t.type = EPlanetType.MediumMeteorz;
            t.color = MeteorzHelper.colors[0];
            t.planetHealth = 0.5f;
            t.smallMeteorChance = 0.4f;
            t.mediumMeteorChance = 0.3f;
            t.largeMeteorChance = 0.2f;
        };
        try
        {
            ESatellite main = Parse<ESatellite>(args[at + 1]);
            set += t => t.mainSat = main;
            for (int i = at + 2; i < args.Length; i++)
            {
                string value = args[i];
                switch (value)
                {
                    case "--planet":
                        EPlanetType type = Parse<EPlanetType>(args[++i]);
                        set += t => t.type = type;
                        break;
                    case "--difficulty":
                        float difficulty = Number(args[++i]);
                        set += t => t.difficulty = difficulty;
                        break;
                    case "--health":
                        float health = Number(args[++i]);
                        set += t => t.planetHealth = health;
                        break;
                    case "--chances":
                        float small = Number(args[++i]), medium = Number(args[++i]), large = Number(args[++i]);
                        set += t => { t.smallMeteorChance = small; t.mediumMeteorChance = medium; t.largeMeteorChance = large; };
                        break;
                    default:
                        ESatellite support = Parse<ESatellite>(value);
                        set += t => { t.supportSat = support; t.supportEnabled = true; };
                        break;
                }
            }
        }
        catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
        {
            Console.WriteLine(TestUsage + "\nSatellites: " + string.Join(", ", Enum.GetNames(typeof(ESatellite))) +
                "; planet types: " + string.Join(", ", Enum.GetNames(typeof(EPlanetType))));
            return;
        }
        Simulation.RegisterScene("Test Level", () => BuildTest(set));
        Simulation.LoadNow("Test Level");
    }

    /// <summary>The level with a Tester whose inspector values are set first (made first, so it wakes before Control).</summary>
    public static void BuildTest(Action<Tester> set)
    {
        LevelSettings.Instance.ClearStats();
        set(Add<Tester>(Make("Tester")));
        BuildLevel();
    }

    static T Parse<T>(string name) where T : struct => (T)Enum.Parse(typeof(T), name, true);

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void BuildLevel()
    {
        // Camera, with the Control as its child: its box trigger (sized by the generator to the
        // visible area) sits on the game plane z = 0.
        GameObject cam = MainCamera(new Vector3(0, 0, -10), 10).gameObject;

        GameObject controlGO = Make("Control", cam);
        controlGO.transform.localPosition = new Vector3(0, 0, 10);
        Add<BoxCollider>(controlGO).isTrigger = true;
        Control control = Add<Control>(controlGO);
        MeteorGenerator generator = controlGO.GetComponent<MeteorGenerator>();
        control.cameraGO = cam;
        control.satelliteOffset = 1.5f;
        control.rotationSpeed = 1;
        control.explosionsAS = Clips("Explosion", 3);
        control.cometAS = Clips("Comet explosion", 2);
        control.bumpAS = Clips("Bump", 2);

        // The planet and the extractor holding it.
        GameObject planet = Make("Planet");
        planet.tag = "Planet";
        planet.transform.localScale = Vector3.one * 3;
        Add<SphereCollider>(planet).radius = 0.5f;
        Add<Renderer>(planet);
        Add<Planet>(planet);
        control.planet = planet;
        Add<Extractor>(Make("Extractor")).planet = planet.GetComponent<Planet>();

        // The orbit lines, shown and grown by the scene intro.
        GameObject orbits = Make("Orbits");
        Add<Canvas>(orbits);
        for (int i = 1; i <= 2; i++)
        {
            GameObject line = Image("Orbit " + i, orbits).gameObject;
            Add<Rigidbody>(line).useGravity = false;
            Add<Renderer>(line);
        }
        orbits.SetActive(false);
        control.orbitsGO = orbits;

        // Effects: a meteor's explosion, the orbit (quartz wave) explosion, the planet's particles.
        GameObject explosion = Prefab("Explosion");
        Add<AudioSource>(explosion);
        Add<ParticleSystem>(explosion);
        control.explosion = explosion;
        control.orbitExplosion = Prefab("Orbit Explosion");
        Add<ParticleSystem>(control.orbitExplosion);
        control.particles = Make("Particles");
        Add<ParticleSystem>(control.particles);
        control.particles.SetActive(false);

        // Meteors: sizes 1 to 2.5; a missile (damage 1) destroys a small one.
        generator.smallMeteorPrefab = Meteor("Small Meteor", 1f, 1, 10);
        generator.midMeteorPrefab = Meteor("Medium Meteor", 1.5f, 1, 25);
        generator.largeMeteorPrefab = Meteor("Large Meteor", 2.5f, 4, 60);
        GameObject comet = generator.cometPrefab = Meteor("Comet", 0.8f, 1, 0);
        Make("Quartz Crust", comet);
        GameObject quartz = Prefab("Quartz Particle");
        Add<Renderer>(quartz);
        Add<QuartzParticle>(quartz).speed = 15;
        Add<Comet>(comet).quartzParticle = quartz;
        generator.pointToPlanet = true;
        generator.defaultDirection = Vector3.left;

        AIController ai = Add<AIController>(Make("AI"));
        ai.controlled = 1;
        control.ai = ai;
        Add<ComputerInput>(Make("Input"));

        control.mainUI = Gui(planet);
        SatellitePrefabs.AddTo(control, ai);
    }

    static GameObject Meteor(string name, float size, float health, int metal)
    {
        GameObject go = Prefab(name);
        go.tag = "Meteor";
        go.layer = 9;
        go.transform.localScale = Vector3.one * size;
        Rigidbody body = Add<Rigidbody>(go);
        body.mass = 1000;
        body.useGravity = false;
        Add<SphereCollider>(go).radius = 0.5f;
        Add<Renderer>(go);
        Add<AudioSource>(go);
        Meteor meteor = Add<Meteor>(go);
        meteor.scale = size;
        meteor.health = health;
        meteor.metalQty = metal;
        return go;
    }

    /// <summary>The level's canvas and LevelGUI: play panel, pause panel, end panels (won, lost).</summary>
    static GameObject Gui(GameObject planet)
    {
        GameObject ui = Make("UI");
        Add<Canvas>(ui);
        LevelGUI gui = Add<LevelGUI>(ui);
        gui.planet = planet;
        gui.clips = Clips("GUI", 2);

        GameObject play = gui.gamePlayPanel = Make("Gameplay Panel", ui);
        gui.missionText = Text("Mission", play, "Defend the planet until the extraction ends");
        gui.healthBar = Image("Health Bar", play).gameObject;
        gui.energyBar = Image("Energy Bar", play).gameObject;
        gui.energyPercent = Text("Energy Percent", play);
        gui.metalText = Text("Metal", play, "0").gameObject;
        // The quartz counter, top left of the view: where a comet's quartz flies to.
        gui.quartzText = Text("Quartz", play, "0").gameObject;
        gui.quartzText.transform.position = new Vector3(-15, 9, 0);
        Button("Pause", play, gui.PauseClick);

        GameObject pause = gui.pausePanel = Make("Pause Panel", ui);
        Text("Title", pause, "Paused");
        Button("Resume", pause, Call(gui, "ResumeClick")).onClick.AddListener(() => pause.SetActive(false));
        gui.musicToggle = Switch("Music", pause, gui.MusicToggle);
        gui.soundToggle = Switch("SFX", pause, gui.SfxToggle);
        Button("Main Menu", pause, gui.MainMenuClick);
        pause.SetActive(false);

        GameObject end = gui.endGamePanel = Make("End Panel", ui);
        Text("Title", end, "Extraction complete");
        gui.levelBar = Make("Level Bar", end);
        Image("Bar", gui.levelBar);
        Text("Energy", gui.levelBar);
        gui.metal = Text("Total Metal", end);
        gui.newMetal = Text("New Metal", end);
        gui.quartz = Text("Total Quartz", end);
        gui.newQuartz = Text("New Quartz", end);
        gui.tips = Text("Tip", end);
        gui.endButton = Text("Text", Button("OK", end, Call(gui, "EndOkClick")).gameObject, "OK");
        Button("Main Menu", end, gui.MainMenuClick);
        end.SetActive(false);

        GameObject lost = gui.lostPanel = Make("Lost Panel", ui);
        Text("Title", lost, "The planet was destroyed");
        Button("OK", lost, Call(gui, "EndOkClick"));
        Button("Main Menu", lost, gui.MainMenuClick);
        lost.SetActive(false);
        return ui;
    }

    /// <summary>A button showing an on/off state: a click calls the handler and flips the toggle,
    /// and setting the toggle calls nothing (as the menu's switches).</summary>
    static GameObject Switch(string name, GameObject parent, UnityEngine.Events.UnityAction onClick)
    {
        GameObject go = Button(name, parent, onClick).gameObject;
        Add<Toggle>(go);
        return go;
    }
}
