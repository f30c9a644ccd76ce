/*
 * Records which of five tutorial steps the player has completed. The flags start false for a new
 * player and are saved and loaded under the same JSON key names, so a round trip keeps every
 * value.
 */
using Boomlagoon.JSON;
using UnityEngine;

public class TutorialData {

	private bool changeOrbit;
	private bool firstLevel;
	private bool upgrade;
	private bool planetSelection;
	private bool stargen;
	
	public TutorialData(){
		changeOrbit = firstLevel = upgrade = planetSelection = stargen = false;

	}
	
	public TutorialData (JSONObjectBoomlagoon initData){
		// No fallback is given for a missing key, unlike the ad timestamps in User.
		changeOrbit = initData.GetBoolean("changeOrbit");
		firstLevel = initData.GetBoolean("firstLevel");
		upgrade = initData.GetBoolean("upgrade");
		planetSelection = initData.GetBoolean("planetSelection");
		stargen = initData.GetBoolean("stargen");
	}
	public JSONObjectBoomlagoon GetJSONObject(){
		return new JSONObjectBoomlagoon{
			{"changeOrbit",changeOrbit},
			{"firstLevel",firstLevel},
			{"upgrade",upgrade},
			{"planetSelection",planetSelection},
			{"stargen",Stargen}
		};
	}

	public bool Upgrade {
		get {
			return upgrade;
		}
		set {
			upgrade = value;
		}
	}

	public bool ChangeOrbit {
		get {
			return changeOrbit;
		}
		set {
			changeOrbit = value;
		}
	}

	public bool PlanetSelection {
		get {
			return planetSelection;
		}
		set {
			planetSelection = value;
		}
	}

	public bool FirstLevel {
		get {
			return firstLevel;
		}
		set {
			firstLevel = value;
		}
	}

	public bool Stargen {
		get {
			return stargen;
		}
		set {
			stargen = value;
		}
	}
}
