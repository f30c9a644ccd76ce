/*
 * Describes the laser module with three purchasable upgrades. When a satellite is set up, it
 * applies each bought upgrade to that satellite through BuilderLaser.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class LaserModuleData : UpgradeableModuleData {

	/// <summary>
	/// The module costs 1000 metal and 5 quartz. Every upgrade starts unbought and has zero energy
	/// cost.
	/// </summary>
	public LaserModuleData ():base(2, "Laser", "Shoots a laser ray that damages nearby meteors.",false, 1000, 5, false){
		AddUpgradeData(new UpgradeData(23, "Power upgrade","Higher laser damage.",0,2500,10,false));
		AddUpgradeData(new UpgradeData(21, "Puncture","Laser shoots through anything in its path.",0,5000,20,false));
		AddUpgradeData(new UpgradeData(22, "Blue laser","Doubles the laser’s length.",0,20000,90,false));
	}
	
	public LaserModuleData (JSONObjectBoomlagoon obj): base(obj){}
	
	public override int SetUpgrades (GameObject satellite)
	{
		int totalLasers = 1;
		foreach(UpgradeData u in Upgrades){
			if(u.Bought){
				// Upgrades are applied in list order, and an id with no case here is ignored.
				switch(u.Id){
					case 21: BuilderLaser.EnablePierce(satellite); break;
					case 22: BuilderLaser.UpgradeRange(satellite,1); break;
					case 23: BuilderLaser.UpgradeDamage(satellite,1); break;
				}
			}
		}
		return totalLasers;
	}
}
