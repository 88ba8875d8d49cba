/*
 * Loads the "Main Menu" and "Truck Selection" scenes and clicks through them. The checks cover the
 * scene and panel switches, the prefs each screen writes, and what the ad and store calls print,
 * read from the console output EngineTest captures. GameConstants.CurrentGameMode and levelNo are
 * static and survive between tests.
 */
using UnityEngine;
using Xunit;

public class MenuTests : EngineTest
{
    [Fact]
    public void MainMenuStartsWithAdsAndPlayLoadsSceneOne()
    {
        // Loading prints the banner, the interstitial load and the screen name. Clicking Remove
        // Ads starts the menu's audio source and prints its call.
        Load("Main Menu");
        Assert.Contains("show banner", output.ToString());
        Assert.Contains("load interstitial-selection", output.ToString());
        Assert.Contains("screen MainMenu", output.ToString());
        Assert.True(Active("RemoveAdsButton"));
        Assert.False(Active("RestoreButton"));
        Click("RemoveAdsButton");
        Assert.True(Get<AudioSource>("MainMenu").isPlaying);
        Assert.Contains("Remove Ads called", output.ToString());
        Click("MoreAppsButton");
        Click("FeedbackButton");
        Assert.Contains("more-apps", output.ToString());
        Assert.Contains("feedback mail", output.ToString());
        Click("PlayButton");
        Assert.Equal("Truck Selection", Application.loadedLevelName);
    }

    [Fact]
    public void RemovedAdsHideTheButtonAndLoadNoAds()
    {
        // showAds = 1 hides the Remove Ads button and stops every "[ads]" line, including the
        // interstitial when the exit dialog opens.
        PlayerPrefs.SetInt("showAds", 1);
        Load("Main Menu");
        Assert.False(Active("RemoveAdsButton"));
        Assert.DoesNotContain("[ads]", output.ToString());
        Engine.Step(0.1f);
        Input.SetKey(KeyCode.Escape, true);
        Frames(1);
        Assert.True(Active("ExitDialog"));
        Assert.DoesNotContain("[ads]", output.ToString());
    }

