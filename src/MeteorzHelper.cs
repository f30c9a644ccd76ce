/*
 * Shared look-up tables: the module behind each satellite, the colours of satellites, modules and
 * planets, and the meteor density of each planet type.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds fixed look-up data for satellites, modules and planets. The per-instance dictionaries are
/// built once, when Instance is first read. The palette array and the density rule are static and
/// need no instance.
/// </summary>
public class MeteorzHelper {

	private static MeteorzHelper instance;

	/// <summary>
	/// Planet palette.
	/// </summary>
	public static Color[] colors = new Color[] {
		new Color(0.9f, 0.3f, 0.2f),
		new Color(0.2f, 0.6f, 0.9f),
		new Color(0.3f, 0.8f, 0.4f),
		new Color(0.9f, 0.8f, 0.2f),
		new Color(0.7f, 0.3f, 0.9f),
		new Color(0.9f, 0.5f, 0.1f),
		new Color(0.2f, 0.8f, 0.8f),
		new Color(0.9f, 0.4f, 0.7f)
	};

	/// <summary>
	/// Maps eight satellites to their modules. The satellite colours are derived from this map.
	/// </summary>
	private Dictionary<ESatellite, EModules> satelliteModule;
	private Dictionary<ESatellite, Color> satelliteColors;
	private Dictionary<EModules, Color> moduleColors;

	private MeteorzHelper () {
		satelliteModule = new Dictionary<ESatellite, EModules> {
			{ESatellite.Bouncer, EModules.Bouncer},
			{ESatellite.TimeStopping, EModules.Stopper},
			{ESatellite.Imploding, EModules.Imploding},
			{ESatellite.Laser, EModules.Laser},
			{ESatellite.Mine, EModules.Mine},
			{ESatellite.Missile, EModules.Missile},
			{ESatellite.Portal, EModules.Portal},
			{ESatellite.Tractor, EModules.Tractor}
		};
		// Gives a colour for each of ten modules, including Stargen and Info, which have no
		// satellite.
		moduleColors = new Dictionary<EModules, Color> {
			{EModules.Stargen, new Color(1f, 0.85f, 0.3f)},
			{EModules.Missile, new Color(1f, 0.3f, 0.3f)},
			{EModules.Laser, new Color(0.3f, 1f, 0.4f)},
			{EModules.Mine, new Color(1f, 0.6f, 0.2f)},
			{EModules.Bouncer, new Color(0.3f, 0.6f, 1f)},
			{EModules.Tractor, new Color(0.3f, 1f, 1f)},
			{EModules.Stopper, new Color(0.8f, 0.8f, 1f)},
			{EModules.Portal, new Color(0.8f, 0.3f, 1f)},
			{EModules.Imploding, new Color(1f, 0.3f, 0.8f)},
			{EModules.Info, Color.white}
		};
		// Each satellite takes its module's colour. For example, Laser maps to EModules.Laser and
		// so gets (0.3, 1, 0.4). A module missing from moduleColors would throw
		// KeyNotFoundException here, when Instance is first read.
		satelliteColors = new Dictionary<ESatellite, Color>();
		foreach (KeyValuePair<ESatellite, EModules> pair in satelliteModule) {
			satelliteColors.Add(pair.Key, moduleColors[pair.Value]);
		}
	}

	public static MeteorzHelper Instance {
		get {
			if (instance == null) {
				instance = new MeteorzHelper();
			}
			return instance;
		}
	}

	/// <summary>
	/// How densely meteors come on a planet type: many small ones come fast, large ones slowly.
	/// </summary>
	public static EDifficulty GetDensityDifficulty (EPlanetType type) {
		// Smaller meteors mean a higher density. SmallMeteorz gives High, LargeMeteorz gives Low,
		// and any other type gives Medium.
		switch (type) {
			case EPlanetType.SmallMeteorz: return EDifficulty.High;
			case EPlanetType.LargeMeteorz: return EDifficulty.Low;
			default: return EDifficulty.Medium;
		}
	}

	/// <summary>
	/// Returns the shared dictionary itself, so a caller that changes it changes it for every later
	/// reader. The same holds for the two properties below.
	/// </summary>
	public Dictionary<ESatellite, EModules> SatelliteModule {
		get { return satelliteModule; }
	}

	public Dictionary<ESatellite, Color> SatelliteColors {
		get { return satelliteColors; }
	}

	public Dictionary<EModules, Color> ModuleColors {
		get { return moduleColors; }
	}
}
