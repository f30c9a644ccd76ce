/*
 * Module data for the imploder satellite, id 8, with three upgrades, applying the bought ones to a
 * built satellite. Upgrade 16 scales the bomb radius by 1.5, 18 removes the implosion delay and 19
 * halves the reload time. Each reads the value currently on the satellite's components, so a
 * radius of 2 becomes 3 and a reload time of 4 becomes 2. SetUpgrades always returns 1.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class ImploderModuleData : UpgradeableModuleData
{

	public ImploderModuleData () : base(8, "Imploder", "Shoots black holes that absorb all of meteors around them.", false, 1000, 5, false){
		//Update when a new upgrade
		AddUpgradeData (new UpgradeData (16, "Increased area", "Increases area of effect of the black hole.", 0, 2500, 10, false));
		// Upgrades are matched by id, not by list position, so 19 can be added before 18.
		AddUpgradeData (new UpgradeData (19, "Fire rate", "Increased fire rate.", 0, 10000, 50, false));
		AddUpgradeData (new UpgradeData (18, "No delay", "Starts absorbing meteors right away.", 0, 20000, 90, false));
	}
	
	public ImploderModuleData(JSONObjectBoomlagoon obj) : base(obj)
	{
		
	}

	public override int SetUpgrades (GameObject satellite){
		foreach (UpgradeData u in this.Upgrades) {
			if (u.Bought) {
				switch(u.Id){
				case 16:
					float newRadius = satellite.GetComponent<ImplodingBombSatellite> ().bomb.GetComponent<ImplodingBomb> ().radius * 1.5f;
					BuilderImplodingBomb.SetRadius (satellite, newRadius);
					break;
				case 18:
					BuilderImplodingBomb.SetTimeToImplode (satellite, 0);
					break;
				case 19:
					float newReloadTime = satellite.GetComponent<ImplodingBombSatellite> ().reloadTime / 2;
					BuilderImplodingBomb.SetReoladingTime (satellite, newReloadTime);
					break;
				}
			}
		}

		return 1;	
	}
}
