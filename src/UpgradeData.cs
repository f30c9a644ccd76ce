/*
 * Holds one purchasable upgrade: its id, display text, energy, metal and quartz costs, and whether
 * it has been bought. It can be built directly or from a JSON object, through either the
 * constructor or GetUpgradeData. GetJSONObject writes it back with the same keys, so a saved
 * upgrade reloads with identical values. Module classes read Id and Bought to decide which effects
 * to apply to a satellite.
 */
using Boomlagoon.JSON;

public class UpgradeData {

	private int id;
	private string name;
	private string desc;
	private int energyCost;
	/// <summary>
	/// This field is stored under the JSON key "metalCost" despite its lower-case c.
	/// </summary>
	private int metalcost;
	private int quartzCost;
	private bool bought;


	public UpgradeData(int id, string name, string desc, int energyCost, int metalcost, int quartzCost, bool bought){
		this.id = id;
		this.name = name;
		this.desc = desc;
		this.energyCost = energyCost;
		this.metalcost = metalcost;
		this.quartzCost = quartzCost;
		this.bought = bought;
	}

	public UpgradeData (JSONObjectBoomlagoon initData)
	{
		id = (int)initData.GetNumber("id");
		name = initData.GetString("name");
		desc = initData.GetString("desc");
		energyCost = (int)initData.GetNumber("energyCost");
		metalcost = (int)initData.GetNumber("metalCost");
		quartzCost = (int)initData.GetNumber("quartzCost");
		bought = initData.GetBoolean("bought");
	}


	/// <summary>
	/// Reads the same keys as the JSON constructor; UpgradeableModuleData uses this form when
	/// loading.
	/// </summary>
	public static UpgradeData GetUpgradeData(JSONObjectBoomlagoon obj){
		return new UpgradeData(
			(int)obj.GetNumber("id"),
			obj.GetString("name"),
			obj.GetString("desc"),
			(int)obj.GetNumber("energyCost"),
			(int)obj.GetNumber("metalCost"),
			(int)obj.GetNumber("quartzCost"),
			obj.GetBoolean("bought")
			);
	}

	public JSONObjectBoomlagoon GetJSONObject(){
		return new JSONObjectBoomlagoon{
				{"id",id},
				{"name",name},
				{"desc",desc},
				{"energyCost",energyCost},
				{"metalCost",metalcost},
				{"quartzCost",quartzCost},
				{"bought",bought}
			};
	}




	public string Desc {
		get {
			return desc;
		}
		set {
			desc = value;
		}
	}

	public int EnergyCost {
		get {
			return energyCost;
		}
		set {
			energyCost = value;
		}
	}

	public int Id {
		get {
			return id;
		}
		set {
			id = value;
		}
	}

	public int Metalcost {
		get {
			return metalcost;
		}
		set {
			metalcost = value;
		}
	}

	public string Name {
		get {
			return name;
		}
		set {
			name = value;
		}
	}

	public int QuartzCost {
		get {
			return quartzCost;
		}
		set {
			quartzCost = value;
		}
	}

	public bool Bought {
		get {
			return bought;
		}
		set {
			bought = value;
		}
	}
}
