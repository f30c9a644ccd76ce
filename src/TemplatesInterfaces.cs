/*
 * Declares the listener contracts through which satellites, meteors, planets, the meteor generator
 * and resource extraction report events to their implementers. Every implementer must define each
 * method, so adding a member here forces a change in all implementers.
 */
using UnityEngine;

//Interface that represent the events raised by a Control Component when an state is changed;

#region Interfaces

public interface IControlListener {
    void SatelliteReady();
    void SatelliteActivate();
    void WaveActivate();
}

public interface IExtractorListener{
    void LevelComplete();
	void QuartzChanged();
    void MetalAcquired();
    void QuartzAcquired();
}

public interface IGeneratorListener {
    void MeteorGenerated(GameObject meteor);
    void GeneratorActivated(bool active);
}

public interface IMeteorListener{
	void MeteorDestroyed(Meteor meteor, GameObject collider);
	void MeteorHit(Meteor meteor, GameObject collider);
}

public interface IPlanetListener {
    void PlanetHit(Planet planet);
    void PlanetDestroyed();
    void PlanetSelected();
}

public interface ISatelliteListener{
	void SatelliteShot(Satellite satellite);
    void SatelliteHit(Satellite satellite);
    void SatelliteDestroyed(Satellite satellite);
}

#endregion
