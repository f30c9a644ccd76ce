/*
 * Runs the main menu. Start shows the stored music and effects settings on the toggles, and shows
 * the free panel only when Meteorz reports no full version. Escape quits the app, and Play opens
 * Tutorial until the user's tutorial flag is set, then PlanetSelector.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
    public GameObject musicBtn;
    public GameObject fxBtn;
    public GameObject freePanel;

    public void Start()
    {
        musicBtn.GetComponent<Toggle>().isOn = DataManager.Instance.Music;
        fxBtn.GetComponent<Toggle>().isOn = DataManager.Instance.SoundFX;
        freePanel.SetActive(!Meteorz.Instance.fullVersion);
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    //Button methods
    public void PlayClick()
    {
        MusicManager.Instance.PlayButton();
        // The flag stays false until LevelGUI.MainMenuClick first sets it and saves the user.
        if (!DataManager.Instance.CurrentUser.Tutorial.FirstLevel)
        {
            Application.LoadLevel("Tutorial");
        }
        else
        {
            Application.LoadLevel("PlanetSelector");
        }
    }

    public void SfxClick()
    {
        // The flag is flipped before the check, so the click sound plays only when effects are
        // turned on.
        DataManager.Instance.SoundFX = !DataManager.Instance.SoundFX;
        if (DataManager.Instance.SoundFX)
        {
            MusicManager.Instance.PlayButton();
        }
        DataManager.Instance.SaveMisc();
    }

    public void MusicClick()
    {
        DataManager.Instance.Music = !DataManager.Instance.Music;
        DataManager.Instance.SaveMisc();
    }

    //Load credits page
    public void CreditsClick()
    {
        MusicManager.Instance.PlayButton();
        Application.LoadLevel("Credits");
    }

    /// <summary>
    /// Opens one of two store pages, chosen by Meteorz.Instance.fullVersion.
    /// </summary>
    public void RateClick()
    {
        MusicManager.Instance.PlayButton();
        if (Meteorz.Instance.fullVersion)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=FULL_VERSION_APP_ID");
        }
        else
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=FREE_VERSION_APP_ID");
        }
    }

    public void GetFullVersion()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=FULL_VERSION_APP_ID");
    }
}
