/*
 * Drives the gameplay scene through scripted commands and checks what results: car and rival
 * placement, the countdown and clock, word pick-ups, finish rewards and places, the pause, back
 * and career panels, scene exits, and two image effects. Each test starts a race with a level, a
 * track, a car and a command list, then reads object states, script fields, saved prefs and the
 * recorded output.
 */
using Xunit;
using UnityEngine;

public class RaceTests : GameTest
{
    // The race

    [Theory]
    [InlineData(1, 0, 45)]
    [InlineData(2, 2, 60)]
    public void TheChosenCarStartsWithTheLevelsWordAndClock(int level, int car, float time)
    {
        Race(level, 1, car, "wait 0.02");

        // Only the chosen car of the six is active; with car 2, car2 is on and car0, car1, car3,
        // car4 and car5 are off.
        for (int i = 0; i < 6; i++) Assert.Equal(i == car, On("car" + i));
        Assert.Equal(Find("car" + car).transform.position, Script<camSwitcher>("carsCam").cameraTarget.position);
        Assert.Equal(Find("car" + car).transform.position, Find("carsCam").transform.position);
        // Child 0 of the level's word object is on at the start; children 1 to 8 are the letters
        // checked in the pick-up test.
        Assert.True(ChildOn("word" + level, 0));
        Assert.Equal(time, Script<GPlayManager>("GPlayManager").timeValue);
    }

    [Theory]
    [InlineData(6, 1, 2, 60)]
    [InlineData(7, 2, 2, 90)]
    [InlineData(8, 1, 3, 60)]
    [InlineData(9, 2, 4, 90)]
    [InlineData(10, 1, 4, 60)]
    public void RivalsTakeTheirStartOnTheChosenTrack(int level, int env, int rivals, float time)
    {
        // The car is always car1 here, so only the track and rivals vary.
        Race(level, env, 1, "wait 0.02");

        // Track 2 uses the track2rival set and its own start markers; any other track uses rival
        // and positionO1_, and the unused set must stay off.
        string rival = env == 2 ? "track2rival" : "rival", other = env == 2 ? "rival" : "track2rival";
        string start = env == 2 ? "positionO2_" : "positionO1_";
        for (int i = 1; i <= 4; i++)
        {
            Assert.Equal(i <= rivals, On(rival + i));
            Assert.False(On(other + i));
            // Rival i stands on marker i-1, so rival1 on track 1 sits at positionO1_0.
            if (i <= rivals) Assert.Equal(Find(start + (i - 1)).transform.position, Find(rival + i).transform.position);
        }
        Vector3 carAt = Find("car1").transform.position;
        // On track 2 the car moves to positiontrack2; on track 1 it stays at the origin.
        Assert.Equal(env == 2 ? Find("positiontrack2").transform.position : new Vector3(), carAt);
        Assert.Equal(carAt, Find("carsCam").transform.position);
        Assert.Equal(time, Script<GPlayManager>("GPlayManager").timeValue);
    }

    [Fact]
    public void TheCountdownWaitsForGameThenTheClockRunsOut()
    {
        Race(1, 1, 0, "wait 1", "show", "click Game", "wait 0.5", "show", "wait 3.5", "show", "wait 45");

        // Before Game is clicked the second camera is off and skip shows; after it the countdown
        // reads 3; once the countdown ends, girl1 is off, the controls come on and the 45-second
        // clock reads 00:43.
        Saw("cam2 off", "skip on", "controlls off", "timer on text \"\"", "ToGo on text \"\"",
            "cam2 on", "skip off", "controlls off", "ToGo on text \"3\"",
            "girl1 off", "controlls on", "timer on text \"00:43\"", "ToGo on text \"\"");
        // After the further 45 seconds the clock has run out, so the failed panel shows and time
        // stops.
        Assert.True(On("failedPanel"));
        Assert.Equal(0, Time.timeScale);
    }

