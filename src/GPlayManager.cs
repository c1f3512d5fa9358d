/// <summary>
/// This script manages all the in-game levels and handles the position
/// of the cars depending on which car they have selected, and also
/// displays the current level objective.
/// </summary>

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ConsoliDLL;

/// <summary>
/// Sets up a race scene from values saved in PlayerPrefs. It turns on the chosen player car, aims
/// the camera rig at it, sets the level's time limit and objective marker, and for levels 6 to 10
/// places opponent cars at spawn points. A countdown starts only after Game sets "cut" to 1.
/// FixedUpdate then counts down timeToGo, and once that drops below 1 it enables the controls and
/// counts down timeValue, showing the failed panel and freezing time when it runs out. The other
/// public methods are UI handlers for menus, unlocking career levels, pausing and changing scenes.
/// They share state mostly through the PlayerPrefs keys "Level", "Env", "SelectedCar" and "cut".
/// </summary>
public class GPlayManager : MonoBehaviour
{
    /// <summary>
    /// Its children are indexed by the "SelectedCar" value, so child N is the car for selection N;
    /// PlayGame turns on exactly one of children 0 to 5.
    /// </summary>
    public GameObject PlayerCars;
    /// <summary>
    /// Opponent cars used when "Env" is not 2; PlayGame turns on its first two to four children and
    /// moves them to the matching positionO1 entries.
    /// </summary>
    public GameObject opponents;
    /// <summary>
    /// Opponent cars used when "Env" is 2, placed at the matching positionO2 entries.
    /// </summary>
    public GameObject opponents2;
    /// <summary>
    /// Hidden in Start and shown by FixedUpdate only once the intro countdown toGo falls below 1.
    /// </summary>
    public GameObject controlls;
    public camSwitcher carsCam;
    /// <summary>
    /// Game swaps from cam to cam2 when the intro ends; Start turns cam on only when "Env" is 1.
    /// </summary>
    public GameObject cam, cam2;
    public Transform CoM;
    public GameObject skip;
    /// <summary>
    /// FixedUpdate hides entries 0 and 1 once the race timer runs, so the array needs at least two
    /// entries.
    /// </summary>
    public GameObject[] girl;
    public Animation anim;

    [Header("Panel")]
    public GameObject modePanel;
    public Text timer, timeEnd, ToGo;
    /// <summary>
    /// timeValue is the race time limit in seconds; PlayGame overwrites it for levels 1 to 10, so
    /// the inspector value stays only for other levels. timeToGo is the intro countdown in seconds
    /// and comes only from the inspector.
    /// </summary>
    public float timeValue, timeToGo;
    /// <summary>
    /// Whole seconds left in the intro; FixedUpdate uses it below 1 as the signal that the race has
    /// started.
    /// </summary>
    public int toGo;
    public float timeValue2;
    public int valueSet;
    public GameObject EndPanel, CareerPanel, lockPanel;
    public GameObject backPanel;
    public GameObject pausePanel;
    public GameObject failedPanel, objectivePanel;

    [Header("Positions")]
    public GameObject cube;
    public GameObject[] positionCube;
    /// <summary>
    /// Player start point used on levels 6 to 10 when "Env" is 2.
    /// </summary>
    public GameObject positiontrack2;
    /// <summary>
    /// Start moves the camera target here when the saved "Env" is 2.
    /// </summary>
    public GameObject camtrack2;
    /// <summary>
    /// Levels 9 and 10 read indices 0 to 3, so the array needs at least four spawn points;
    /// positionO1 has the same need.
    /// </summary>
    public GameObject[] positionO2;
    public GameObject[] positionO1;

    [Header("level objective cubes")]
    public GameObject obj;
    public GameObject obj2;
    /// <summary>
    /// Indexed by level minus one for levels 1 to 5; PlayGame shows the first child of the entry as
    /// that level's objective.
    /// </summary>
    public GameObject[] words;

    [Header("Career Mode")]
    public Text tScore,tScore2, coinsNeed;
    /// <summary>
    /// Base unlock price. Level2 asks for one times this value, Level3 for two times and Level4 for
    /// three times; with 100 that gives 100, 200 and 300.
    /// </summary>
    public int coinsValue;
    /// <summary>
    /// One flag shared by Level2, Level3 and Level4, so once purchase sets it all three play
    /// without asking again.
    /// </summary>
    public bool checkUnlock;
    /// <summary>
    /// Price of the locked level most recently tapped; purchase compares it with the stored
    /// "HighScore".
    /// </summary>
    public int coinsToMinus;
    public float choice;
    public bool free;
    public float pos1 = 90;
    public float pos2;
    public bool respawn;

