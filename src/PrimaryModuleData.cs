/*
 * Module data for the Stargen hub, id 0. Its upgrade list has one entry per satellite module, with
 * ids 1 to 8 matching the ids ModuleData.GetModuleData maps. Only the Missile entry is created
 * with its final argument true; the rest start false. SetUpgrades returns 1 without touching the
 * object passed in.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class PrimaryModuleData : UpgradeableModuleData{

	public PrimaryModuleData() : base(0, "Stargen", "Welcome to your Stargen! Here you can upgrade your satellites and build new ones with the resources you�ve collected.", true, 0, 0, false){
		//Update when a new satellite
		this.AddUpgradeData (new UpgradeData (1, "Missile", "desc", 0, 250, 1, true));
		this.AddUpgradeData (new UpgradeData (2, "Laser", "desc", 0, 250, 1, false));
		this.AddUpgradeData (new UpgradeData (3, "Mine", "desc", 0, 250, 1, false));
		this.AddUpgradeData (new UpgradeData (4, "Bouncer", "desc", 0, 250, 1, false));
		this.AddUpgradeData (new UpgradeData (5, "Tractor", "desc", 0, 250, 1, false));
		this.AddUpgradeData (new UpgradeData (6, "Stopper", "desc", 0, 250, 1, false));
		this.AddUpgradeData (new UpgradeData (7, "Portal", "desc", 0, 250, 1, false));
		this.AddUpgradeData (new UpgradeData (8, "Imploder", "desc", 0, 250, 1, false));
	}

	public PrimaryModuleData(JSONObjectBoomlagoon obj) : base(obj){}

	// The Stargen builds no satellite of its own.
	public override int SetUpgrades (GameObject satellite)
	{
		return 1;
	}
}
