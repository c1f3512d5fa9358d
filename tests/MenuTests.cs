/*
 * Player scenarios run through the host's command loop, each checked against printed lines or the
 * state left afterwards. Every Play call runs Program.Run again, which resets the engine and
 * reloads Mainmenu, so a command list always starts in the main menu. PlayerPrefs are cleared only
 * by the constructor or by the test itself, so values saved in one Play carry into the next. Saw
 * checks the order of printed lines; the other helpers read the scene that the last Play left
 * loaded.
 */
using Xunit;
using UnityEngine;

public class MenuTests : GameTest
{
    // Main menu

    [Fact]
    public void TheSplashHidesAfterThreeSecondsAndTheBannerShows()
    {
        // 2.9 s is 145 frames, so show runs while the splash is still on. The next 0.1 s adds 5
        // frames, reaching 150 frames, which is 3 s.
        Play("wait 2.9", "show", "wait 0.1");

        Saw("ad: banner 0", "splash on");
        Assert.False(On("splash"));
    }

    [Fact]
    public void PlayLoadingWaitsASecondWhilePlayAndVehicleSelectionLoadAtOnce()
    {
        // 0.98 s is 49 frames, still short of a second, so the scene stays Mainmenu with the
        // loading panel showing.
        Play("click playLoading", "wait 0.98");
        Assert.Equal("Mainmenu", Engine.sceneName);
        Assert.True(On("loadingPanel"));

        // These loads take effect at the Flush that follows the command, with no waiting.
        Play("click Play");
        Assert.Equal("VehicleSelection", Engine.sceneName);
        Play("click VehicleSelection");
        Assert.Equal("VehicleSelection", Engine.sceneName);
    }

    [Fact]
    public void TheLoadingScreenFillsTheSliderThenLoads()
    {
        // show runs before any frame and already prints the slider at value 1. A single 0.02 s
        // frame then loads the scene.
        Play("click loadingScreenExample", "show", "wait 0.02");

        Saw("loadingPanel on", "slide on value 1", "loaded scene VehicleSelection");
    }

    [Fact]
    public void VolumeOffMutesAndVolumeOnUndoesIt()
    {
        // Child 0 of volume is the "muted" object built inactive in Scenes.
        Play("click VolumeOff");
        Assert.Equal(0, AudioListener.volume);
        Assert.True(ChildOn("volume", 0));

        Play("click VolumeOff", "click VolumeOn");
        Assert.Equal(1, AudioListener.volume);
        Assert.False(ChildOn("volume", 0));
    }

    [Fact]
    public void MoreAndRateUsOpenTheAdSdkUrls()
    {
        Play("click More", "click RateUs");

        Saw("open url https://example.com/more-games", "open url https://example.com/rate-us");
    }

    [Fact]
    public void ExitQuitsTheGame()
    {
        // Exit sets the quit flag, so "click Play" is never read. The output ends with the quit
        // line and the scene stays Mainmenu.
        Play("click Exit", "click Play");

        Assert.EndsWith("quit\n", output);
        Assert.Equal("Mainmenu", Engine.sceneName);
    }

    // Car selection

    [Fact]
    public void RightShowsTheNextLockedCarAndLeftTheOwnedFirst()
    {
        // show prints the state after Right and a frame, including SelectedCar=1. The asserts read
        // the state after Left.
        Play("click Play", "click Right", "wait 0.02", "show", "click Left", "wait 0.02");

        Saw("coins on text \"500\"", "vehicles/car0 off", "vehicles/car1 on", "buttons/play off", "buttons/unlock on",
            "LockImage on", "rigtBtn on", "leftBtn on", "pref SelectedCar=1");
        Assert.True(On("car0"));
        Assert.True(ChildOn("buttons", 0));
        Assert.False(On("LockImage"));
        Assert.False(On("leftBtn"));
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedCar"));
    }

