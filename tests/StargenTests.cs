/*
 * Exercises the Stargen screen through the game harness. Each test starts the game, seeds the
 * current user's Stargen energy, metal and quartz, loads the Stargen scene and clicks UI elements
 * by name. It then checks panels, dialog text, the played sound and the stored data. The Open and
 * Dialog helpers are shared, and both tests call Game.Start before Open.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests in one xUnit collection do not run in parallel, which matters here because they share
/// singleton game state.
/// </summary>
[Collection("Game")]
public class StargenTests
{
    /// <summary>
    /// The singleton path is read on each access, so after InitializeData this returns the reloaded
    /// data.
    /// </summary>
    static StargenData Data { get { return DataManager.Instance.CurrentUser.Adventure.Stargen; } }

    /// <summary>
    /// Resources are written before the scene loads, and running 0.1 s of game time lets the scene
    /// initialise before the instance is returned.
    /// </summary>
    static Stargen Open(int energy, int metal, int quartz)
    {
        Data.Energy = energy;
        Data.Metal = metal;
        Data.Quartz = quartz;
        Simulation.LoadNow("Stargen");
        Game.Run(0.1f);
        return Stargen.Instance;
    }

    static string Dialog(Stargen sg)
    {
        // Yields an empty string while the dialog is hidden, so the StartsWith checks fail instead
        // of throwing.
        return sg.dialogBox.activeSelf ? sg.dialogBox.transform.FindChild("Text").GetComponent<Text>().text : "";
    }

    [Fact]
    public void BuildUpgradeLimitsAndAds()
    {
        Game.Start();
        Stargen sg = Open(500, 900, 5); // level 3: room for a third module

        // Too few resources: the message and the error sound.
        Game.Do("click Laser");
        Assert.True(sg.lockedPanel.activeSelf);
        Assert.Equal("1000", sg.metalModule.text);
        Game.Do("click Build");
        Assert.StartsWith("You don't have enough resources", Dialog(sg));
        Assert.StartsWith("Error", MusicManager.Instance.soundSource.clip.name);
        Game.Do("click Ok");

        // Enough: confirm, pay and the module is built.
        Data.Metal = 1500;
        Game.Do("click Build");
        Assert.StartsWith("Confirm your action to build Laser", Dialog(sg));
        Game.Do("click Yes");
        Assert.True(Data.ModDictionary[EModules.Laser].IsActive);
        // Metal goes from 1500 to 500 after the 1000-metal Laser, and quartz goes from 5 to 0.
        Assert.Equal(500, Data.Metal);
        Assert.Equal(0, Data.Quartz);
        Assert.True(sg.satellitePanel.activeSelf);

        // A fourth module needs level 6.
        Game.Do("click Mine");
        Assert.True(sg.limitPanel.activeSelf);
        Assert.Contains("reach level 6 to support another module", sg.limitText.text);

        // An upgrade.
        Game.Do("click Missile");
        Game.Do("click Upgrade 1/Buy Button");
        Assert.StartsWith("Confirm your action to upgrade Fire rate", Dialog(sg));
        Game.Do("click Yes");
        Assert.True(((UpgradeableModuleData)Data.ModDictionary[EModules.Missile]).Upgrades[0].Bought);
        // The upgrade is expected to cost the remaining 500 metal.
        Assert.Equal(0, Data.Metal);
        Assert.True(sg.upgrades[0].transform.FindChild("Buy Button").FindChild("Check").gameObject.activeSelf);

        // The free version does not offer the last four.
        Game.Do("click Tractor");
        Assert.True(sg.naPanel.activeSelf);

        // A watched ad gives 1000 metal, then the button waits 12 hours.
        Game.Do("click Metal Ads");
        Game.Run(0.1f);
        Assert.Equal(1000, Data.Metal);
        Assert.False(sg.MetalAds.activeSelf);
        Assert.False(Open(500, 1000, 0).MetalAds.activeSelf);
        // Stamping the last ad 13 hours back, past the 12-hour wait, makes a fresh Open show the
        // button again.
        DataManager.Instance.CurrentUser.MetalAds = DateTime.UtcNow.AddHours(-13).ToString(CultureInfo.InvariantCulture);
        Assert.True(Open(500, 1000, 0).MetalAds.activeSelf);

        // All of it was saved.
        DataManager.Instance.InitializeData();
        Assert.True(Data.ModDictionary[EModules.Laser].IsActive);
        Assert.True(((UpgradeableModuleData)Data.ModDictionary[EModules.Missile]).Upgrades[0].Bought);
        Assert.Equal(1000, Data.Metal);
    }

    // The player's level (from energy) caps the modules: floor(level) / 3 + 2, the Stargen counted.
    [Theory]
    [InlineData(400, 2)]
    [InlineData(430, 3)]
    public void ModuleCapFollowsLevel(int energy, int level)
    {
        Assert.Equal(level, Mathf.FloorToInt(Control.GetLevel(energy)));
        Game.Start();
        Stargen sg = Open(energy, 0, 0);
        Game.Do("click Laser");
        // By the stated rule, level 3 gives 3/3+2 = 3 and level 2 gives 0+2 = 2.
        Assert.Equal(level >= 3, sg.lockedPanel.activeSelf);
        Assert.Equal(level < 3, sg.limitPanel.activeSelf);
        if (level < 3) Assert.Contains("reach level 3", sg.limitText.text);
    }
}
