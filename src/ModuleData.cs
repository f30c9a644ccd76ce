/*
 * Abstract base for all modules, holding an id, name, description and active flag, with JSON save
 * and load. GetModuleData reads the id from saved JSON and passes the whole object to the matching
 * subclass's JSON constructor. Ids 0 to 9 map to the primary, satellite and information modules;
 * any other id yields null. Subclasses may override GetJSONObject to add fields.
 */
using Boomlagoon.JSON;

public abstract class ModuleData
{
    int id;
    string name;
    string desc;
    bool isActive;

    public ModuleData(int id, string name, string desc, bool isActive)
    {
        this.Id = id;
        this.Name = name;
        this.Desc = desc;
        this.IsActive = isActive;
    }

    /// <summary>
    /// Modules built through this constructor start active.
    /// </summary>
    public ModuleData(int id, string name, string desc) : this(id, name, desc, true)
    {
    }

    public ModuleData(JSONObjectBoomlagoon initData) {

		Id = (int)initData.GetNumber ("id");
		Name = initData.GetString ("name");
		Desc = initData.GetString ("desc");
		IsActive = initData.GetBoolean ("isActive");
	}

	public static ModuleData GetModuleData(JSONObjectBoomlagoon obj){
		int id = (int)obj.GetNumber ("id");

		switch(id){
		case 0:
			return new PrimaryModuleData(obj);
		case 1:
			return new MissileModuleData(obj);
		case 2:
			return new LaserModuleData(obj);
		case 3:
			return new MineModuleData(obj);
		case 4:
			return new BouncerModuleData(obj);
		case 5:
			return new TractorBeamModuleData(obj);
		case 6:
			return new TimeStoppingModuleData(obj);
		case 7:
			return new PortalModuleData(obj);
		case 8:
			return new ImploderModuleData(obj);
		case 9:
			// The information module ignores the saved object and is rebuilt from its defaults.
			return new InfoModuleData ();
		default:
			return null;
		}
	}

    public virtual JSONObjectBoomlagoon GetJSONObject(){
        return new JSONObjectBoomlagoon {
            { "id", this.Id },
            { "name", this.Name },
            { "desc", this.Desc },
            { "isActive", this.IsActive }
        };
	}

	//GETTERS AND SETTERS 
    public string Desc
    {
        get
        {
            return desc;
        }

        set
        {
            desc = value;
        }
    }

    public int Id
    {
        get
        {
            return id;
        }

        set
        {
            id = value;
        }
    }

    public bool IsActive
    {
        get
        {
            return isActive;
        }

        set
        {
            isActive = value;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }

        set
        {
            name = value;
        }
    }
}
