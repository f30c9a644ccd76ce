/*
 * Registers each real module's child sprite with the rotating Stargen planet and tints it by the
 * module's active state from the saved user data; it also provides an Id ordering for module data.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class Module : MonoBehaviour {
	public EModules module;
	public bool realModule = true;

	// Use this for initialization
	void Start () {
		if (realModule) {
			// Dictionary.Add throws if a second object registers the same module.
			StargenPlanetSelector.Instance.modules.Add(module, transform.GetChild(0).gameObject);		
			ModuleData data = DataManager.Instance.CurrentUser.Adventure.Stargen.ModDictionary[module];
			if (data.IsActive) {
				transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = Color.white;
			} else {
				transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().color = new Color(0.1f, 0.1f, 0.1f);
			}
		}
	}

	// Update is called once per frame
	void Update () {
	}

	public void UpdateMaterial(Sprite sprite) {
	}
}

public class ModuleComparer : IComparer<ModuleData> {

	int IComparer<ModuleData>.Compare(ModuleData x, ModuleData y) {
		// Sorts by ascending Id, e.g. Id 3 against 7 gives -4.
		return x.Id - y.Id;
	}

}
