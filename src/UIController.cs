/*
 * Main menu controller. Awake restores saved sliders, shoot mode and language. Start builds the
 * play-mode gun list and rebuilds the selected weapons from a slash-separated string in
 * PrefsManager. The right slot shows one screen at a time: each Activate method swaps the tab
 * sprites, scales the tab icons up or down and switches screens. activeButton,
 * disabledButtonSprite, activeRightSlotScreen and previousIcon carry this state from one tab to
 * the next.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    public static UIController Instance;

    [Header("Settings suffle")]
    public float maxScale = 1.1f;
    public float minScale = 1f;
    public float scalingSpeed = 0.5f;

    [Header("Right Slot Screens")]
    public GameObject playScreen;
    public GameObject settingsScreen, LeaderboardScreen, storeScreen, inventoryScreen, creditsScreen;

    [Header("Right Slot Buttons")]
    public GameObject settingButton;
    public GameObject leaderboardButton, storeButton, inventoryButton, playButton, creditsButton;

    [Header("Right Slot Active Buttons Sprites")]
    public Sprite settingButtonActive;
    public Sprite inventoryButtonActive, storeButtonActive, leaderboardButtonActive, playButtonActive;

    [Header("Right Slot Button Suffle/Transition region")]
    public GameObject settingsIcon;
    public GameObject leaderboardIcon, inventoryIcon, storeIcon;

    [Header("Shoot Mode Buttons")]
    public GameObject tapButton;
    public GameObject tiltButton;

    [Header("Language Change Buttons")]
    public GameObject englishLanguageButton;
    public GameObject portugueseLanguageButton;

    [Header("AudioClips")]
    public AudioClip buttonTapSound;
    public AudioClip beginTapSound, weaponsUpgradeSound, settingsTapSound, inventoryTapSound, playTapSound, leaderboardTapSound, storeTapSound;

    [Header("Button Sound Source Reference")]
    public AudioSource buttonSoundSource;
    public AudioSource bgMusicSource;

    [Header("Inventory Screen Components")]
    public Image inventoryPreviewGun;
    public Text inventoryPreviewGunText;

    [Header("Slots that move")]
    public CanvasGroup leftSlotCanvasGroup;
    public CanvasGroup rightSlotCanvasGroup;

    [Header("Transition Components")]
    public Image blackPanel;
    public CanvasGroup progressBarSlot;
    public Image progressBar;

    [Header("Settings Components")]
    public Slider settingMusicSlider;
    public Slider settingSoundSlider;

    [Header("Play Mode")]
    public Transform playModeGunsContainerT;
    public Text distanceCoveredText;
    public Text zombiesKilledText;
    public Text zTagsValueText;
    public Text targetDistanceText;
    public Text targetZombieDeathCountText;

    [Header("Upgrade Guns Panel")]
    public Image fireRateSliderImage;
    public Image damageSliderImage;
    public Image capacitySliderImage;
    public Button upgradeGunButton;
    public Text upgradeGunCost;

    /// <summary>
    /// Sprite the current tab had before it was switched to its active sprite. It is put back when
    /// another tab becomes active, so the two fields must always change together.
    /// </summary>
    GameObject activeButton;
    Sprite disabledButtonSprite;

    /// <summary>
    /// Only one right-slot screen is active at a time; each Activate method hides this one before
    /// showing its own.
    /// </summary>
    GameObject activeRightSlotScreen;

    /// <summary>
    /// Icon currently scaled up. Play and Credits have no icon, so they set it to null and the next
    /// tab skips ScaleDown.
    /// </summary>
    GameObject previousIcon;

    [HideInInspector]
    public GameObject previousInventoryGunPressed;

    /// <summary>
    /// Filled in Start from the children of playModeGunsContainerT, in child order.
    /// </summary>
    List<PlayModeGunSelection> allPlayModeGuns;

    /// <summary>
    /// Holds one selected gun index per gun type. It is both the source of the saved string and the
    /// list UtilityTools weapons is rebuilt from.
    /// </summary>
    Dictionary<GunTypeEnum, int> selectedGunsDictIndex;

    void Awake()
    {
        // Later copies destroy their GameObject but still run the rest of Awake.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        settingMusicSlider.value = PrefsManager.musicVolume;
        settingSoundSlider.value = PrefsManager.soundVolume;

        // Child 0 of each shoot-mode button is its selected marker. A stored value other than
        // "Tap" or "Tilt" leaves both markers and StaticClass.shootMode unchanged.
        if (PrefsManager.shootMode.Equals("Tap"))
        {
            tapButton.transform.GetChild(0).gameObject.SetActive(true);
            tiltButton.transform.GetChild(0).gameObject.SetActive(false);
            StaticClass.shootMode = "Tap";
        }
        else if (PrefsManager.shootMode.Equals("Tilt"))
        {
            tiltButton.transform.GetChild(0).gameObject.SetActive(true);
            tapButton.transform.GetChild(0).gameObject.SetActive(false);
            StaticClass.shootMode = "Tilt";
        }

        //Change language display on LanguageSelection region
        if (!PrefsManager.languageMode) //false == English
        {
            englishLanguageButton.GetComponent<Button>().enabled = false;
            portugueseLanguageButton.GetComponent<Button>().enabled = true;
        }
        else //true == Portuguese
        {
            englishLanguageButton.GetComponent<Button>().enabled = true;
            portugueseLanguageButton.GetComponent<Button>().enabled = false;
            // Applies the Portuguese localization at startup; the call also writes languageMode
            // again and repeats the button states just set.
            OnPressedLanguageChangeToPortugese();
        }

        allPlayModeGuns = new List<PlayModeGunSelection>();
        selectedGunsDictIndex = new Dictionary<GunTypeEnum, int>();

        // Keeps the device screen from dimming or locking while the menu is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

    }

    void OnEnable()
    {
        // Restores normal time and a free, visible cursor each time this component is enabled,
        // undoing any pause or cursor lock in effect.
        Time.timeScale = 1;

        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
    }

    // Start is called before the first frame update
    void Start()
    {
        float width = Screen.width;
        float height = Screen.height;

        // Only the rounded ratio is compared with Mathf.Round(1.333) = 1, so any width/height
        // strictly between 0.5 and 1.5 matches. For example, 1024×768 gives 1.33, which rounds to
        // 1 and sets FOV 75; 1920×1080 gives 1.78, which rounds to 2 and keeps the default.
        if (Mathf.Round(width/height) == Mathf.Round(4f/3f))//ipads
        {
            Camera.main.fieldOfView = 75;
        }

        LeaderboardHandler.Activate();
        // Opens the Play tab first. activeButton is still null here, so no sprite is put back and
        // nothing is scaled down.
        ActivatePlayButton();

        // Every child must have a PlayModeGunSelection; a missing one adds null and breaks the
        // gunIndex reads below.
        for(int i = 0;i < playModeGunsContainerT.childCount;i++)
        {
            allPlayModeGuns.Add(playModeGunsContainerT.GetChild(i).GetComponent<PlayModeGunSelection>());
        }

        // The stored format is each index followed by '/'. For example, "2/5/" yields 2 and then
        // 5; digits after the last '/' are never parsed, and an empty string selects nothing.
        string indexesString = PrefsManager.selectedGunsIndex;
        string tempGunIndex = string.Empty;
        for(int i=0;i<indexesString.Length;i++)
        {
            char tempChar = indexesString[i];
            if (tempChar != '/')
                tempGunIndex += tempChar;
            else
            {
                // int.Parse throws on anything but an integer, including an empty piece from "//".
                int index = int.Parse(tempGunIndex);
                tempGunIndex = string.Empty;

                foreach(PlayModeGunSelection pgs in allPlayModeGuns)
                {
                    if (pgs.gunIndex == index)
                    {
                        // Add throws on a repeated key, so the string may hold at most one index
                        // per gun type. An index that matches no gun is skipped quietly.
                        selectedGunsDictIndex.Add(pgs.gunType, index);
                        UtilityTools.instance.weapons.Add(pgs.gunPrefab);

                        // The inner loop breaks at the first gun with this index, so each index
                        // adds at most one weapon.
                        pgs.ActivateGunSelection();
                        break;
                    }
                }

            }
        }

        targetDistanceText.text = UtilityTools.instance.targetDistance.ToString();
        targetZombieDeathCountText.text = UtilityTools.instance.targetZombieDeathCount.ToString();

        distanceCoveredText.text = PrefsManager.distanceCoveredScore.ToString();
        zombiesKilledText.text = PrefsManager.zombiesKilledScore.ToString();
        zTagsValueText.text = PrefsManager.zTagsAmount.ToString();

        // Flag set by UIAlertController.OpenShopMenu before it loads this scene. It is cleared
        // first so the store opens only on this load.
        if (SceneLoader.Instance.showShopMenu)
        {
            SceneLoader.Instance.showShopMenu = false;
            OnPressedStoreButton();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Escape also receives the Android back button, so both quit the app from the menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void OnPressedPlay()
    {
        // Each tab handler returns early when its tab is already active, so repeat taps play no
        // sound and restart no scale animation.
        if (activeButton == playButton)
            return;

        ActivatePlayButton();

        PlayButtonTapSound();
    }

    public void OnPressedSettings()
    {
        if (activeButton == settingButton)
            return;

        ActivateSettingsButton();

        PlaySettingsButtonTapSound();
    }

    public void OnPressedLanguageChangeToEnglish()
    {
        Localization.ChangeLanguage("English");

        PrefsManager.languageMode = false;

        englishLanguageButton.GetComponent<Button>().enabled = false;
        portugueseLanguageButton.GetComponent<Button>().enabled = true;
    }

    public void OnPressedLanguageChangeToPortugese()
    {
        Localization.ChangeLanguage("Portugese");

        PrefsManager.languageMode = true;

        englishLanguageButton.GetComponent<Button>().enabled = true;
        portugueseLanguageButton.GetComponent<Button>().enabled = false;
    }

    public void OnPressedInventory()
    {
        if (activeButton == inventoryButton)
            return;

        ActivateInventoryButton();

        PlayInventoryButtonTapSound();
    }

    /// <summary>
    /// Unlike the other tabs, this neither checks nor changes activeButton; it hands off to
    /// LeaderboardHandler and plays a sound.
    /// </summary>
    public void OnPressedLeaderboard()
    {
        LeaderboardHandler.ShowLeaderboard();

        PlayLeaderboardButtonTapSound();
    }

    public void OnPressedStoreButton()
    {
        Debug.Log("OnPressedStoreButton");
        if (activeButton == storeButton)
            return;

        Debug.Log("After Button");

        ActivateStoreButton();

        PlayStoreButtonTapSound();
    }

    public void OnPressedCreditsScreen()
    {
        if (activeButton == creditsButton)
            return;

        ActivateCreditsButton();

        PlayButtonTapSound();
    }


    #region Button Activation
    /// <summary>
    /// Credits sets no active sprite, so disabledButtonSprite takes its current sprite and that
    /// same sprite is put back when the tab is left.
    /// </summary>
    void ActivateCreditsButton()
    {
        if (activeButton != null)
        {
            // Put back the sprite saved when this tab was activated, before the sprite of the new
            // tab is saved.
            activeButton.GetComponent<Image>().sprite = disabledButtonSprite;
        }

        if (previousIcon != null)
        {
            // Scales the last icon back to minScale; credits has no icon of its own, so
            // previousIcon becomes null.
            StartCoroutine(ScaleDown(previousIcon));
            Debug.Log(previousIcon);
            Debug.Log("print");
        }
        previousIcon = null;

        activeButton = creditsButton;
        // Read before the active sprite is applied, so it captures the tab's idle look.
        disabledButtonSprite = activeButton.GetComponent<Image>().sprite;

        if (activeRightSlotScreen != null)
        {
            activeRightSlotScreen.SetActive(false);
            Debug.Log("ppp");
        }
        activeRightSlotScreen = creditsScreen;
        activeRightSlotScreen.SetActive(true);
    }

    void ActivatePlayButton()
    {
        if (activeButton != null)
        {
            activeButton.GetComponent<Image>().sprite = disabledButtonSprite;
        }

        if (previousIcon != null)
        {
            StartCoroutine(ScaleDown(previousIcon));
        }
        previousIcon = null;

        activeButton = playButton;
        disabledButtonSprite = activeButton.GetComponent<Image>().sprite;
        activeButton.GetComponent<Image>().sprite = playButtonActive;

        if (activeRightSlotScreen != null)
        {
            activeRightSlotScreen.SetActive(false);
        }
        activeRightSlotScreen = playScreen;
        activeRightSlotScreen.SetActive(true);
    }

    void ActivateSettingsButton()
    {
        if (activeButton != null)
        {
            activeButton.GetComponent<Image>().sprite = disabledButtonSprite;
        }

        if (previousIcon != null)
        {
            StartCoroutine(ScaleDown(previousIcon));
        }
        // ScaleUp and ScaleDown run as separate coroutines; if the same icon is chosen again
        // before one ends, both can run on it at once.
        StartCoroutine(ScaleUp(settingsIcon));
        previousIcon = settingsIcon;

        activeButton = settingButton;
        disabledButtonSprite = activeButton.GetComponent<Image>().sprite;
        activeButton.GetComponent<Image>().sprite = settingButtonActive;

        if (activeRightSlotScreen != null)
        {
            activeRightSlotScreen.SetActive(false);
        }
        activeRightSlotScreen = settingsScreen;
        activeRightSlotScreen.SetActive(true);
    }

    void ActivateLeaderboardButton()
    {
        if (activeButton != null)
        {
            activeButton.GetComponent<Image>().sprite = disabledButtonSprite;
        }

        if (previousIcon != null)
        {
            StartCoroutine(ScaleDown(previousIcon));
        }
        StartCoroutine(ScaleUp(leaderboardIcon));
        previousIcon = leaderboardIcon;

        activeButton = leaderboardButton;
        disabledButtonSprite = activeButton.GetComponent<Image>().sprite;
        activeButton.GetComponent<Image>().sprite = leaderboardButtonActive;

        if (activeRightSlotScreen != null)
        {
            activeRightSlotScreen.SetActive(false);
        }
        activeRightSlotScreen = LeaderboardScreen;
        activeRightSlotScreen.SetActive(true);
    }

    void ActivateInventoryButton()
    {
        if (activeButton != null)
        {
            activeButton.GetComponent<Image>().sprite = disabledButtonSprite;
        }

        if (previousIcon != null)
        {
            StartCoroutine(ScaleDown(previousIcon));
        }
        StartCoroutine(ScaleUp(inventoryIcon));
        previousIcon = inventoryIcon;


        activeButton = inventoryButton;
        disabledButtonSprite = activeButton.GetComponent<Image>().sprite;
        activeButton.GetComponent<Image>().sprite = inventoryButtonActive;

        if (activeRightSlotScreen != null)
        {
            activeRightSlotScreen.SetActive(false);
        }
        activeRightSlotScreen = inventoryScreen;
        activeRightSlotScreen.SetActive(true);
    }

    void ActivateStoreButton()
    {
        if (activeButton != null)
        {
            activeButton.GetComponent<Image>().sprite = disabledButtonSprite;
        }

        if (previousIcon != null)
        {
            StartCoroutine(ScaleDown(previousIcon));
        }
        StartCoroutine(ScaleUp(storeIcon));
        previousIcon = storeIcon;

        activeButton = storeButton;
        disabledButtonSprite = activeButton.GetComponent<Image>().sprite;
        activeButton.GetComponent<Image>().sprite = storeButtonActive;

        if (activeRightSlotScreen != null)
        {
            activeRightSlotScreen.SetActive(false);
        }
        activeRightSlotScreen = storeScreen;
        activeRightSlotScreen.SetActive(true);
    }
    #endregion

    #region Shuffle Animations
    /// <summary>
    /// Lerps all three axes from the current x scale to maxScale. The clamped t ends the loop once
    /// it reaches 1; at scalingSpeed 0.5 that takes 2 s. An icon already at or above maxScale is
    /// left as it is.
    /// </summary>
    IEnumerator ScaleUp(GameObject gobj)
    {
        float initialScale = gobj.transform.localScale.x;
        float t = 0;
        while (gobj.transform.localScale.x < maxScale)
        {
            t += Time.deltaTime * scalingSpeed;

            float tempScaleVal = Mathf.Lerp(initialScale, maxScale, t);
            gobj.transform.localScale = new Vector3(tempScaleVal, tempScaleVal, tempScaleVal);

            yield return null;
        }
    }

    /// <summary>
    /// Mirror of ScaleUp toward minScale. For example, starting at 1.1 with minScale 1 and speed
    /// 0.5, the scale is 1.05 after 1 s and 1 after 2 s.
    /// </summary>
    IEnumerator ScaleDown(GameObject gobj)
    {
        float initialScale = gobj.transform.localScale.x;
        float t = 0;
        while (gobj.transform.localScale.x > minScale)
        {
            t += Time.deltaTime * scalingSpeed;

            float tempScaleVal = Mathf.Lerp(initialScale, minScale, t);
            gobj.transform.localScale = new Vector3(tempScaleVal, tempScaleVal, tempScaleVal);

            yield return null;
        }
    }
    #endregion


    #region Sound Settings
    /// <summary>
    /// All tab sounds share buttonSoundSource, so a new tap replaces the clip and cuts off a sound
    /// that is still playing.
    /// </summary>
    void PlayButtonTapSound()
    {
        buttonSoundSource.clip = buttonTapSound;
        buttonSoundSource.Play();
    }

    void PlayInventoryButtonTapSound()
    {
        buttonSoundSource.clip = inventoryTapSound;
        buttonSoundSource.Play();
    }

    void PlaySettingsButtonTapSound()
    {
        buttonSoundSource.clip = settingsTapSound;
        buttonSoundSource.Play();
    }

    void PlayLeaderboardButtonTapSound()
    {
        buttonSoundSource.clip = leaderboardTapSound;
        buttonSoundSource.Play();
    }

    void PlayStoreButtonTapSound()
    {
        buttonSoundSource.clip = storeTapSound;
        buttonSoundSource.Play();
    }

    void PlayBeginTapSound()
    {
        buttonSoundSource.clip = beginTapSound;
        buttonSoundSource.Play();
    }

    public void PlayUpgradeTapSound()
    {
        buttonSoundSource.clip = weaponsUpgradeSound;
        buttonSoundSource.Play();
    }
    #endregion

    #region Settings UI
    /// <summary>
    /// Updates the marker, the saved preference and StaticClass.shootMode together, so the saved
    /// value and the current value always match.
    /// </summary>
    public void OnPressedTap()
    {
        tiltButton.transform.GetChild(0).gameObject.SetActive(false);
        tapButton.transform.GetChild(0).gameObject.SetActive(true);

        PrefsManager.shootMode = "Tap";
        StaticClass.shootMode = "Tap";
    }

    public void OnPressedTilt()
    {
        tapButton.transform.GetChild(0).gameObject.SetActive(false);
        tiltButton.transform.GetChild(0).gameObject.SetActive(true);

        PrefsManager.shootMode = "Tilt";
        StaticClass.shootMode = "Tilt";
    }

    public void SetMusicVolume()
    {
        // The saved volume is read back from the AudioSource after it has taken the slider value.
        bgMusicSource.volume = settingMusicSlider.value;

        PrefsManager.musicVolume = bgMusicSource.volume;
    }

    public void SetSoundVolume()
    {
        buttonSoundSource.volume = settingSoundSlider.value;

        PrefsManager.soundVolume = buttonSoundSource.volume;
    }
    #endregion

    /// <summary>
    /// Swaps a gun only when its type already has a selection. For a new type nothing is selected,
    /// but the string is still rewritten. For example, with {Rifle:3, Hand Gun:1}, choosing 5 for
    /// Rifle deactivates gun 3, activates gun 5, rebuilds the weapons and saves "5/1/" in the
    /// dictionary's enumeration order.
    /// </summary>
    public void SetGunSelectionPlayMode(int gunIndex, GunTypeEnum guntype)
    {
        
        if (selectedGunsDictIndex.ContainsKey(guntype))
        {
            foreach (PlayModeGunSelection pgs in allPlayModeGuns)
            {
                // Both checks run for every gun, so choosing the index already selected
                // deactivates it and then activates it again.
                if (pgs.gunIndex == selectedGunsDictIndex[guntype])
                {
                    pgs.DeactivateGunSelection();
                    Debug.Log(pgs);
                }

                if (pgs.gunIndex == gunIndex)
                {
                    pgs.ActivateGunSelection();
                    Debug.Log(pgs);
                }
            }

            selectedGunsDictIndex[guntype] = gunIndex;

            // Cleared and rebuilt from the whole dictionary instead of patched, so weapons follows
            // the dictionary's enumeration order.
            UtilityTools.instance.weapons.Clear();
            foreach (KeyValuePair<GunTypeEnum, int> guntypewithIndex in selectedGunsDictIndex)
            {
                foreach (PlayModeGunSelection pgs in allPlayModeGuns)
                {
                    if (guntypewithIndex.Value == pgs.gunIndex)
                    {
                        UtilityTools.instance.weapons.Add(pgs.gunPrefab);
                    }
                }

            }

        }

        string writeString = string.Empty;
        foreach (KeyValuePair<GunTypeEnum, int> guntypewithIndex in selectedGunsDictIndex)
        {
            // Same "index/" format that Start parses, with a slash after every entry.
            writeString += (guntypewithIndex.Value.ToString() + "/");
        }

        PrefsManager.selectedGunsIndex = writeString;
    }

    /// <summary>
    /// Public so code outside this class can refresh the balance text after it changes zTagsAmount.
    /// </summary>
    public void UpdateZTagsAmountUI()
    {
        zTagsValueText.text = PrefsManager.zTagsAmount.ToString();
    }

    #region Purchases
    /// <summary>
    /// Each purchase button passes a fixed product index to Purchaser; the mapping from index to
    /// product is defined there.
    /// </summary>
    public void OnClickPurchase50ZTags()
    {
        Purchaser.instance.BuyProduct(0);
    }

    public void OnClickPurchase150ZTags()
    {
        Purchaser.instance.BuyProduct(1);
    }

    public void OnClickPurchase250ZTags()
    {
        Purchaser.instance.BuyProduct(2);
    }

    public void OnClickPurchase350ZTags()
    {
        Purchaser.instance.BuyProduct(3);
    }

    public void OnClickPurchase500ZTags()
    {
        Purchaser.instance.BuyProduct(4);
    }

    public void OnClickPurchase750ZTags()
    {
        Purchaser.instance.BuyProduct(5);
    }

    public void OnClickRewardedVideo()
    {
        // Runs only when AdManager calls the callback. The grant of 50 equals the minimum
        // PressPlay asks for.
        AdManager.SharedManager.ShowRewardedVideo(() =>
        {
            PrefsManager.zTagsAmount += 50;

            UpdateZTagsAmountUI();

            UIAlertController.Instance.ShowRewardedPanel();
        });
    }

    public void OnClickRemoveAds()
    {
        Purchaser.instance.BuyProduct(6);
    }

    public void OnClickRestorePurchase()
    {
        Purchaser.instance.RestorePurchases();
    }
    #endregion

}
