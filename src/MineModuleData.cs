/*
 * Describes the mine module and its three upgrades. It applies each bought upgrade to a satellite
 * through BuilderMine and returns 1.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class MineModuleData : UpgradeableModuleData {

	/// <summary>
	/// The module costs 1000 metal and 5 quartz. Each upgrade costs only metal and quartz and
	/// starts unbought.
	/// </summary>
	public MineModuleData():base(3, "Mine", "Defense satellite. Fires mines that linger in space to protect the planet from meteors.", false, 1000,5, false){
		AddUpgradeData(new UpgradeData(25, "Seeking mine","Mines attach to nearby to meteors.",0,2500,10,false));
		AddUpgradeData(new UpgradeData(27, "Fire rate","Increased fire rate.",0,5000,20,false));
		AddUpgradeData(new UpgradeData(24, "Increased area of impact","Increases the explosion’s area.",0,20000,90,false));
	}
	
	public MineModuleData (JSONObjectBoomlagoon obj): base(obj){}


	public override int SetUpgrades (GameObject satellite)
	{
		foreach(UpgradeData u in Upgrades){
			if(u.Bought){
				// Each matched id calls one builder method with fixed amounts; for example, id 27
				// passes 0.5 to UpgradeFireRate and id 25 passes 7 and 7 to AddProximityDevice.
				// Ids without a case do nothing.
				switch(u.Id){
					case 24: BuilderMine.UpgradeRadius(satellite,1);break;
					case 25: BuilderMine.AddProximityDevice(satellite,7,7);break;
					case 26: BuilderMine.AddClusterDevice(satellite,3);break;
					case 27: BuilderMine.UpgradeFireRate(satellite,0.5f);break;
				}
			}
		}
		return 1;
	}


}