    private void Awake()
    {

    }

    void Start()
    {
        // Start resets "pick" and hides the controls before anything else, so input stays off
        // during the intro.
        PlayerPrefs.SetInt("pick", 0);
        controlls.SetActive(false);
        // "Env" read here is whatever an earlier scene or level saved, because PlayGame runs later
        // and may set it to 1 for levels 1 to 5.
        if (PlayerPrefs.GetInt("Env") == 2)
        {
            carsCam.cameraTarget.transform.position = camtrack2.transform.position;
        }

        // Convert.ToInt32 rounds to the nearest integer and ties go to the even one, so 3.4 gives
        // 3 and 2.5 gives 2. If timeToGo is below 0.5 the race starts at once without Game ever
        // being called.
        toGo = System.Convert.ToInt32(timeToGo);

        // Setting "cut" to 0 keeps FixedUpdate from counting down the intro until Game sets it
        // back to 1.
        PlayerPrefs.SetInt("Respawn", 0);
        PlayerPrefs.SetInt("position",0);
        PlayerPrefs.SetInt("cut",0);

        if (PlayerPrefs.GetInt("Env") == 1)
        {
            cam.SetActive(true);
            cam2.SetActive(false);
        }

        // PlayGame runs last so that its camera target choice replaces the one set above.
        PlayGame();
    }

//--->Play Game
    public void Game()
    {
        // Ends the intro. Setting "cut" to 1 is what starts the timeToGo countdown in FixedUpdate,
        // and the cameras switch from cam to cam2.
        PlayerPrefs.SetInt("cut", 1);
        cam.SetActive(false);
        cam2.SetActive(true);
        skip.SetActive(false);
    }

