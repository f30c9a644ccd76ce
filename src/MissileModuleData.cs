/*
 * Describes the missile module and its three upgrades. It applies each bought upgrade to a
 * satellite through BuilderMissile and returns 1.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class MissileModuleData : UpgradeableModuleData {

	/// <summary>
	/// This is the only module in this document that passes true as the fourth base argument. Its
	/// fire-rate upgrade costs 500 metal and no quartz.
	/// </summary>
	public MissileModuleData():base(1, "Missile", "Classic satellite that fires missiles to hit meteors at long ranges.",true, 1000,5, false){
		AddUpgradeData(new UpgradeData( 2, "Fire rate","Increased fire rate.",0,500,0,false));
		AddUpgradeData(new UpgradeData(0, "Multiple missile","Shoot 3 missiles at once.",0,5000,20,false));
		AddUpgradeData(new UpgradeData(1, "Puncturing missile","Missiles will go through anything.",0,15000,90,false));

	}
	
	public MissileModuleData (JSONObjectBoomlagoon obj): base(obj){}


	public override int SetUpgrades (GameObject satellite)
	{
		foreach(UpgradeData u in Upgrades){
			if(u.Bought){
				// Id 0 passes 3 to SetMissiles, matching the three-missile upgrade, and id 1
				// passes 30 to AddPuncture.
				switch(u.Id){
					case 0: BuilderMissile.SetMissiles(satellite,3); break;
					case 1: BuilderMissile.AddPuncture(satellite,30);break;
					case 2: BuilderMissile.UpgradeFireRate(satellite,0.5f);break;
				}
			}
		}
		return 1;
	}

	
}
