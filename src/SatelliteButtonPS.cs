/*
 * Runs a satellite toggle on the planet selector: it takes its color and availability from the
 * satellite's module data, registers with PlanetSelector, and hands each toggle to SatelliteChosen
 * before flipping its own Selected flag.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SatelliteButtonPS : MonoBehaviour {

	public ESatellite satellite;

	bool selected;
	Color color;
	public ModuleData data;

	// Use this for initialization
	void Awake () {
		// The color is read in Awake so that Start can apply it.
		color = MeteorzHelper.Instance.SatelliteColors[satellite];
	}
	
	// Use this for initialization
	void Start () {
		GetComponent<Toggle>().onValueChanged.AddListener((bool a) => {ButtonSelected();});
		transform.GetChild(0).GetComponent<Image>().color = color;
		transform.GetChild(0).GetChild(0).GetComponent<Image>().color = Color.white;
		// PlanetSelector.Instance must already be set by that selector's Awake.
		PlanetSelector.Instance.AddSatellitebutton(gameObject);
		data = DataManager.Instance.CurrentUser.Adventure.Stargen.ModDictionary[MeteorzHelper.Instance.SatelliteModule[satellite]];
		// Inactive modules leave the button dimmed, locked and not grown.
		if (!data.IsActive) {
			this.transform.GetChild(0).GetChild(0).GetComponent<Image>().color = new Color(0.25f, 0.25f, 0.25f);
			GetComponent<Toggle>().interactable = false;
			GetComponent<Animator>().SetBool("grow", false);
		} else {
			GetComponent<Animator>().SetBool("grow", true);
		}
	}

	/// <summary>
	/// Availability is checked again each time the object is enabled; a selected button stays grown
	/// even if its module has become inactive.
	/// </summary>
	void OnEnable () {
		data = DataManager.Instance.CurrentUser.Adventure.Stargen.ModDictionary[MeteorzHelper.Instance.SatelliteModule[satellite]];
		if(!data.IsActive && !selected) {
			GetComponent<Toggle>().interactable = false;
			GetComponent<Animator>().SetBool("grow", false);
		} else {
			GetComponent<Animator>().SetBool("grow", true);
		}
	}

	void ButtonSelected () {
		// Must come before the flip, since SatelliteChosen reads the old Selected value.
		PlanetSelector.Instance.SatelliteChosen(this);
		Selected = !Selected;
		UpdateButtonState();
	}

	public void Click () {
		GetComponent<Toggle>().isOn = this.Selected;
	}

	void UpdateButtonState () {
		// A selected button's frame is darkened, and deselecting restores its satellite color.
		if (selected) {
			transform.GetChild(0).GetComponent<Image>().color = new Color(0.25f, 0.25f, 0.25f);
		} else {
			transform.GetChild(0).GetComponent<Image>().color = color;
		}
	}

	// Update is called once per frame
	void Update () {
	}

	public bool Selected {
		get {return selected;}
		set {selected = value;}
	}

	internal bool IsAvailable() {
		return data.IsActive;
	}
}
