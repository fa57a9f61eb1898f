// The start: the Unity player's part. It builds the scenes in code as the inspector wires them (art left blank).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// Runs the game as a console program: Main reads one text command per line until input ends or
/// Application.quitting sets quit. Start registers the Menu and Gameplay builders under their scene
/// names, loads Menu and runs a frame. Execute turns each command into a pointer event, slider
/// value, key press, frame wait or printout, and then always runs one more frame. BuildMenu and
/// BuildGameplay create each scene's objects in code with Make and MakeButton and fill in the
/// components' fields and listeners, so later commands can reach any object by name through Find,
/// which also sees inactive objects.
/// </summary>
public static class Program
{
    /// <summary>
    /// Set only by the Application.quitting handler, so the loop in Main stops after the command
    /// whose frame triggered quitting, such as "key Escape".
    /// </summary>
    static bool quit;

    static void Main()
    {
        // Subscribed before Start, so a quit raised during the first frame keeps the loop from
        // starting.
        Application.quitting += () => quit = true;
        Start();
        string command;
        // A null from ReadLine means input has ended and also stops the loop.
        while (!quit && (command = Console.ReadLine()) != null)
            Execute(command);
    }

    public static void Start()
    {
        // Each scene name maps to a build delegate, so loading "Menu" again, as a test does,
        // builds a fresh menu through the same method.
        SceneManager.scenes["Menu"] = BuildMenu;
        SceneManager.scenes["Gameplay"] = BuildGameplay;
        SceneManager.LoadScene("Menu");
        // Runs a first frame before any command is read, so the menu state is set up when input or
        // tests first look at it.
        PlayerLoop.RunFrame();
    }

    public static void Execute(string command)
    {
        // A blank line gives no words, so FirstOrDefault yields null, no case matches, and only
        // the closing frame runs.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A fresh pointer for each command, so its position is zero unless "click" sets it.
        PointerEventData pointer = new PointerEventData();
        switch (words.FirstOrDefault())
        {
            case "click":
                // The optional third word is an x offset along the target's shown text, parsed
                // with the invariant culture so a decimal point reads the same under any locale;
                // "click creditsText 10" hits the offset 10.
                pointer.position.x = words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 0;
                ExecuteEvents.Execute<IPointerClickHandler>(Find(words[1]), pointer, (h, d) => h.OnPointerClick(d));
                break;
            case "down":
                ExecuteEvents.Execute<IPointerDownHandler>(Find(words[1]), pointer, (h, d) => h.OnPointerDown(d));
                break;
            case "up":
                ExecuteEvents.Execute<IPointerUpHandler>(Find(words[1]), pointer, (h, d) => h.OnPointerUp(d));
                break;
            case "slide":
                // Setting the value fires the slider's change listeners, which is how "slide
                // settingMusicSlider 0.25" reaches the volume setters wired in BuildMenu.
                Find(words[1]).GetComponent<Slider>().value = float.Parse(words[2], CultureInfo.InvariantCulture);
                break;
            case "key":
                // The key is queued before the frame that ends Execute, so that frame sees it as
                // pressed.
                Input.keysDown.Add(Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                // Runs one frame fewer than asked because the frame after the switch completes the
                // count: "wait 30" runs 29 frames here plus that one, and "wait 1" or "wait 0"
                // runs only the closing frame.
                for (int i = 1; i < int.Parse(words[1]); i++)
                    PlayerLoop.RunFrame();
                break;
            case "show":
                Show(Find(words[1]));
                break;
            case "prefs":
                // Lists each public property of PrefsManager as "Name value"; GetValue(null) reads
                // them as static properties.
                Console.WriteLine(string.Join(", ", typeof(PrefsManager).GetProperties().Select(p => p.Name + " " + p.GetValue(null))));
                break;
        }
        // Every command, known or not, ends with exactly one frame.
        PlayerLoop.RunFrame();
    }

    /// <summary>
    /// Passing true includes inactive objects, so hidden screens and alert panels can be found.
    /// When two objects share a name, the first in the returned order wins, and an unknown name
    /// gives null.
    /// </summary>
    public static GameObject Find(string name) => GameObject.FindObjectsOfType<GameObject>(true).FirstOrDefault(g => g.name == name);

    /// <summary>
    /// Prints one line with the object's active state, followed by the details of each UI component
    /// it has, in a fixed order.
    /// </summary>
    static void Show(GameObject target)
    {
        string line = target.name + ": " + (target.activeInHierarchy ? "active" : "inactive");
        if (target.GetComponent<Text>() is Text text)
            line += ", text \"" + text.text + "\"";
        if (target.GetComponent<CanvasGroup>() is CanvasGroup group)
            line += ", alpha " + group.alpha;
        if (target.GetComponent<Image>() is Image image)
            line += ", sprite " + image.sprite + ", fill " + image.fillAmount;
        if (target.GetComponent<Slider>() is Slider slider)
            line += ", value " + slider.value;
        if (target.GetComponent<Button>() is Button button)
            line += ", interactable " + button.interactable + ", enabled " + button.enabled;
        Console.WriteLine(line);
    }

    /// <summary>
    /// Objects are active unless stated otherwise; screens and panels that are shown later are made
    /// inactive here.
    /// </summary>
    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        GameObject made = new GameObject(name);
        if (parent != null)
            made.transform.SetParent(parent.transform);
        made.SetActive(active);
        return made;
    }

