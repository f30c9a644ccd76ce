/*
 * Lazily created singleton that keeps user profiles and sound settings in PlayerPrefs as JSON.
 * Each user's data sits under a key equal to the username; a "profiles" key holds a JSON array of
 * those names, and a "misc" key holds the two sound flags. Construction wipes PlayerPrefs when the
 * stored version string differs, then loads the names and settings. It then either creates the
 * default "Player" user or loads the first listed profile. Setting Music or SoundFX changes only
 * the mute state; SaveMisc or SaveUser must be called to persist it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boomlagoon.JSON;

public class DataManager
{
	static DataManager dataManager;

	public static string tmpPlayer = "Player";

	//VERSION
	public static string versionData = "1.0.0";

	User currentUser;

	bool soundFX;
	bool music;

	static List<string> profiles;

	public static DataManager Instance { get{
			if(dataManager == null) {
				dataManager = new DataManager();
			}
			return dataManager;
		}
	}

	DataManager ()
	{
		// Assigned before InitializeData so that any call to Instance during initialization
		// returns this object instead of building a second one.
		dataManager = this;
		InitializeData ();
	}

    public void InitializeData(){

		string versionPlayer = PlayerPrefs.GetString ("versionData");
		// A missing key reads back as an empty string, so a first run also goes through the wipe
		// and records the current version.
		if (!versionPlayer.Equals (versionData)) {
			PlayerPrefs.DeleteAll ();
			PlayerPrefs.SetString ("versionData", versionData);
			PlayerPrefs.Save ();
		}

		InitializeProfiles ();
		InitializeMisc ();

		if (profiles.Count == 0) {
			// CreateUser stores the user but does not select it, so the result is assigned here.
			CurrentUser = CreateUser (tmpPlayer);
		} else {
			SetCurrentUser (profiles[0]);
		}


    }

    ///A list of string I use to save to PlayerPrefs on SaveUser, containing serialized User objects
    private void InitializeProfiles()
    {
        profiles = new List<string>();
        if (PlayerPrefs.HasKey("profiles"))
        {
            JSONArray jsonA = JSONArray.Parse(PlayerPrefs.GetString("profiles"));
            if(jsonA != null)
            {
                foreach (JSONValue val in jsonA)
                {
					// Skips empty entries and any entry that is not a JSON string, whose Str is
					// null.
					if (val.Str != null && val.Str.Length > 0) {
						profiles.Add(val.Str);
					}
                }
            }
        }
    }

	private void InitializeMisc() {
		// If "misc" is absent or a flag is missing, that flag defaults to on. If the stored text
		// does not parse, both flags stay false.
		if (PlayerPrefs.HasKey ("misc")) {
			JSONObjectBoomlagoon jsonObj = JSONObjectBoomlagoon.Parse (PlayerPrefs.GetString ("misc"));
			if (jsonObj != null) {
				if (jsonObj.ContainsKey ("soundFX")) {
					soundFX = jsonObj.GetBoolean ("soundFX");
				} else {
					soundFX = true;
				}
				if (jsonObj.ContainsKey ("music")) {
					music = jsonObj.GetBoolean ("music");
				} else {
					music = true;
				}
			}
		} else {
			soundFX = music = true;
		}
	}

    ///Save profiles array to PlayerPrefs
    private void SaveProfiles()
    {
        JSONArray jsonA = new JSONArray();
        foreach(string prof in profiles)
        {
            jsonA.Add(prof);
        }
        PlayerPrefs.SetString("profiles", jsonA.ToString());
        PlayerPrefs.Save();
    }

    ///Loads User with username from PlayerPrefs
    public void SetCurrentUser(string username)
    {
        JSONObjectBoomlagoon jsonObj = JSONObjectBoomlagoon.Parse(PlayerPrefs.GetString(username));
        if(jsonObj == null)
        {
            throw new NoDataFoundException();
        }
        currentUser = new User(jsonObj);
    }

    ///Loads User with username from PlayerPrefs but doesn't change current user.
    public User GetUser(string username)
    {
        JSONObjectBoomlagoon jsonObj = JSONObjectBoomlagoon.Parse(PlayerPrefs.GetString(username));
        if (jsonObj == null)
        {
            throw new NoDataFoundException();
        }
        return new User(jsonObj);
    }



    ///Creates a User with username, checks if it doesn't exists first.
    public User CreateUser(string username)
    {
        // A name that is listed but has no stored data is reused and overwritten. Only a name with
        // both a list entry and stored data throws ExistingUserException.
        if (profiles.Contains(username))
        {
            if (PlayerPrefs.HasKey(username))
            {
                throw new ExistingUserException();
            }
        } else
        {
            profiles.Add(username);
            SaveProfiles();
        }
        User user = new User(username);
        //Save it first
        PlayerPrefs.SetString(username, user.GetJSONObject().ToString());
        PlayerPrefs.Save();
        return user;
    }

    ///Saves the current User data and the list of usernames
    public void SaveUser()
    {
        JSONObjectBoomlagoon jsonObj = currentUser.GetJSONObject();
        // Rereads the stored name array instead of the in-memory list and appends the current name
        // if it is absent. A current user must be loaded. The sound flags are written too, the
        // same way SaveMisc writes them.
        JSONArray jsonA = JSONArray.Parse(PlayerPrefs.GetString("profiles"));

        bool found = false;
        for (int i = 0; i < jsonA.Length; i++)
        {
            if (jsonA[i].Str.Equals(currentUser.Name))
            {
                found = true;
                break;
            }
        }
        if (!found)
        {
            jsonA.Add(CurrentUser.Name);
        }
        PlayerPrefs.SetString("profiles", jsonA.ToString());
        PlayerPrefs.SetString(currentUser.Name, jsonObj.ToString());
		JSONObjectBoomlagoon misc = new JSONObjectBoomlagoon ();
		misc.Add ("soundFX", soundFX);
		misc.Add ("music", music);
		PlayerPrefs.SetString ("misc", misc.ToString ());
		PlayerPrefs.Save();
    }

	///Saves the misc data
	public void SaveMisc()
	{
		JSONObjectBoomlagoon misc = new JSONObjectBoomlagoon ();
		misc.Add ("soundFX", soundFX);
		misc.Add ("music", music);
		PlayerPrefs.SetString ("misc", misc.ToString ());
		PlayerPrefs.Save();
	}

    ///Deletes the User from the saved profiles list
    public void DeleteUser(string username)
    {
        JSONArray jsonA = JSONArray.Parse(PlayerPrefs.GetString("profiles"));
        for (int i = 0; i < jsonA.Length; i++)
        {
            if(jsonA[i].Str == username)
            {
                jsonA.Remove(i);
            }
        }
        // List.Remove drops only the first matching name from the in-memory list. The current user
        // is not changed.
        profiles.Remove(username);
        PlayerPrefs.DeleteKey(username);
        PlayerPrefs.SetString("profiles", jsonA.ToString());
        PlayerPrefs.Save();
    }

    //Users saved on PlayerPrefs
    public static List<User> GetUsers() {
        List<User> users = new List<User>();
        JSONArray jsonA = JSONArray.Parse(PlayerPrefs.GetString("profiles"));
        for(int i = 0; i < jsonA.Length; i++) { 
            // GetUser throws NoDataFoundException for any listed name with no stored data, which
            // aborts the whole list.
            users.Add(Instance.GetUser(jsonA[i].Str));
        }
        return users;
    }

    //Users saved on PlayerPrefs
    public static List<string> GetUserNames()
    {
        List<string> users = new List<string>();
        JSONArray jsonA = JSONArray.Parse(PlayerPrefs.GetString("profiles"));
        for (int i = 0; i < jsonA.Length; i++)
        {
            users.Add(jsonA[i].Str);
        }
        return users;
    }

	public User CurrentUser {
		get {
			return currentUser;
		}
		set {
			currentUser = value;
		}
	}

	public bool Music {
		get {
			return music;
		}
		set {
			music = value;
			// Applies the mute immediately but does not save it.
			MusicManager.Instance.MusicMute = !music;
		}
	}

	public bool SoundFX {
		get {
			return soundFX;
		}
		set {
			soundFX = value;
			MusicManager.Instance.SoundMute = !soundFX;
		}
	}
}
