/*
 * Links a toggle to one module: it registers with Stargen, forwards every toggle change to
 * Stargen.SetModule, and colors the button background and label from the module's saved state.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ModuleUI : MonoBehaviour {
	public EModules module;

	GameObject bgButton;
	GameObject text;

	// Use this for initialization
	void Start () {
		Stargen.Instance.AddModule(module, this);
		Toggle toggle = GetComponent<Toggle>();
		// The toggle value is ignored, so switching on and switching off both call SetModule.
		toggle.onValueChanged.AddListener((bool a) => {Stargen.Instance.SetModule(module);});

		// The children must be found before UpdateModuleState runs, since it recolors them.
		bgButton = transform.FindChild("bgButton").gameObject;
		text = transform.FindChild("Text").gameObject;

		UpdateModuleState();

	}

	public void UpdateModuleState () {
		ModuleData data = DataManager.Instance.CurrentUser.Adventure.Stargen.ModDictionary[module];
		// Only upgradeable modules can show gray when inactive; every other module always gets its
		// module color and white text.
		if (data is UpgradeableModuleData) {
			if(!data.IsActive) {
				bgButton.GetComponent<Image>().color = Color.gray;
				text.GetComponent<Text>().color = Color.gray;
			} else {
				bgButton.GetComponent<Image>().color = MeteorzHelper.Instance.ModuleColors[module];
				text.GetComponent<Text>().color = Color.white;
			}
		} else {
			bgButton.GetComponent<Image>().color = MeteorzHelper.Instance.ModuleColors[module];
			text.GetComponent<Text>().color = Color.white;
		}
	}
}
