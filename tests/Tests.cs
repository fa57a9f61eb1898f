/*
 * Plays the game through Program.Execute commands, as console input would, and checks the
 * resulting objects, saved preferences and logged lines by object name. GameTest's constructor
 * resets the process-wide state before each test: it destroys every object, clears PlayerPrefs,
 * sets the store to decline, points Console at a fresh log and starts the Menu scene. Parallel
 * test runs are turned off because all tests share that static state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    /// <summary>
    /// Captures everything written to Console once the constructor has run, including the Debug.Log
    /// lines that tests look for, such as "Leaderboard UI opened".
    /// </summary>
    StringWriter log = new StringWriter();

    protected GameTest()
    {
        // Passing true also catches inactive objects left by an earlier test.
        foreach (GameObject gameObject in GameObject.FindObjectsOfType<GameObject>(true))
            GameObject.Destroy(gameObject);
        PlayerPrefs.DeleteAll();
        // The flag is static, so it is reset here to keep a payment from one test out of the next.
        StoreController.pays = false;
        // Redirected before Start so start-up output also lands in this test's log.
        Console.SetOut(log);
        Program.Start();
    }

    protected static void Do(params string[] commands) => Array.ForEach(commands, Program.Execute);

    protected static T Get<T>(string name) => Program.Find(name).GetComponent<T>();

    protected static string TextOf(string name) => Get<Text>(name).text;

    protected static bool Active(string name) => Program.Find(name).activeInHierarchy;

    /// <summary>
    /// Output ending in a newline leaves an empty last entry, which the filters below ignore.
    /// </summary>
    protected string[] Logged() => log.ToString().Split(Environment.NewLine);
}

public class MenuTests : GameTest
{
    [Fact]
    public void MenuStartsOnThePlayScreenAndShowsTheSavedPreferencesWhenItLoadsAgain()
    {
        Assert.True(Active("playScreen") && !Active("settingsScreen"));
        // The targets come from UtilityTools, and the ZTags balance is 0 because PlayerPrefs were
        // just cleared.
        Assert.Equal("500 40 0", TextOf("targetDistanceText") + " " + TextOf("targetZombieDeathCountText") + " " + TextOf("zTagsValueText"));
        // By default the first hand gun and the first rifle are selected.
        Assert.True(Active("pistolSelected") && Active("ak47Selected"));

        // Each choice here must survive the reload below, which shows that it was saved.
        Do("click revolverButton", "click settingButton", "slide settingSoundSlider 0.5", "click tiltButton", "click portugueseLanguageButton");
        PrefsManager.zTagsAmount = 70;
        SceneManager.LoadScene("Menu");
        Do("wait 1");
        Assert.Equal(0.5f, Get<AudioSource>("buttonSoundSource").volume);
        // "Jogar" is the Portuguese Play label, and 70 is the amount set directly above.
        Assert.Equal("Jogar 70", TextOf("playButtonLabel") + " " + TextOf("zTagsValueText"));
        Assert.Equal(new[] { "Revolver", "AK47" }, UtilityTools.instance.weapons.Select(w => w.name));
        // Reloading the menu still leaves exactly one alert canvas.
        Assert.Single(GameObject.FindObjectsOfType<GameObject>(true), g => g.name == "alertCanvas");
    }

    [Fact]
    public void RightSlotButtonsSwapScreensSpritesAndIcons()
    {
        // A second click on the button of the open screen keeps that screen open.
        Do("click settingButton", "wait 70", "click settingButton");
        Assert.True(Active("settingsScreen") && !Active("playScreen"));
        Assert.Equal("settingButtonActive", Get<Image>("settingButton").sprite.name);
        Assert.Equal(1.1f, Program.Find("settingsIcon").transform.localScale.x);

        Do("click creditsButton", "click storeButton", "wait 70");
        // Clicking credits and then store with no wait in between still leaves the credits button
        // with its plain sprite.
        Assert.Equal("settingButton", Get<Image>("settingButton").sprite.name);
        Assert.Equal("creditsButton", Get<Image>("creditsButton").sprite.name);
    }

    [Fact]
    public void LanguageButtonsTranslateShownAndHiddenTextsAndSaveTheChoice()
    {
        Do("click settingButton", "click portugueseLanguageButton");
        // The alert label is inactive and is still translated.
        Assert.Equal("Configurações ZTags insuficientes", TextOf("settingButtonLabel") + " " + TextOf("notEnoughZTagsLabel"));
        // The chosen language's button is disabled so it cannot be chosen again.
        Assert.False(Get<Button>("portugueseLanguageButton").enabled);

        Do("click englishLanguageButton");
        Assert.Equal("Settings", TextOf("settingButtonLabel"));
        Assert.True(Get<Button>("portugueseLanguageButton").enabled && !Get<Button>("englishLanguageButton").enabled);
    }

    [Fact]
    public void TiltMovesTheMarkAndSetsTheShootMode()
    {
        Do("click settingButton", "click tiltButton");
        Assert.True(Active("tiltSelected") && !Active("tapSelected"));
        Assert.Equal("Tilt", StaticClass.shootMode);
    }

    [Fact]
    public void MusicSliderSetsTheMusicVolumeAndSavesIt()
    {
        Do("click settingButton", "slide settingMusicSlider 0.25");
        Assert.Equal(0.25f, Get<AudioSource>("bgMusicSource").volume);
        Assert.Equal(0.25f, PrefsManager.musicVolume);
    }

    [Fact]
    public void AnotherGunOfTheSameKindTakesTheSelectedOnesPlace()
    {
        Do("click m4Button");
        Assert.True(Active("m4Selected") && !Active("ak47Selected") && Active("pistolSelected"));
        // Indices are each followed by "/": Pistol 0 and M4 3 give "0/3/".
        Assert.Equal("0/3/", PrefsManager.selectedGunsIndex);
        Assert.Equal(new[] { "Pistol", "M4" }, UtilityTools.instance.weapons.Select(w => w.name));
    }

    [Fact]
    public void LeaderboardButtonOpensThePlatformLeaderboard()
    {
        Do("click leaderboardButton");
        Assert.Contains("Leaderboard UI opened", Logged());
    }

    [Fact]
    public void EscapeQuitsTheGame()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Do("key Escape");
        Assert.True(quit);
    }

    [Fact]
    public void CreditsLinksLogTheirNamesAndPlainTextNothing()
    {
        Do("click creditsButton", "click creditsText 10", "click creditsText 2", "click creditsText 30", "click creditsText 22");
        // Clicks at 10 and 30 hit the two links; clicks at 2 and 22 fall on plain text and log
        // nothing.
        Assert.Equal(new[] { "Click on the developer", "Click on the unity" }, Logged().Where(l => l.StartsWith("Click")));
    }
}

public class StoreTests : GameTest
{
    [Fact]
    public void ZTagsPackFailsUnpaidAndAddsItsAmountWhenPaid()
    {
        Do("click storeButton", "click purchase150ZTagsButton");
        // The constructor left the store declining, so the balance stays 0.
        Assert.Contains("Purchase of ztags_150 failed: PaymentDeclined", Logged());
        Assert.Equal("0", TextOf("zTagsValueText"));

        StoreController.pays = true;
        Do("click purchase150ZTagsButton");
        Assert.Equal("150", TextOf("zTagsValueText"));
    }

    [Fact]
    public void RemoveAdsIsSavedOnlyWhenPaidAndRestoredAfterwards()
    {
        // A restore before any paid purchase has nothing to replay.
        Do("click storeButton", "click removeAdsButton", "click restorePurchaseButton");
        Assert.False(PrefsManager.removeAds);

        StoreController.pays = true;
        Do("click removeAdsButton");
        // Clearing PlayerPrefs erases the saved flag, so only the restore can bring it back.
        PlayerPrefs.DeleteAll();
        Do("click restorePurchaseButton");
        Assert.True(PrefsManager.removeAds);
    }

    [Fact]
    public void RewardedVideoAddsFiftyZTagsAndShowsThePanel()
    {
        Do("click storeButton", "click rewardedVideoButton");
        // The ad in use always plays to its end, which grants the 50.
        Assert.Equal("50", TextOf("zTagsValueText"));
        Assert.True(Active("rewardedAlertPanel"));
    }
}

public class PlayTests : GameTest
{
    static void PlayToGameplay()
    {
        // 50 ZTags is enough to play, and 49 is not, as the next test shows.
        PrefsManager.zTagsAmount = 50;
        Do("click pressPlayButton", "wait 30");
    }

    [Fact]
    public void PlayWithFewerThanFiftyZTagsOnlyShowsTheNotEnoughPanel()
    {
        PrefsManager.zTagsAmount = 49;
        Do("click pressPlayButton", "wait 30");
        // The button stays usable, so the player can try again.
        Assert.True(Active("notEnoughZTagsPanel") && Get<Button>("pressPlayButton").interactable);
    }

    [Fact]
    public void PlayTurnsTheCardFadesTheMenuFillsTheBarAndLoadsTheSelectedGuns()
    {
        RectTransform mode = Get<RectTransform>("mode");
        CanvasGroup leftSlot = Get<CanvasGroup>("leftSlot"), blackPanel = Get<CanvasGroup>("blackPanel");
        Image progressBar = Get<Image>("progressBar");
        Button pressPlayButton = Get<Button>("pressPlayButton");
        Do("click revolverButton");
        PlayToGameplay();
        Assert.False(pressPlayButton.interactable);
        Assert.True(mode.localRotation == Quaternion.Euler(3.547f, -12.443f, -1.906f));
        Assert.True(mode.anchoredPosition3D == new Vector3(-115f, -10f, -134f));
        Assert.Equal((0f, 1f, 1f), (leftSlot.alpha, blackPanel.alpha, progressBar.fillAmount));
        Assert.Equal("Revolver(Clone)", WeaponsManager.Instance.activeWeapon.name);
    }

    [Fact]
    public void HandGunFiresOncePerPressAndRifleAtItsRateWhileHeld()
    {
        PlayToGameplay();
        // Of the three pistol presses, the second comes one frame after the first, and only two
        // shots are expected.
        Do("down shootButton", "up shootButton", "down shootButton", "up shootButton", "wait 16", "down shootButton", "up shootButton");
        Do("click switchWeaponButton", "down shootButton", "wait 8", "up shootButton", "wait 8");
        Assert.Equal(2, Logged().Count(l => l == "Pistol(Clone) fired"));
        Assert.Equal(3, Logged().Count(l => l == "AK47(Clone) fired"));
    }

    [Fact]
    public void ShopOpensFromTheMenuAndFromGameplayAndTheUpgradeAlertShowsAndHides()
    {
        // With the balance at 0, pressing play opens the not-enough panel, and its shop button
        // then opens the store screen.
        Do("click pressPlayButton", "click notEnoughZTagsShopButton");
        Assert.True(Active("storeScreen"));

        Do("click playButton");
        PlayToGameplay();
        Do("click shopButton");
        // The showShopMenu flag is cleared once the menu has acted on it.
        Assert.True(Active("storeScreen") && !Active("playScreen") && !SceneLoader.Instance.showShopMenu);

        Do("click inventoryButton", "click upgradeGunButton");
        Assert.True(Active("gunsUpgradeAlertPanel"));
        Do("click hideGunUpgradeAlertButton");
        Assert.False(Active("gunsUpgradeAlertPanel"));
    }
}
