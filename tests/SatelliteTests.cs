using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each satellite in a level, set up by the Tester (the test-level option), with all
/// its upgrades bought in the profile, against meteors put where the case needs them; and the
/// support orbit's AI.
/// </summary>
[Collection("Game")]
public class SatelliteTests
{
    /// <summary>
    /// The level once its orbits have grown, with the main satellite's upgrades bought, the pointer
    /// straight above the planet (the player's satellite points up), and no meteors coming.
    /// </summary>
    static void Level(ESatellite main, bool upgrades = true, ESatellite? support = null)
    {
        Game.Start();
        var module = (UpgradeableModuleData)DataManager.Instance.CurrentUser.Adventure.Stargen
            .ModDictionary[MeteorzHelper.Instance.SatelliteModule[main]];
        foreach (UpgradeData u in module.Upgrades) u.Bought = upgrades;
        Simulation.RegisterScene("Test Level", () => LevelScene.BuildTest(t =>
        {
            t.mainSat = main;
            t.supportSat = support ?? main;
            t.supportEnabled = support.HasValue;
            t.planetHealth = 1;
            t.smallMeteorChance = 1;
        }));
        Simulation.LoadNow("Test Level");
        Game.Do("mouse 400 400");
        Game.Run(2.5f);
        MeteorGenerator generator = Control.Instance.Generator;
        generator.ActiveGenerator = false;
        foreach (GameObject m in generator.meteorz) Object.Destroy(m);
        Simulation.Frame();
    }

    /// <summary>A meteor at rest at (x, y): it falls straight toward the planet.</summary>
    static Meteor Drop(float x, float y, EMeteor kind = EMeteor.small)
    {
        GameObject go = Control.Instance.Generator.InstantiateMeteorAt(kind, new Vector3(x, y, 0));
        go.rigidbody.velocity = Vector3.zero;
        return go.GetComponent<Meteor>();
    }

    static T[] Live<T>() => Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

    static void Fire()
    {
        Game.Do("down");
        Game.Do("up");
    }

    [Fact]
    public void MissilesComeThreeAtOnceGoThroughMeteorsAndReloadFaster()
    {
        Level(ESatellite.Missile);
        Meteor near = Drop(0, 6), far = Drop(0, 9);
        Fire();
        Assert.Equal(3, Live<Missile>().Length);
        Game.Run(0.5f);
        Assert.True(near == null && far == null);
        Assert.Equal(20, Extractor.Instance.Metal);

        Meteor next = Drop(0, 8);
        Fire();
        Game.Run(0.5f);
        Assert.True(next == null);
    }

    [Fact]
    public void TheBlueLaserReachesFartherAndBurnsThroughEveryMeteorInItsWay()
    {
        Level(ESatellite.Laser);
        // The plain beam ends 7 units out (y = 10); the blue one reaches twice as far.
        Meteor near = Drop(0, 7), far = Drop(0, 11.5f);
        Game.Do("down");
        Game.Run(0.3f);
        Assert.True(near == null && far == null);
        Game.Do("up");
        Assert.False(GameObject.Find("laser 0").GetComponent<LineRenderer>().enabled);
    }

    [Fact]
    public void SeekingMinesChaseAMeteorOffTheirLine()
    {
        Level(ESatellite.Mine);
        Meteor meteor = Drop(2.5f, 9);
        Fire();
        Game.Run(1.5f);
        Assert.True(meteor == null);
    }

    [Fact]
    public void AClickDetonatesAMineAndItsBlastSetsOffTheNextOne()
    {
        Level(ESatellite.Mine, upgrades: false);
        Fire();
        Game.Run(1.6f);
        Game.Do("mouse 430 400");
        Fire();
        Game.Run(1.2f);
        Assert.Equal(2, Live<Mine>().Length);

        // The first mine has stopped 7.5 units above the planet: 24 pixels a unit from the centre.
        Game.Do("tap 400 420");
        Game.Run(2.5f);
        Assert.Empty(Live<Mine>());
    }

    [Fact]
    public void TwoWideBouncersThrowMeteorsBackFasterOnBothSides()
    {
        Level(ESatellite.Bouncer);
        // Two units off centre: past the edge of a plain bouncer.
        Meteor top = Drop(2, 6), bottom = Drop(-2, -6);
        Game.Run(1.5f);
        Assert.True(top.rigidbody.velocity.y > 6);
        Assert.True(bottom.rigidbody.velocity.y < -6);
        Assert.True(top.Target == null && bottom.Target == null);
    }

    [Fact]
    public void TheTractorBeamHoldsMeteorsPullsOthersInAndCarriesThemRound()
    {
        Level(ESatellite.Tractor);
        Meteor[] meteors = { Drop(0, 7), Drop(0, 12), Drop(2.5f, 9) };
        Game.Do("down");
        Game.Run(1.5f);
        foreach (Meteor m in meteors)
        {
            Assert.InRange(m.transform.position.x, -0.01f, 0.01f);
            Assert.Equal(Vector3.zero, m.rigidbody.velocity);
        }

        // Pointer left of the planet: the orbit turns a quarter and the meteors go with the beam.
        Game.Do("mouse 200 240");
        Game.Run(0.2f);
        foreach (Meteor m in meteors)
        {
            Assert.True(m.transform.position.x < -3);
            Assert.InRange(m.transform.position.y, -0.01f, 0.01f);
        }
        Game.Do("up");
        Game.Run(0.5f);
        Assert.True(meteors[0].rigidbody.velocity.magnitude > 0);
    }

    [Fact]
    public void TheStopperFreezesAMeteorLongerAndWearsItDown()
    {
        Level(ESatellite.TimeStopping);
        Meteor meteor = Drop(0, 9.5f, EMeteor.large);
        Fire();
        Game.Run(1);
        Vector3 frozen = meteor.transform.position;
        Game.Run(4);
        Assert.Equal(frozen, meteor.transform.position);
        Assert.True(meteor.health < 3);

        Game.Run(2);
        Assert.True(meteor.transform.position.y < frozen.y - 0.5f);
    }

    [Fact]
    public void AMeteorEnteringTheWormholeLeavesTheTwinTwiceAndFast()
    {
        Level(ESatellite.Portal);
        Drop(0.3f, 9).rigidbody.velocity = Vector3.down * 4;
        Fire();
        Game.Run(0.2f);
        Meteor[] thrown = Live<Meteor>();
        Assert.Equal(2, thrown.Length);
        Assert.All(thrown, m => Assert.True(m.transform.position.y < -6 && m.rigidbody.velocity.y < 0));
        Assert.All(thrown, m => Assert.Contains(m.gameObject, Control.Instance.Generator.meteorz));

        // Thrown off the screen: both count as destroyed.
        Game.Run(1);
        Assert.Empty(Live<Meteor>());
        Assert.Equal(20, Extractor.Instance.Metal);
    }

    [Fact]
    public void TheImploderSwallowsAMeteorFromAfarAtOnce()
    {
        Level(ESatellite.Imploding);
        Meteor meteor = Drop(3, 10);
        Fire();
        Game.Run(0.5f);
        Assert.True(meteor == null);
        Assert.Equal(10, Extractor.Instance.Metal);
    }

    [Fact]
    public void TheSupportOrbitTurnsToAMeteorAndFiresByItself()
    {
        Level(ESatellite.Laser, support: ESatellite.Missile);
        Meteor meteor = Drop(-7, 7);
        Game.Run(2);
        Assert.True(meteor == null);
        Assert.InRange(Control.Instance.GetRotation(1), 30f, 60f);
        Assert.Equal(0f, Control.Instance.GetRotation(0));
    }
}
