/*
 * Opens the planet selector with the Laser and Mine modules built and checks where the twelve
 * planets sit, from their age and height. It then taps one planet for its name and forecast, fills
 * and frees satellite slots by clicking, and plays. The choices reach LevelSettings and the Level
 * scene loads.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("Game")]
public class PlanetSelectorTests
{
    [Fact]
    public void PlanetsByTimeForecastTwoSatellitesAndPlay()
    {
        Game.Start();
        var stargen = DataManager.Instance.CurrentUser.Adventure.Stargen;
        stargen.ModDictionary[EModules.Laser].IsActive = true;
        stargen.ModDictionary[EModules.Mine].IsActive = true;
        Simulation.LoadNow("PlanetSelector");
        Game.Run(0.1f);
        PlanetSelector ps = PlanetSelector.Instance;

        // Twelve planets, one every 15 minutes: x by age along the track, y by the planet's own height.
        var planets = DataManager.Instance.CurrentUser.Adventure.Planets;
        Assert.Equal(12, ps.transform.childCount);
        // The track is 10 × the screen's aspect ratio plus one planet's width. A planet 90 minutes
        // old sits at track/12 × 6 - track/2 = 0, the centre.
        float track = 10f * Screen.width / Screen.height + ps.planetPrefab.transform.localScale.x;
        for (int i = 0; i < 12; i++)
        {
            Vector3 p = ps.transform.GetChild(i).position;
            double age = (DateTime.UtcNow - planets[i].DateData).TotalMinutes;
            Assert.Equal(track / 12 * age / 15 - track / 2, p.x, 0.01);
            // RelativeY from 0 to 1 maps to y from -5 to 5.
            Assert.Equal((planets[i].RelativeY - 0.5f) * 10, p.y, 0.01);
        }
        // Two-digit hours from 00 to 14, then minutes.
        Assert.Matches(@"^(0\d|1[0-4]):\d\d$", ps.txtTime.text);

        // Tapping a planet shows its name and forecast.
        AdventurePlanetData pd = planets[6];
        Vector3 screen = Camera.main.WorldToScreenPoint(ps.transform.GetChild(6).position);
        // Invariant formatting keeps a dot as the decimal separator in the tap command whatever
        // the culture.
        Game.Do(FormattableString.Invariant($"tap {screen.x} {screen.y}"));
        Assert.True(ps.planetSelectedPanel.GetComponent<Canvas>().enabled);
        Assert.Equal("Planet " + pd.Name, ps.txtPlanet.text);
        // WildCard planets hide the comet chance; otherwise w is shown as a percent rounded to one
        // decimal, so 0.1234 reads 12.3%.
        Assert.Equal(pd.PlanetType == EPlanetType.WildCard ? "???%" : Mathf.Round(pd.Forecast.w * 1000) / 10 + "%", ps.txtComet.text);
        Assert.Same(pd, LevelSettings.Instance.PlanetData);

        // Only built satellites; two fill the slots and lock the rest; removing one frees a slot.
        Assert.Equal("Bouncer cannot be clicked now", Game.Do("click Bouncer"));
        Game.Do("click Missile");
        Game.Do("click Laser");
        Assert.Equal("Mine cannot be clicked now", Game.Do("click Mine"));
        Assert.Equal("Laser", ps.txtSatelliteB.text);
        Game.Do("click Remove Satellite B");
        Assert.Equal("Choose Satellite", ps.txtSatelliteB.text);
        Assert.True(ps.btnPlay.GetComponent<Button>().interactable);
        // Removing Satellite B reopens a slot and Play stays usable, so Mine now fills B.
        Game.Do("click Mine");

        Game.Do("click Play");
        Assert.Equal(new[] { ESatellite.Missile, ESatellite.Mine }, LevelSettings.Instance.Satellites);
        Assert.Equal("Level", Application.loadedLevelName);
    }
}
