/*
 * Holds an adventure's saved state and converts it to and from JSON: counters, a rolling set of
 * time-slotted basic planets, extra planets and the last chosen satellites. Basic planets are made
 * one per 15-minute slot, so a window of 12 covers the last three hours. Every constructor prunes
 * expired planets and refills the window before it returns. AdventurePlanetData stores only a
 * timestamp and a play state; everything else about a planet is rebuilt from a seed taken from
 * that timestamp, so a given slot always yields the same planet. Refilling the window can save the
 * current user through DataManager.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.Collections.Generic;
using Boomlagoon.JSON;

public class AdventureData {

	/// <summary>
	/// Size of the basic-planet window. Together with planetSpawnTime it sets how long a basic
	/// planet lives: 12 × 15 = 180 minutes.
	/// </summary>
	static int basicPlanetsOnScreen = 12;

	public static int planetSpawnTime = 15;//IN MINUTES

	int totalMeteorz;

	int totalShots;

	float totalTime;

	float extractionRate;

	List<AdventurePlanetData> basicPlanets;

	List<AdventurePlanetData> extraPlanets;

	StargenData stargen;

	ESatellite lastPrimary;
	ESatellite lastSupport;

	public AdventureData(int totalMeteorz, int totalShots, float totalTime, float extractionRate,
		List<AdventurePlanetData> basicPlanets, List<AdventurePlanetData> extraPlanets, StargenData stargen, ESatellite lastPrimary, ESatellite lastSupport){

		this.totalMeteorz = totalMeteorz;
		this.totalShots = totalShots;
		this.totalTime = totalTime;
		this.extractionRate = extractionRate;
		this.basicPlanets = basicPlanets;
		this.extraPlanets = extraPlanets;
		this.stargen = stargen;
		this.lastPrimary = lastPrimary;
		this.lastSupport = lastSupport;

		// Both checks run only after every field is set, because CheckPlanetsTime may save the
		// current user and refills from the current clock.
		CheckPlanetsTime ();
		CheckExtraPlanetsTime ();
	}

	public AdventureData() 
		: this(0,0,0,1, CreateBasicPlanets(0), new List<AdventurePlanetData>(), new StargenData(), ESatellite.Missile, ESatellite.Bouncer)
	{}

	public AdventureData (JSONObjectBoomlagoon initData){

		totalMeteorz = (int)initData.GetNumber ("totalMeteorz");
		totalShots = (int)initData.GetNumber ("totalShots");
		totalTime = (float)initData.GetNumber ("totalTime");
		extractionRate = (float)initData.GetNumber ("extractionRate");

		stargen = new StargenData (initData.GetObject ("stargen"));

		basicPlanets = new List<AdventurePlanetData> ();
		JSONArray basicArray = initData.GetArray ("basicPlanets");
		for (int i = 0; i < basicArray.Length; i++) {
			basicPlanets.Add (new AdventurePlanetData(basicArray[i].Obj));
		}

		extraPlanets = new List<AdventurePlanetData> ();
		JSONArray extraArray = initData.GetArray ("extraPlanets");
		for (int i = 0; i < extraArray.Length; i++) {
			extraPlanets.Add (new AdventurePlanetData(extraArray[i].Obj));
		}
		CheckPlanetsTime ();
		CheckExtraPlanetsTime ();

		// Enum.Parse throws if the stored name is not an ESatellite member. The planet lists have
		// already been checked by this point.
		lastPrimary = (ESatellite)Enum.Parse (typeof(ESatellite), initData.GetString("lastPrimary"));
		lastSupport = (ESatellite)Enum.Parse (typeof(ESatellite), initData.GetString("lastSupport"));
	}

	/// <summary>
	/// Gives the same result as the JSON constructor, but routes planets and the star generator
	/// through their static factories. It ends in the main constructor, so the time checks run once
	/// all fields are set.
	/// </summary>
	public static AdventureData GetAdventureData (JSONObjectBoomlagoon obj){

		JSONArray basicArray = obj.GetArray ("basicPlanets");
		List<AdventurePlanetData> basic = new List<AdventurePlanetData> ();
		for (int i = 0; i < basicArray.Length; i++) {
			basic.Add (AdventurePlanetData.GetAdventurePlanetData(basicArray[i].Obj));
		}

		JSONArray extraArray = obj.GetArray ("extraPlanets");
		List<AdventurePlanetData> extra = new List<AdventurePlanetData> ();
		for (int i = 0; i < extraArray.Length; i++) {
			extra.Add (AdventurePlanetData.GetAdventurePlanetData(extraArray[i].Obj));
		}

		ESatellite lastPrimary = (ESatellite)Enum.Parse (typeof(ESatellite), obj.GetString("lastPrimary"));
		ESatellite lastSupport = (ESatellite)Enum.Parse (typeof(ESatellite), obj.GetString("lastSupport"));
	
		return new AdventureData(
			(int)obj.GetNumber ("totalMeteorz"),
			(int)obj.GetNumber ("totalShots"),
			(float)obj.GetNumber ("totalTime"),
			(float)obj.GetNumber ("extractionRate"),
			basic,
			extra,
			StargenData.GetStargenData(obj.GetObject ("stargen")),
			lastPrimary,
			lastSupport
		);
	}

	public JSONObjectBoomlagoon GetJSONObject (){
		
		JSONObjectBoomlagoon jsonObj = new JSONObjectBoomlagoon ();
		// JSON numbers are doubles, so ints and floats are widened here and cast back on load.
		jsonObj.Add ("totalMeteorz", (double)totalMeteorz);
		jsonObj.Add ("totalShots", (double)totalShots);
		jsonObj.Add ("totalTime", (double)totalTime);
		jsonObj.Add ("extractionRate", (double)extractionRate);
		jsonObj.Add ("stargen", stargen.GetJSONObject ());
		JSONArray basicArray = new JSONArray ();
		for (int i = 0; i < basicPlanets.Count; i++) {
			basicArray.Add (basicPlanets [i].GetJSONObject ());
		}
		jsonObj.Add ("basicPlanets", basicArray);

		JSONArray extraArray = new JSONArray ();
		for (int i = 0; i < extraPlanets.Count; i++) {
			extraArray.Add (extraPlanets [i].GetJSONObject ());
		}
		jsonObj.Add ("extraPlanets", extraArray);
		jsonObj.Add ("lastPrimary", LastPrimary.ToString());
		jsonObj.Add ("lastSupport", lastSupport.ToString());

		return jsonObj;
	}


	public StargenData Stargen { get { return stargen; } set{ stargen = value; }}

	/// <summary>
	/// Returns a new list, so adding to it or removing from it leaves basicPlanets and extraPlanets
	/// unchanged; the planet objects themselves are shared. The list is sorted oldest first. The
	/// comparer truncates the gap to whole minutes, so two planets less than a minute apart compare
	/// as equal.
	/// </summary>
	public List<AdventurePlanetData> Planets { get {
			List<AdventurePlanetData> platList = new List<AdventurePlanetData> (basicPlanets);
			platList.AddRange (ExtraPlanets);
			platList.Sort (delegate(AdventurePlanetData c1, AdventurePlanetData c2) {
				return (int)(c1.DateData - c2.DateData).TotalMinutes;
			});
			return platList;
		} }

	public List<AdventurePlanetData> BasicPlanets { get{ return basicPlanets; } set{ basicPlanets = value; } }

	public List<AdventurePlanetData> ExtraPlanets {get{ return extraPlanets; } set{ extraPlanets = value; } }

	public int TotalMeteorz { get{ return totalMeteorz; } set{ totalMeteorz = value; } }

	public int TotalShots { get {return totalShots; } set{ totalShots = value; } }

	public float TotalTime { get{ return totalTime; } set{totalTime = value; } }

	public float ExtractionRate { get{ return extractionRate; } set {extractionRate = value; } }

	public static int BasicPlanetsOnScreen { get { return basicPlanetsOnScreen; } }	

	public ESatellite LastPrimary { get{ return lastPrimary; } set{ lastPrimary = value; } }

	public ESatellite LastSupport { get{ return lastSupport; } set{ lastSupport = value; } }

	/// <summary>
	/// Builds planets for window indexes startIndex through 11. Index 11 is the current 15-minute
	/// slot and each lower index is one slot earlier. A startIndex of 12 or more gives an empty
	/// list.
	/// </summary>
	public static List<AdventurePlanetData> CreateBasicPlanets(int startIndex) {
		

		List<AdventurePlanetData> auxPlanets = new List<AdventurePlanetData> ();
		for(int i = startIndex; i < basicPlanetsOnScreen; i++){

			DateTime dateData = DateTime.UtcNow;

			// Minutes since the current slot began, which is Minute modulo 15 through integer
			// division. At 10:37, 37/15 = 2, so -30 + 37 = 7.
			float minutesPastSpawn = -planetSpawnTime * (dateData.Minute/planetSpawnTime) + dateData.Minute;

			dateData = dateData.AddMinutes (-minutesPastSpawn);
			// Moves to slot i by adding 15 × (i − 11) minutes. At 10:37, index 11 lands on 10:30
			// and index 0 on 07:45.
			dateData = dateData.AddMinutes (planetSpawnTime+i*planetSpawnTime-basicPlanetsOnScreen*planetSpawnTime);
			// Drops seconds and fractions so the timestamp, which is the planet's identity and the
			// source of its seed, is a whole minute.
			dateData = new DateTime (dateData.Year, dateData.Month, dateData.Day, dateData.Hour, dateData.Minute, 0);

			AdventurePlanetData planet = new AdventurePlanetData (dateData, EPlanetState.NotPlayed);
			auxPlanets.Add (planet);
		}

		return auxPlanets;
	}

	//BASIC PLANETS FUNCTIONS
	public bool CheckPlanetsTime(){
		
		bool changed = false;
		// Walks backwards so RemoveAt does not shift entries that have not been visited yet.
		for (int i = basicPlanets.Count - 1; i >= 0; i--) {

			TimeSpan diff = DateTime.UtcNow.Subtract (basicPlanets [i].DateData);

			// A planet expires once 180 minutes have passed since its slot, which is exactly when
			// it would fall out of the 12-slot window.
			if (diff.TotalMinutes >= basicPlanetsOnScreen * planetSpawnTime) {
				basicPlanets.RemoveAt (i);
			}
		}

		if (basicPlanets.Count < basicPlanetsOnScreen) {

			// Passing the remaining count fills only the newest indexes. For example, if one
			// planet expired and 11 remain, index 11, the current slot, is appended after them.
			List<AdventurePlanetData> auxPlanets = CreateBasicPlanets (BasicPlanets.Count);
			foreach (AdventurePlanetData auxP in auxPlanets) {
				basicPlanets.Add(auxP);
			}
			changed=true;
			//Save data
			if (DataManager.Instance.CurrentUser != null) {
				// Saves the refilled window only when a user is loaded. The return value tells
				// callers that the list changed.
				DataManager.Instance.SaveUser();
			}
				
		}

		return changed;
	}



	//EXTRA PLANETS FUNCTIONS
	public void CheckExtraPlanetsTime(){

		int hourDiff;
		for (int i = extraPlanets.Count - 1; i >= 0; i--) {
			// Uses the absolute gap truncated to whole hours, so planets dated in the future age
			// out the same way as past ones.
			hourDiff = (int)Math.Abs (DateTime.UtcNow.Subtract (extraPlanets [i].DateData).TotalHours);

			// Keeps extras up to 12 whole hours away: one 12 h 59 min away stays, one 13 h away is
			// removed.
			if(hourDiff > basicPlanetsOnScreen){
				extraPlanets.RemoveAt (i);
			}
		}
	}
}


			
public class AdventurePlanetData {

	const int HOURS_YEAR = 8765;
	const int HOURS_MONTH = 730;
	const int HOURS_DAY = 24;


	//MAX SCALE
	public static float maxScale = 4;
	public static float maxHealth = 150;

	const float MIN_PERCENTAGE = 0.75f;



	DateTime dateData; // ID

	int seed;

	EPlanetState isComplete;

	float health;

	float relativeY; // 0.05f,095f

	Color color;

	EPlanetType planetType;

	string name;

	private Vector4 forecast;

	/// <summary>
	/// Builds a planet from an explicit color and type without seeding Random, so its forecast
	/// comes from whatever state the global generator is in. Date, seed, position and name keep
	/// their defaults.
	/// </summary>
	public AdventurePlanetData(Color color, EPlanetType type){

		this.health = 0.5f;
		this.color = color;
		this.planetType = type;
		this.isComplete = EPlanetState.NotPlayed;
		forecast = GetMeteorForecast ();
	}

	public Vector4 Forecast { get{ return forecast; } }

	public AdventurePlanetData(DateTime dateData, EPlanetState isComplete){ // Random planet

		this.dateData = dateData;
		// Folds the timestamp into one number; for example, hour 10 and minute 30 add 40 on top of
		// the year, month and day terms. Equal timestamps give equal seeds and therefore identical
		// planets.
		this.seed = HOURS_YEAR*dateData.Year+HOURS_MONTH*dateData.Month+HOURS_DAY*dateData.Day+dateData.Hour+dateData.Minute;
		// Seeds Unity's shared generator, so every Random call below can be repeated exactly for
		// this timestamp. Reordering or adding calls changes the planet that every slot produces.
		// The global generator is left in this seeded state for other code.
		UnityEngine.Random.seed = seed;
		this.health = 0.5f;
		this.relativeY = UnityEngine.Random.Range (0.05f, 0.95f);

		this.isComplete = isComplete;
		// Picks a palette entry, then darkens red, green and blue to 65%. Alpha is left as is.
		this.color = MeteorzHelper.colors [UnityEngine.Random.Range (0, MeteorzHelper.colors.Length)];
		this.color.r = color.r*0.65f;
		this.color.g = color.g*0.65f;
		this.color.b = color.b*0.65f;
		this.name = NameGenerator.GetName();
		// Integer Range excludes its maximum, so the index runs from 0 to one below the number of
		// EPlanetType names.
		this.planetType = (EPlanetType) UnityEngine.Random.Range (0, Enum.GetNames (typeof(EPlanetType)).Length);
		forecast = GetMeteorForecast ();
	}
		
	/// <summary>
	/// Only the timestamp and play state are read. Color, position, type, seed and forecast are
	/// regenerated, and health resets to 0.5.
	/// </summary>
	public AdventurePlanetData (JSONObjectBoomlagoon initData) : this(DateTime.Parse(initData.GetString("dateData"), CultureInfo.InvariantCulture), (EPlanetState)(int)initData.GetNumber("isComplete")){
	}

	public DateTime DateData { get{ return dateData;} set {dateData = value;}}
	public float Health { get { return health; } set { health = value; } }
	public EPlanetState IsComplete{ get{ return isComplete; } set { isComplete = value; }}
	public float RelativeY { get{ return relativeY; } set { relativeY = value; }}
	public int Seed { get{ return seed; } set { seed = value; }}
	public Color PlanetColor { get{ return color; } set { color = value; }}
	public string Name{ get{ return name;} }
	public EPlanetType PlanetType { get{ return planetType;}  set {planetType = value;}}


	/// <summary>
	/// Draws raw weights for small, medium and large meteors plus a wildcard weight, biased toward
	/// the planet's type. Unlisted types use the WildCard ranges. It must run after planetType is
	/// set.
	/// </summary>
	Vector4 GetMeteorForecast (){
		float small;
		float medium;
		float large;
		float wildcardFrequency; //THIS IS A "WILDCARD" SO IS NOT IN PERCENTAGES
		switch (planetType) {
		case EPlanetType.SmallMeteorz:

			small = UnityEngine.Random.Range(75f, 85f);
			medium = UnityEngine.Random.Range(10f, 20f);
			large = UnityEngine.Random.Range(1f, 5f);
			wildcardFrequency = UnityEngine.Random.Range (2f, 5f);
			break;
		case EPlanetType.MediumMeteorz:

			small = UnityEngine.Random.Range(10f, 20f);
			medium = UnityEngine.Random.Range(75f, 85f);
			large = UnityEngine.Random.Range(10f, 20f);
			wildcardFrequency = UnityEngine.Random.Range (5f, 10f);
			break;
		case EPlanetType.LargeMeteorz:

			small = UnityEngine.Random.Range(1f, 5f);
			medium = UnityEngine.Random.Range(10f, 20f);
			large = UnityEngine.Random.Range(75f, 85f);
			wildcardFrequency = UnityEngine.Random.Range (4f, 9f);
			break;
		case EPlanetType.WildCard:
		default:
			small = UnityEngine.Random.Range(20f, 50f);
			medium = UnityEngine.Random.Range(20f, 50f);
			large = UnityEngine.Random.Range(20f, 50f);
			wildcardFrequency = UnityEngine.Random.Range (5f, 8f);
			break;
		}
		// Scales all four weights by one over their sum, so the components add up to 1. For a
		// SmallMeteorz draw of 80, 15, 3 and 4, the sum is 102, giving about 0.784, 0.147, 0.029
		// and 0.039.
		Vector4 result = new Vector4(small, medium, large, wildcardFrequency)*
			(1/(small+medium+large+wildcardFrequency)); //HERE, THE WILDCARD IS THE WHOLE PORTION FOR PERCENTAGE, SO IT BEHAVES PRETTY SCARY

		return result;
	}

	/// <summary>
	/// Writes only the two fields the loaders read back. The date uses invariant culture to match
	/// DateTime.Parse on load.
	/// </summary>
	public JSONObjectBoomlagoon GetJSONObject(){
        return new JSONObjectBoomlagoon {
            { "dateData", this.dateData.ToString(CultureInfo.InvariantCulture) },
            { "isComplete", (int)this.isComplete}
        };

	}

	/// <summary>
	/// Static factory doing the same work as the JSON constructor.
	/// </summary>
	public static AdventurePlanetData GetAdventurePlanetData(JSONObjectBoomlagoon initData){
		return new AdventurePlanetData (
			DateTime.Parse (initData.GetString ("dateData"), CultureInfo.InvariantCulture),
			(EPlanetState)(int)initData.GetNumber ("isComplete"));
	}
}