    static T Make<T>(string name, GameObject parent) where T : Component, new() => Make(name, parent).AddComponent<T>();

    /// <summary>
    /// The image sprite takes the button's name, which tests compare against the sprite names
    /// UIController assigns. A label becomes a child named name + "Label", for example
    /// "playButtonLabel". Callers that pass null for onClick add their real listener later.
    /// </summary>
    static GameObject MakeButton(string name, GameObject parent, UnityAction onClick, string label = null)
    {
        Button button = Make<Button>(name, parent);
        button.onClick.AddListener(onClick);
        button.gameObject.AddComponent<Image>().sprite = new Sprite { name = name };
        if (label != null)
            Make<Text>(name + "Label", button.gameObject).text = label;
        return button.gameObject;
    }

    static void BuildMenu()
    {
        Make<SceneLoader>("sceneLoader", null);
        GameObject canvas = Make("canvas", null);
        UIController ui = Make<UIController>("uiController", canvas);
        // Every public Sprite or AudioClip field gets a fresh asset named after the field, so a
        // sprite name a test expects, such as "settingButtonActive", is the name of a UIController
        // field.
        foreach (FieldInfo field in typeof(UIController).GetFields())
        {
            if (field.FieldType == typeof(Sprite))
                field.SetValue(ui, new Sprite { name = field.Name });
            if (field.FieldType == typeof(AudioClip))
                field.SetValue(ui, new AudioClip { name = field.Name });
        }
        ui.buttonSoundSource = Make<AudioSource>("buttonSoundSource", canvas);
        ui.bgMusicSource = Make<AudioSource>("bgMusicSource", canvas);

        // The left slot holds the score texts. Its group alpha is what PlayTests expect to fall to
        // 0 once play starts.
        ui.leftSlotCanvasGroup = Make<CanvasGroup>("leftSlot", canvas);
        GameObject leftSlot = ui.leftSlotCanvasGroup.gameObject;
        CanvasGroup distanceScoreRegion = Make<CanvasGroup>("distanceScoreRegion", leftSlot);
        ui.distanceCoveredText = Make<Text>("distanceCoveredText", distanceScoreRegion.gameObject);
        CanvasGroup killScoreRegion = Make<CanvasGroup>("killScoreRegion", leftSlot);
        ui.zombiesKilledText = Make<Text>("zombiesKilledText", killScoreRegion.gameObject);
        ui.zTagsValueText = Make<Text>("zTagsValueText", leftSlot);

        ui.rightSlotCanvasGroup = Make<CanvasGroup>("rightSlot", canvas);
        GameObject rightSlot = ui.rightSlotCanvasGroup.gameObject;
        ui.playButton = MakeButton("playButton", rightSlot, ui.OnPressedPlay, "Play");
        ui.settingButton = MakeButton("settingButton", rightSlot, ui.OnPressedSettings, "Settings");
        ui.inventoryButton = MakeButton("inventoryButton", rightSlot, ui.OnPressedInventory, "Inventory");
        ui.storeButton = MakeButton("storeButton", rightSlot, ui.OnPressedStoreButton, "Store");
        ui.creditsButton = MakeButton("creditsButton", rightSlot, ui.OnPressedCreditsScreen, "Credits");
        ui.leaderboardButton = MakeButton("leaderboardButton", rightSlot, ui.OnPressedLeaderboard, "Leaderboard");
        ui.settingsIcon = Make("settingsIcon", ui.settingButton);
        ui.inventoryIcon = Make("inventoryIcon", ui.inventoryButton);
        ui.storeIcon = Make("storeIcon", ui.storeButton);
        // All five screens start inactive; the play screen that is open after the first frame is
        // opened by UIController.
        ui.playScreen = Make("playScreen", rightSlot, false);
        ui.settingsScreen = Make("settingsScreen", rightSlot, false);
        ui.inventoryScreen = Make("inventoryScreen", rightSlot, false);
        ui.storeScreen = Make("storeScreen", rightSlot, false);
        ui.creditsScreen = Make("creditsScreen", rightSlot, false);

        // Created without a listener because PressPlay's handler can only be added once that
        // component exists on the button.
        GameObject pressPlayButton = MakeButton("pressPlayButton", ui.playScreen, null);
        pressPlayButton.AddComponent<CanvasGroup>();
        PressPlay pressPlay = pressPlayButton.AddComponent<PressPlay>();
        pressPlayButton.GetComponent<Button>().onClick.AddListener(pressPlay.OnPressedPlay);
        pressPlay.mode = Make("mode", ui.playScreen);
        pressPlay.distanceScoreRegion = distanceScoreRegion;
        pressPlay.killScoreRegion = killScoreRegion;
        ui.targetDistanceText = Make<Text>("targetDistanceText", ui.playScreen);
        ui.targetZombieDeathCountText = Make<Text>("targetZombieDeathCountText", ui.playScreen);

        // These targets are what the menu shows in targetDistanceText and
        // targetZombieDeathCountText, 500 and 40.
        UtilityTools utilityTools = Make<UtilityTools>("utilityTools", null);
        utilityTools.targetDistance = 500;
        utilityTools.targetZombieDeathCount = 40;
        ui.playModeGunsContainerT = Make("playModeGuns", ui.playScreen).transform;
        // The order sets each gun's index and kind: indices 0 and 1 are hand guns (tag "Hand Gun",
        // fire rate 2) and 2 and 3 are rifles (tag "Rifle", fire rate 8). The index is what
        // PrefsManager.selectedGunsIndex stores, so Pistol plus M4 is "0/3/".
        string[] guns = { "Pistol", "Revolver", "AK47", "M4" };
        for (int i = 0; i < guns.Length; i++)
        {
            // Inactive templates kept under utilityTools; the gameplay copies are named like
            // "Revolver(Clone)".
            GameObject gunPrefab = Make(guns[i], utilityTools.gameObject, false);
            gunPrefab.tag = i < 2 ? "Hand Gun" : "Rifle";
            gunPrefab.AddComponent<Weapon>().fireRate = i < 2 ? 2 : 8;
            // The button takes the lowercased gun name, for example "ak47Button", and gets a
            // hidden child mark "ak47Selected".
            GameObject gunButton = MakeButton(guns[i].ToLower() + "Button", ui.playModeGunsContainerT.gameObject, null);
            Make(guns[i].ToLower() + "Selected", gunButton, false);
            PlayModeGunSelection gun = gunButton.AddComponent<PlayModeGunSelection>();
            gun.gunIndex = i;
            gun.gunType = i < 2 ? GunTypeEnum.HandGun : GunTypeEnum.Rifle;
            gun.gunPrefab = gunPrefab;
            gunButton.GetComponent<Button>().onClick.AddListener(gun.OnPressedGun);
        }

        ui.settingMusicSlider = Make<Slider>("settingMusicSlider", ui.settingsScreen);
        // The slider value passed in is ignored; the setters take no argument.
        ui.settingMusicSlider.onValueChanged.AddListener(value => ui.SetMusicVolume());
        ui.settingSoundSlider = Make<Slider>("settingSoundSlider", ui.settingsScreen);
        ui.settingSoundSlider.onValueChanged.AddListener(value => ui.SetSoundVolume());
        ui.tapButton = MakeButton("tapButton", ui.settingsScreen, ui.OnPressedTap);
        Make("tapSelected", ui.tapButton, false);
        ui.tiltButton = MakeButton("tiltButton", ui.settingsScreen, ui.OnPressedTilt);
        Make("tiltSelected", ui.tiltButton, false);
        ui.englishLanguageButton = MakeButton("englishLanguageButton", ui.settingsScreen, ui.OnPressedLanguageChangeToEnglish);
        ui.portugueseLanguageButton = MakeButton("portugueseLanguageButton", ui.settingsScreen, ui.OnPressedLanguageChangeToPortugese);

        MakeButton("upgradeGunButton", ui.inventoryScreen, () =>
        {
            ui.PlayUpgradeTapSound();
            UIAlertController.Instance.ShowGunUpgradeAlert();
        });

        // Makes one store button for each public UIController method whose name starts with
        // "OnClick": the rest of the name with its first letter lowercased, plus "Button". A
        // method OnClickRemoveAds would give removeAdsButton.
        foreach (MethodInfo handler in typeof(UIController).GetMethods().Where(m => m.Name.StartsWith("OnClick")))
        {
            string name = handler.Name.Substring("OnClick".Length);
            // The foreach variable is a new one on each pass, so each lambda invokes its own
            // method.
            MakeButton(char.ToLower(name[0]) + name.Substring(1) + "Button", ui.storeScreen, () => handler.Invoke(ui, null));
        }

        TextPic creditsText = Make<TextPic>("creditsText", ui.creditsScreen);
        // The shown text is "Made by the developer with Unity". "the developer" covers offsets 8
        // to 20 and "Unity" covers 27 to 31, so clicks at 10 and 30 hit links, while clicks at 2
        // and 22 fall on plain text.
        creditsText.text = "Made by <a href=developer>the developer</a> with <a href=unity>Unity</a>";
        creditsText.gameObject.AddComponent<testHref>();

        ui.blackPanel = Make<Image>("blackPanel", canvas);
        // Starts fully transparent; after play the tests expect alpha 1.
        ui.blackPanel.gameObject.AddComponent<CanvasGroup>().alpha = 0;
        // Hidden and empty until play; after play the tests expect fillAmount 1.
        ui.progressBarSlot = Make<CanvasGroup>("progressBarSlot", canvas);
        ui.progressBarSlot.alpha = 0;
        ui.progressBar = Make<Image>("progressBar", ui.progressBarSlot.gameObject);
        ui.progressBar.fillAmount = 0;

        UIAlertController alerts = Make<UIAlertController>("alertCanvas", null);
        GameObject gunsUpgradeAlertPanel = Make("gunsUpgradeAlertPanel", alerts.gameObject, false);
        MakeButton("hideGunUpgradeAlertButton", gunsUpgradeAlertPanel, () => UIAlertController.Instance.HideGunUpgradeAlert());
        GameObject notEnoughZTagsPanel = Make("notEnoughZTagsPanel", alerts.gameObject, false);
        Make<Text>("notEnoughZTagsLabel", notEnoughZTagsPanel).text = "Not enough ZTags";
        MakeButton("notEnoughZTagsShopButton", notEnoughZTagsPanel, () => UIAlertController.Instance.OpenShopMenu());
        // Each panel's object name must match a non-public instance field of UIAlertController,
        // because GetField looks the field up by panel.name. A panel renamed without a matching
        // field makes GetField return null, and SetValue then throws.
        foreach (GameObject panel in new[] { gunsUpgradeAlertPanel, notEnoughZTagsPanel, Make("rewardedAlertPanel", alerts.gameObject, false) })
        {
            typeof(UIAlertController).GetField(panel.name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(alerts, panel);
        }
    }

    /// <summary>
    /// Builds no alert canvas, so the shop button relies on UIAlertController.Instance still being
    /// set from the menu scene.
    /// </summary>
    static void BuildGameplay()
    {
        Make<ShootEvent>("shootButton", null);
        MakeButton("switchWeaponButton", null, Make<WeaponsManager>("weaponsManager", null).SwitchWeapon);
        MakeButton("shopButton", null, () => UIAlertController.Instance.OpenShopMenu());
    }
}
