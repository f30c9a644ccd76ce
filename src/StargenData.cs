/*
 * Holds the player's energy, metal and quartz balances and a list of module entries, and converts
 * them to and from JSON. A new instance fills the list with one default entry of every module
 * type. A loaded instance rebuilds each entry from the "modules" array through
 * ModuleData.GetModuleData. In both cases InitDictionary then maps every EModules value to the
 * list entry at that value's index, so enum lookups depend on list order.
 */
using System.Collections.Generic;
using Boomlagoon.JSON;
using UnityEngine;
using System;

public class StargenData {

	public static int maxEnergy = 41000;
	
	private int energy;
	private int metal;
	private int quartz;
	
	//MODULES
	private List<ModuleData> modules;
	private Dictionary<EModules,ModuleData> modDictionary;

	/// <summary>
	/// This constructor does not build the dictionary, so callers such as GetStargenData must call
	/// InitDictionary afterwards.
	/// </summary>
	public StargenData (int energy, int metal, int quartz, List<ModuleData> modules)
	{
		this.energy = energy;
		this.metal = metal;
		this.quartz = quartz;
		this.modules = modules;
	}
	public StargenData():this(0,0,0, new List<ModuleData>()){
		initModules();
	}
	public StargenData (JSONObjectBoomlagoon initData)
	{
		// Each number is cast to int, so any fractional part is truncated.
		energy = (int)initData.GetNumber("energy");
		metal = (int)initData.GetNumber("metal");
		quartz = (int)initData.GetNumber("quartz");
		modules = new List<ModuleData>();
		
		JSONArray modulesData = initData.GetArray("modules");
		foreach(JSONValue val in modulesData){
				modules.Add(ModuleData.GetModuleData(val.Obj));
		}
		InitDictionary();
	}

	/// <summary>
	/// Produces the same result as the JSON constructor, through the four-argument constructor plus
	/// an explicit InitDictionary call.
	/// </summary>
	public static StargenData GetStargenData(JSONObjectBoomlagoon obj){
		JSONArray modulesData = obj.GetArray("modules");
		List<ModuleData> modulesToAdd = new List<ModuleData>();
		for(int i = 0; i < modulesData.Length; i++){
			modulesToAdd.Add(ModuleData.GetModuleData(modulesData[i].Obj));
		}
		StargenData stargen = new StargenData(
			(int)obj.GetNumber("energy"),
			(int)obj.GetNumber("metal"),
			(int)obj.GetNumber("quartz"),
			modulesToAdd);
		stargen.InitDictionary();
		return stargen;
	}

	public JSONObjectBoomlagoon GetJSONObject(){
		JSONObjectBoomlagoon obj = new JSONObjectBoomlagoon();
		obj.Add("energy",energy);
		obj.Add("metal",metal);
		obj.Add("quartz",quartz);
		
		JSONArray modulesData = new JSONArray();
		for(int i = 0; i < modules.Count; i++){
			modulesData.Add( modules[i].GetJSONObject());
		}
		
		obj.Add("modules",modulesData);
		
		return obj;
	}

	/// <summary>
	/// The add order fixes each module's index, which InitDictionary reads as its EModules value;
	/// PrimaryModuleData therefore sits at index 0.
	/// </summary>
	private void initModules(){
		modules.Add(new PrimaryModuleData());
		modules.Add(new MissileModuleData());
		modules.Add(new LaserModuleData());	
		modules.Add(new MineModuleData());
		modules.Add(new BouncerModuleData());
		modules.Add(new TractorBeamModuleData());
		modules.Add(new TimeStoppingModuleData());
		modules.Add(new PortalModuleData());
		modules.Add(new ImploderModuleData());
		modules.Add(new InfoModuleData());
		InitDictionary();
	}

	private void InitDictionary(){
		modDictionary = new Dictionary<EModules, ModuleData>();
		foreach(EModules e in Enum.GetValues(typeof(EModules))){
			// This throws if the list has no entry at some enum value's index.
			modDictionary.Add(e,modules[(int)e]);
		}
	}

	public int Energy{
		get{return energy;}
		set{energy = value;}
	}
	
	public int Metal{
		get{return metal;}
		set{metal = value;}
	}
	
	public int Quartz{
		get{return quartz;}
		set{
			// Only quartz is checked here; Energy and Metal accept negative values.
			if(value < 0){
				throw new Exception("Quartz amount cant be less than zero");
			}
			quartz = value;
		}
	}

	public List<ModuleData> Modules{
		get{return modules;}
	}

	public Dictionary<EModules,ModuleData> ModDictionary{
		get{return modDictionary;}
	}


}