    [Fact]
    public void TheArrowsStopAtTheEndsOfTheCarList()
    {
        // car0 to car4 are the only cars, so the last of the five Rights leaves the selection at
        // index 4.
        Play("click Play", "click Right", "click Right", "click Right", "click Right", "click Right", "wait 0.02");
        Assert.True(On("car4"));
        Assert.Equal("2000", TextOf("coins"));
        Assert.Equal(4, PlayerPrefs.GetInt("SelectedCar"));
        Assert.False(On("rigtBtn"));

        Play("click Play", "click Left", "wait 0.02");
        Assert.True(On("car0"));
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedCar"));
        Assert.False(On("leftBtn"));
    }

    [Fact]
    public void UnlockSpendsThePriceAndOwnsTheCar()
    {
        PlayerPrefs.SetInt("HighScore", 1200);
        // 1200 less the shown price of 1000 leaves 200.
        Play("click Play", "click Right", "click Right", "click unlockPanelShow", "show", "click unlock", "wait 0.02");

        // timeScale is 0 while the unlock panel is open and back at 1 after a successful unlock.
        Saw("scene VehicleSelection, timeScale 0, volume 1", "coinsShow on text \"1000\"", "unlockPanel on");
        Assert.Equal(200, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("Car3"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(On("unlockPanel"));
        Assert.True(ChildOn("buttons", 0));
        Assert.False(On("LockImage"));
    }

    [Fact]
    public void UnlockTakesExactlyTheBalanceButNotLess()
    {
        PlayerPrefs.SetInt("HighScore", 1000);
        Play("click Play", "click Right", "click Right", "click unlockPanelShow", "click unlock");
        Assert.Equal(0, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("Car3"));

        // PlayerPrefs survive Run's reset, so the Car3 key from the first part is cleared here.
        PlayerPrefs.values.Clear();
        PlayerPrefs.SetInt("HighScore", 999);
        // At 999 nothing is spent. The panel stays open and timeScale stays 0 through a second of
        // frames.
        Play("click Play", "click Right", "click Right", "click unlockPanelShow", "click unlock", "wait 1");
        Assert.Equal(999, PlayerPrefs.GetInt("HighScore"));
        Assert.False(PlayerPrefs.values.ContainsKey("Car3"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(On("unlockPanel"));

        Play("click Play", "click unlockPanelShow", "click close");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SelectPlaySavesTheShownCarAndLoadsLevels()
    {
        // 1.98 s is 99 frames and is still loading. 2 s is 100 frames, and the Levels scene loads.
        Play("click Play", "click Right", "click selectPlay", "wait 1.98");
        Assert.True(On("loading"));
        Assert.False(On("car1"));

        Play("click Play", "click Right", "click selectPlay", "wait 2");
        Assert.Equal("Levels", Engine.sceneName);
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedCar"));
    }

    [Fact]
    public void BackShowsAVideoAdAndLoadsTheMainMenu()
    {
        Play("click Play", "click back");

        Saw("ad: video 0", "loaded scene Mainmenu");
        Assert.Equal("Mainmenu", Engine.sceneName);
    }

    // Level selection

    [Fact]
    public void LockMarksFollowTheirKeysAndTheBalanceShows()
    {
        PlayerPrefs.SetInt("HighScore", 700);
        PlayerPrefs.SetInt("LevelLock3", 1);
        PlayerPrefs.SetInt("LevelLock9", 1);
        Play("load Levels", "show", "wait 0.02");

        // Locks follow the LevelLockN keys: level2 and level10 have no key and show their lock,
        // while level3 and level9 do not.
        Saw("Levels/level2/lock on", "Levels/level3/lock off", "Levels/level9/lock off", "Levels/level10/lock on");
        Assert.Equal("700", TextOf("highScore"));
        Assert.Equal("700", TextOf("totalMoney"));
    }

    [Fact]
    public void BuyUnlocksTheNextLevelForExactlyItsPriceButNotForLess()
    {
        PlayerPrefs.SetInt("HighScore", 1500);
        // Lock 3 then Buy opens level4, spending exactly the 1500 shown.
        Play("load Levels", "click Lock 3", "show", "click Buy", "wait 0.02");
        Saw("CoinsShow on text \"1500\"", "CoinsTotal on text \"1500\"", "unlockPanel on");
        Assert.Equal(0, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelLock4"));
        Assert.False(ChildOn("level4", 1));
        Assert.False(On("unlockPanel"));

        // LevelLock4 from the first part is still saved. HighScore, left at 0, is set to 999, one
        // short of the next level's price.
        PlayerPrefs.SetInt("HighScore", 999);
        Play("load Levels", "click Lock 2", "click Buy", "wait 0.02");
        Assert.Equal(999, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(0, PlayerPrefs.GetInt("LevelLock3"));
        Assert.True(ChildOn("level3", 1));
        Assert.True(On("unlockPanel"));
    }

    [Fact]
    public void CareerModeShowsTheLevelPanelAfterLoading()
    {
        PlayerPrefs.SetInt("HighScore", 300);
        Play("load Levels", "click CareerModeLoad", "wait 2");
        Assert.True(On("loading"));
        Assert.True(On("LevelPanel"));
        Assert.Equal("300", TextOf("highScore"));
        Assert.Equal(0, PlayerPrefs.GetInt("FreeMode"));

        Play("load Levels", "click ToPanel2");
        Assert.True(On("LevelPanel"));
    }

    [Fact]
    public void AnEarlyLevelSavesItsSettingsAndLoadsTheRace()
    {
        Play("load Levels", "click Level3play", "wait 1.98");
        Assert.True(On("loading"));

        // The same 99 and 100 frame boundary as the car selection's loading.
        Play("load Levels", "click Level3play", "wait 2");
        Assert.Equal("GamePlay", Engine.sceneName);
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Assert.Equal(300, PlayerPrefs.GetInt("Target"));
        Assert.Equal(250, PlayerPrefs.GetInt("Reward"));
        Assert.Equal(1, PlayerPrefs.GetInt("Env"));
    }

    [Fact]
    public void ALaterLevelAsksForTheTrackThenLoadsTheRace()
    {
        Play("load Levels", "click Level7play", "show", "click environment 2", "wait 1");

        // The pref lines follow ordinal order: "Level", "Reward" and "Target" come before the
        // lowercase "position1".
        Saw("envPanel on", "pref Level=7", "pref Reward=500", "pref Target=700", "pref position1=300", "pref position2=200", "pref position3=100");
        Assert.Equal("GamePlay", Engine.sceneName);
        Assert.Equal(2, PlayerPrefs.GetInt("Env"));
    }

    [Fact]
    public void AnotherTrackNumberKeepsTheSavedTrackAndStillLoads()
    {
        PlayerPrefs.SetInt("Env", 2);
        // Env stays at its saved 2 after "environment 5", and the race still loads.
        Play("load Levels", "click Level6play", "click environment 5", "wait 1");

        Assert.Equal("GamePlay", Engine.sceneName);
        Assert.Equal(2, PlayerPrefs.GetInt("Env"));
    }

    [Fact]
    public void FreeRoamLoadsPracticeAsLevel0()
    {
        Play("load Levels", "click FreeRoamPlay", "wait 2");

        // PracticeRCC uses the GamePlay builder, so it has the same objects.
        Assert.Equal("PracticeRCC", Engine.sceneName);
        Assert.Equal(1, PlayerPrefs.GetInt("FreeMode"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void BackFromLevelsGoesToTheCarSelection()
    {
        // Each "load Levels" rebuilds the scene before the next back button is clicked.
        Play("load Levels", "click ToVehicleSelection", "load Levels", "click vehicleSelect", "load Levels", "click backToPanel");

        Saw("loaded scene Levels", "ad: video 0", "loaded scene VehicleSelection", "loaded scene Levels", "loaded scene VehicleSelection",
            "loaded scene Levels", "ad: video 0");
        Assert.Equal("Levels", Engine.sceneName);
    }
}
