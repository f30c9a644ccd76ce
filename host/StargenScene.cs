// Scene "Stargen": the base screen with a toggle per module, the module's panels, the upgrade
// slots, the confirm dialog, the ad buttons and the links, as the Unity scene holds them.
using System;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Builds the Stargen screen's object tree in code. A camera at the origin comes first, then a root
/// object with a Canvas and the Stargen component. Each text, image, panel, button and sound that
/// Build creates is handed to that component's fields as it goes, so every field is set before
/// Build returns. Panels are made through Panel, so they start hidden. Buttons get their handlers
/// when they are created. Under a "Modules" object, one toggle is made per EModules value, and each
/// gets a ModuleUI that records its module.
/// </summary>
public static class StargenScene
{
    public static void Build()
    {
        MainCamera(Vector3.zero);

        var root = Make("Stargen");
        Add<Canvas>(root);
        var sg = Add<Stargen>(root);
        sg.quartz = Text("Quartz Count", root);
        sg.metals = Text("Metal Count", root);
        sg.backgroundBase = Image("Background", root);
        sg.levelTxt = Text("Level", root).gameObject;
        sg.errorSounds = Clips("Error", 2);
        sg.upgradeSounds = Clips("Upgrade", 2);
        sg.buildModuleSounds = Clips("Build Module", 2);

        sg.moduleName = Make("Module Name", root);
        sg.moduleIcon = Image("Icon", sg.moduleName).gameObject;
        sg.moduleTitle = Text("Title", sg.moduleName).gameObject;
        sg.moduleDescription = Text("Description", sg.moduleName).gameObject;
        // Each EModules value is used as an index into this array by its integer value, so every
        // value must lie within 0 to 9 or the loop below throws IndexOutOfRangeException. Each
        // sprite is named after its module.
        sg.moduleIcons = new Sprite[10];
        foreach (EModules m in Enum.GetValues(typeof(EModules))) sg.moduleIcons[(int)m] = new Sprite { name = m.ToString() };

        sg.stargenPanel = Make("Stargen Panel", root);
        sg.infoPanel = Panel("Info Panel", root);
        Button("Website", sg.infoPanel, sg.OpenWebsite);
        Button("Facebook", sg.infoPanel, sg.OpenFacebook);
        Button("Twitter", sg.infoPanel, sg.OpenTwitter);

        sg.satellitePanel = Panel("Satellite Panel", root);
        // There are four upgrade slots. Each gets child objects named Name, Description,
        // Metal/Text, Quartz/Text and a Buy Button holding Plus and Check, so code that looks a
        // slot's children up by name finds them.
        sg.upgrades = new GameObject[4];
        for (int i = 0; i < sg.upgrades.Length; i++)
        {
            var slot = sg.upgrades[i] = Make("Upgrade " + (i + 1), sg.satellitePanel);
            Text("Name", slot);
            Text("Description", slot);
            Text("Text", Make("Metal", slot));
            Text("Text", Make("Quartz", slot));
            var buy = Add<Button>(Make("Buy Button", slot));
            Add<Image>(buy.gameObject);
            Make("Plus", buy.gameObject);
            Make("Check", buy.gameObject);
        }

        sg.lockedPanel = Panel("Locked Panel", root);
        sg.metalModule = Text("Metal Cost", sg.lockedPanel);
        sg.quartzModule = Text("Quartz Cost", sg.lockedPanel);
        Button("Build", sg.lockedPanel, sg.ButtonClickBuild);
        sg.limitPanel = Panel("Limit Panel", root);
        sg.limitText = Text("Limit Text", sg.limitPanel);
        sg.naPanel = Panel("Not Available Panel", root);
        Text("Text", sg.naPanel, "This satellite is not available in the free version");
        Button("Get Full Version", sg.naPanel, sg.OpenFullMeteorzVersion);

        sg.dialogBox = Panel("Dialog Box", root);
        Text("Text", sg.dialogBox);
        Add<Button>(Make("Yes", sg.dialogBox));
        Add<Button>(Make("No", sg.dialogBox));
        Button("Ok", sg.dialogBox, sg.CloseDialogBox);

        // The ad and reset buttons are stored as GameObjects rather than Button components, and
        // each gets a child Text with its caption.
        sg.MetalAds = Button("Metal Ads", root, sg.ShowAdvertisingMetals).gameObject;
        Text("Text", sg.MetalAds, "Watch an ad: +1000 metal");
        sg.QuartzAds = Button("Quartz Ads", root, sg.ShowAdvertisingQuartz).gameObject;
        Text("Text", sg.QuartzAds, "Watch an ad: +3 quartz");
        sg.ResetDataButton = Button("Reset Data", root, sg.ResetData).gameObject;
        Button("Back", root, sg.BackClick);

        // EModules is enumerated in declaration order, so the module toggles are created, and
        // appear as siblings, in that order.
        var modules = Make("Modules", root);
        foreach (EModules m in Enum.GetValues(typeof(EModules)))
        {
            var go = Make(m.ToString(), modules);
            Add<Toggle>(go);
            Image("bgButton", go);
            Text("Text", go, m.ToString());
            Add<ModuleUI>(go).module = m;
        }
    }

    /// <summary>
    /// Creates the object inactive, so every panel built here stays hidden until something calls
    /// SetActive(true) on it.
    /// </summary>
    static GameObject Panel(string name, GameObject parent)
    {
        var go = Make(name, parent);
        go.SetActive(false);
        return go;
    }
}
