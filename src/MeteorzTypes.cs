/*
 * Enums shared across the game; several are used by their integer values, so their order matters.
 */
using UnityEngine;

public enum EDifficulty {
    Low,
    Medium,
    High
}

public enum EGUISounds {
    Ok,
    Cancel
}

public enum ELabels {
    Title,
    SubTitle,
    Normal,
    Bold,
    TitleCenter,
    SubTitleCenter,
    H1,
    Center,
    CenterBold,
    H1Centered
}

/// <summary>
/// Explicit values; changing them changes every place that relies on those numbers.
/// </summary>
public enum ELayers {
    Satellites = 8,
    Asteroids = 9
}

public enum EMeteor {
    small,
    medium,
    large,
    comet
}

/// <summary>
/// Order matters: Stargen indexes its icon array by these values, casts module Ids back to this
/// enum, and treats values above 4 (Bouncer) as full-version only.
/// </summary>
public enum EModules {
    Stargen,
    Missile,
    Laser,
    Mine,
    Bouncer,
    Tractor,
    Stopper,
    Portal,
    Imploding,
    Info
}

public enum EPlanetState {
    NotPlayed,
    Won,
    Lost
}

public enum EPlanetType {
    SmallMeteorz,
    MediumMeteorz,
    LargeMeteorz,
    WildCard
}

/// <summary>
/// Starts at 1, so Right = 1, Up = 2, Left = 3 and Down = 4.
/// </summary>
public enum EQuadrants {
    Right = 1,
    Up,
    Left,
    Down
}

/// <summary>
/// Has its own order, different from EModules, so values cannot be swapped between the two enums.
/// </summary>
public enum ESatellite {
    Bouncer,
    TimeStopping,
    Imploding,
    Laser,
    Mine,
    Missile,
    Portal,
    Tractor
}

public enum ETags {
    MainCamera,
    Meteor,
    Planet,
    Satellite,
    Mine,
    Missile,
    Bomb,
    AdventurePlanet,
    Stargen,
    Module
}

public enum EUpgrades {
    Missile_Multiple,
    Missile_Puncture,
    Missile_FireRate,
    Orbit_Second,
    Orbit_Third,
    Portal_General,
    Portal_Absorb,
    Portal_Duplicate,
    Reflector_Width,
    Reflector_Force,
    Reflector_Double,
    Reflector_General_01,
    Time_Stopping_DOT,
    Time_Stopping_Area,
    Time_Stopping_Lifespan,
    Time_Stopping_General_01,
    BlackHole_AOE,
    BlackHole_Explode,
    BlackHole_AlwaysActive,
    BlackHole_General_01,
    Laser_Number,
    Laser_Penetrate,
    Laser_BlueLaser,
    Laser_General_01,
    Mine_AOE,
    Mine_Sticky,
    Mine_Cluster,
    Mine_General_01,
    Tractor_MultiTracker,
    Tractor_Distance,
    Tractor_Magnetic,
    Tractor_General_01,
    Stargen_Missile,
    Stargen_Laser,
    Stargen_Mine,
    Stargen_Stopper,
    Stargen_Bouncer,
    Stargen_Tractor,
    Stargen_Imploding,
    Stargen_Portal
}