    public void PlayGame()
    {
        choice = Random.Range(1f, 2f);

        // The pause and scene handlers leave timeScale at 0, and FixedUpdate does not run while it
        // is 0, so this is needed for the timers to move.
        Time.timeScale = 1;

        //find car
        if (PlayerPrefs.GetInt("SelectedCar") == 0)
        {
            // Selection 0 moves the existing camera target onto the car, while selections 1 to 5
            // make the car's own transform the target. Any other value turns on no car and leaves
            // the target alone.
            PlayerCars.transform.GetChild(0).gameObject.SetActive(true);
            carsCam.cameraTarget.transform.position = PlayerCars.transform.GetChild(0).transform.position;
        }
        else if (PlayerPrefs.GetInt("SelectedCar") == 1)
        {
            PlayerCars.transform.GetChild(1).gameObject.SetActive(true);
            carsCam.cameraTarget = PlayerCars.transform.GetChild(1).gameObject.transform;
        }
        else if (PlayerPrefs.GetInt("SelectedCar") == 2)
        {
            PlayerCars.transform.GetChild(2).gameObject.SetActive(true);
            carsCam.cameraTarget = PlayerCars.transform.GetChild(2).gameObject.transform;
        }
        else if (PlayerPrefs.GetInt("SelectedCar") == 3)
        {
            PlayerCars.transform.GetChild(3).gameObject.SetActive(true);
            carsCam.cameraTarget = PlayerCars.transform.GetChild(3).gameObject.transform;
        }
        else if (PlayerPrefs.GetInt("SelectedCar") == 4)
        {
            PlayerCars.transform.GetChild(4).gameObject.SetActive(true);
            carsCam.cameraTarget = PlayerCars.transform.GetChild(4).gameObject.transform;
        }
        else if (PlayerPrefs.GetInt("SelectedCar") == 5)
        {
            PlayerCars.transform.GetChild(5).gameObject.SetActive(true);
            carsCam.cameraTarget = PlayerCars.transform.GetChild(5).gameObject.transform;
        }

        //level guide
        if (PlayerPrefs.GetInt("Level") == 1)
        {
            // Levels 1 to 5 are objective levels with no opponents. Each one shows its words entry
            // and saves "Env" as 1, which the next Start reads.
            timeValue = 45f;
            words[0].transform.GetChild(0).gameObject.SetActive(true);
            PlayerPrefs.SetInt("Env", 1);

        }
        if (PlayerPrefs.GetInt("Level") == 2)
        {
            timeValue = 60f;
            words[1].transform.GetChild(0).gameObject.SetActive(true);
            PlayerPrefs.SetInt("Env", 1);
        }
        if (PlayerPrefs.GetInt("Level") == 3)
        {
            timeValue = 60f;
            words[2].transform.GetChild(0).gameObject.SetActive(true);
            PlayerPrefs.SetInt("Env", 1);
        }
        if (PlayerPrefs.GetInt("Level") == 4)
        {
            timeValue = 60f;
            words[3].transform.GetChild(0).gameObject.SetActive(true);
            PlayerPrefs.SetInt("Env", 1);
        }
        if (PlayerPrefs.GetInt("Level") == 5)
        {
            timeValue = 60f;
            words[4].transform.GetChild(0).gameObject.SetActive(true);
            PlayerPrefs.SetInt("Env", 1);
        }

        //opponents car start level
        if (PlayerPrefs.GetInt("Level") == 6)
        {
            // The Env 2 branch moves the selected car to positiontrack2. "SelectedCar" is used
            // directly as a child index here, so it must be a valid child of PlayerCars.
            if (PlayerPrefs.GetInt("Env") == 2)
            {
                PlayerCars.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.position = positiontrack2.transform.position;
                // When the selection is 1 to 5 the target is the car itself, so this line changes
                // nothing; with selection 0 it brings the separate target along with the car.
                carsCam.cameraTarget.transform.position = PlayerCars.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).transform.position;

                opponents2.transform.GetChild(0).gameObject.SetActive(true);
                opponents2.transform.GetChild(1).gameObject.SetActive(true);

                opponents2.transform.GetChild(0).gameObject.transform.position = positionO2[0].transform.position;
                opponents2.transform.GetChild(1).gameObject.transform.position = positionO2[1].transform.position;

                // The track used when "Env" is 2 gets 90 seconds against 60 on the other track;
                // levels 6 and 7 both use two opponents.
                timeValue = 90;
            }
            else
            {
                timeValue = 60f;
                opponents.transform.GetChild(0).gameObject.SetActive(true);
                opponents.transform.GetChild(1).gameObject.SetActive(true);

                opponents.transform.GetChild(0).gameObject.transform.position = positionO1[0].transform.position;
                opponents.transform.GetChild(1).gameObject.transform.position = positionO1[1].transform.position;
            }
        }
        if (PlayerPrefs.GetInt("Level") == 7)
        {
            if (PlayerPrefs.GetInt("Env") == 2)
            {
                PlayerCars.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.position = positiontrack2.transform.position;
                carsCam.cameraTarget.transform.position = PlayerCars.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).transform.position;

                opponents2.transform.GetChild(0).gameObject.SetActive(true);
                opponents2.transform.GetChild(1).gameObject.SetActive(true);

                opponents2.transform.GetChild(0).gameObject.transform.position = positionO2[0].transform.position;
                opponents2.transform.GetChild(1).gameObject.transform.position = positionO2[1].transform.position;

                timeValue = 90;
            }
            else
            {
                timeValue = 60f;
                opponents.transform.GetChild(0).gameObject.SetActive(true);
                opponents.transform.GetChild(1).gameObject.SetActive(true);

                opponents.transform.GetChild(0).gameObject.transform.position = positionO1[0].transform.position;
                opponents.transform.GetChild(1).gameObject.transform.position = positionO1[1].transform.position;
            }
        }
        if (PlayerPrefs.GetInt("Level") == 8)
        {
            if (PlayerPrefs.GetInt("Env") == 2)
            {
                PlayerCars.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.position = positiontrack2.transform.position;
                carsCam.cameraTarget.transform.position = PlayerCars.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).transform.position;

                opponents2.transform.GetChild(0).gameObject.SetActive(true);
                opponents2.transform.GetChild(1).gameObject.SetActive(true);
                // Level 8 adds a third opponent on each track.
                opponents2.transform.GetChild(2).gameObject.SetActive(true);

                opponents2.transform.GetChild(0).gameObject.transform.position = positionO2[0].transform.position;
                opponents2.transform.GetChild(1).gameObject.transform.position = positionO2[1].transform.position;
                opponents2.transform.GetChild(2).gameObject.transform.position = positionO2[2].transform.position;

                timeValue = 90;
            }
            else
            {
                timeValue = 60f;
                opponents.transform.GetChild(0).gameObject.SetActive(true);
                opponents.transform.GetChild(1).gameObject.SetActive(true);
                opponents.transform.GetChild(2).gameObject.SetActive(true);

                opponents.transform.GetChild(0).gameObject.transform.position = positionO1[0].transform.position;
                opponents.transform.GetChild(1).gameObject.transform.position = positionO1[1].transform.position;
                opponents.transform.GetChild(2).gameObject.transform.position = positionO1[2].transform.position;
            }
        }
        if (PlayerPrefs.GetInt("Level") == 9)
        {
            if (PlayerPrefs.GetInt("Env") == 2)
            {
                PlayerCars.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.position = positiontrack2.transform.position;
                carsCam.cameraTarget.transform.position = PlayerCars.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).transform.position;

                opponents2.transform.GetChild(0).gameObject.SetActive(true);
                opponents2.transform.GetChild(1).gameObject.SetActive(true);
                opponents2.transform.GetChild(2).gameObject.SetActive(true);
                // Levels 9 and 10 use four opponents, the most of any level.
                opponents2.transform.GetChild(3).gameObject.SetActive(true);

                opponents2.transform.GetChild(0).gameObject.transform.position = positionO2[0].transform.position;
                opponents2.transform.GetChild(1).gameObject.transform.position = positionO2[1].transform.position;
                opponents2.transform.GetChild(2).gameObject.transform.position = positionO2[2].transform.position;
                opponents2.transform.GetChild(3).gameObject.transform.position = positionO2[3].transform.position;

                timeValue = 90;
            }
            else
            {
                timeValue = 60f;
                opponents.transform.GetChild(0).gameObject.SetActive(true);
                opponents.transform.GetChild(1).gameObject.SetActive(true);
                opponents.transform.GetChild(2).gameObject.SetActive(true);
                opponents.transform.GetChild(3).gameObject.SetActive(true);

                opponents.transform.GetChild(0).gameObject.transform.position = positionO1[0].transform.position;
                opponents.transform.GetChild(1).gameObject.transform.position = positionO1[1].transform.position;
                opponents.transform.GetChild(2).gameObject.transform.position = positionO1[2].transform.position;
                opponents.transform.GetChild(3).gameObject.transform.position = positionO1[3].transform.position;
            }
        }
        if (PlayerPrefs.GetInt("Level") == 10)
        {
            if (PlayerPrefs.GetInt("Env") == 2)
            {
                PlayerCars.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).gameObject.transform.position = positiontrack2.transform.position;
                carsCam.cameraTarget.transform.position = PlayerCars.transform.GetChild(PlayerPrefs.GetInt("SelectedCar")).transform.position;

                opponents2.transform.GetChild(0).gameObject.SetActive(true);
                opponents2.transform.GetChild(1).gameObject.SetActive(true);
                opponents2.transform.GetChild(2).gameObject.SetActive(true);
                opponents2.transform.GetChild(3).gameObject.SetActive(true);

                opponents2.transform.GetChild(0).gameObject.transform.position = positionO2[0].transform.position;
                opponents2.transform.GetChild(1).gameObject.transform.position = positionO2[1].transform.position;
                opponents2.transform.GetChild(2).gameObject.transform.position = positionO2[2].transform.position;
                opponents2.transform.GetChild(3).gameObject.transform.position = positionO2[3].transform.position;

                timeValue = 90;
            }
            else
            {
                timeValue = 60f;
                opponents.transform.GetChild(0).gameObject.SetActive(true);
                opponents.transform.GetChild(1).gameObject.SetActive(true);
                opponents.transform.GetChild(2).gameObject.SetActive(true);
                opponents.transform.GetChild(3).gameObject.SetActive(true);

                opponents.transform.GetChild(0).gameObject.transform.position = positionO1[0].transform.position;
                opponents.transform.GetChild(1).gameObject.transform.position = positionO1[1].transform.position;
                opponents.transform.GetChild(2).gameObject.transform.position = positionO1[2].transform.position;
                opponents.transform.GetChild(3).gameObject.transform.position = positionO1[3].transform.position;
            }
        }

    }

