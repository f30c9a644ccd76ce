/*
 * Extends ModuleData with metal and quartz costs, a support flag and an ordered list of upgrades.
 * Subclasses add their upgrades in their constructors and implement SetUpgrades to apply the
 * bought ones to a satellite. The JSON constructor and GetJSONObject use the same keys, including
 * "isSuport", so an entry saved by one is restored by the other.
 */
using UnityEngine;
using Boomlagoon.JSON;
using System.Collections.Generic;

public abstract class UpgradeableModuleData : ModuleData {

	private int metalCost;
	private int quartzCost;
	
	// UPGRADES
	private List<UpgradeData> upgrades;
	
	private bool isSupport;

	/// <summary>
	/// Every subclass shown here returns 1.
	/// </summary>
	public abstract int SetUpgrades(GameObject satellite);
	public UpgradeableModuleData (int id, string name, string desc, bool isActive, int metalCost, int quartzCost, bool isSuport):base(id, name, desc, isActive){
		this.isSupport = isSuport;
		this.metalCost = metalCost;
		this.quartzCost = quartzCost;
		upgrades = new List<UpgradeData>();
	}




	public UpgradeableModuleData (JSONObjectBoomlagoon obj):base(obj){
		this.metalCost = (int)obj.GetNumber("metalCost") ;
		this.quartzCost = (int)obj.GetNumber("quartzCost") ;
		this.isSupport = obj.GetBoolean("isSuport") ;
		
		JSONArray upgradeData = obj.GetArray("upgrades");
		// The list starts empty and is filled in saved order, so upgrade positions survive a save
		// and load.
		upgrades = new List<UpgradeData>();
		foreach(JSONValue val in upgradeData){
			AddUpgradeData(UpgradeData.GetUpgradeData(val.Obj));
		}
	}

	
	public override JSONObjectBoomlagoon GetJSONObject(){
		JSONObjectBoomlagoon obj = base.GetJSONObject();
		obj.Add("metalCost",metalCost);
		obj.Add("quartzCost",quartzCost);
		obj.Add("isSuport",isSupport);
		
		JSONArray upgradesArray = new JSONArray();
		
		
		foreach(UpgradeData u in upgrades){
			
			upgradesArray.Add(u.GetJSONObject());
		}
		obj.Add("upgrades",upgradesArray);
		return obj;
	}


	public void AddUpgradeData(UpgradeData upgrade){
		upgrades.Add(upgrade);
	}


	
	/// <summary>
	/// Returns the list itself, so a caller that changes it changes this module's upgrades.
	/// </summary>
	public List<UpgradeData> Upgrades{
		get{return upgrades;}
	}

	public int QuartzCost{
		get{return quartzCost;}
		set{quartzCost = value;}
	}
	
	public int MetalCost{
		get{return metalCost;}
		set{metalCost = value;}
	}

}
