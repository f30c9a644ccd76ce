/*
 * Drives the planet selection screen: it spawns a scene object for each planet in the user's
 * adventure data, slides them across the view by their spawn time, and lets a click open a detail
 * panel for an unplayed planet. Satellite buttons register themselves and report toggles through
 * SatelliteChosen, which fills slot A and then slot B and gates the Play button; Play copies the
 * chosen satellites into LevelSettings and loads the level. Coroutines keep the spawn countdown
 * label and the auto-hiding main panel up to date. Singleton access goes through Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlanetSelector : MonoBehaviour {

	/// <summary>
	/// Set by the first Awake; satellite buttons reach this selector through it.
	/// </summary>
	public static PlanetSelector Instance;
	public float timeDeltaPlanet;
	public Camera mainCamera;
	public Material[] planetMaterials;
	public Sprite[] planetSprites;
	public GameObject planetPrefab;
	public GameObject planetDestroyedPrefab;
	public GameObject mainPanel;
	public GameObject planetSelectedPanel;
	public GameObject imgPlanet;
	public Text txtTime;
	public Text txtPlanet;
	public Text txtSmallMeteor;
	public Text txtMediumMeteor;
	public Text txtLargeMeteor;
	public Text txtComet;

	public Text txtSatelliteA;
	public Text txtSatelliteB;
	public Sprite[] satelliteSprites;
	public GameObject imgSatelliteA;
	public GameObject imgSatelliteB;
	public GameObject btnPlay;

	public GameObject helpUpgrades;
	public GameObject helpTimer;
	public GameObject helpPlanet;

	public AudioClip[] upgradeSounds;

	public Text levelTxt;
	public Image levelBar;

	GameObject selectedPlanet;

	AdventureData adventureData;
	Rect visibleArea;
	/// <summary>
	/// Maps each spawned planet object to its data; planetList holds the same objects so they can
	/// be removed by index while iterating.
	/// </summary>
	Dictionary<GameObject, AdventurePlanetData> planets;
	List<GameObject> planetList;
	List<GameObject> satelliteButtons;

	// Use this for initialization
	void Awake() {
		if (Instance != null) {
			Debug.Log("PlanetSelector instance already exists");
			// Only this component is destroyed here, not its game object.
			Destroy(this);
			return;
		} else {
			Instance = this;
		}
		planets = new Dictionary<GameObject, AdventurePlanetData>();
		planetList = new List<GameObject>();
		satelliteButtons = new List<GameObject>();

		// visibleArea has to be filled before any planet position is computed.
		GetVisibleArea();

		float lvl = Control.GetLevel();
		// For a level of 3.4 the label reads "Level 3" and the bar fills to 0.4.
		levelTxt.text = "Level " + Mathf.FloorToInt(lvl);
		levelBar.fillAmount = lvl - Mathf.Floor(lvl);
	}

	// Use this for initialization
	public void Start() {
		adventureData = DataManager.Instance.CurrentUser.Adventure;
		InstantiatePlanets();
		StartCoroutine(Timer());
		StartCoroutine(MainPanelVisible());

		// On the first visit the help overlay is shown, and the flag is saved at once so it does
		// not show again.
		if (!DataManager.Instance.CurrentUser.Tutorial.PlanetSelection) {
			ToggleHelp();
			DataManager.Instance.CurrentUser.Tutorial.PlanetSelection = true;
			DataManager.Instance.SaveUser();
		}

		// Points to upgrades once the player has at least 500 metal but has not done the Stargen
		// tutorial.
		if (!DataManager.Instance.CurrentUser.Tutorial.Stargen && DataManager.Instance.CurrentUser.Adventure.Stargen.Metal >= 500) {
			helpUpgrades.SetActive(true);
		}
	}

	/// <summary>
	/// When CheckPlanetsTime reports true, the scene is synced to adventureData.Planets: missing
	/// entries get new objects and objects whose data is gone are destroyed. Every frame, each
	/// planet is then moved along x.
	/// </summary>
	private void UpdatePlanets() {
		//add some planets if we don't have enough planets
		if (adventureData.CheckPlanetsTime()) {
			foreach (AdventurePlanetData p in adventureData.Planets) {
				if (!planets.ContainsValue(p)) {
					CreatePlanet(p);
				}
			}

			//delete some planets that are surplus
			for (int i = 0; i < planetList.Count; i++) {
				GameObject planetGO = planetList[i];
				if (!adventureData.Planets.Contains(planets[planetGO])) {
					Destroy(planetGO);
					planets.Remove(planetGO);
					planetList.Remove(planetGO);
					// Removing the item shifts the next one into index i, so the index is stepped
					// back to keep from skipping it.
					i--;
				}
			}
		}

		//move the planets relative to the time they were lauched

		foreach (GameObject planetGO in planets.Keys) {
			if (planets[planetGO] != null) {
				Vector3 pos = planetGO.transform.position;
				pos.x = GetPlanetsXPosition(planets[planetGO].DateData);
				planetGO.transform.position = pos;
			} else {
				planetList.Add(planetGO);
			}
		}
	}

	public void Update() {
		//Move planets on the map
		UpdatePlanets();

		// Clicks are ignored while the detail panel is open. Planets that have already been won or
		// lost are skipped, but they still count as a hit.
		if (!planetSelectedPanel.GetComponent<Canvas>().enabled && Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit[] hits = Physics.RaycastAll(ray);
			bool planetHit = false;
			foreach (RaycastHit hit in hits) {
				if (hit.collider.gameObject.CompareTag(ETags.AdventurePlanet.ToString())) {
					planetHit = true;
					selectedPlanet = hit.collider.gameObject;
					if (planets[selectedPlanet].IsComplete != EPlanetState.NotPlayed) {
						continue;
					}
					SetPlanetSelected(selectedPlanet);
					break;
				}
			}
			// A click on empty space brings back the main panel once it has hidden itself.
			if (!planetHit && !mainPanel.GetComponent<Canvas>().enabled) {
				StartCoroutine(MainPanelVisible());
			}
		}
		if (Input.GetKeyDown(KeyCode.Escape)) {
			BackClick();
		}
	}

	/// <summary>
	/// Shows the main panel and level bar, then hides them after 10 seconds.
	/// </summary>
	IEnumerator MainPanelVisible() {
		mainPanel.GetComponent<Canvas>().enabled = true;
		levelBar.GetComponent<Canvas>().enabled = true;
		yield return new WaitForSeconds(10);
		mainPanel.GetComponent<Canvas>().enabled = false;
		levelBar.GetComponent<Canvas>().enabled = false;
	}

	/// <summary>
	/// Pushes the planet's stats into LevelSettings before the panel opens, so Play can start the
	/// level from them.
	/// </summary>
	private void SetPlanetSelected(GameObject selectedPlanet) {
		MusicManager.Instance.PlayPlanetSelect();
		AdventurePlanetData pd = planets[selectedPlanet];
		LevelSettings.Instance.SetStats(pd);
		txtPlanet.text = "Planet " + pd.Name;

		// Wild card planets hide their forecast.
		if (pd.PlanetType == EPlanetType.WildCard) {
			txtSmallMeteor.text = "???%";
			txtMediumMeteor.text = "???%";
			txtLargeMeteor.text = "???%";
			txtComet.text = "???%";
		} else {
			// Rounds to one decimal percent, e.g. 0.1234 gives 123.4, rounded to 123, so the label
			// reads 12.3%.
			txtSmallMeteor.text = Mathf.Round(pd.Forecast.x * 1000) / 10 + "%";
			txtMediumMeteor.text = Mathf.Round(pd.Forecast.y * 1000) / 10 + "%";
			txtLargeMeteor.text = Mathf.Round(pd.Forecast.z * 1000) / 10 + "%";
			txtComet.text = Mathf.Round(pd.Forecast.w * 1000) / 10 + "%";
		}

		// The sprite is indexed by the planet type's numeric value, so planetSprites must follow
		// the enum order.
		imgPlanet.GetComponent<Image>().sprite = planetSprites[(int) pd.PlanetType];
		imgPlanet.GetComponent<Image>().color = pd.PlanetColor * 1.5f;
		planetSelectedPanel.GetComponent<Canvas>().enabled = true;
	}

	/// <summary>
	/// Refreshes an mm:ss countdown to the next planet spawn once per second, for as long as this
	/// object runs.
	/// </summary>
	IEnumerator Timer() {
		while (true) {
			DateTime now = DateTime.UtcNow;
			//calculate when's the next
			DateTime end = DateTime.UtcNow;
			// With integer division and a spawn time of 5 at minute 17, 17/5 is 3, so
			// minutesPastSpawn is 2. The end time becomes now plus 3 minutes with its seconds
			// cleared, e.g. 12:17:40 leads to 12:20:00 and the label shows 02:20.
			float minutesPastSpawn = -AdventureData.planetSpawnTime * (end.Minute/AdventureData.planetSpawnTime) + end.Minute;
			end = end.AddMinutes(-minutesPastSpawn + AdventureData.planetSpawnTime);
			end = end.Subtract(new TimeSpan(0,0,end.Second));
			int timeToMin = (end - now).Minutes;
			int timeToSec = (end - now).Seconds;
			txtTime.text = timeToMin.ToString("D2") + ":" + timeToSec.ToString("D2");
			yield return new WaitForSeconds(1);
		}
	}

	private void InstantiatePlanets() {
		for (int i = 0; i < adventureData.Planets.Count; i++) {
			CreatePlanet(adventureData.Planets[i]);
		}
	}

	private void CreatePlanet(AdventurePlanetData planetData) {
		// A ray from the left screen edge at height RelativeY supplies the world y of the spawn
		// point; x is replaced at the end from the planet's time.
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(0, Screen.height * planetData.RelativeY , 0));
		RaycastHit h;
		Physics.Raycast (ray, out h);

		GameObject prefab;

		// Lost planets use the destroyed prefab, whose particle color is set later.
		if (planetData.IsComplete == EPlanetState.Lost) {
			prefab = planetDestroyedPrefab;
		} else {
			prefab = planetPrefab;
		}
		GameObject planetGO = Instantiate(prefab, 
			new Vector3(h.point.x, h.point.y, planetPrefab.transform.position.z), 
			planetPrefab.transform.rotation) as GameObject;
		// The object is created and set up even when the data is already mapped; it is just not
		// tracked.
		if (!planets.ContainsValue(planetData)) {
			planets.Add(planetGO, planetData);
			planetList.Add(planetGO);
		} else {
			Debug.Log("Error, Planet Data already exists");
		}

		SetupPlanetGameObject(planetGO, planetData);
		Vector3 pos = planetGO.transform.position;
		pos.x = GetPlanetsXPosition(planetData.DateData);
		planetGO.transform.position = pos;
	}

	private void GetVisibleArea() {
		// The selector's box collider is sized to 1.2 times the visible area with a depth of 40.
		visibleArea = CameraHelper.GetOrthogonalCameraVisibleArea(mainCamera);
		((BoxCollider)collider).size = new Vector3(visibleArea.width * 1.2f, visibleArea.height * 1.2f, 40);
	}

	/// <summary>
	/// At age 0 the planet sits at -screenDistance/2 and moves right by one step per spawn
	/// interval. With a width of 20, a prefab scale of 2 and BasicPlanetsOnScreen 4, screenDistance
	/// is 22 and each step is 5.5, so x starts at -11 and reaches 0 after two intervals.
	/// </summary>
	private float GetPlanetsXPosition(DateTime time) {
		TimeSpan deltaTime = DateTime.UtcNow - time;
		float screenDistance = visibleArea.width + planetPrefab.transform.localScale.x;
		float distancePerSpawn = screenDistance/AdventureData.BasicPlanetsOnScreen;
		//add planetsCollider.x because we want planets to start invisible
		float xPos = (float) ((distancePerSpawn * (deltaTime.TotalMinutes / AdventureData.planetSpawnTime)) - (screenDistance / 2));
		return xPos;
	}

	private void RotatePlanet(AdventurePlanetData data, GameObject go) {
		// Seeding with the planet's seed gives each planet a fixed spin direction, but it reseeds
		// Unity's shared generator for later Random calls.
		UnityEngine.Random.seed = planets[go].Seed;
		// The integer Range(-1, 1) returns -1 or 0, so 0 means a negative spin and -1 a positive
		// one.
		float randomness = UnityEngine.Random.Range(-1, 1) == 0 ? -1f : 1f;
		go.rigidbody.AddTorque(new Vector3(0, 0, 10f * Time.deltaTime * 2 * randomness), ForceMode.Impulse);
	}

	private void SetupPlanetGameObject(GameObject planetGO, AdventurePlanetData planetData) {
		// Only unplayed planets spin; won planets are darkened to a quarter of their color, and
		// lost ones only tint their particles.
		switch (planetData.IsComplete) {
		case EPlanetState.NotPlayed:
			planetGO.renderer.material = planetMaterials[(int)planetData.PlanetType];
			planetGO.renderer.material.SetColor("_TintColor", planetData.PlanetColor);
			RotatePlanet(planetData, planetGO);
			break;
		case EPlanetState.Won:
			planetGO.renderer.material = planetMaterials[(int)planetData.PlanetType];
			planetGO.renderer.material.SetColor("_TintColor", Color.Lerp(planetData.PlanetColor, Color.black, 0.75f));
			break;
		case EPlanetState.Lost:
			planetGO.GetComponent<ParticleSystem>().startColor = planetData.PlanetColor;
			break;
		}
		// The radius is read before scaling and written back after the object's scale is doubled.
		float radius = ((SphereCollider)planetGO.collider).radius;
		planetGO.transform.localScale *= 2;
		((SphereCollider)planetGO.collider).radius = radius;
		// Planets are parented to this selector.
		planetGO.transform.parent = gameObject.transform;
	}

	/// <summary>
	/// Escape and the back button first close an open detail panel, and only then leave for the
	/// menu.
	/// </summary>
	public void BackClick() {
		if (planetSelectedPanel.GetComponent<Canvas>().enabled) {
			planetSelectedPanel.GetComponent<Canvas>().enabled = false;
		} else {
			Application.LoadLevel("Menu");
			MusicManager.Instance.PlayBackButton();
		}
	}

	public void UpgradesClick() {
		MusicManager.Instance.PlayButton();
		Application.LoadLevel("Stargen");
	}

	public void Play() {
		// Slot A's satellite is always added first, and slot B's only if one is chosen. satA must
		// be set here, since the Play button is enabled only then.
		LevelSettings.Instance.Satellites.Clear();
		LevelSettings.Instance.Satellites.Add(satA.satellite);
		GA.API.Design.NewEvent("Primary:"+satA.satellite+":"+Mathf.Round(Control.GetLevel()));
		if (satB != null) {
			LevelSettings.Instance.Satellites.Add(satB.satellite);
			GA.API.Design.NewEvent("Secondary:"+satB.satellite+":"+Mathf.Round(Control.GetLevel()));
		}
		MusicManager.Instance.PlayButton();
		Application.LoadLevel("Level");
	}

	SatelliteButtonPS satA;
	SatelliteButtonPS satB;
	/// <summary>
	/// A near-transparent white used to show that Play is disabled.
	/// </summary>
	Color playClear = new Color(1, 1, 1, 0.08f);

	/// <summary>
	/// This is called before the button flips its own Selected flag, so Selected being true means
	/// the button is being deselected.
	/// </summary>
	internal void SatelliteChosen(SatelliteButtonPS satelliteButton) {
		if (satelliteButton.Selected) {
			// If a slot is freed while both slots were full, the other available buttons are
			// unlocked. Play stays on only if satA is still there.
			if (satA != null && satB != null) {
				foreach (GameObject go in satelliteButtons) {
					Toggle t = go.GetComponent<Toggle>();
					if (t != satA.GetComponent<Toggle>() && t != satB.GetComponent<Toggle>()) {
						if (go.GetComponent<SatelliteButtonPS>().IsAvailable()) {
							t.interactable = true;
							go.transform.GetChild(0).GetChild(0).GetComponent<Image>().color = Color.white;
							go.GetComponent<Animator>().SetBool("grow", true);
						}
					}
				}
				btnPlay.GetComponent<Button>().interactable = satA != satelliteButton;
				btnPlay.transform.GetChild(0).GetComponent<Text>().color = satA != satelliteButton ? Color.white : playClear;
			}
			// Freeing slot A does not move satB into it, so Play stays disabled until slot A is
			// filled again.
			if (satA == satelliteButton) {
				satA.GetComponent<Animator>().SetBool("grow", true);
				imgSatelliteA.SetActive(false);
				MusicManager.Instance.PlayBackButton();
				txtSatelliteA.text = "Choose Satellite";
				satA = null;
				btnPlay.GetComponent<Button>().interactable = false;
				btnPlay.transform.GetChild(0).GetComponent<Text>().color = playClear;
			}
			if (satB == satelliteButton) {
				satB.GetComponent<Animator>().SetBool("grow", true);
				imgSatelliteB.SetActive(false);
				MusicManager.Instance.PlayBackButton();
				txtSatelliteB.text = "Choose Satellite";
				satB = null;
			}
		} else {
			// New picks fill slot A first, then slot B; if both are taken, nothing changes.
			if (!satA) {
				satA = satelliteButton;
				imgSatelliteA.GetComponent<Image>().sprite = satelliteSprites[(int) satelliteButton.satellite];
				imgSatelliteA.GetComponent<Image>().color = MeteorzHelper.Instance.SatelliteColors[satelliteButton.satellite];
				satA.GetComponent<Animator>().SetBool("grow", false);
				txtSatelliteA.text = satelliteButton.data.Name;
				imgSatelliteA.SetActive(true);
				MusicManager.Instance.PlayButton();
			}
			else if (!satB) {
				satB = satelliteButton;
				imgSatelliteB.GetComponent<Image>().sprite = satelliteSprites[(int) satelliteButton.satellite];
				imgSatelliteB.GetComponent<Image>().color = MeteorzHelper.Instance.SatelliteColors[satelliteButton.satellite];
				satB.GetComponent<Animator>().SetBool("grow", false);
				txtSatelliteB.text = satelliteButton.data.Name;
				imgSatelliteB.SetActive(true);
				MusicManager.Instance.PlayButton();
			}
			// With both slots full, every other button is locked and dimmed.
			if (satA != null && satB != null) {
				foreach (GameObject go in satelliteButtons) {
					Toggle t = go.GetComponent<Toggle>();
					if (t != satA.GetComponent<Toggle>() && t != satB.GetComponent<Toggle>()) {
						t.interactable = false;
						go.transform.GetChild(0).GetChild(0).GetComponent<Image>().color = new Color(0.1f, 0.1f, 0.1f);
						go.GetComponent<Animator>().SetBool("grow", false);
					}
				}
			}
			// Play requires slot A; slot B is optional.
			btnPlay.GetComponent<Button>().interactable = satA != null;
			if (satA != null) {
				btnPlay.transform.GetChild(0).GetComponent<Text>().color = Color.white;
			} else {
				btnPlay.transform.GetChild(0).GetComponent<Text>().color = playClear;
			}
		}

	}

	public void RemoveSatelliteA () {
		// Routes the removal through the button's own Click.
		satA.Click();
	}

	public void RemoveSatelliteB () {
		satB.Click();
	}

	internal void AddSatellitebutton(GameObject button) {
		satelliteButtons.Add(button);
	}

	public void ToggleHelp () {
		// Each help object flips its own active state, so they stay in step only if they began in
		// the same state.
		bool helpAppear = !helpPlanet.activeSelf;
		helpPlanet.SetActive(helpAppear);
		helpTimer.SetActive(!helpTimer.activeSelf);
		helpUpgrades.SetActive(!helpUpgrades.activeSelf);

		// This places the marker on the second-to-last planet in planetList, so it needs at least
		// two planets.
		if(helpAppear)
			helpPlanet.transform.position = planetList[planetList.Count - 2].transform.position;

		if(helpAppear)
			MusicManager.Instance.PlayButton();
		else
			MusicManager.Instance.PlayBackButton();
	}

	public void PlayUpgradeSounds () {
		// The integer Range excludes its upper bound, so any clip in upgradeSounds can be chosen.
		MusicManager.Instance.PlaySound(upgradeSounds[UnityEngine.Random.Range(0,upgradeSounds.Length)]);
	}
}
