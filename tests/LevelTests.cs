/*
 * Drives the Level scene the way a player would and checks rewards, losses, quartz and the saved
 * profile. StartLevel resets the game and marks the tutorial done. It copies the first adventure
 * planet's stats into LevelSettings with a Missile satellite, loads Level and runs 2.5 seconds
 * until input and both generators are on. It can also explode every meteor already flying. Spawn
 * places one meteor and Tap turns a world point into a screen tap command. Counter registers as a
 * listener and counts the planet and extractor callbacks that the asserts read.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Levels through the host's scenes, and the rules they rest on.</summary>
[Collection("Game")]
public class LevelTests
{
    /// <summary>
    /// Counts only hits, destructions and the two quartz events; every other callback does nothing.
    /// </summary>
    class Counter : IPlanetListener, IExtractorListener
    {
        public int hits, destroyed, quartzAcquired, quartzChanged;
        public void PlanetHit(Planet planet) => hits++;
        public void PlanetDestroyed() => destroyed++;
        public void PlanetSelected() { }
        public void LevelComplete() { }
        public void QuartzChanged() => quartzChanged++;
        public void MetalAcquired() { }
        public void QuartzAcquired() => quartzAcquired++;
    }

    /// <summary>
    /// These shorthands read Instance on every access, so after a scene reload they point at the
    /// new objects rather than the old ones.
    /// </summary>
    static User Player => DataManager.Instance.CurrentUser;
    static Extractor Extractor => Extractor.Instance;
    static MeteorGenerator Generator => Control.Instance.Generator;

    /// <summary>Loads the Level on the player's first planet (after the tutorial), as the planet
    /// selector's Play does, and runs until the orbits are up and the level has begun.</summary>
    static AdventurePlanetData StartLevel(EPlanetType type = EPlanetType.MediumMeteorz, bool stopMeteors = true, bool reset = true)
    {
        // With reset false the current profile is kept, so a test can change the player first,
        // such as their energy, and then load a level.
        if (reset) Game.Start();
        Player.Tutorial.FirstLevel = true;
        AdventurePlanetData planet = Player.Adventure.Planets[0];
        planet.PlanetType = type;
        // Stats are cleared before SetStats so nothing left from an earlier level carries over.
        LevelSettings.Instance.ClearStats();
        LevelSettings.Instance.SetStats(planet);
        LevelSettings.Instance.Satellites.Add(ESatellite.Missile);
        Simulation.LoadNow("Level");
        // 2.5 seconds is long enough for the orbits to grow; the assert fails fast if the level
        // has not started by then.
        Game.Run(2.5f);
        Assert.True(ComputerInput.InputEnabled && Generator.ActiveGenerator && Extractor.activeGenerator);
        if (stopMeteors)
        {
            Generator.ActiveGenerator = false;
            // Loops over a copy of the list, and skips entries that are already destroyed.
            foreach (GameObject m in Generator.meteorz.ToArray())
                if (m != null) m.GetComponent<Meteor>().ExplodeMeteor(false, Control.Instance.gameObject);
        }
        // One frame lets the explosions finish before the caller goes on.
        Simulation.Frame();
        return planet;
    }

    static Meteor Spawn(EMeteor kind, float x, float y)
    {
        Meteor meteor = Generator.InstantiateMeteorAt(kind, new Vector3(x, y, 0)).GetComponent<Meteor>();
        // One frame runs the meteor's start-up before the test uses it.
        Simulation.Frame();
        return meteor;
    }

    static void Tap(Vector3 world)
    {
        Vector3 screen = Camera.main.WorldToScreenPoint(world);
        Game.Do("tap " + screen.x + " " + screen.y);
    }

    /// <summary>
    /// True only when an object with that name is found and is active in the hierarchy.
    /// </summary>
    static bool Active(string name) => GameObject.Find(name) != null && GameObject.Find(name).activeInHierarchy;

    [Fact]
    public void AWonLevelAddsTheRewardsSavesThemAndMarksThePlanetWon()
    {
        AdventurePlanetData planet = StartLevel();
        // Profile rewards are snapshotted before play, so the later asserts compare only what this
        // level added.
        int metal = Player.Adventure.Stargen.Metal, energy = Player.Adventure.Stargen.Energy;
        int extracted = Extractor.Metal;

        Meteor meteor = Spawn(EMeteor.small, 7, 0);
        Tap(meteor.transform.position);
        Game.Run(1);
        // A destroyed meteor compares equal to null under Unity-style equality, yet the C#
        // reference can still read MetalQty on the next line.
        Assert.True(meteor == null);
        Assert.Equal(extracted + meteor.MetalQty, Extractor.Metal);
        Assert.Equal("" + Extractor.Metal, GameObject.Find("Metal").GetComponent<UnityEngine.UI.Text>().text);

        // E completes the extraction; the 7 seconds after it let the end sequence run until the
        // panel shows.
        Game.Do("key E");
        Game.Run(7);
        Assert.True(Active("End Panel"));
        Assert.Equal(EPlanetState.Won, planet.IsComplete);
        // Stargen metal rises by exactly the metal extracted in the level, while energy only has
        // to grow.
        Assert.Equal(metal + Extractor.Metal, Player.Adventure.Stargen.Metal);
        Assert.True(Player.Adventure.Stargen.Energy > energy);

        // Reloading from the saved prefs proves the rewards and the Won state were saved, not just
        // held in memory.
        DataManager.Instance.InitializeData();
        Assert.Equal(metal + Extractor.Metal, Player.Adventure.Stargen.Metal);
        // After the reload the planet objects are new, so the planet is matched by DateData.
        Assert.Equal(EPlanetState.Won, Player.Adventure.Planets.First(p => p.DateData == planet.DateData).IsComplete);

        Game.Do("click OK");
        Assert.Equal("PlanetSelector", Application.loadedLevelName);
    }

    [Fact]
    public void APlanetWithoutHealthIsLostAndDestroyedOnce()
    {
        AdventurePlanetData planet = StartLevel();
        // A large meteor takes the planet's last health; a second one hits a destroyed planet.
        Extractor.Planet.Health = 5;
        var counter = new Counter();
        Extractor.Planet.AddListener(counter);
        Spawn(EMeteor.large, 4, 0);
        Game.Run(1.5f);
        // Both counts are 1 after the first impact.
        Assert.Equal((1, 1), (counter.hits, counter.destroyed));
        Assert.Equal(EPlanetState.Lost, planet.IsComplete);
        Spawn(EMeteor.large, -4, 0);
        Game.Run(1.5f);
        // The second impact still counts as a hit, but destroyed stays at 1.
        Assert.Equal((2, 1), (counter.hits, counter.destroyed));

        Game.Run(2);
        Assert.True(Active("Lost Panel"));
        Assert.False(Active("End Panel"));
        // After a loss the Lost panel shows instead of the End panel, input is switched off and
        // the Lost state is saved.
        Assert.False(ComputerInput.InputEnabled);
        DataManager.Instance.InitializeData();
        Assert.Equal(EPlanetState.Lost, Player.Adventure.Planets.First(p => p.DateData == planet.DateData).IsComplete);
    }

    [Fact]
    public void ACometDestroysThePlanetAtOnceDuringPlayButNotAfterTheExtractionIsComplete()
    {
        AdventurePlanetData planet = StartLevel();
        // Runs 0.1 s past MaxTime so the extraction is already complete when the comet arrives.
        Game.Run(Extractor.MaxTime - Extractor.TimeCounter + 0.1f);
        Spawn(EMeteor.comet, 4, 0);
        Game.Run(7);
        Assert.Equal(EPlanetState.Won, planet.IsComplete);
        Assert.True(Active("End Panel"));
        Assert.False(Active("Lost Panel"));

        // StartLevel resets the game, so this second round is a fresh level in which the comet
        // arrives mid-play.
        planet = StartLevel();
        Spawn(EMeteor.comet, 4, 0);
        Game.Run(1.5f);
        Assert.Equal(EPlanetState.Lost, planet.IsComplete);
    }

    [Fact]
    public void DoubleTapOnThePlanetSpendsAQuartzToClearTheScreenElseThePlanetSwells()
    {
        StartLevel();
        Transform planet = Extractor.Planet.transform;
        float size = planet.localScale.x;
        // Meteors are put far out at (12, 8) and (-12, -8) so they are still flying during both
        // double taps.
        Meteor a = Spawn(EMeteor.large, 12, 8), b = Spawn(EMeteor.medium, -12, -8);

        // 400, 240 is the tap point these tests use for the planet.
        Game.Do("tap 400 240");
        Game.Do("tap 400 240");
        Assert.True(planet.localScale.x > size);
        Assert.True(a != null && b != null);
        Game.Run(1);
        // The swelling is temporary: after one second the scale is back to the value read before
        // the taps.
        Assert.Equal(size, planet.localScale.x);

        // Gives the one quartz that the next double tap spends.
        Extractor.AddQuart();
        int metal = Extractor.Metal;
        Game.Do("tap 400 240");
        Game.Do("tap 400 240");
        Assert.True(a == null && b == null);
        Assert.Equal(0, Extractor.Quartz);
        // Clearing the two meteors is expected to add 60 + 25 = 85 metal.
        Assert.Equal(metal + 60 + 25, Extractor.Metal);
    }

    [Fact]
    public void TheFirstPlayIsTheTutorialWhichStartsAfterTheFirstShot()
    {
        Game.Start();
        Game.Do("click Play");
        Assert.Equal("Tutorial", Application.loadedLevelName);
        // After 3.5 seconds exactly one meteor is waiting, and input is on while both generators
        // stay off.
        Game.Run(3.5f);
        Assert.Equal(new List<ESatellite> { ESatellite.Missile }, Control.Instance.CurrentSatellites);
        GameObject first = Generator.meteorz.Single();
        Assert.True(ComputerInput.InputEnabled);
        Assert.False(Extractor.activeGenerator || Generator.ActiveGenerator);

        Tap(first.transform.position);
        // The first shot switches on both generators at once.
        Assert.True(Extractor.activeGenerator && Generator.ActiveGenerator);
        Game.Run(1);
        Assert.True(first == null);

        Game.Do("key E");
        Game.Run(7);
        Assert.True(Active("End Panel"));
        // A tutorial win prints no ad line.
        Assert.DoesNotContain("Ad plays", Simulation.Printed);
        Game.Do("click Main Menu");
        Assert.Equal("StoryIntro", Application.loadedLevelName);
        // Main Menu after the tutorial goes to the story intro, and FirstLevel is then set.
        Assert.True(Player.Tutorial.FirstLevel);
    }

    [Fact]
    public void TheTestLevelTakesTheTestersValuesFromTheCommandLine()
    {
        Game.Start();
        // Main Missile with support Bouncer, a LargeMeteorz planet, difficulty 5, and chances 1,
        // 0, 0 so only small meteors come.
        LevelScene.StartTest(new[] { "--test-level", "Missile", "Bouncer", "--planet", "LargeMeteorz",
            "--difficulty", "5", "--chances", "1", "0", "0" });
        Game.Run(2.5f);
        Assert.Equal(new List<ESatellite> { ESatellite.Missile, ESatellite.Bouncer }, Control.Instance.CurrentSatellites);
        Assert.Equal(EPlanetType.LargeMeteorz, Extractor.Planet.Data.PlanetType);
        Assert.Equal(5f, Control.Instance.Difficulty);
        // For LargeMeteorz the delay is 2 - 1.5 × difficulty / 25; at difficulty 5 this gives 2 -
        // 0.3 = 1.7 seconds.
        Assert.Equal(2f - 1.5f * 5 / 25, Generator.timeDelta, 4);
        Assert.Equal(1f, Generator.smallChance);
        Assert.True(Generator.ActiveGenerator);
        // Null entries are meteors already destroyed, so they are allowed.
        Assert.True(Generator.meteorz.All(m => m == null || m.name.StartsWith("Small Meteor")));
        Assert.Equal(ESatellite.Bouncer, Player.Adventure.LastSupport);
    }

    [Fact]
    public void TheDifficultyAndMeteorDelayComeFromThePlayersLevelAndThePlanetType()
    {
        StartLevel(EPlanetType.SmallMeteorz, false);
        Assert.Equal(0f, Control.Instance.Difficulty);
        // A new player has difficulty 0, so SmallMeteorz gives the base 1.2 s delay and 60 s of
        // extraction.
        Assert.Equal(1.2f, Generator.timeDelta, 4);
        Assert.Equal(60f, Extractor.MaxTime);

        // Giving the player the total energy for level 10 is expected to make the difficulty about
        // 10.
        Player.Adventure.Stargen.Energy = Control.Instance.GetTotalEnergyForLevel(10);
        Simulation.LoadNow("Menu");
        // Loading Menu first and then StartLevel without reset keeps the changed profile.
        StartLevel(EPlanetType.SmallMeteorz, false, false);
        float level = Control.Instance.Difficulty;
        Assert.Equal(10f, level, 2);
        // The formulas at difficulty 10: delay 1.2 - 10/25 = 0.8 s, and MaxTime 60 + 10 × 10 = 160
        // s.
        Assert.Equal(1.2f - level / 25, Generator.timeDelta, 4);
        Assert.Equal(60f + 10 * level, Extractor.MaxTime, 4);

        Simulation.LoadNow("Menu");
        StartLevel(EPlanetType.LargeMeteorz, false, false);
        // LargeMeteorz at difficulty 10 gives 2 - 1.5 × 10 / 25 = 1.4 s.
        Assert.Equal(2f - 1.5f * level / 25, Generator.timeDelta, 4);
    }

    [Fact]
    public void TheFreeVersionShowsAnAdAfterAWinThenWaits()
    {
        StartLevel();
        Assert.False(Meteorz.Instance.fullVersion);
        Game.Do("key E");
        Game.Run(7);
        // Exactly one ad line is printed after the win, and the next ad waits until AdReloadTime
        // has passed.
        Assert.Single(Simulation.Printed, "Ad plays");
        Assert.False(Meteorz.Instance.ShouldShowAd);
        Game.Run(MenuScenes.AdReloadTime);
        Assert.True(Meteorz.Instance.ShouldShowAd);
    }

    [Fact]
    public void MetalComesOnlyFromMeteorsDestroyedBeforeCompletionAndNotByAnotherMeteor()
    {
        StartLevel();
        Meteor a = Spawn(EMeteor.small, 12, 8), b = Spawn(EMeteor.medium, -12, 8), c = Spawn(EMeteor.large, 12, -8);
        int metal = Extractor.Metal;
        // Damage done by another meteor gives no metal, even when it is lethal.
        b.TakeDamage(100, a.gameObject);
        Assert.Equal(metal, Extractor.Metal);
        // Half a point of damage alone adds no metal; metal comes when the meteor explodes after
        // the second hit.
        a.TakeDamage(0.5f, Control.Instance.gameObject);
        Assert.Equal(metal, Extractor.Metal);
        a.TakeDamage(0.5f, Control.Instance.gameObject);
        a.ExplodeMeteor(true, Control.Instance.gameObject);
        Assert.Equal(metal + a.MetalQty, Extractor.Metal);

        Game.Do("key E");
        // Once E has completed the extraction, an explosion adds nothing.
        c.ExplodeMeteor(true, Control.Instance.gameObject);
        Assert.Equal(metal + a.MetalQty, Extractor.Metal);
    }

    [Fact]
    public void QuartzFromACometReachesTheCounterAfterItsFlight()
    {
        StartLevel();
        var counter = new Counter();
        Extractor.AddListener(counter);
        Meteor comet = Spawn(EMeteor.comet, 8, 2);
        comet.TakeDamage(1, Control.Instance.gameObject);
        // The quartz is not counted at the moment of the hit, only after its two-second flight to
        // the counter.
        Assert.Equal(0, Extractor.Quartz);
        Game.Run(2);
        Assert.Equal(1, Extractor.Quartz);
        Assert.Equal("1", GameObject.Find("Quartz").GetComponent<UnityEngine.UI.Text>().text);
        // Arrival fires QuartzAcquired once and QuartzChanged never.
        Assert.Equal((1, 0), (counter.quartzAcquired, counter.quartzChanged));
    }
}