//<----Play Game

    //--->Menus
    public void QuitGame()
    {
        Application.Quit();
    }

    public void FreeRoam()
    {
        free = true;
        PlayGame();
    }

    public void CareerMode()
    {
        // Shows the stored "HighScore", the same value purchase checks against a level's price.
        tScore2.text = "Total Score: " + PlayerPrefs.GetInt("HighScore");
        CareerPanel.SetActive(true);
    }
    //<-- Menu

//---> Career mode
    public void Level1()
    {
        // Level 1 is always playable; it has no lock check.
        PlayGame();
    }

    public void Level2()
    {
        if (!checkUnlock)
        {
            // Shows the price and remembers it for purchase before opening the lock panel;
            // PlayGame is not called in this branch.
            coinsNeed.text = coinsValue.ToString();
            coinsToMinus = coinsValue;
            lockPanel.SetActive(true);
        }
        else
        {
            PlayGame();
        }
    }

    public void Level3()
    {
        if (!checkUnlock)
        {
            coinsNeed.text = (coinsValue * 2).ToString();
            coinsToMinus = (coinsValue * 2);
            lockPanel.SetActive(true);
        }
        else
        {
            PlayGame();
        }
    }

    public void Level4()
    {
        if (!checkUnlock)
        {
            coinsNeed.text = (coinsValue * 3).ToString();
            coinsToMinus = (coinsValue * 3);
            lockPanel.SetActive(true);
        }
        else
        {
            PlayGame();
        }
    }

    public void purchase()
    {
            // Passes only when the stored "HighScore" is at least the last requested price. It
            // only sets checkUnlock, so the player has to tap the level again to start it.
            if(coinsToMinus <= PlayerPrefs.GetInt("HighScore"))
        {
            checkUnlock = true;
        }
        else
        {
            Debug.Log("You don't have money!");
        }
    }

