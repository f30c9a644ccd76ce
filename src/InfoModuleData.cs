/*
 * Information module with id 9 and no upgrades, active through the three-argument base
 * constructor.
 */
using UnityEngine;

public class InfoModuleData : ModuleData {

	public InfoModuleData() : base (9, "Information", "Provider details"){}
}
