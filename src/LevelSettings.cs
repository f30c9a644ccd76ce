/*
 * Holds the settings for the next level in a lazily created static instance; as a plain class in a
 * static field, it outlives scene loads. Callers set stats, planet type, scale and satellites
 * before a level, the level reads them, and ClearStats resets them on the way out.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelSettings
{
    private static LevelSettings levelSettings;
    private float healthMultiplier;
    private float energyMultiplier;
    private float scale;
    private Color color;
    private int planetType;
    private List<ESatellite> satellites;
    /// <summary>
    /// Holds the last AdventurePlanetData passed to SetStats; ClearStats does not reset it, so
    /// PlanetData keeps returning it.
    /// </summary>
    private AdventurePlanetData last;

    public LevelSettings()
    {
        satellites = new List<ESatellite>();
    }

    public AdventurePlanetData PlanetData
    {
        get
        {
            return last;
        }
    }

    /// <summary>
    /// Sets health, energy and color only; planet type, scale and satellites keep their values.
    /// </summary>
    public void SetStats(float healthMultiplier, float energyMultiplier, Color color)
    {
        this.healthMultiplier = healthMultiplier;
        this.energyMultiplier = energyMultiplier;
        this.color = color;
    }

    public void ClearStats()
    {
        // A new list replaces the old one, so code still holding the previous Satellites list
        // keeps its contents.
        satellites = new List<ESatellite>();
        healthMultiplier = energyMultiplier = scale = 0;
        color = Color.black;
        planetType = 0;
    }

    /// <summary>
    /// Takes health, color and type from the planet data and leaves the energy multiplier as it
    /// was.
    /// </summary>
    public void SetStats(AdventurePlanetData apd)
    {
        last = apd;
        healthMultiplier = apd.Health;
        color = apd.PlanetColor;
        planetType = (int)apd.PlanetType;
    }

    public int PlanetType
    {
        get
        {
            return planetType;
        }
        set
        {
            planetType = value;
        }
    }

    public float EnergyMultiplier
    {
        get { return energyMultiplier; }
        set { energyMultiplier = value; }
    }

    public float HealthMultiplier
    {
        get { return healthMultiplier; }
        set { healthMultiplier = value; }
    }

    public float Scale
    {
        get
        {
            return scale;
        }
        set
        {
            scale = value;
        }
    }

    /// <summary>
    /// Created on first access; no scene object is needed because this is not a MonoBehaviour.
    /// </summary>
    public static LevelSettings Instance
    {
        get
        {
            if (levelSettings == null)
            {
                levelSettings = new LevelSettings();
            }

            return levelSettings;
        }
    }

    /// <summary>
    /// Returns the live list, so callers add or remove satellites directly.
    /// </summary>
    public List<ESatellite> Satellites
    {
        get
        {
            return satellites;
        }
    }

    public Color Color
    {
        get
        {
            return color;
        }
        set
        {
            color = value;
        }
    }
}