//<--- Career Mode

//---> Pause Menu
    public void Back()
    {
        backPanel.SetActive(true);
        // With timeScale at 0 FixedUpdate stops, so both countdowns freeze while the panel is
        // open.
        Time.timeScale = 0;
    }

    public void Pause()
    {
        pausePanel.SetActive(true);
        Time.timeScale = 0;
    }

    public void Restart()
    {
        // Restart sets timeScale back to 1 after the load call. LoadScene takes effect on a later
        // frame, and timeScale is global, so the new scene starts running.
        AdManager.Ads();
        SceneManager.LoadScene("Levels");
        Time.timeScale = 1;
    }

    public void Resume()
    {
        // Resume and NoBack only restore time; neither method hides pausePanel or backPanel.
        Time.timeScale = 1;
    }

    public void NoBack()
    {
        Time.timeScale = 1;
    }

    public void Next()
    {
        AdManager.Ads();
        SceneManager.LoadScene("Levels");
        // The 0 timeScale carries over into the loaded scene, since timeScale is global, until
        // something there sets it back, as PlayGame does.
        Time.timeScale = 0;
    }

    public void Levels()
    {
        AdManager.Ads();
        // Stores "NextLevel" as 1 in PlayerPrefs before loading the "Levels" scene.
        PlayerPrefs.SetInt("NextLevel", 1);
        SceneManager.LoadScene("Levels");
        Time.timeScale = 0;
    }

    public void Home()
    {
        AdManager.Ads();
        SceneManager.LoadScene("Mainmenu");
        Time.timeScale = 0;
    }

    public void Back1()
    {
        AdManager.Ads();
        SceneManager.LoadScene("VehicleSelection");
        Time.timeScale = 0;
    }

    public void Nos()
    {
        print("abccccccc");
    }
//<--- Pause Menu

//---> Update
    void Update()
    {

    }

    void FixedUpdate()
    {
        //skip scene
        if(PlayerPrefs.GetInt("cut") == 1)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step, so timeToGo loses real
            // seconds each step while "cut" is 1.
            timeToGo -= Time.deltaTime;
            toGo = System.Convert.ToInt32(timeToGo);
            ToGo.text = string.Empty + toGo.ToString();
        }

        // With rounding, the countdown text shows 1 until timeToGo drops below 0.5, then the text
        // is cleared and the race logic below starts in the same step.
        if(toGo<1)
        {
            ToGo.text = string.Empty;
        }
        //skip animation times
        if(toGo<1)
        {
            // Runs again on every fixed step once the race has started, so the controls stay on
            // and both girl entries stay hidden.
            controlls.SetActive(true);
            girl[0].SetActive(false);
            girl[1].SetActive(false);

            timeValue -= Time.deltaTime;
            // The casts cut off the fraction before dividing, so 75.8 gives 1 minute and 15
            // seconds and the label reads "01:15".
            int minutes = (int)timeValue / 60;
            int seconds = (int)timeValue % 60;
            // sTime is rounded instead of cut off, so the failure check fires once timeValue falls
            // below about 0.5. At 0.7 it is still 1 and the label shows 00:00.
            int sTime = System.Convert.ToInt32(timeValue);

            if (sTime < 1)
            {
                // Opens the failed panel and freezes time. This also stops FixedUpdate, so the
                // panel is shown once and the timer stays put.
                failedPanel.SetActive(true);
                Time.timeScale = 0;
            }
            else
            {
                timer.text = string.Format("{0:00}:{1:00}", minutes, seconds);
            }
        }
    }
    //<---- Update

    public void ResetCar1()
    {

    }
}
