/*
 * Describes the Tractor module, a support module with three upgrades. It applies each bought
 * upgrade to a satellite through BuilderTractorBeam and returns 1.
 */
using UnityEngine;
using Boomlagoon.JSON;

public class TractorBeamModuleData : UpgradeableModuleData {

	public TractorBeamModuleData():base(5, "Tractor", "Defensive satellite. Drags meteors and uses them as shields.", false, 1000,5, true){
		AddUpgradeData(new UpgradeData(28, "Puncture","The beam can hold more than one meteor.",0,2500,10,false));
		AddUpgradeData(new UpgradeData(29, "Distance","Doubles the laser’s length.",0,5000,20,false));
		AddUpgradeData(new UpgradeData(30, "Magnet","The beam pulls nearby meteors in.",0,20000,90,false));
	}
	
	public TractorBeamModuleData (JSONObjectBoomlagoon obj): base(obj){}


	public override int SetUpgrades (GameObject satellite)
	{
		foreach(UpgradeData u in Upgrades){
			if(u.Bought){
				switch(u.Id){
					// Ids 28 and 30 only switch a feature on, while id 29 passes a range step of
					// 1.
					case 28: BuilderTractorBeam.EnablePierce(satellite);break;
					case 29: BuilderTractorBeam.UpgradeRange(satellite,1);break;
					case 30: BuilderTractorBeam.EnableMagnetism(satellite);break;
				}
			}
		}
		return 1;
	}


}
