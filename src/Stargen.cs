/*
 * Runs the base screen where the player spends metal and quartz: it shows one module at a time,
 * lets an inactive satellite module be built and an active one upgraded, and grants resources for
 * finished ads. Every purchase takes the same path: a button handler checks funds and stores the
 * pending choice in fields, then a Yes/No dialog calls the action method, which deducts, flags the
 * data, saves the user and redraws the panels. activePanel tracks the one visible panel so
 * SetModule can hide it before showing the next. The testing flag skips cost checks and deductions
 * and shows a reset button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Globalization;
using UnityEngine.Advertisements;

/// <summary>
/// Scene singleton: the first Awake sets Instance, and any later copy removes its own component.
/// </summary>
public class Stargen : MonoBehaviour {

    public static Stargen Instance;

    public bool testing = false;
    public Text quartz;
    public Text metals;
    public Image backgroundBase;

    public GameObject satellitePanel;
    public GameObject stargenPanel;
    public GameObject infoPanel;
    public GameObject lockedPanel;
    public GameObject limitPanel;
    public GameObject naPanel;

    public Sprite[] moduleIcons;
    public GameObject moduleName;
    public GameObject moduleIcon;
    public GameObject moduleTitle;
    public GameObject moduleDescription;
    public GameObject[] upgrades;
    public GameObject levelTxt;

    public Text metalModule;
    public Text quartzModule;
    public Text limitText;

    public GameObject dialogBox;
    public GameObject MetalAds;
    public GameObject QuartzAds;
    public GameObject ResetDataButton;

    public AudioClip[] errorSounds;
    public AudioClip[] upgradeSounds;
    public AudioClip[] buildModuleSounds;

    /// <summary>
    /// Taken from DataManager in Start; it is the same object that AddMetal and AddQuartz reach
    /// through CurrentUser.
    /// </summary>
    private User user;
    private GameObject activePanel;
    private ModuleData activeModuleData;

    /// <summary>
    /// Module button UIs registered by AddModule; BuildModule looks up the built module here, so
    /// every buildable module must be registered first or the lookup throws.
    /// </summary>
    private Dictionary<EModules, ModuleUI> modules;
    /// <summary>
    /// True when the active upgradeable modules have reached the level cap; CheckLimit recomputes
    /// it.
    /// </summary>
    private bool limit;

    private EModules selectedModule;
    /// <summary>
    /// The pending upgrade is kept here between CheckUpgradeSatellite and the dialog's Yes
    /// callback, because that callback takes no arguments.
    /// </summary>
    private GameObject selectedButtonUpgrade;
    private UpgradeData selectedUpgradeData;

    void Awake(){
        if (Instance != null){
            Debug.Log("Component Stargen already exists!");
            Destroy (this);
        }else{
            modules = new Dictionary<EModules, ModuleUI>();
            Instance = this;
        }
        // Runs for duplicates too, so the reset button's visibility always follows testing.
        if (ResetDataButton != null){
            ResetDataButton.SetActive(testing);
        }
    }
    // Use this for initialization
    void Start () {
        activePanel = stargenPanel;
        user = DataManager.Instance.CurrentUser;
        UpdateUserResources();
        SetModule(EModules.Stargen);
        levelTxt.GetComponent<Text>().text = "LVL " + Mathf.FloorToInt(Control.GetLevel());
        CheckLimit();
        // An ad button appears only when more than 12 hours have passed since the last rewarded ad
        // and an ad is ready; AddMetal and AddQuartz store the time from DateTime.UtcNow, so it is
        // compared against UtcNow.
        DateTime lastDate = DateTime.Parse(user.MetalAds, CultureInfo.InvariantCulture);
        TimeSpan range = DateTime.UtcNow - lastDate;
        MetalAds.SetActive(range.TotalHours > 12 && Advertisement.isReady());
        lastDate = DateTime.Parse(user.QuartzAds, CultureInfo.InvariantCulture);
        range = DateTime.UtcNow - lastDate;
        QuartzAds.SetActive(range.TotalHours > 12 && Advertisement.isReady());
    }
	
	// Update is called once per frame
	void Update () {
        // Escape, which Unity also reports for the Android back key, returns to the planet
        // selector.
        if (Input.GetKeyDown(KeyCode.Escape)){
            BackClick();
        }
    }

    private void UpdateUserResources(){
        quartz.text = user.Adventure.Stargen.Quartz + "";
        metals.text = user.Adventure.Stargen.Metal + "";
    }

    /// <summary>
    /// Counts active upgradeable modules against a cap of floor(level)/3 + 2 with integer division,
    /// so level 7 gives 7/3 + 2 = 4 and level 9 gives 5; limit becomes true once the count reaches
    /// the cap.
    /// </summary>
    private void CheckLimit(){
        int c = 0;
        foreach (ModuleData module in user.Adventure.Stargen.Modules){
            if (module is UpgradeableModuleData && ((UpgradeableModuleData)module).IsActive){
                c++;
            }
        }
        limit = c >= (Mathf.FloorToInt(Control.GetLevel()) / 3 + 2);
    }


    /// <summary>
    /// Shows one module: it records the selection, hides the current panel, tints the background
    /// with the module colour at 80% brightness (black for Stargen) and 60% alpha, fills icon,
    /// title and description, then picks a panel. Every module other than Stargen and Info must be
    /// UpgradeableModuleData, because both satellite branches cast to it.
    /// </summary>
    public void SetModule(EModules module){
        selectedModule = module;
        if (module != EModules.Stargen){
            MusicManager.Instance.PlaySelect();
        }
        if (activePanel != null){
            activePanel.SetActive(false);
        }
        ModuleData data = DataManager.Instance.CurrentUser.Adventure.Stargen.ModDictionary[module];
        Color c = MeteorzHelper.Instance.ModuleColors[module] * 0.8f;
        if (module == EModules.Stargen) c = Color.black;
        c.a = 0.6f;
        backgroundBase.color = c;


        // Icons are indexed by the enum's integer value, so moduleIcons must follow EModules
        // order.
        moduleIcon.GetComponent<Image>().sprite = moduleIcons[(int)module];
        moduleTitle.GetComponent<Text>().text = module + "";
        moduleDescription.GetComponent<Text>().text = data.Desc;
        activeModuleData = data;

        moduleName.SetActive(true);
        switch (module){
            case EModules.Stargen:
                ShowStargen();
                break;
            case EModules.Info:
                ShowInfo();
                break;
            default:
                if (data.IsActive){
                    ShowSatellite((UpgradeableModuleData)data);
                }else{
                    // Without the full version, modules with Id above 4 (those after Bouncer:
                    // Tractor, Stopper, Portal, Imploding) get the unavailable panel and return
                    // before the locked panel or cost labels are filled.
                    if (!Meteorz.Instance.fullVersion && data.Id > 4){
                        SetActivePanel(naPanel);
                        return;
                    }
                    ShowLockedSatellite((UpgradeableModuleData)data);
                }
                break;
        }
    }

    /// <summary>
    /// Dictionary.Add throws if the same module is registered twice.
    /// </summary>
    public void AddModule(EModules module, ModuleUI m){
        modules.Add(module, m);
    }

    private void ShowStargen(){
        SetActivePanel(stargenPanel);
    }

    private void ShowSatellite(UpgradeableModuleData data){
        activeModuleData = data;
        SetActivePanel(satellitePanel);
        // All slots are hidden first so that slots left from a module with more upgrades do not
        // stay visible; upgrades must hold at least as many slots as data.Upgrades, or indexing
        // throws.
        foreach (GameObject gu in upgrades){
            gu.SetActive(false);
        }
        int c = 0;
        foreach (UpgradeData ud in data.Upgrades){
            SetUpgrade(upgrades[c], ud);
            c++;
        }
    }

    /// <summary>
    /// Fills one upgrade slot by looking up its children by name. A bought upgrade shows the check,
    /// hides its costs and gets a black button with no click handler; an unbought one shows the
    /// plus, its costs and a faint button that opens the purchase check.
    /// </summary>
    private void SetUpgrade(GameObject gu, UpgradeData ud){
        gu.SetActive(true);
        gu.transform.FindChild("Name").GetComponent<Text>().text = ud.Name;
        gu.transform.FindChild("Description").GetComponent<Text>().text = ud.Desc;
        gu.transform.FindChild("Metal").GetChild(0).GetComponent<Text>().text = ud.Metalcost + "";
        gu.transform.FindChild("Quartz").GetChild(0).GetComponent<Text>().text = ud.QuartzCost + "";
        GameObject b = gu.transform.FindChild("Buy Button").gameObject;
        GameObject plus = b.transform.FindChild("Plus").gameObject;
        GameObject check = b.transform.FindChild("Check").gameObject;
        GameObject m = gu.transform.FindChild("Metal").gameObject;
        GameObject q = gu.transform.FindChild("Quartz").gameObject;

        plus.SetActive(!ud.Bought);
        check.SetActive(ud.Bought);
        m.SetActive(!ud.Bought);
        q.SetActive(!ud.Bought);

        // Listeners are cleared every time because slots are reused across modules and redrawn
        // after a purchase; otherwise one click would fire several handlers.
        b.GetComponent<Button>().onClick.RemoveAllListeners();
        if (ud.Bought){
            b.GetComponent<Image>().color = Color.black;
        }else{
            b.GetComponent<Image>().color = new Color(1, 1, 1, 0.12f);
            b.GetComponent<Button>().onClick.AddListener( () => {
                CheckUpgradeSatellite(b, ud);
            });
        }
        
    }
    /// <summary>
    /// Subtracts the costs from current resources and, outside testing, rejects a negative result
    /// in either; for example 500 metal against a 600 cost gives m = -100, so an error sound plays
    /// and a message is shown.
    /// </summary>
    public void CheckUpgradeSatellite(GameObject button, UpgradeData ud){
        if (ud.Bought){
            Debug.Log("Upgrade already bought...");
            return;
        }
        int m = user.Adventure.Stargen.Metal - ud.Metalcost;
        int q = user.Adventure.Stargen.Quartz - ud.QuartzCost;
        if (!testing){
            if (m < 0 || q < 0) {
                PlayError();
                ShowMessage("You don't have enough resources to build this upgrade, visit more planets to gain more resources!");
                return;
            }
        }
        selectedButtonUpgrade = button;
        selectedUpgradeData = ud;
        ShowDialogBox("Confirm your action to upgrade " + ud.Name + " in the " + activeModuleData.Name, UpgradeSatellite, CloseDialogBox);
    }

    /// <summary>
    /// Confirmed upgrade: deducts the cost unless testing, marks the upgrade bought and sets the
    /// tutorial flag, and saves before redrawing. It then redraws the button's parent, which is the
    /// slot, so the slot shows as bought, and logs an analytics event of module:upgrade:rounded
    /// level.
    /// </summary>
    public void UpgradeSatellite(){
        if (!testing){
            user.Adventure.Stargen.Metal -= selectedUpgradeData.Metalcost;
            user.Adventure.Stargen.Quartz -= selectedUpgradeData.QuartzCost;
        }
        selectedUpgradeData.Bought = true;
        DataManager.Instance.CurrentUser.Tutorial.Stargen = true;
        DataManager.Instance.SaveUser();
        SetUpgrade(selectedButtonUpgrade.transform.parent.gameObject, selectedUpgradeData);
        GA.API.Design.NewEvent(selectedModule + ":" + selectedUpgradeData.Name + ":" + Mathf.Round(Control.GetLevel()));
        UpdateUserResources();
        PlayUpgrade();
        dialogBox.SetActive(false);
    }

    /// <summary>
    /// Shows either the energy-limit message or the buy panel. The level that raises the cap is the
    /// next multiple of 3 above floor(level): level 7 gives (7/3 + 1)*3 = 9. The cost labels are
    /// filled in both cases.
    /// </summary>
    private void ShowLockedSatellite(UpgradeableModuleData data){
        if (limit && !testing){
            limitText.text = "There is not enough energy\nyou need to reach level " + (Mathf.FloorToInt(Control.GetLevel()) / 3+1)*3+ " to support another module.";
            limitPanel.SetActive(true);
            activePanel = limitPanel;
        }else{
            SetActivePanel(lockedPanel);    
        }
        metalModule.text = data.MetalCost + "";
        quartzModule.text = data.QuartzCost + "";
    }

    private void ShowInfo(){
        SetActivePanel(infoPanel);
    }

    private void SetActivePanel(GameObject panel){
        panel.SetActive(true);
        activePanel = panel;
    }

    /// <summary>
    /// Shows Yes and No when both callbacks are given, otherwise only Ok, whose handler is not set
    /// here. Old Yes/No listeners are removed so each dialog runs only its own callbacks.
    /// </summary>
    private void ShowDialogBox(string message, Action yes, Action no){
        dialogBox.SetActive(true);
        dialogBox.transform.FindChild("Text").GetComponent<Text>().text = message;
        GameObject b1 = dialogBox.transform.FindChild("Yes").gameObject;
        GameObject b2 = dialogBox.transform.FindChild("No").gameObject;
        GameObject b3 = dialogBox.transform.FindChild("Ok").gameObject;

        bool okOnly = yes == null || no == null;

        b1.SetActive(!okOnly);
        b2.SetActive(!okOnly);
        b3.SetActive(okOnly);

        if (!okOnly){
            b1.GetComponent<Button>().onClick.RemoveAllListeners();
            b2.GetComponent<Button>().onClick.RemoveAllListeners();
            b1.GetComponent<Button>().onClick.AddListener(() => { yes(); } );
            b2.GetComponent<Button>().onClick.AddListener(() => { no(); } );
        }
    }

    private void ShowMessage(string message){
        ShowDialogBox(message, null, null);
    }

    public void CloseDialogBox(){
        dialogBox.SetActive(false);
        MusicManager.Instance.PlayBackButton();
    }

    /// <summary>
    /// Build button of the locked panel: it refuses modules that are already active or not
    /// upgradeable, checks both costs unless testing, then asks for confirmation with BuildModule
    /// as the Yes action.
    /// </summary>
    public void ButtonClickBuild(){
        if (activeModuleData.IsActive){
            Debug.Log("Module is already active");
            return;
        }
        if (!(activeModuleData is UpgradeableModuleData)){
            Debug.Log("This module cannot be built");
            return;
        }
        UpgradeableModuleData u = (UpgradeableModuleData) activeModuleData;
        if (!testing){
            if (u.QuartzCost > user.Adventure.Stargen.Quartz || u.MetalCost > user.Adventure.Stargen.Metal){
                ShowMessage("You don't have enough resources to build this upgrade, visit more planets to gain more resources!");
                PlayError();
                return;
            }
        }
        ShowDialogBox("Confirm your action to build " + u.Name + " to get access to the new satellite", BuildModule, CloseDialogBox);
    }

    /// <summary>
    /// Deducts the cost unless testing, activates the module and saves. SetModule then redraws the
    /// now-active module as its upgrade panel, and the registered ModuleUI refreshes the module
    /// button. CheckLimit runs last so the next locked module sees the new count. The Id is cast to
    /// EModules, so module Ids must equal the enum values.
    /// </summary>
    private void BuildModule(){
        UpgradeableModuleData u = (UpgradeableModuleData)activeModuleData;
        if (!testing){
            user.Adventure.Stargen.Metal -= u.MetalCost;
            user.Adventure.Stargen.Quartz -= u.QuartzCost;
        }
        u.IsActive = true;
        DataManager.Instance.SaveUser();
        SetModule((EModules)u.Id);
        modules[(EModules)u.Id].UpdateModuleState();
        UpdateUserResources();
        CloseDialogBox();
        PlayBuildModule();
        CheckLimit();
        GA.API.Design.NewEvent("Module:" + (EModules)u.Id + ":" + Mathf.Round(Control.GetLevel()));
    }

    /// <summary>
    /// In each of these three methods, integer Random.Range excludes its upper bound, so every
    /// index is valid; an empty clip array throws.
    /// </summary>
    public void PlayError(){
        MusicManager.Instance.PlaySound(errorSounds[UnityEngine.Random.Range(0, errorSounds.Length)]);
    }

    public void PlayUpgrade(){
        MusicManager.Instance.PlaySound(upgradeSounds[UnityEngine.Random.Range(0, upgradeSounds.Length)]);
    }

    public void PlayBuildModule(){
        MusicManager.Instance.PlaySound(buildModuleSounds[UnityEngine.Random.Range(0, buildModuleSounds.Length)]);
    }

    public void OpenWebsite(){
        Application.OpenURL("http://www.studio.example");
    }

    public void OpenFacebook(){
        Application.OpenURL("https://www.facebook.com/ExampleStudio");
    }

    public void OpenTwitter(){
        Application.OpenURL("https://twitter.com/ExampleStudio");
    }

    public void ShowAdvertisingMetals(){
        AdvertisingManager.Instance.ShowAdvertising(AddMetal);
    }

    /// <summary>
    /// Rewards only a finished ad, with 1000 metal; a skipped or failed ad gives nothing and leaves
    /// the button shown. The time stored here starts the 12-hour wait that Start checks.
    /// </summary>
    public void AddMetal(ShowResult result){
        if (result == ShowResult.Finished) {
            DataManager.Instance.CurrentUser.Adventure.Stargen.Metal += 1000;
            user.MetalAds = System.DateTime.UtcNow.ToString(CultureInfo.InvariantCulture);
            DataManager.Instance.SaveUser();
            MetalAds.SetActive(false);
            UpdateUserResources();
        }
    }

    public void ShowAdvertisingQuartz(){
        AdvertisingManager.Instance.ShowAdvertising(AddQuartz);
    }

    /// <summary>
    /// Same flow as AddMetal, granting 3 quartz.
    /// </summary>
    public void AddQuartz(ShowResult result){
        if (result == ShowResult.Finished) {
            DataManager.Instance.CurrentUser.Adventure.Stargen.Quartz += 3;
            user.QuartzAds = System.DateTime.UtcNow.ToString(CultureInfo.InvariantCulture);
            DataManager.Instance.SaveUser();
            QuartzAds.SetActive(false);
            UpdateUserResources();
        }
    }

    public void BackClick(){
        MusicManager.Instance.PlayBackButton();
        Application.LoadLevel("PlanetSelector");
    }

    /// <summary>
    /// Clears all saved preferences but writes the data version key back, then reloads this scene.
    /// </summary>
    public void ResetData(){
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("versionData", DataManager.versionData);
        PlayerPrefs.Save();
        Application.LoadLevel("Stargen");
    }

    public void OpenFullMeteorzVersion() {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.fullgame");
    }
}
