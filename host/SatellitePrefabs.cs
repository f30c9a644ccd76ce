// The Level scene's satellite prefabs (in ESatellite order, as Control indexes them), what their
// classes and builders reach, the mines' detonator, and the support AI's controller per satellite.
using System;
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

public static class SatellitePrefabs
{
    const int SatelliteLayer = 8, MeteorLayer = 9;
    // The imploding bomb ignores satellites and meteors by layer: its own layer keeps that from
    // reaching the missiles and mines on the default layer.
    const int BombLayer = 10;

    public static void AddTo(Control control, AIController ai)
    {
        control.satellites = new List<ArtificialSatellite>
        {
            BouncerSatellite(), StopperSatellite(), ImploderSatellite(), LaserSatellite(),
            MineSatellite(), MissileSatellite(), PortalSatellite(), TractorSatellite()
        };
        Add<ExplodeDevice>(Make("Explode Device"));

        ai.satellites = new List<ESatellite>();
        ai.controllers = new List<GameObject>();
        foreach (ESatellite kind in Enum.GetValues(typeof(ESatellite)))
        {
            ai.satellites.Add(kind);
            ai.controllers.Add(Controller(kind));
        }
    }

    /// <summary>A satellite prefab: tinted renderer (first, so it is the object's renderer), audio, the script.</summary>
    static T Satellite<T>(ESatellite kind, int clips) where T : ArtificialSatellite
    {
        GameObject go = Prefab(kind + " Satellite");
        go.tag = "Satellite";
        go.layer = SatelliteLayer;
        var material = new Material();
        material.SetColor("_TintColor", MeteorzHelper.Instance.SatelliteColors[kind]);
        Add<Renderer>(go).sharedMaterial = material;
        Add<AudioSource>(go);
        Add<AudioPool>(go);
        T sat = Add<T>(go);
        sat.clips = Clips(kind + " sound", clips);
        return sat;
    }

    static Rigidbody Body(GameObject go, float drag)
    {
        Rigidbody body = Add<Rigidbody>(go);
        body.useGravity = false;
        body.drag = drag;
        return body;
    }

    /// <summary>A missile: renderer, body, collider, launch sounds, trail; it damages what it hits.</summary>
    static GameObject Missile(string name, float damage, float size, float radius)
    {
        GameObject go = Prefab(name);
        go.tag = "Missile";
        go.transform.localScale = Vector3.one * size;
        Add<Renderer>(go);
        Body(go, 0);
        Add<SphereCollider>(go).radius = radius;
        Add<AudioSource>(go);
        Add<TrailRenderer>(go);
        Missile missile = Add<Missile>(go);
        missile.damage = damage;
        missile.clips = Clips(name + " launch", 2);
        return go;
    }

    static ArtificialSatellite MissileSatellite()
    {
        MissileSatellite sat = Satellite<MissileSatellite>(ESatellite.Missile, 3);
        sat.missile = Missile("Missile", 1, 0.3f, 0.5f);
        sat.fireImpulseForce = 15;
        sat.missiles = 1;
        sat.reloadTime = 0.8f;
        return sat;
    }

    /// <summary>The Stopper is a missile satellite whose missile leaves a time-freezing area.</summary>
    static ArtificialSatellite StopperSatellite()
    {
        MissileSatellite sat = Satellite<MissileSatellite>(ESatellite.TimeStopping, 3);
        GameObject area = Prefab("Stopping Area");
        area.transform.localScale = Vector3.one * 4;
        Add<Renderer>(area);
        Add<SphereCollider>(area).isTrigger = true;
        TimeStoppingBomb bomb = Add<TimeStoppingBomb>(area);
        bomb.life = 3;
        // A small collider in a larger body: the area upgrade scales the missile too.
        sat.missile = Missile("Stopper Missile", 0, 1, 0.15f);
        Add<TimeStoppingMissile>(sat.missile).stoppingArea = area;
        sat.fireImpulseForce = 12;
        sat.missiles = 1;
        sat.reloadTime = 2;
        return sat;
    }

    static ArtificialSatellite LaserSatellite()
    {
        LaserSatellite sat = Satellite<LaserSatellite>(ESatellite.Laser, 6);
        sat.laserMat = new Material();
        sat.range = 7;
        sat.laserWidth = 0.2f;
        sat.damage = 0.1f;
        sat.lasers = 1;
        return sat;
    }

    /// <summary>A mine: sprite (its blast's look), slowing body, solid collider, sounds, animator.</summary>
    static GameObject Mine(string name, float size, float blast)
    {
        GameObject go = Prefab(name);
        go.tag = "Mine";
        go.transform.localScale = Vector3.one * size;
        Add<SpriteRenderer>(go);
        Body(go, 1.5f);
        Add<SphereCollider>(go).radius = 0.5f;
        Add<AudioSource>(go);
        Add<Animator>(go);
        Mine mine = Add<Mine>(go);
        mine.damage = 1;
        mine.scopExplosionRadius = blast;
        mine.explosion = new Sprite();
        mine.clipsLaunch = Clips(name + " launch", 2);
        mine.clipsExplode = Clips(name + " blast", 2);
        return go;
    }

