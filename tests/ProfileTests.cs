/*
 * Covers saving and reloading profiles through PlayerPrefs, kept in the per-process file that
 * Game.Start sets. Restart keeps that file across Simulation.Reset and loads the menu again, as a
 * second run of the host would. The tests cover first-start defaults, a round trip saved under
 * another locale, a broken profile list, a broken or empty saved profile, a name already taken, a
 * profile with another data version and the profile list itself.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Profiles and the error paths of the saved profile.</summary>
[Collection("Game")]
public class ProfileTests
{
    /// <summary>Starts the game again on the same saved file, as a second run of the host does.</summary>
    static void Restart()
    {
        // The path is read before Reset and set again after it, so the reload reads the file this
        // test has just saved.
        string path = PlayerPrefs.Path;
        Simulation.Reset();
        PlayerPrefs.Path = path;
        DataManager.Instance.InitializeData();
        Simulation.LoadNow("Menu");
        Game.Run(0.1f);
    }

    [Fact]
    public void FirstStartMakesThePlayerProfileAndARestartLoadsIt()
    {
        Game.Start();
        User user = DataManager.Instance.CurrentUser;
        Assert.Equal("Player", user.Name);
        // A first start makes "Player" with 12 basic planets, and Missile as the only module of
        // the two checked that is active.
        Assert.Equal(12, user.Adventure.BasicPlanets.Count);
        Assert.True(user.Adventure.Stargen.ModDictionary[EModules.Missile].IsActive);
        Assert.False(user.Adventure.Stargen.ModDictionary[EModules.Laser].IsActive);

        user.Adventure.Stargen.Metal = 1234;
        user.Adventure.Stargen.Quartz = 7;
        user.Adventure.BasicPlanets[3].IsComplete = EPlanetState.Won;
        // An extra planet lasts 12 hours: the one from a month ago goes at the next load.
        user.Adventure.ExtraPlanets.Add(new AdventurePlanetData(System.DateTime.UtcNow.AddHours(-1), EPlanetState.NotPlayed));
        user.Adventure.ExtraPlanets.Add(new AdventurePlanetData(System.DateTime.UtcNow.AddMonths(-1), EPlanetState.NotPlayed));
        // Saved under another locale than the one that loads it.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // de-DE writes numbers with a decimal comma, so saving under it and loading under the
        // original culture checks that the saved data reads back the same.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        DataManager.Instance.SaveUser();
        // The culture is put back before the reload.
        CultureInfo.CurrentCulture = culture;
        // SFX is switched off here; after the restart SoundFX is still off and Music is still on.
        Game.Do("click SFX");
        Restart();

        User loaded = DataManager.Instance.CurrentUser;
        Assert.NotSame(user, loaded);
        Assert.Equal(1234, loaded.Adventure.Stargen.Metal);
        Assert.Equal(7, loaded.Adventure.Stargen.Quartz);
        Assert.Equal(user.Adventure.BasicPlanets.Select(p => p.DateData + " " + p.IsComplete),
            loaded.Adventure.BasicPlanets.Select(p => p.DateData + " " + p.IsComplete));
        // Of the two extra planets, only the one an hour old survives the reload.
        Assert.Single(loaded.Adventure.ExtraPlanets);
        // LastSession only has to match within 1000.
        Assert.Equal(user.LastSession, loaded.LastSession, 1000f);
        Assert.False(loaded.IsCheating);
        Assert.False(DataManager.Instance.SoundFX);
        Assert.True(DataManager.Instance.Music);
    }

    [Fact]
    public void ABrokenProfileListStartsAFreshPlayer()
    {
        Game.Start();
        DataManager.Instance.CurrentUser.Adventure.Stargen.Metal = 500;
        DataManager.Instance.SaveUser();
        // The list of profiles is overwritten with invalid JSON, and the restart then yields a
        // fresh Player with 0 metal instead of 500.
        PlayerPrefs.SetString("profiles", "[broken");
        PlayerPrefs.Save();
        Restart();
        Assert.Equal("Player", DataManager.Instance.CurrentUser.Name);
        Assert.Equal(0, DataManager.Instance.CurrentUser.Adventure.Stargen.Metal);
    }

    [Fact]
    public void AnEmptyOrBrokenSavedProfileCannotBeRead()
    {
        Game.Start();
        // An unknown name, truncated JSON and an empty string all end in NoDataFoundException; the
        // empty one is checked through SetCurrentUser.
        Assert.Throws<NoDataFoundException>(() => DataManager.Instance.GetUser("Nobody"));
        PlayerPrefs.SetString("Player", "{\"name\":");
        Assert.Throws<NoDataFoundException>(() => DataManager.Instance.GetUser("Player"));
        PlayerPrefs.SetString("Player", "");
        Assert.Throws<NoDataFoundException>(() => DataManager.Instance.SetCurrentUser("Player"));
    }

    [Fact]
    public void ANameThatExistsIsRefused()
    {
        Game.Start();
        // First start already made "Player", so creating it again throws.
        Assert.Throws<ExistingUserException>(() => DataManager.Instance.CreateUser("Player"));
    }

    [Fact]
    public void AProfileOfAnotherDataVersionIsWiped()
    {
        Game.Start();
        DataManager.Instance.CurrentUser.Adventure.Stargen.Metal = 900;
        DataManager.Instance.SaveUser();
        // An older versionData makes the restart wipe the profile (metal back to 0) and write the
        // current version.
        PlayerPrefs.SetString("versionData", "0.9.0");
        PlayerPrefs.Save();
        Restart();
        Assert.Equal(DataManager.versionData, PlayerPrefs.GetString("versionData"));
        Assert.Equal(0, DataManager.Instance.CurrentUser.Adventure.Stargen.Metal);
    }

    [Fact]
    public void TheProfileListHoldsEachNameAndDeleteRemovesOne()
    {
        Game.Start();
        DataManager.Instance.CreateUser("Second");
        // Names are listed in creation order, and GetUsers returns the profiles in the same order.
        Assert.Equal(new[] { "Player", "Second" }, DataManager.GetUserNames());
        Assert.Equal(new[] { "Player", "Second" }, DataManager.GetUsers().Select(u => u.Name));

        DataManager.Instance.DeleteUser("Second");
        Assert.Equal(new[] { "Player" }, DataManager.GetUserNames());
        Assert.Equal("Player", DataManager.GetUsers().Single().Name);
        // Deleting removes the name from the list and also its own PlayerPrefs key.
        Assert.False(PlayerPrefs.HasKey("Second"));

        DataManager.Instance.CreateUser("Third");
        // A later profile is added after the ones that remain.
        Assert.Equal(new[] { "Player", "Third" }, DataManager.GetUserNames());
    }
}
