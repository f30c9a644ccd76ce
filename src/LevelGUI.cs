/*
 * Drives the in-level HUD and the end-of-level screens. Each frame it reads planet health and
 * completion from Extractor.Instance and draws them as fill bars. As a planet and extractor
 * listener, it refreshes the resource counters and calls ShowEndGame from PlanetDestroyed or
 * LevelComplete. On a win, WonGame adds the earned energy, quartz and metal to the current user
 * and saves, may show an ad, then animates the level bar and counters. The button handlers toggle
 * pause and audio settings, then pick the next scene from the user's tutorial flag after resetting
 * Time.timeScale and LevelSettings.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class LevelGUI : MonoBehaviour, IPlanetListener, IExtractorListener
{
    public GameObject healthBar;
    public GameObject energyBar;
    public GameObject quartzText;
    public GameObject metalText;
    public GameObject pausePanel;
    public GameObject endGamePanel;
    public GameObject levelBar;
    public GameObject planet;
    public GameObject gamePlayPanel;
    public GameObject lostPanel;
    public GameObject soundToggle;
    public GameObject musicToggle;
    public Text missionText;
    public Text quartz;
    public Text newQuartz;
    public Text metal;
    public Text newMetal;
    public Text endButton;
    public Text energyPercent;
    public Text tips;

    /// <summary>
    /// Each time the win screen opens, one entry is picked at random for the tips text.
    /// </summary>
    public string[] tipList = new string[]
        { "Don't forget to upgrade your satellites!",
          "Choose satellites depending on the planet",
          "A new planet will show up every 15 minutes",
          "The forecast shows the chances of certain meteor types occurring",
          "If you are in trouble and have a quart you can double tap on the planet",
          "Try not to die",
          "None at the moment, because you are awesome!",
          "Be careful with the satellite combinations, some might not be as effective as other",
          "Some satellites may seem weak initially but after upgrades they may become very powerful",
          "Don't forget to visit the upgrade menu to get new satellites",
          "Beware of comets! If one hits you, your planet explodes right away",
          "Compare the planets you have with your friends' planets, you'll be surprised!",
          "Gotta get 'em all!",
          "No aliens found...",
          "Stop playing! Start enjoying it",
          "Wait for it...",
          "It's gonna be...",
          "Legendary" };

    /// <summary>
    /// Planet health is read once in Start, and Update divides current health by it to get the
    /// health bar fill.
    /// </summary>
    private float initialHealth;
    private float maxHealth;
    private float maxLevel;
    private bool isPaused;
    private float t = 0f;
    private Color start;
    private Color end;
    public AudioClip[] clips;
    /// <summary>
    /// True while an ad started by WonGame is playing; JustWatchedAd clears it, and WonGame waits
    /// on it before animating.
    /// </summary>
    private bool watchingAd;

    // Use this for initialization
    private void Start()
    {
        isPaused = false;
        // Extractor.Instance.Planet must already be set when Start runs, because its initial
        // health is cached here for Update.
        initialHealth = Extractor.Instance.Planet.InitialHealth;
        SetBarWidth(energyBar, 0f);
        Extractor.Instance.AddListener(this);
        GameObject.FindGameObjectWithTag("Planet").GetComponent<Planet>().AddListener(this);
        musicToggle.GetComponent<Toggle>().isOn = DataManager.Instance.Music;
        soundToggle.GetComponent<Toggle>().isOn = DataManager.Instance.SoundFX;
        QuartzParticle.finalPosition = quartzText.transform.position;
    }

    // Update is called once per frame
    private void Update()
    {
        // For example, Health 30 with initialHealth 120 gives 0.25, a quarter-full bar.
        float healthPercentage = Extractor.Instance.Planet.Health / initialHealth;
        SetBarWidth(healthBar, healthPercentage);
        SetBarWidth(energyBar, Extractor.Instance.GetCompletionPercentage());
        // Completion is a 0–1 fraction, so 0.456 becomes 45.6, rounds to 46 and shows "46%".
        energyPercent.text = Mathf.Round(Extractor.Instance.GetCompletionPercentage() * 100) + "%";

        // Escape only acts while paused, and then it leaves the level the same way the main-menu
        // button does.
        if (isPaused && Input.GetKeyDown(KeyCode.Escape))
        {
            MainMenuClick();
        }
    }

    /// <summary>
    /// Unity clamps Image.fillAmount to 0–1, so values outside that range show as an empty or full
    /// bar.
    /// </summary>
    private void SetBarWidth(GameObject bar, float size)
    {
        bar.GetComponent<Image>().fillAmount = size;
    }

    /// <summary>
    /// Meteor generation, the explosion and orbit removal happen at once; the panels appear only
    /// after EndGame's delay.
    /// </summary>
    public void ShowEndGame(bool won)
    {
        Control.Instance.Generator.EndGeneration();
        Control.Instance.CallExplosion(true);
        Control.Instance.RemoveOrbits();
        StartCoroutine(EndGame(won));
    }

    private IEnumerator EndGame(bool won)
    {
        // WaitForSeconds runs on scaled time, so if Time.timeScale is 0 the end panels wait until
        // time is restored.
        yield return new WaitForSeconds(3f);
        // Turning off the extractor's generator flag and computer input stops play from continuing
        // behind the end panel.
        Extractor.Instance.activeGenerator = false;
        ComputerInput.InputEnabled = false;
        gamePlayPanel.SetActive(false);

        if (won)
        {
            endGamePanel.SetActive(true);
            StartCoroutine(WonGame());
        }
        else
        {
            lostPanel.SetActive(true);
        }
    }

    /// <summary>
    /// This is the ad completion callback; it ends WonGame's wait whatever the result is.
    /// </summary>
    private void JustWatchedAd(ShowResult result)
    {
        watchingAd = false;
    }

    private IEnumerator WonGame()
    {
        
        // Random.Range with int bounds excludes the maximum, so any index from 0 to
        // tipList.Length-1 can be picked.
        tips.text = "Tip: " + tipList[UnityEngine.Random.Range(0, tipList.Length)];
        // The "+" labels show only when this level earned some of that resource.
        newQuartz.gameObject.SetActive(Extractor.Instance.Quartz != 0);
        newMetal.gameObject.SetActive(Extractor.Instance.Metal != 0);

        // Stored totals are read before this level's gains are added, so the counters can count up
        // from them.
        float totalQuartz = DataManager.Instance.CurrentUser.Adventure.Stargen.Quartz;
        float totalMetal = DataManager.Instance.CurrentUser.Adventure.Stargen.Metal;

        metal.text = totalMetal + "";
        quartz.text = totalQuartz + "";

        GameObject bar = levelBar.transform.FindChild("Bar").gameObject;
        Text barText = levelBar.transform.FindChild("Energy").GetComponent<Text>();

        // The level is read before and after adding this planet's energy; the difference is how
        // far the bar animates.
        float level = Control.GetLevel();

        DataManager.Instance.CurrentUser.Adventure.Stargen.Energy += (int)planet.GetComponent<Planet>().Energy;
        float nextLevel = Control.GetLevel();

        DataManager.Instance.CurrentUser.Adventure.Stargen.Quartz += Extractor.Instance.Quartz;
        DataManager.Instance.CurrentUser.Adventure.Stargen.Metal += Extractor.Instance.Metal;
        // Progress is saved before any animation, so leaving the screen early loses nothing.
        DataManager.Instance.SaveUser();

        // Events are keyed by the level before this win, rounded to a whole number.
        GA.API.Design.NewEvent("Metal:" + Mathf.Round(level), Extractor.Instance.Metal);
        GA.API.Design.NewEvent("Quartz:" + Mathf.Round(level), Extractor.Instance.Quartz);

        // The bar shows the fraction of the current level, so level 3.4 fills 0.4 and reads "Level
        // 3".
        SetBarWidth(bar, level % 1);
        int oldLevel = (int)level;
        barText.text = "Level " + oldLevel;

        float diff = nextLevel - level;

        // An ad is offered only once the tutorial flag is set and Meteorz asks for one; the
        // request flag is then cleared so the ad is not shown again.
        if (DataManager.Instance.CurrentUser.Tutorial.FirstLevel && Meteorz.Instance.ShouldShowAd)
        {
            watchingAd = AdvertisingManager.Instance.ShowAdvertising(JustWatchedAd);
            Meteorz.Instance.ShouldShowAd = false;
        }

        float adCounter = 0;
        // Waits in one-second steps until the ad callback fires, giving up after 30 seconds.
        while (watchingAd && adCounter < 30)
        {
            yield return new WaitForSeconds(1);
            adCounter++;
        }

        // Advances 0.01 level every 0.05 s, so a gain of 0.25 takes 25 steps, about 1.25 s.
        // Crossing a whole level wraps the fill back near 0 and updates the label.
        while (diff > 0)
        {
            level += 0.01f;
            diff -= 0.01f;
            SetBarWidth(bar, level % 1);

            if (oldLevel != (int)level)
            {
                oldLevel = (int)level;
                barText.text = "Level " + oldLevel;
            }

            yield return new WaitForSeconds(0.05f);
        }
        int counter = 0;

        // Quartz counts up by one every 0.2 s.
        while (counter < Extractor.Instance.Quartz)
        {
            counter++;
            quartz.text = (totalQuartz + counter) + "";
            newQuartz.text = "+ " + counter;
            yield return new WaitForSeconds(0.2f);
        }

        counter = 0;

        // Metal counts in steps of 5, capped at the total, so 12 metal shows +5, +10, +12.
        while (counter < Extractor.Instance.Metal)
        {
            counter = Mathf.Min(counter + 5, Extractor.Instance.Metal);
            metal.text = (totalMetal + counter) + "";
            newMetal.text = "+ " + counter;
            yield return new WaitForSeconds(0.01f);
        }
    }

    public void PlanetHit(Planet planet)
    {
    }

    public void PlanetDestroyed()
    {
        ShowEndGame(false);
    }

    public void PlanetSelected()
    {
    }

    public void QuartzAcquired()
    {
        quartzText.GetComponent<Text>().text = "" + Extractor.Instance.Quartz;
    }

    public void LevelComplete()
    {
        ShowEndGame(true);
    }

    /// <summary>
    /// Does the same refresh as QuartzAcquired when the quartz count changes.
    /// </summary>
    public void QuartzChanged()
    {
        quartzText.GetComponent<Text>().text = "" + Extractor.Instance.Quartz;
    }

    public void MetalAcquired()
    {
        metalText.GetComponent<Text>().text = "" + Extractor.Instance.Metal;
    }

    public void PauseClick()
    {
        if (DataManager.Instance.SoundFX)
            MusicManager.Instance.PlayButton();
        // When timeScale is 1 or 0, this flips between them, freezing or resuming physics and
        // scaled timers; isPaused flips alongside it to show or hide the pause panel.
        Time.timeScale = 1 - Time.timeScale;
        isPaused = !isPaused;
        pausePanel.SetActive(isPaused);
    }

    public void MusicToggle()
    {
        DataManager.Instance.Music = !DataManager.Instance.Music;
        DataManager.Instance.SaveMisc();
    }

    public void SfxToggle()
    {
        DataManager.Instance.SoundFX = !DataManager.Instance.SoundFX;
        // The flag is flipped first, so the click sound plays only when effects are being switched
        // on.
        if (DataManager.Instance.SoundFX)
        {
            MusicManager.Instance.PlayButton();
        }
        DataManager.Instance.SaveMisc();
    }

    private void ResumeClick()
    {
        // Restores normal time but leaves the pause panel's active state unchanged.
        Time.timeScale = 1;
        isPaused = false;
        MusicManager.Instance.PlayButton();
    }

    public void MainMenuClick()
    {
        MusicManager.Instance.PlayBackButton();
        // Time is reset before loading so the next scene does not start frozen if the game was
        // paused.
        Time.timeScale = 1;
        LevelSettings.Instance.ClearStats();
        // If the tutorial flag is still unset, leaving logs the tutorial funnel event, sets and
        // saves the flag, and opens StoryIntro; later exits go to PlanetSelector.
        if (DataManager.Instance.CurrentUser.Tutorial.FirstLevel)
        {
            Application.LoadLevel("PlanetSelector");
        }
        else
        {
            GA.API.Design.NewEvent("Funnel:Tutorial");
            DataManager.Instance.CurrentUser.Tutorial.FirstLevel = true;
            DataManager.Instance.SaveUser();
            Application.LoadLevel("StoryIntro");
        }
    }

    private void EndOkClick()
    {
        if (DataManager.Instance.CurrentUser.Rate && new DateTime(DataManager.Instance.CurrentUser.RateDate) <= DateTime.UtcNow)
        {
        }
        else
        {
            LoadPlanetSelector();
        }
    }

    private void NoClick()
    {
        // Clears the user's rate flag, then leaves.
        DataManager.Instance.CurrentUser.Rate = false;
        LoadPlanetSelector();
    }

    private void LaterClick()
    {
        // Sets RateDate to one day after now, in UTC ticks, which is the value EndOkClick compares
        // against DateTime.UtcNow.
        DateTime d = DateTime.UtcNow;
        d = d.AddDays(1);
        DataManager.Instance.CurrentUser.RateDate = d.Ticks;
        LoadPlanetSelector();
    }

    private void RateClick()
    {
        LoadPlanetSelector();
    }

    /// <summary>
    /// This is the shared exit path: it clears LevelSettings and restores time scale, then opens
    /// PlanetSelector if the tutorial flag is set, or Menu otherwise.
    /// </summary>
    public void LoadPlanetSelector()
    {
        MusicManager.Instance.PlayBackButton();
        LevelSettings.Instance.ClearStats();
        Time.timeScale = 1;

        if (DataManager.Instance.CurrentUser.Tutorial.FirstLevel)
        {
            Application.LoadLevel("PlanetSelector");
        }
        else
        {
            Application.LoadLevel("Menu");
        }
    }
}
