// The scenes Menu, Credits and StoryIntro, laid out as their Unity scenes hold them.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder creates the scene's objects through SceneKit and fills the components' public
/// fields, as an inspector would.
/// </summary>
public static class MenuScenes
{
    /// <summary>Seconds between two ads in the free version (Meteorz.adReloadtime).</summary>
    public const int AdReloadTime = 120;

    /// <summary>The menu, with the persistent object "Meteorz" (a second one destroys itself when the
    /// menu is loaded again).</summary>
    public static void BuildMenu()
    {
        SceneKit.MainCamera(Vector3.zero);

        // One object carries the free-version settings, the music manager and the ad manager. Ads
        // come every AdReloadTime seconds (120).
        GameObject persistent = SceneKit.Make("Meteorz");
        Meteorz meteorz = SceneKit.Add<Meteorz>(persistent);
        meteorz.fullVersion = false;
        meteorz.adReloadtime = AdReloadTime;
        MusicManager music = SceneKit.Add<MusicManager>(persistent);
        // Two AudioSources on the same object: one is given to music and the other to sound
        // effects, so they play independently.
        music.musicSource = SceneKit.Add<AudioSource>(persistent);
        music.soundSource = SceneKit.Add<AudioSource>(persistent);
        music.preMenu = SceneKit.Clip("Menu intro", 8f);
        music.menu = new[] { SceneKit.Clip("Menu loop", 64f) };
        music.planetSelector = new[] { SceneKit.Clip("Planet selector music 1", 90f), SceneKit.Clip("Planet selector music 2", 80f) };
        music.level = new[] { SceneKit.Clip("Level music 1", 120f), SceneKit.Clip("Level music 2", 110f), SceneKit.Clip("Level music 3", 130f) };
        music.tutorial = new[] { SceneKit.Clip("Tutorial music", 100f) };
        music.credits = new[] { SceneKit.Clip("Credits music", 75f) };
        // Sounds names the clips with numbers from 1, so this gives "Button 1" to "Button 3".
        music.buttons = Sounds("Button", 3);
        music.backButtons = Sounds("Back button", 2);
        music.planetSelect = Sounds("Planet select", 2);
        music.select = Sounds("Select", 2);
        SceneKit.Add<AdvertisingManager>(persistent);

        GameObject canvas = Canvas();
        // The Menu component sits on its own object, outside the canvas. Its handlers are bound
        // below as delegates of this instance, so it must exist before the buttons are made.
        Menu menu = SceneKit.Add<Menu>(SceneKit.Make("Menu"));
        SceneKit.Text("Title", canvas, "Meteorz");
        SceneKit.Button("Play", canvas, menu.PlayClick);
        // These fields get the Switch objects, which carry both a Button and a Toggle.
        menu.musicBtn = Switch("Music", canvas, menu.MusicClick);
        menu.fxBtn = Switch("SFX", canvas, menu.SfxClick);
        SceneKit.Button("Credits", canvas, menu.CreditsClick);
        SceneKit.Button("Rate", canvas, menu.RateClick);
        // The free panel is left active here, with its text and its full-version button inside.
        menu.freePanel = SceneKit.Make("Free Panel", canvas);
        SceneKit.Text("Free Text", menu.freePanel, "Free version: get the full version for every satellite");
        SceneKit.Button("Get full version", menu.freePanel, menu.GetFullVersion);
    }

    /// <summary>The credits: their text (MusicManager plays the credits music). No script leads back.</summary>
    public static void BuildCredits()
    {
        // The credits hold only a camera and two texts. Without a button, Commands' "click" finds
        // nothing to press in this scene.
        SceneKit.MainCamera(Vector3.zero);
        GameObject canvas = Canvas();
        SceneKit.Text("Title", canvas, "Credits");
        SceneKit.Text("Credits Text", canvas, "Design, code, art and music by the Meteorz team. Thanks for playing!");
    }

