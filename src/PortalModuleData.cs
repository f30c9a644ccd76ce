/*
 * Describes the wormhole module, a support module with three upgrades. It applies each bought
 * upgrade to a satellite through BuilderPortal and returns 1.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class PortalModuleData : UpgradeableModuleData {

	/// <summary>
	/// The last base argument, true, marks this module as support, as the Stopper and Tractor
	/// modules also do.
	/// </summary>
	public PortalModuleData():base(7,"Wormhole","Defense satellite. Absorbs meteors from one side and spits them out from the other one. Careful how you use it, its a double edged sword!",false,1000,5,true){
		AddUpgradeData(new UpgradeData(5,"Area of effect", "Increases the wormholes’ area.",0,2500,10,false));
		AddUpgradeData(new UpgradeData(6,"Absorb","Absorb meteors faster.",0,5000,20,false));
		AddUpgradeData(new UpgradeData(7, "Duplicator","The wormhole duplicates the meteors that go through",0,20000,90,false));
	}
	
	public PortalModuleData (JSONObjectBoomlagoon obj): base(obj){}


	public override int SetUpgrades (GameObject satellite)
	{
		foreach(UpgradeData u in Upgrades){
			if(u.Bought){
				// Ids 5 and 6 pass a step of 1 to the builder, while id 7 only switches
				// duplication on.
				switch(u.Id){
					case 5: BuilderPortal.UpgradeArea(satellite,1);break;
					case 6: BuilderPortal.UpgradeSpeed(satellite,1);break;
					case 7: BuilderPortal.EnableDuplicate(satellite);break;
				}
			}
		}
		return 1;
	}


}
