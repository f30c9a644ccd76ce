/*
 * Module data for the bouncer satellite, id 4, with three purchasable upgrades (ids 8 to 10),
 * applying the bought ones to a built satellite. SetUpgrades enlarges or strengthens the satellite
 * through BuilderBouncer and reports how many bouncers to deploy.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class BouncerModuleData : UpgradeableModuleData
{

	public BouncerModuleData() : base(4, "Bouncer", "Defense satellite. Helps protect the planets by boucing the meteors that get too close.", false, 1000, 5, true){

        this.AddUpgradeData (new UpgradeData (8, "Size", "The satellite covers a larger area.", 0, 2500, 10, false));
		this.AddUpgradeData (new UpgradeData (9, "Force multiplier", "Multiplies the meteor’s velocity when it bounces.", 0, 5000, 20, false));
		this.AddUpgradeData (new UpgradeData (10, "Multiple satellites", "2 bouncer satellites working together.", 0, 20000, 90, false));

	}

	public BouncerModuleData(JSONObjectBoomlagoon obj) : base(obj)
	{
		
	}

	//return how many bouncers there are
	public override int SetUpgrades (GameObject satellite){
		
		// Stays at one bouncer unless upgrade 10 is bought, in which case the method returns 2.
		// Upgrades 8 and 9 act only on the satellite passed in.
		int totalBouncers = 1;
		foreach (UpgradeData u in this.Upgrades) {
			if (u.Bought) {
				switch(u.Id){//SIZE : INCREASE DEGREES AMMOUNT
				case 8:
					BuilderBouncer.UpgradeWithSize (satellite, 1);
					break;
				case 9:
					BuilderBouncer.UpgradeForce (satellite, 1);
					break;
				case 10:
					totalBouncers = 2;
					break;
				}
			}
		}
		return totalBouncers;
	}
}
