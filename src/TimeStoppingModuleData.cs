/*
 * Describes the Stopper module, a support module with four upgrades. It applies each bought
 * upgrade to a satellite through BuilderTimeStoppingBomb and returns 1.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class TimeStoppingModuleData : UpgradeableModuleData {

	public TimeStoppingModuleData():base(6, "Stopper", "Stops the movement of incoming meteors by shooting a time-freezing bomb.", false, 1000,5, true){
		AddUpgradeData(new UpgradeData(13, "Area of effect","Increases the bomb’s area of effect.",0,2500,10,false));
		AddUpgradeData(new UpgradeData(12, "Damage","Damages over time meteors within range.",0,5000,20,false));
		AddUpgradeData(new UpgradeData(14, "Extra time","The time-freezing bomb lasts longer.",0,20000,90,false));
		// The fire-rate upgrade is added last, so it follows the other three in Upgrades even
		// though it costs less than the extra-time upgrade.
		AddUpgradeData(new UpgradeData(15, "Fire rate","Increases the fire rate.",0,10000,50,false));
	}
	
	public TimeStoppingModuleData (JSONObjectBoomlagoon obj): base(obj){}


	public override int SetUpgrades (GameObject satellite)
	{
		foreach(UpgradeData u in Upgrades){
			if(u.Bought){
				// Each case passes a fixed amount: 0.5 for area and for damage per second, 1.0 for
				// lifetime and 0.25 for fire rate.
				switch(u.Id){
					case 13: BuilderTimeStoppingBomb.UpgradeArea(satellite,0.5f);break;
					case 12: BuilderTimeStoppingBomb.SetDPS(satellite,0.5f);break;
					case 14: BuilderTimeStoppingBomb.UpgradeLife(satellite,1.0f);break;
					case 15: BuilderTimeStoppingBomb.UpgradeFireTate(satellite,0.25f);break;
				}
			}
		}
		return 1;
	}
}