    /// <summary>The story intro: captions, resource icons and logo over five camera stops.</summary>
    public static void BuildStoryIntro()
    {
        // Five camera positions 30 units apart along x, all at z -10.
        var stops = new[] { new Vector3(0, 0, -10), new Vector3(30, 0, -10), new Vector3(60, 0, -10), new Vector3(90, 0, -10), new Vector3(120, 0, -10) };
        GameObject camera = SceneKit.MainCamera(stops[0]).gameObject;
        GameObject canvas = Canvas();
        GameObject storyText = SceneKit.Text("Story Text", canvas).gameObject;
        SceneKit.Add<Animator>(storyText);

        // IntroControl receives the camera, the story text and the stops in order, scene1 through
        // scene5.
        IntroControl control = SceneKit.Add<IntroControl>(SceneKit.Make("IntroControl"));
        control.storyText = storyText;
        control.mainCamera = camera;
        control.scene1 = stops[0];
        control.scene2 = stops[1];
        control.scene3 = stops[2];
        control.scene4 = stops[3];
        control.scene5 = stops[4];
        control.metal = Icon("Metal", canvas);
        control.quartz = Icon("Quartz", canvas);
        control.energy = Icon("Energy", canvas);
        control.logo = SceneKit.Image("Logo", canvas).gameObject;
        SceneKit.Add<Animation>(control.logo);

        GameObject background = SceneKit.Make("Background");
        // The background sits at the middle stop's x (60) and at z 10, behind the game plane.
        background.transform.position = new Vector3(60, 0, 10);
        SceneKit.Add<Renderer>(background);
        SceneKit.Add<IntroMovingBackground>(background).speed = 0.02f;

        GameObject ship = SceneKit.Make("Rocket");
        // The rocket is placed relative to the second stop: (30, 0, -10) + (-6, -2, 10) gives (24,
        // -2, 0).
        ship.transform.position = stops[1] + new Vector3(-6, -2, 10);
        SceneKit.Add<Renderer>(ship);
        SceneKit.Add<IntroRocket>(ship).speed = 1.5f;

        GameObject stargen = SceneKit.Make("Stargen");
        // The Stargen sits at the fourth stop on the plane z 0, which is (90, 0, 0).
        stargen.transform.position = stops[3] + new Vector3(0, 0, 10);
        SceneKit.Add<Renderer>(stargen);

        // The home planet in the mission and Stargen views, and a palette planet in the resource view.
        Planet("Home Planet", stops[1] + new Vector3(3, 0, 10), false, ship, stargen);
        // Only this planet gets randomColor set to true. The other two keep the fixed base colour.
        Planet("Resource Planet", stops[2] + new Vector3(0, 0, 10), true, ship, stargen);
        // At (90, -3, 0), three units below the Stargen.
        Planet("Stargen Planet", stops[3] + new Vector3(0, -3, 10), false, ship, stargen);
    }

    /// <summary>
    /// Each planet gets the same base colour, references to the rocket and the Stargen, and its own
    /// explosion clip.
    /// </summary>
    static void Planet(string name, Vector3 position, bool randomColor, GameObject ship, GameObject stargen)
    {
        GameObject go = SceneKit.Make(name);
        go.transform.position = position;
        SceneKit.Add<Renderer>(go);
        IntroPlanet planet = SceneKit.Add<IntroPlanet>(go);
        planet.color = new Color(0.3f, 0.5f, 0.9f, 1f);
        planet.randomColor = randomColor;
        planet.ship = ship;
        planet.stargen = stargen;
        planet.explosion = SceneKit.Clip("Explosion", 1.5f);
    }


    static GameObject Canvas()
    {
        GameObject canvas = SceneKit.Make("Canvas");
        SceneKit.Add<Canvas>(canvas);
        return canvas;
    }

    /// <summary>A button that also shows an on/off state, as the menu's music and sound switches:
    /// a click calls the handler and flips the toggle, and setting the toggle calls nothing.</summary>
    static GameObject Switch(string name, GameObject parent, UnityEngine.Events.UnityAction onClick)
    {
        // The Toggle is added to the button's own object. Commands' click therefore calls the
        // handler first and then flips the toggle.
        GameObject go = SceneKit.Button(name, parent, onClick).gameObject;
        SceneKit.Add<Toggle>(go);
        return go;
    }

    static GameObject Icon(string name, GameObject parent)
    {
        // An image with an Animator attached, used for the intro's resource icons.
        GameObject go = SceneKit.Image(name, parent).gameObject;
        SceneKit.Add<Animator>(go);
        return go;
    }

    static AudioClip[] Sounds(string name, int n)
    {
        var clips = new AudioClip[n];
        // Sounds("Select", 2) gives clips "Select 1" and "Select 2", both made with 0.3f.
        for (int i = 0; i < n; i++) clips[i] = SceneKit.Clip(name + " " + (i + 1), 0.3f);
        return clips;
    }
}
