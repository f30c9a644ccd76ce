/*
 * Checks the menu, the story intro and the sound through the same command layer a player uses.
 * Clicks go by button name, and results are read from DataManager, MusicManager, the saved "misc"
 * JSON, the loaded level name and the lines the simulation prints, such as opened URLs. The intro
 * test samples captions and camera positions every 0.1 s until the scene changes. Md5Sum is
 * checked against known digests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The main menu, the story intro, music and sounds, and MD5.</summary>
[Collection("Game")]
public class MenuTests
{
    /// <summary>
    /// Prefix of the printed line when a store page opens; the app id follows it.
    /// </summary>
    const string Store = "Open URL: https://play.google.com/store/apps/details?id=";

    [Fact]
    public void TheMenuButtonsAndSwitchesDoTheirJob()
    {
        Game.Start();
        // A tenth of a second lets the menu's start-up run before the panels and toggles are read.
        Game.Run(0.1f);
        Assert.True(GameObject.Find("Free Panel").activeSelf);
        Assert.Contains("Toggle Music: on", Commands.Show());

        Game.Do("click Music");
        Assert.False(DataManager.Instance.Music);
        Assert.True(MusicManager.Instance.MusicMute);
        Assert.Contains("Toggle Music: off", Commands.Show());
        // The music choice is written to the saved "misc" JSON straight away.
        Assert.Contains("\"music\":false", PlayerPrefs.GetString("misc"));
        Game.Do("click Music");
        Assert.False(MusicManager.Instance.MusicMute);

        Game.Do("click Rate");
        Game.Do("click Get full version");
        // Rate opens the free app's page and Get full version opens the full app's page, in that
        // order.
        Assert.Equal(new[] { Store + "FREE_VERSION_APP_ID", Store + "FULL_VERSION_APP_ID" },
            Simulation.Printed.Where(line => line.StartsWith("Open URL")));

        Game.Do("click Credits");
        Assert.Equal("Credits", Application.loadedLevelName);
        Assert.Contains("Text Title: Credits", Commands.Show());
    }

    [Fact]
    public void PlayOpensTheTutorialFirstThenThePlanetSelector()
    {
        Game.Start();
        Game.Do("click Play");
        Assert.Equal("Tutorial", Application.loadedLevelName);

        Game.Start();
        // Once FirstLevel is set, Play skips the tutorial.
        DataManager.Instance.CurrentUser.Tutorial.FirstLevel = true;
        Game.Do("click Play");
        Assert.Equal("PlanetSelector", Application.loadedLevelName);
    }

    [Fact]
    public void EscapeInTheMenuQuits()
    {
        Game.Start();
        Game.Do("key Escape");
        Assert.True(Simulation.QuitRequested);
    }

    [Fact]
    public void TheStoryIntroPlaysItsCaptionsInOrderThenOpensThePlanetSelector()
    {
        Game.Start("StoryIntro");
        IntroControl intro = IntroControl.Instance;
        var captions = new List<string>();
        var stops = new List<Vector3>();
        // Runs at most 400 steps of 0.1 s, or 40 seconds, and stops as soon as the intro hands
        // over to another scene.
        for (int i = 0; i < 40 * 10 && Application.loadedLevelName == "StoryIntro"; i++)
        {
            string caption = intro.storyText.GetComponent<UnityEngine.UI.Text>().text;
            // Empty captions and repeats of the last caption are skipped, so each caption is
            // recorded once, in order.
            if (caption != "" && (captions.Count == 0 || captions.Last() != caption)) captions.Add(caption);
            Vector3 at = intro.mainCamera.transform.position;
            if (stops.Count == 0 || stops.Last() != at) stops.Add(at);
            Game.Run(0.1f);
        }
        Assert.Equal(new[] { "We need resources", "and most importantly...",
            "Your mission is to collect them from planets and meteors around the universe",
            "We need to finish what we started", "We need to finish our home", "The Stargen", "Get ready for" }, captions);
        // The camera visits scene3 before scene2.
        Assert.Equal(new[] { intro.scene1, intro.scene3, intro.scene2, intro.scene4, intro.scene5 }, stops);
        Assert.Equal("PlanetSelector", Application.loadedLevelName);
        Assert.Contains("Funnel:Story", string.Join("\n", Simulation.Printed));
    }

    [Fact]
    public void EachSceneHasItsMusicAndButtonsTheirSounds()
    {
        Game.Start();
        MusicManager music = MusicManager.Instance;
        Game.Run(0.1f);
        Assert.Same(music.preMenu, music.musicSource.clip);
        // The pre-menu clip plays once; 0.2 s after its length has passed, the first menu clip has
        // taken over and loops.
        Game.Run(music.preMenu.length + 0.2f);
        Assert.Same(music.menu[0], music.musicSource.clip);
        Assert.True(music.musicSource.loop && music.musicSource.isPlaying);

        Game.Do("click SFX");
        Assert.True(music.SoundMute);
        Game.Do("click SFX");
        // After SFX is switched back on, the click plays one of the button clips.
        Assert.Contains(music.soundSource.clip, music.buttons);

        Game.Do("click Credits");
        // The same MusicManager survives scene changes, and reloading Menu does not add a second
        // Meteorz object.
        Assert.Same(music, MusicManager.Instance);
        Assert.Contains(music.musicSource.clip, music.credits);

        Simulation.LoadNow("Menu");
        Game.Run(0.1f);
        Assert.Same(music, MusicManager.Instance);
        Assert.Single(Object.FindObjectsOfType(typeof(Meteorz)));
        Assert.Same(music.preMenu, music.musicSource.clip);

        // Left during the menu's intro: the next scene's music keeps looping.
        Game.Do("click Credits");
        Game.Run(music.preMenu.length + 0.2f);
        Assert.Contains(music.musicSource.clip, music.credits);
        Assert.True(music.musicSource.loop);
    }

    [Fact]
    public void Md5SumGivesTheHexDigest()
    {
        // Standard lowercase hex MD5 digests of "hello" and of the empty string.
        Assert.Equal("5d41402abc4b2a76b9719d911017c592", MD5Wrapper.Md5Sum("hello"));
        Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", MD5Wrapper.Md5Sum(""));
    }
}