    [Theory]
    [InlineData(1, 5)]
    [InlineData(2, 4)]
    [InlineData(3, 5)]
    [InlineData(4, 8)]
    [InlineData(5, 8)]
    public void EachWordPickUpRevealsALetterUpToTheWordsEnd(int word, int letters)
    {
        string pickUp = "trigger car0 word" + word;
        // The list holds letters+1 pick-ups around two shows, one more pick-up than the word has
        // letters; for word 1 with 5 letters that is 3 pick-ups, show, 1 pick-up, show, 2
        // pick-ups.
        string[] commands = new string[letters + 3];
        for (int i = 0; i < letters - 2; i++) commands[i] = pickUp;
        commands[letters - 2] = "show";
        commands[letters - 1] = pickUp;
        commands[letters] = "show";
        commands[letters + 1] = pickUp;
        commands[letters + 2] = pickUp;
        Race(word, 1, 0, commands);

        Saw("pref pick=0", "pref pick=1");
        // The extra pick-up past the word's end must not raise an exception.
        Assert.DoesNotContain("Exception", output);
        // Letters 1 to the word's length are on and the rest up to 8 stay off.
        for (int i = 1; i <= 8; i++) Assert.Equal(i <= letters, ChildOn("word" + word, i));
    }

    [Fact]
    public void FinishingAnEarlyLevelPaysTheRewardOnlyWithTheWord()
    {
        // Four word pick-ups before the finish earn 150, which is saved as the balance and shown
        // on the reward panel.
        Race(1, 1, 0, "trigger car0 word1", "trigger car0 word1", "trigger car0 word1", "trigger car0 word1", "trigger car0 finish");
        Assert.True(On("levelComplete"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(150, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal("150", TextOf("rewardText"));
        Assert.True(On("rewardPanel"));

        // Clearing the saved values keeps the first race's balance out of the second, where level
        // 2 finishes with no pick-ups and pays nothing.
        PlayerPrefs.values.Clear();
        Race(2, 1, 0, "trigger car0 finish");
        Assert.True(On("levelComplete"));
        Assert.Equal(0, PlayerPrefs.GetInt("HighScore"));
        Assert.False(On("rewardPanel"));
    }

    /// <summary>
    /// A rival crossing twice counts once: "rival1 rival1" gives place 2, not 3.
    /// </summary>
    [Theory]
    [InlineData("", 1, 400)]
    [InlineData("rival1 rival1", 2, 300)]
    [InlineData("rival1 rival2", 3, 200)]
    [InlineData("rival1 rival2 rival3", 4, 0)]
    public void EachRivalAheadCostsAPlaceAndOnlyTheFirstThreePay(string ahead, int place, int prize)
    {
        // Rivals cross first and car1 last; with no rivals ahead, Trim leaves only car1, and
        // "rival1 rival2" gives three crossings and place 3.
        string[] crossings = (ahead + " car1").Trim().Split(' ');
        for (int i = 0; i < crossings.Length; i++) crossings[i] = "trigger " + crossings[i] + " finish";
        Race(9, 1, 1, crossings);

        Assert.Equal("Position  " + place, TextOf("pos"));
        // Fourth place shows no reward text.
        Assert.Equal(prize == 0 ? null : "REWARD  " + prize, TextOf("posReward"));
        Assert.Equal(prize, PlayerPrefs.GetInt("HighScore"));
        Assert.True(On("positionPanel"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PauseAndBackFreezeTheRaceUntilResumed()
    {
        // Pause and Back each set the time scale to 0 with their panel on; Resume and NoBack bring
        // it back to 1.
        Race(1, 1, 0, "click Pause", "show", "click Resume", "show", "click Back", "show", "click NoBack");

        Saw("scene GamePlay, timeScale 0, volume 1", "pausePanel on", "scene GamePlay, timeScale 1, volume 1",
            "scene GamePlay, timeScale 0, volume 1", "backPanel on");
        Assert.Equal(1, Time.timeScale);
    }

    [Theory]
    [InlineData("Restart", "Levels")]
    [InlineData("Next", "Levels")]
    [InlineData("Levels", "Levels")]
    [InlineData("Home", "Mainmenu")]
    [InlineData("Back1", "VehicleSelection")]
    public void LeavingTheRaceShowsAnAdFirst(string button, string scene)
    {
        Race(1, 1, 0, "click " + button);

        Saw("ad: interstitial 0", "loaded scene " + scene);
        // Only the Levels button leaves NextLevel at 1.
        Assert.Equal(button == "Levels" ? 1 : 0, PlayerPrefs.GetInt("NextLevel"));
    }

    [Fact]
    public void TheCareerPanelSellsLevelsForTheBalance()
    {
        PlayerPrefs.SetInt("HighScore", 250);
        Race(1, 1, 0, "click CareerMode", "click Level2", "show", "click Level4", "click purchase");
        GPlayManager game = Script<GPlayManager>("GPlayManager");
        // With a balance of 250, Level2 shows a price of 100, and the 300 asked for Level4 is more
        // than the balance, so the purchase is refused and the lock panel stays.
        Saw("tScore2 on text \"Total Score: 250\"", "coinsNeed on text \"100\"", "log: You don't have money!");
        Assert.True(On("CareerPanel"));
        Assert.True(On("lockPanel"));
        Assert.Equal("300", TextOf("coinsNeed"));
        Assert.False(game.checkUnlock);

        // Buying Level3 sets checkUnlock, and the saved balance still reads 250 afterwards.
        Race(1, 1, 0, "click Level3", "click purchase", "click Pause", "click Level4");
        game = Script<GPlayManager>("GPlayManager");
        Assert.True(game.checkUnlock);
        Assert.Equal("200", TextOf("coinsNeed"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(250, PlayerPrefs.GetInt("HighScore"));

        // Level1 and FreeRoam picked from the pause both leave the clock running; FreeRoam also
        // sets free.
        Race(1, 1, 0, "click Pause", "click Level1");
        Assert.Equal(1, Time.timeScale);
        Race(1, 1, 0, "click Pause", "click FreeRoam");
        Assert.True(Script<GPlayManager>("GPlayManager").free);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void QuitGameQuits()
    {
        Race(1, 1, 0, "click QuitGame", "click Home");

        // Quit is the last output, so the later Home click neither writes anything nor changes the
        // scene.
        Assert.EndsWith("quit\n", output);
        Assert.Equal("GamePlay", Engine.sceneName);
    }

    [Fact]
    public void AddAndMinusScoreMoveTheSavedBalance()
    {
        PlayerPrefs.SetInt("HighScore", 100);
        Race(1, 1, 0, "click addScore 300", "click minusScore 120");

        // Starting from 100, adding 300 and taking 120 leaves 280 saved, while currentScore keeps
        // only the 300 added.
        Assert.Equal(280, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(300, Script<ScoreManager>("ScoreManager").currentScore);
    }

    [Fact]
    public void FreeRoamPutsTheChosenCarOnTheRoadAlone()
    {
        // Right moves the choice from the default car0 to car1 before the free-roam scene loads.
        Play("load VehicleSelection", "click Right", "click select", "click FreeRoamPlay", "wait 2", "wait 0.02");

        Assert.Equal("PracticeRCC", Engine.sceneName);
        Assert.True(On("car1"));
        Assert.Equal(Find("car1").transform.position, Find("carsCam").transform.position);
        for (int i = 1; i <= 5; i++) Assert.False(ChildOn("word" + i, 0));
        for (int i = 1; i <= 4; i++) Assert.False(On("rival" + i) || On("track2rival" + i));
    }

    // Image effects

    [Fact]
    public void ColorCorrectionBlitsThroughTheRampTexture()
    {
        Race(1, 1, 0, "render");

        Saw("blit camera -> temp1 with shader ColorCorrectionRamp: _RampTex=ramp");
    }

    [Fact]
    public void EdgeDetectionSendsTheSquaredThreshold()
    {
        Race(1, 1, 0, "render");

        // A threshold of 0.2 squared gives the 0.04 sent to the shader.
        Saw("blit temp1 -> screen with shader EdgeDetectColors: _Treshold=0.04");
    }
}
