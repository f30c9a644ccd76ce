// Scene "PlanetSelector": the planet track, the selected planet's panel with the satellite toggles,
// the Stargen model and the player's level, as the Unity scene holds them.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static class PlanetSelectorScene
{
    public static void Build()
    {
        // The camera sits further back than in the other scenes, at z -50.
        var camera = MainCamera(new Vector3(0, 0, -50));

        var root = Make("PlanetSelector");
        Add<BoxCollider>(root);
        var ps = Add<PlanetSelector>(root);
        ps.mainCamera = camera;
        // One material and one sprite for each of indices 0 to 3, named after the EPlanetType
        // value cast from the index.
        ps.planetMaterials = new Material[4];
        ps.planetSprites = new Sprite[4];
        for (int i = 0; i < 4; i++)
        {
            ps.planetMaterials[i] = new Material { name = "Planet " + (EPlanetType)i };
            ps.planetSprites[i] = new Sprite { name = "Planet " + (EPlanetType)i };
        }
        // Both planet prefabs are registered through Simulation.MakePrefab.
        ps.planetPrefab = PlanetPrefab("Planet", false);
        ps.planetDestroyedPrefab = PlanetPrefab("Destroyed Planet", true);
        ps.upgradeSounds = Clips("Upgrade", 3);

        var ui = Make("UI");
        Button("Back", ui, ps.BackClick);
        Button("Help", ui, ps.ToggleHelp);
        // PlanetLabels goes on the same object as PlanetSelector because it reads that component
        // through GetComponent. Its output goes to a text in the UI.
        Add<PlanetLabels>(root).text = Text("Planets", ui);
        // The help texts start inactive, which also keeps them out of "show".
        ps.helpPlanet = Help("Help Planet", ui, "Tap a planet to defend it");
        ps.helpTimer = Help("Help Timer", ui, "A new planet comes when the timer ends");
        ps.helpUpgrades = Help("Help Upgrades", ui, "Build and upgrade satellites in the Stargen");

        ps.mainPanel = Make("Main Panel", ui);
        Add<Canvas>(ps.mainPanel);
        ps.txtTime = Text("Timer", ps.mainPanel);
        Button("Upgrades", ps.mainPanel, ps.UpgradesClick);

        ps.levelBar = Image("Level Bar", ui);
        Add<Canvas>(ps.levelBar.gameObject);
        ps.levelTxt = Text("Level", ps.levelBar.gameObject);

        var panel = ps.planetSelectedPanel = Make("Planet Panel", ui);
        // The panel's Canvas starts disabled, so Commands hides everything under it, and it cannot
        // be clicked until that Canvas is enabled.
        Add<Canvas>(panel).enabled = false;
        ps.imgPlanet = Image("Planet Image", panel).gameObject;
        ps.txtPlanet = Text("Planet Name", panel);
        ps.txtSmallMeteor = Text("Small Meteors", panel);
        ps.txtMediumMeteor = Text("Medium Meteors", panel);
        ps.txtLargeMeteor = Text("Large Meteors", panel);
        ps.txtComet = Text("Comets", panel);
        ps.txtSatelliteA = Text("Primary", panel, "Choose Satellite");
        ps.txtSatelliteB = Text("Support", panel, "Choose Satellite");
        ps.imgSatelliteA = RemoveButton("Remove Satellite A", panel, ps.RemoveSatelliteA);
        ps.imgSatelliteB = RemoveButton("Remove Satellite B", panel, ps.RemoveSatelliteB);
        // Play starts non-interactable, with its label almost transparent (alpha 0.08).
        var play = Button("Play", panel, ps.Play);
        play.interactable = false;
        Text("Label", play.gameObject, "Play").color = new Color(1, 1, 1, 0.08f);
        ps.btnPlay = play.gameObject;

        var satellites = Make("Satellites", panel);
        // The array has room for 8 sprites, indexed by (int)s, so every ESatellite value must be
        // below 8.
        ps.satelliteSprites = new Sprite[8];
        foreach (ESatellite s in Enum.GetValues(typeof(ESatellite)))
        {
            ps.satelliteSprites[(int)s] = new Sprite { name = s.ToString() };
            var go = Make(s.ToString(), satellites);
            // Left on, as the editor makes it: SatelliteButtonPS.Click relies on isOn being the opposite of Selected.
            Add<Toggle>(go);
            Add<Animator>(go);
            // A Frame image holds an Icon image as its child.
            Image("Icon", Image("Frame", go).gameObject);
            Add<SatelliteButtonPS>(go).satellite = s;
        }

        var model = Make("Stargen Model");
        Add<StargenPlanetSelector>(model).rotationSpeed = 10;
        // One Module object per EModules value, each with a child SpriteRenderer.
        foreach (EModules m in Enum.GetValues(typeof(EModules)))
        {
            var go = Make("Module " + m, model);
            Add<Module>(go).module = m;
            Add<SpriteRenderer>(Make("Sprite", go));
        }

        var star = Make("Energy Star");
        Add<SpriteRenderer>(star);
        var sheet = Add<MonsterAnimationSprite>(star);
        // 28 frames named "Star 0" to "Star 27".
        sheet.sequences = new Sprite[28];
        for (int i = 0; i < sheet.sequences.Length; i++) sheet.sequences[i] = new Sprite { name = "Star " + i };
        Add<EnergyStar>(star).speed = 1;
    }

    /// <summary>
    /// The destroyed variant gets only particles. The normal planet gets a renderer and a
    /// Rigidbody.
    /// </summary>
    static GameObject PlanetPrefab(string name, bool destroyed)
    {
        var go = Make(name);
        go.tag = "AdventurePlanet";
        go.transform.localScale = Vector3.one * 0.5f;
        Add<SphereCollider>(go).radius = 0.5f;
        if (destroyed) Add<ParticleSystem>(go);
        else
        {
            Add<Renderer>(go);
            Add<Rigidbody>(go);
        }
        Simulation.MakePrefab(go);
        return go;
    }

    static GameObject Help(string name, GameObject parent, string text)
    {
        var go = Text(name, parent, text).gameObject;
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// A button that also carries an Image, starting inactive.
    /// </summary>
    static GameObject RemoveButton(string name, GameObject parent, UnityEngine.Events.UnityAction onClick)
    {
        var go = Button(name, parent, onClick).gameObject;
        Add<Image>(go);
        go.SetActive(false);
        return go;
    }
}

/// <summary>Host only: lists where each planet shows on screen, so a console player knows where to tap.</summary>
public class PlanetLabels : MonoBehaviour
{
    /// <summary>
    /// Reads PlanetSelector's non-public "planets" field by reflection. The lookup is done once,
    /// for the type.
    /// </summary>
    static readonly FieldInfo Planets = typeof(PlanetSelector).GetField("planets", BindingFlags.Instance | BindingFlags.NonPublic);

    public Text text;

    /// <summary>
    /// The list is rebuilt every frame, so it follows the planet track as it moves.
    /// </summary>
    void Update()
    {
        var lines = new List<string>();
        foreach (var p in (Dictionary<GameObject, AdventurePlanetData>)Planets.GetValue(GetComponent<PlanetSelector>()))
        {
            Vector3 s = Camera.main.WorldToScreenPoint(p.Key.transform.position);
            // Only the horizontal range is checked, so a planet that is on screen sideways is
            // listed whatever its y.
            if (s.x >= 0 && s.x <= Screen.width)
                lines.Add("Planet " + p.Value.Name + " (" + p.Value.IsComplete + ") at " + (int)s.x + " " + (int)s.y);
        }
        // When no planet is in range, the text becomes empty.
        text.text = string.Join("\n", lines);
    }
}
