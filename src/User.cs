/*
 * Holds a player's saved profile: name, adventure and tutorial progress, last session time,
 * fbUser, rating state and two ad timestamps, and converts it to and from JSON. Loading checks
 * whether the saved session time lies in the future and sets IsCheating if so. The ad timestamps
 * are strings in invariant culture. A new profile, or a save without them, gets one day before the
 * current UTC time.
 */
using UnityEngine;
using System;
using System.Globalization;
using Boomlagoon.JSON;

public class User{
	
	private string name;

	private AdventureData adventure;
	private TutorialData tutorial;

	private long lastSession;
	private bool isCheating;
	
	private string fbUser;

	private bool rate;
	private long rateDate;

	private string metalAds;
	private string quartzAds;

	public User(string name){
		this.name = name;
		// Stored as DateTime ticks, counted in 100-nanosecond units, so new DateTime(ticks) can
		// rebuild it on load.
		this.lastSession = (DateTime.UtcNow).Ticks;
		isCheating = false;
		tutorial = new TutorialData();
		adventure = new AdventureData();
		fbUser = "";
		rate = false;
		rateDate = 0;
		metalAds = quartzAds = DateTime.UtcNow.AddDays(-1).ToString(CultureInfo.InvariantCulture);
	}


	public User(JSONObjectBoomlagoon initData){
		name = initData.GetString("name");
		tutorial = new TutorialData(initData.GetObject("tutorial"));
		adventure = new AdventureData(initData.GetObject("adventure"));
		lastSession = (long) initData.GetNumber("lastSession");
		DateTime pastSession = new DateTime(lastSession);
		// For example, a saved session one hour ahead of the current UTC time sets isCheating to
		// true, while an equal or earlier time leaves it false.
		isCheating = CheckCheating(pastSession);
		fbUser = initData.GetString("fbUser");
		rate = initData.GetBoolean("rate");
		rateDate = (long) initData.GetNumber("rateDate");
		// A save without this key still loads, falling back to one day before now.
		if(initData.ContainsKey("metalAds")){
			metalAds = initData.GetString("metalAds");
		}else{
			metalAds = DateTime.UtcNow.AddDays(-1).ToString(CultureInfo.InvariantCulture);
		}
		if(initData.ContainsKey("quartzAds")){
			quartzAds = initData.GetString("quartzAds");
		}else{
			quartzAds = DateTime.UtcNow.AddDays(-1).ToString(CultureInfo.InvariantCulture);
		}
	}

	public JSONObjectBoomlagoon GetJSONObject(){
		// isCheating is not written, so it is recomputed from lastSession on every load.
		return new JSONObjectBoomlagoon{
			{"name",name},
			{"adventure",adventure.GetJSONObject()},
			{"lastSession",lastSession},
			{"tutorial",tutorial.GetJSONObject()},
			{"fbUser",fbUser},
			{"rate",rate},
			{"rateDate",rateDate},
			{"metalAds",metalAds},
			{"quartzAds",quartzAds},
		};
	}

	private bool CheckCheating(DateTime past){
		// DateTime comparison uses ticks regardless of Kind, so the unspecified-kind value rebuilt
		// from saved ticks compares directly with UtcNow.
		return past > DateTime.UtcNow;
	}

	#region accessors
	
	
	public string Name{
		get{return name;}
		set{name = value;}
	}

	public AdventureData Adventure{
		get{return adventure;}
		set{adventure = value;}
	}

	public bool IsCheating{
		get{return isCheating;}
		set{isCheating = value;}
	}
	

	public long LastSession{
		get{return lastSession;}
		set{lastSession = value; }
	}

	public TutorialData Tutorial {
		get {
			return tutorial;
		}
		set {
			tutorial = value;
		}
	}

	public string FbUser {
		get {
			return fbUser;
		}
		set {
			fbUser = value;
		}
	}

	public bool Rate {
		get {
			return rate;
		}
		set {
			rate = value;
		}
	}

	public long RateDate {
		get {
			return rateDate;
		}
		set {
			rateDate = value;
		}
	}

	public string MetalAds {
		get {
			return metalAds;
		}
		set {
			metalAds = value;
		}
	}

	public string QuartzAds {
		get {
			return quartzAds;
		}
		set {
			quartzAds = value;
		}
	}
	#endregion
}