    [Fact]
    public void EscapeOpensTheExitDialogAndYesQuits()
    {
        Load("Main Menu");
        // dialogDown slows time to 0.2. Escape brings it back to 1 and opens the exit dialog with
        // an interstitial.
        Get<MainMenuScript>("MainMenu").dialogDown();
        Assert.Equal(0.2f, Time.timeScale);
        Input.SetKey(KeyCode.Escape, true);
        Frames(1);
        // Escape is released so the later press counts as a new one.
        Input.SetKey(KeyCode.Escape, false);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Active("ExitDialog"));
        Assert.Contains("show interstitial-selection", output.ToString());
        Click("ExitNoButton");
        Assert.False(Active("ExitDialog"));
        Input.SetKey(KeyCode.Escape, true);
        Frames(1);
        Click("ExitYesButton");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void RemoveAdsPurchaseIsUnpaidUntilTheListenerHearsASuccess()
    {
        Load("Main Menu");
        MainMenuScript menu = Get<MainMenuScript>("MainMenu");
        // Buying only prints an unpaid request. Prefs and the button change only when the success
        // listener runs.
        menu.IAP("ccar_remove_ads");
        Assert.Contains("buy ccar_remove_ads: not paid", output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("showAds"));
        Assert.True(Active("RemoveAdsButton"));
        menu.StoreSuccessfullEventListener("ccar_remove_ads");
        Assert.Equal(1, PlayerPrefs.GetInt("showAds"));
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        // Success sets three prefs to 1, the last under MoPubAds' own key, hides the button and
        // destroys the banner.
        Assert.Equal(1, PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs));
        Assert.False(Active("RemoveAdsButton"));
        Assert.Contains("destroy banner", output.ToString());
    }

    [Fact]
    public void PurchaseSuccessfullEventActsOnlyForRemoveAds()
    {
        Load("Main Menu");
        // Only the remove-ads id has any effect. Other ids leave the prefs and the button as they
        // were.
        Get<MainMenuScript>("MainMenu").PurchaseSuccessfullEvent("other");
        Assert.Equal(0, PlayerPrefs.GetInt("showAds"));
        Assert.True(Active("RemoveAdsButton"));
        Get<MainMenuScript>("MainMenu").PurchaseSuccessfullEvent("ccar_remove_ads");
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        Assert.False(Active("RemoveAdsButton"));

        // Prefs are cleared so the "Game Over" screen starts with ads on.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("GameOver", "TimeUp");
        Load("Game Over");
        GameOverScript over = Get<GameOverScript>("GameOver");
        over.IAP("ccar_remove_ads");
        over.PurchaseSuccessfullEvent("other");
        Assert.True(Active("RemoveAdsButton"));
        over.PurchaseSuccessfullEvent("ccar_remove_ads");
        Assert.Equal(1, PlayerPrefs.GetInt("showAds"));
        Assert.False(Active("RemoveAdsButton"));
        PlayerPrefs.SetInt("showAds", 0);
        Load("Game Over");
        // On the "Game Over" screen the store listener removes ads whatever id it is given.
        Get<GameOverScript>("GameOver").StoreSuccessfullEventListener("any");
        Assert.Equal(1, PlayerPrefs.GetInt("showAds"));
        Assert.False(Active("RemoveAdsButton"));
    }

    [Fact]
    public void ModeSelectionLeadsToTrucksGameOrMainMenu()
    {
        Load("Truck Selection");
        Assert.True(Active("ModeSelectionScene"));
        Assert.False(Active("MainMenuScene") || Active("CarSelectionScene") || Active("LevelSelectionScene"));
        // Career mode opens truck selection, and each back button steps one panel back toward the
        // main menu.
        Click("CareerModeButton");
        Assert.Equal(GameMode.CareerMode, GameConstants.CurrentGameMode);
        Assert.True(Active("CarSelectionScene"));
        Assert.False(Active("ModeSelectionScene"));
        Click("CarBackButton");
        Assert.True(Active("ModeSelectionScene"));
        Click("ModeBackButton");
        Assert.True(Active("MainMenuScene"));
        Assert.False(Active("ModeSelectionScene"));

        Load("Truck Selection");
        // Free mode loads "Game" directly, and two frames later truck 1 and level 1 are running
        // without exceptions.
        Click("FreeModeButton");
        Assert.Equal(GameMode.FreeMode, GameConstants.CurrentGameMode);
        Assert.Equal("Game", Application.loadedLevelName);
        Frames(2);
        Assert.True(Active("Truck1"));
        Assert.Contains("activating level number:1", output.ToString());
        Assert.DoesNotContain("Exception", output.ToString());

        // Truck and level prefs set beforehand survive a free-mode start.
        PlayerPrefs.SetInt("Truck", 3);
        PlayerPrefs.SetInt("Level", 2);
        Load("Truck Selection");
        Click("FreeModeButton");
        Assert.Equal(3, PlayerPrefs.GetInt("Truck"));
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        // The mode is static, so it is put back to career for later tests.
        GameConstants.CurrentGameMode = GameMode.CareerMode;
    }

    [Fact]
    public void TruckButtonStoresTheTruckAndOpensLevels()
    {
        Load("Truck Selection");
        Click("CareerModeButton");
        Click("Truck3Button");
        Assert.Equal(3, PlayerPrefs.GetInt("Truck"));
        Assert.True(Active("LevelSelectionScene"));
        Assert.False(Active("CarSelectionScene"));
        Click("LevelBackButton");
        Assert.True(Active("CarSelectionScene"));
        Click("Truck1Button");
        Assert.Equal(1, PlayerPrefs.GetInt("Truck"));
    }

    /// <summary>
    /// The extra frame lets the level strip place its locks before tests inspect them.
    /// </summary>
    static void OpenLevels()
    {
        Load("Truck Selection");
        Click("CareerModeButton");
        Click("Truck2Button");
        Frames(1);
    }

    /// <summary>
    /// A level counts as locked when it carries the instantiated "LockedBg" clone as a direct
    /// child.
    /// </summary>
    static bool Locked(int level) { return Find("Level" + level).transform.FindChild("LockedBg(Clone)") != null; }

    [Fact]
    public void LevelSelectionPicksUnlockedLevelsAndFlies()
    {
        OpenLevels();
        // With empty prefs, levels 1 to 4 are open and levels 5 to 15 are locked.
        for (int level = 1; level <= 15; level++) Assert.Equal(level > 4, Locked(level));
        Click("Level3");
        Assert.Equal("Level 3", Get<TextMesh>("LevelText").text);
        // levelNo counts from 0, while the text and the Level pref count from 1.
        Assert.Equal(2, GameConstants.levelNo);
        Assert.Same(Find("Level3").transform, Find("Hover").transform.parent);
        Click("FlyButton");
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Assert.Equal("Game", Application.loadedLevelName);
    }

    [Fact]
    public void LockedLevelShowsTheDialogUntilOk()
    {
        OpenLevels();
        // A locked level opens the dialog, hides Fly and Back, and leaves "Level 1" selected.
        Click("Level6");
        Assert.True(Active("LockedDialog"));
        Assert.False(Active("FlyButton") || Active("LevelBackButton"));
        Assert.Equal("Level 1", Get<TextMesh>("LevelText").text);
        Click("LockedDialogOkButton");
        Assert.False(Active("LockedDialog"));
        Assert.True(Active("FlyButton") && Active("LevelBackButton"));
        Click("UnlockNowButton");
        Assert.Equal("Store", Application.loadedLevelName);
    }

    [Fact]
    public void DragMovesTheStripWithinItsBoundsAndSelectsNothing()
    {
        OpenLevels();
        Press("Level2");
        // The strip starts at x = −100, so a 30-unit drag left moves it to −130. It stops at −178
        // going left and at −100 going right.
        Input.mousePosition = Input.mousePosition + new Vector3(-30, 0, 0);
        Frames(1);
        Assert.Equal(-130f, Find("LevelStrip").transform.position.x, 3);
        Input.mousePosition = Input.mousePosition + new Vector3(-200, 0, 0);
        Frames(1);
        Assert.Equal(-178f, Find("LevelStrip").transform.position.x, 3);
        Input.mousePosition = Input.mousePosition + new Vector3(500, 0, 0);
        Frames(1);
        Assert.Equal(-100f, Find("LevelStrip").transform.position.x, 3);
        // Releasing after a drag selects nothing, so "Level 1" remains.
        Program.Press(false);
        Assert.Equal("Level 1", Get<TextMesh>("LevelText").text);
    }

    [Fact]
    public void UnlockAllPurchaseRemovesEveryLock()
    {
        OpenLevels();
        // The id ends in ".unlockall". After it, every lock sprite is gone and both unlock buttons
        // are hidden.
        Find("LevelStrip").GetComponent<LevelSelection>().StoreSuccessfullPurchaseEventListener(".unlockall");
        Frames(1);
        Assert.Equal(1, PlayerPrefs.GetInt("unlocked"));
        Assert.Empty(GameObject.FindGameObjectsWithTag("LockSprite"));
        Assert.False(Active("UnlockAllButton") || Active("UnlockNowButton"));
        Click("Level9");
        Assert.Equal("Level 9", Get<TextMesh>("LevelText").text);

        // Reopening reads the stored "unlocked" pref, so the levels stay open.
        OpenLevels();
        Assert.Empty(GameObject.FindGameObjectsWithTag("LockSprite"));
        Assert.False(Active("UnlockAllButton") || Active("UnlockNowButton"));
        Click("Level12");
        Assert.Equal("Level 12", Get<TextMesh>("LevelText").text);
    }
}