    static ArtificialSatellite MineSatellite()
    {
        MineSatellite sat = Satellite<MineSatellite>(ESatellite.Mine, 3);
        GameObject mine = sat.mine = Mine("Mine", 1, 4);
        mine.GetComponent<Mine>().clusterBomb = Mine("Cluster Bomb", 0.5f, 2);
        GameObject homing = Prefab("Homing Device");
        Add<SphereCollider>(homing).isTrigger = true;
        Add<HomingDevice>(homing);
        mine.GetComponent<Mine>().homming = homing;
        sat.fireImpulseForce = 6;
        sat.reloadTime = 1.5f;
        return sat;
    }

    /// <summary>A flat paddle whose trigger reflects meteors.</summary>
    static ArtificialSatellite BouncerSatellite()
    {
        BouncerSatellite sat = Satellite<BouncerSatellite>(ESatellite.Bouncer, 3);
        BoxCollider box = Add<BoxCollider>(sat.gameObject);
        box.isTrigger = true;
        box.size = new Vector3(1, 0.25f, 2);
        sat.multiplier = 1;
        return sat;
    }

    /// <summary>The beam (a line) and, for the magnet, a disabled trigger box along it.</summary>
    static ArtificialSatellite TractorSatellite()
    {
        TractorBeamSatellite sat = Satellite<TractorBeamSatellite>(ESatellite.Tractor, 6);
        Add<LineRenderer>(sat.gameObject);
        sat.range = 6;
        BoxCollider box = Add<BoxCollider>(sat.gameObject);
        box.isTrigger = true;
        box.size = new Vector3(4, 6, 1);
        box.center = new Vector3(0, 3, 0);
        box.enabled = false;
        return sat;
    }

    static ArtificialSatellite ImploderSatellite()
    {
        ImplodingBombSatellite sat = Satellite<ImplodingBombSatellite>(ESatellite.Imploding, 3);
        GameObject go = Prefab("Imploding Bomb");
        go.layer = BombLayer;
        go.transform.localScale = Vector3.one * 0.6f;
        Add<Renderer>(go);
        Body(go, 1.5f);
        Add<ParticleSystem>(go);
        Add<AudioSource>(go);
        ImplodingBomb bomb = Add<ImplodingBomb>(go);
        bomb.timeToImplode = 1;
        bomb.radius = 4;
        bomb.liveTime = 4;
        bomb.clips = Clips("Implosion", 2);
        sat.bomb = go;
        sat.fireImpulseForce = 8;
        sat.reloadTime = 4;
        return sat;
    }

    /// <summary>A wormhole mouth: its twin is itself until the orbit pairs it; its "Zone" is the mouth.</summary>
    static ArtificialSatellite PortalSatellite()
    {
        PortalSatellite sat = Satellite<PortalSatellite>(ESatellite.Portal, 3);
        GameObject zone = Make("Zone", sat.gameObject);
        zone.transform.localPosition = new Vector3(0, 1.2f, 0);
        zone.transform.localScale = new Vector3(2, 2, 1);
        Add<Renderer>(zone);
        sat.twin = sat;
        sat.activeTime = 3;
        sat.multiplier = 1;
        sat.reloadTime = 3;
        return sat;
    }

    /// <summary>The support orbit's controller: the SatelliteAI parts that suit the satellite.</summary>
    static GameObject Controller(ESatellite kind)
    {
        GameObject go = Prefab(kind + " AI");
        switch (kind)
        {
            case ESatellite.Mine:
                // Mines linger: lay them all around the planet.
                KeepFiring firing = Add<KeepFiring>(go);
                firing.fireRate = 1.5f;
                firing.shootOnStart = true;
                Add<KeepMoving>(go).speed = 30;
                break;
            case ESatellite.Bouncer:
                Aim(go);
                break;
            case ESatellite.Tractor:
                Aim(go);
                Add<KeepActivated>(go);
                break;
            case ESatellite.Laser:
                Aim(go);
                Add<Switche>(go).mask = 1 << MeteorLayer;
                break;
            default:
                Aim(go);
                Trigger trigger = Add<Trigger>(go);
                trigger.mask = 1 << MeteorLayer;
                trigger.fireRate = kind == ESatellite.Missile ? 0.8f : 3;
                break;
        }
        return go;
    }

    /// <summary>Turns the orbit toward the meteor of highest priority seen in its sphere.</summary>
    static void Aim(GameObject go)
    {
        Aim aim = Add<Aim>(go);
        SphereCollider sight = go.GetComponent<SphereCollider>();
        sight.isTrigger = true;
        sight.radius = 12;
        aim.maxDistance = 15;
        aim.maxSpeed = 15;
        aim.lerpSpeed = 4;
    }
}
