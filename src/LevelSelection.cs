/*
 * Drives the level-select screen: it shows which level slots are unlocked, sells unlocks and loads
 * the chosen level. State lives in PlayerPrefs: "HighScore" is the spendable balance, "LevelLock2"
 * to "LevelLock10" mark bought slots 1 to 9, and "Level", "Target", "Reward", "Env" and the
 * position keys pass level settings to the GamePlay scene. Buying takes two calls: Lock(i) prices
 * slot i and stores "coins" and "index", then Buy reads those keys, pays and sets the lock key.
 * Levels 1 to 5 load GamePlay directly, while levels 6 to 10 open envPanel so that environment(j)
 * sets "Env" before loading.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour
{
    /// <summary>
    /// Price of the slot last offered, set by Lock as NoCoins times the slot index.
    /// </summary>
    public int coinsNo;
    public Text coins;

    /// <summary>
    /// Price per slot step: slot i costs NoCoins * i, so with NoCoins at 100 slot 3 costs 300.
    /// </summary>
    public int NoCoins;
    /// <summary>
    /// Shows the price of the offered slot, and CoinsTotal shows the balance it is paid from.
    /// </summary>
    public Text CoinsShow;
    public Text CoinsTotal;


    /// <summary>
    /// Purchase dialog opened by Lock and closed by Buy only when the balance covers the price.
    /// </summary>
    public GameObject unlockPanel;



    public GameObject LevelPanel;
    /// <summary>
    /// Shown by Level6 to Level10 so an environment is picked, which environment(j) then stores.
    /// </summary>
    public GameObject envPanel;


    public Text highScore;

    /// <summary>
    /// Level slot objects: slot k is unlocked by key "LevelLock(k+1)", and its child at index 1 is
    /// the marker shown while it is locked. Slot 0 is never touched here, and indexes 1 to 9 are
    /// read, so at least 10 entries are needed.
    /// </summary>
    public GameObject[] Levels;

    /// <summary>
    /// Slot passed to the last Lock call; Buy reads the stored "index" key rather than this field.
    /// </summary>
    public int index;

    /// <summary>
    /// Loading overlay shown before each delayed scene load.
    /// </summary>
    public GameObject loading;
    public Text totalMoney;
  

    void Awake(){


    }

	// Use this for initialization
	void Start ()
	{
        // A "volPause" value of 1 means audio was silenced elsewhere, so sound is restored and the
        // flag is cleared to apply this once.
        if (PlayerPrefs.GetInt("volPause") == 1) {
            AudioListener.volume = 1;
            PlayerPrefs.SetInt("volPause", 0);
        }

        // Invoke delays run on scaled time, so a time scale left at 0 would stop the delayed loads
        // in this class from ever firing.
        Time.timeScale = 1;
        // An unlocked slot is activated and its lock marker hidden, while a locked slot only has
        // its marker shown, so its own active state stays as set in the scene. The same pattern
        // repeats for slots 2 to 9.
        if (PlayerPrefs.GetInt ("LevelLock2") == 1) {
			Levels [1].gameObject.SetActive (true);
			Levels [1].transform.GetChild (1).gameObject.SetActive (false);
		} else {
			Levels [1].transform.GetChild (1).gameObject.SetActive (true);
		}	

		if (PlayerPrefs.GetInt ("LevelLock3") == 1) {
			Levels [2].gameObject.SetActive (true);
			Levels [2].transform.GetChild (1).gameObject.SetActive (false);
		} else {
			Levels [2].transform.GetChild (1).gameObject.SetActive (true);
		}	

		if (PlayerPrefs.GetInt ("LevelLock4") == 1) {
			Levels [3].gameObject.SetActive (true);
			Levels [3].transform.GetChild (1).gameObject.SetActive (false);
		} else {
			Levels [3].transform.GetChild (1).gameObject.SetActive (true);
		}	

		if (PlayerPrefs.GetInt ("LevelLock5") == 1) {
			Levels [4].gameObject.SetActive (true);
			Levels [4].transform.GetChild (1).gameObject.SetActive (false);
		} else {
			Levels [4].transform.GetChild (1).gameObject.SetActive (true);
		}	

		if (PlayerPrefs.GetInt ("LevelLock6") == 1) {
			Levels [5].gameObject.SetActive (true);
			Levels [5].transform.GetChild (1).gameObject.SetActive (false);
		} else {
			Levels [5].transform.GetChild (1).gameObject.SetActive (true);
		}	

		if (PlayerPrefs.GetInt ("LevelLock7") == 1) {
			Levels [6].gameObject.SetActive (true);
			Levels [6].transform.GetChild (1).gameObject.SetActive (false);
		} else {
			Levels [6].transform.GetChild (1).gameObject.SetActive (true);
		}	

		if (PlayerPrefs.GetInt ("LevelLock8") == 1) {
			Levels [7].gameObject.SetActive (true);
			Levels [7].transform.GetChild (1).gameObject.SetActive (false);
		} else {
			Levels [7].transform.GetChild (1).gameObject.SetActive (true);
		}	

		if (PlayerPrefs.GetInt ("LevelLock9") == 1) {
			Levels [8].gameObject.SetActive (true);
			Levels [8].transform.GetChild (1).gameObject.SetActive (false);
		} else {
			Levels [8].transform.GetChild (1).gameObject.SetActive (true);
		}	

		if (PlayerPrefs.GetInt ("LevelLock10") == 1) {
			Levels [9].gameObject.SetActive (true);
			Levels [9].transform.GetChild (1).gameObject.SetActive (false);
		} else {
			Levels [9].transform.GetChild (1).gameObject.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update (){
        // Both labels display the "HighScore" balance that purchases spend.
        highScore.text = string.Empty + PlayerPrefs.GetInt("HighScore");
        totalMoney.text = string.Empty + PlayerPrefs.GetInt("HighScore");

        PlayerPrefs.SetInt("HighScore",PlayerPrefs.GetInt("HighScore"));

		// Refreshed every frame so a purchase shows at once. Like Start, this covers slots 1 to 9,
		// so Levels must hold at least 10 entries.
		if (PlayerPrefs.GetInt ("LevelLock2") == 1) {
			Levels [1].gameObject.SetActive (true);
			Levels [1].transform.GetChild (1).gameObject.SetActive (false);
		} else {
			Levels [1].transform.GetChild (1).gameObject.SetActive (true);
		}	

		if (PlayerPrefs.GetInt ("LevelLock3") == 1) {
			Levels [2].gameObject.SetActive (true);
			Levels [2].transform.GetChild (1).gameObject.SetActive (false);
		} else {
			Levels [2].transform.GetChild (1).gameObject.SetActive (true);
		}	

		if (PlayerPrefs.GetInt ("LevelLock4") == 1) {
			Levels [3].gameObject.SetActive (true);
			Levels [3].transform.GetChild (1).gameObject.SetActive (false);
		} else {
			Levels [3].transform.GetChild (1).gameObject.SetActive (true);
		}	

		if (PlayerPrefs.GetInt ("LevelLock5") == 1) {
			Levels [4].gameObject.SetActive (true);
			Levels [4].transform.GetChild (1).gameObject.SetActive (false);
		} else {
			Levels [4].transform.GetChild (1).gameObject.SetActive (true);
		}	

		if (PlayerPrefs.GetInt ("LevelLock6") == 1) {
			Levels [5].gameObject.SetActive (true);
			Levels [5].transform.GetChild (1).gameObject.SetActive (false);
		} else {
			Levels [5].transform.GetChild (1).gameObject.SetActive (true);
		}	

		if (PlayerPrefs.GetInt ("LevelLock7") == 1) {
			Levels [6].gameObject.SetActive (true);
			Levels [6].transform.GetChild (1).gameObject.SetActive (false);
		} else {
			Levels [6].transform.GetChild (1).gameObject.SetActive (true);
		}	

		if (PlayerPrefs.GetInt ("LevelLock8") == 1) {
			Levels [7].gameObject.SetActive (true);
			Levels [7].transform.GetChild (1).gameObject.SetActive (false);
		} else {
			Levels [7].transform.GetChild (1).gameObject.SetActive (true);
		}	


		if (PlayerPrefs.GetInt ("LevelLock9") == 1) {
			Levels [8].gameObject.SetActive (true);
			Levels [8].transform.GetChild (1).gameObject.SetActive (false);
		} else {
			Levels [8].transform.GetChild (1).gameObject.SetActive (true);
		}	

		if (PlayerPrefs.GetInt ("LevelLock10") == 1) {
			Levels [9].gameObject.SetActive (true);
			Levels [9].transform.GetChild (1).gameObject.SetActive (false);
		} else {
			Levels [9].transform.GetChild (1).gameObject.SetActive (true);
		}
    }
	
	public void Mode()
	{
    }

	public void FreeRoamPlay()
	{
		// The overlay appears now and FreeRoam runs two seconds later; Invoke finds the method by
		// this string, so renaming FreeRoam breaks the call without a compile error.
		loading.SetActive(true);
		Invoke ("FreeRoam", 2);
	}
	public void  FreeRoam()
	{
        // Sets FreeMode to 1 and Level to 0 before loading the practice scene; CareerMode sets
        // FreeMode back to 0.
        PlayerPrefs.SetInt ("FreeMode", 1);
		PlayerPrefs.SetInt ("Level", 0);
		SceneManager.LoadScene ("PracticeRCC");
		Time.timeScale = 1;
	
	}



	public  void CareerModeLoad()
	{
        // The time scale is reset before scheduling so that the two-second Invoke delay can
        // elapse.
        Time.timeScale = 1;
		loading.SetActive(true);
		Invoke ("CareerMode", 2);
        
    }

	/// <summary>
	/// Opens the level panel instead of loading a scene, so career play starts only once a level
	/// button is pressed.
	/// </summary>
	public void  CareerMode()
	{
		Time.timeScale = 1;
        LevelPanel.SetActive(true);
        highScore.text = string.Empty + PlayerPrefs.GetInt ("HighScore").ToString ();
		PlayerPrefs.SetInt ("FreeMode", 0);
	}
	public void Level1play()
	{
		// Levels 1 to 5 wait two seconds behind the loading overlay before their level method
		// loads GamePlay.
		loading.SetActive(true);
        Invoke ("Level1", 2);
	}
    public void Level2play()
    {
		loading.SetActive(true);
        Invoke ("Level2",2);
    }

    public void Level3play()
    {
		loading.SetActive(true);
        Invoke ("Level3", 2);
    }

    public void Level4play()
    {
		loading.SetActive(true);
        Invoke ("Level4", 2);
    }

    public void Level5play()
    {
		loading.SetActive(true);

        Invoke ("Level5", 2);
    }

    public void Level6play()
    {
        // No delay here, because Level6 only opens envPanel; the overlay and delay come later in
        // environment.
        Level6();
    }

    public void Level7play()
    {
        Level7();
    }

    public void Level8play()
    {
        Level8();
    }

	public void Level9play()
	{
        Level9();
	}

	public void Level10play()
	{
        Level10();
	}






    //Levels according to env.
    public void Level1()
    {
        // Each of levels 1 to 5 writes its level number, target and reward, fixes Env at 1 and
        // loads GamePlay. Targets rise 200, 250, 300, 400, 500, and rewards rise from 150 to 350
        // in steps of 50.
        PlayerPrefs.SetInt("Level", 1);
        PlayerPrefs.SetInt("Target", 200);
        PlayerPrefs.SetInt("Reward", 150);
        PlayerPrefs.SetInt("Env", 1);

        SceneManager.LoadScene ("GamePlay");
		Time.timeScale = 1;

    }

    public void Level2()
    {

        PlayerPrefs.SetInt("Level", 2);
        PlayerPrefs.SetInt("Target", 250);
        PlayerPrefs.SetInt("Reward", 200);
        PlayerPrefs.SetInt("Env", 1);
        SceneManager.LoadScene ("GamePlay");
		Time.timeScale = 1;
	}

    public void Level3()
    {
        PlayerPrefs.SetInt("Level", 3);
        PlayerPrefs.SetInt("Target", 300);
        PlayerPrefs.SetInt("Reward", 250);
        PlayerPrefs.SetInt("Env", 1);
        SceneManager.LoadScene ("GamePlay");
		Time.timeScale = 1;
	}

    public void Level4()
    {
        PlayerPrefs.SetInt("Level", 4);
        PlayerPrefs.SetInt("Target", 400);
        PlayerPrefs.SetInt("Reward", 300);
        PlayerPrefs.SetInt("Env", 1);
          SceneManager.LoadScene ("GamePlay");
		Time.timeScale = 1;
	}

    public void Level5()
    {

        PlayerPrefs.SetInt("Level", 5);
        PlayerPrefs.SetInt("Target", 500);
        PlayerPrefs.SetInt("Reward", 350);
        PlayerPrefs.SetInt("Env", 1);
        SceneManager.LoadScene ("GamePlay");
		Time.timeScale = 1;
	}
    public void Level6()
    {
        // Levels 6 to 10 also store three position values and leave "Env" unset so that the
        // environment panel decides it.
        PlayerPrefs.SetInt("Level", 6);
        PlayerPrefs.SetInt("Target", 600);
        PlayerPrefs.SetInt("Reward", 400);

       PlayerPrefs.SetInt("position1", 300);
        PlayerPrefs.SetInt("position2", 200);
        PlayerPrefs.SetInt("position3", 100);
        // GamePlay is loaded later by environment(j) through gamePlay, after an environment is
        // chosen.
        envPanel.SetActive(true);
		Time.timeScale = 1;
	}

    public void Level7()
    {
        PlayerPrefs.SetInt("Level", 7);
        PlayerPrefs.SetInt("Target", 700);
        PlayerPrefs.SetInt("Reward", 500);
        
        PlayerPrefs.SetInt("position1", 300);
        PlayerPrefs.SetInt("position2", 200);
        PlayerPrefs.SetInt("position3", 100);
        envPanel.SetActive(true);
        Time.timeScale = 1;
    }

    public void Level8()
    {
        PlayerPrefs.SetInt("Level", 8);
        PlayerPrefs.SetInt("Target", 800);
        PlayerPrefs.SetInt("Reward", 800);
        
        PlayerPrefs.SetInt("position1", 400);
        PlayerPrefs.SetInt("position2", 300);
        PlayerPrefs.SetInt("position3", 200);
        envPanel.SetActive(true);
        Time.timeScale = 1;
    }

	public void Level9()
	{

        PlayerPrefs.SetInt("Level", 9);
		PlayerPrefs.SetInt("Target", 900);
		PlayerPrefs.SetInt("Reward", 800);
        
		PlayerPrefs.SetInt("position1", 400);
		PlayerPrefs.SetInt("position2", 300);
		PlayerPrefs.SetInt("position3", 200);
		envPanel.SetActive(true);
		Time.timeScale = 1;
	}

	public void Level10()
	{
        PlayerPrefs.SetInt("Level", 10);
		// Level10 keeps Level9's target and reward of 900 and 800 but raises the positions to 600,
		// 500 and 400.
		PlayerPrefs.SetInt("Target", 900);
		PlayerPrefs.SetInt("Reward", 800);
      
		PlayerPrefs.SetInt("position1", 600);
		PlayerPrefs.SetInt("position2", 500);
		PlayerPrefs.SetInt("position3", 400);
		envPanel.SetActive(true);
		Time.timeScale = 1;
	}




    public void Lock(int i)
    {

        index = i;
        coinsNo = NoCoins * index;

        CoinsShow.text = string.Empty + coinsNo.ToString();
        // The balance shown beside the price is the same "HighScore" value that Buy subtracts
        // from.
        CoinsTotal.text = string.Empty + PlayerPrefs.GetInt("HighScore");
        unlockPanel.SetActive(true);

        // Price and slot are persisted so that Buy, called later from the dialog, knows what to
        // charge and which slot to unlock.
        PlayerPrefs.SetInt("coins", coinsNo);
        PlayerPrefs.SetInt("index", index);


    }



    public void environment(int j)
    {

        // Any j other than 1 or 2 leaves the stored "Env" unchanged, so the previous choice
        // carries over.
        if (j == 1)
        {
            PlayerPrefs.SetInt("Env", 1);

        }
        else if (j == 2)
        {
            PlayerPrefs.SetInt("Env", 2);

        }
		loading.SetActive (true);
        // gamePlay runs after one second and is found by this name string.
        Invoke ("gamePlay",1);

    }

	public void gamePlay()
	{
		SceneManager.LoadScene("GamePlay");
		Time.timeScale = 1;
	}


    public void Buy()
    {
        // The price must not exceed the balance, and equal amounts pass, so a balance of 300 buys
        // a 300 slot and leaves 0. When the balance is short, nothing changes and the dialog stays
        // open.
        if (PlayerPrefs.GetInt("coins") <= PlayerPrefs.GetInt("HighScore"))
        {
            unlockPanel.SetActive(false);
            PlayerPrefs.SetInt("HighScore", (PlayerPrefs.GetInt("HighScore") - PlayerPrefs.GetInt("coins")));
            // Only the lock marker is hidden here; Update activates the slot object on a later
            // frame once the matching key is set below.
            Levels[PlayerPrefs.GetInt("index")].transform.GetChild(1).gameObject.SetActive(false);

            // Slot index i maps to key "LevelLock(i+1)", the same mapping that Start and Update
            // read.
            if (PlayerPrefs.GetInt("index") == 1)
            {
                PlayerPrefs.SetInt("LevelLock2", 1);
            }

            else if (PlayerPrefs.GetInt("index") == 2)
            {
                PlayerPrefs.SetInt("LevelLock3", 1);
            }

            else if (PlayerPrefs.GetInt("index") == 3)
            {
                PlayerPrefs.SetInt("LevelLock4", 1);
            }
            else if (PlayerPrefs.GetInt("index") == 4)
            {
                PlayerPrefs.SetInt("LevelLock5", 1);
            }
            else if (PlayerPrefs.GetInt("index") == 5)
            {
                PlayerPrefs.SetInt("LevelLock6", 1);
            }

            else if (PlayerPrefs.GetInt("index") == 6)
            {
                PlayerPrefs.SetInt("LevelLock7", 1);
            }
            else if (PlayerPrefs.GetInt("index") == 7)
            {
                PlayerPrefs.SetInt("LevelLock8", 1);
            }
            else if (PlayerPrefs.GetInt("index") == 8)
            {
                PlayerPrefs.SetInt("LevelLock9", 1);
            }
            else if (PlayerPrefs.GetInt("index") == 9)
            {
                PlayerPrefs.SetInt("LevelLock10", 1);
            }
        }

    }
    public void backToPanel()
    {
        // Only requests a video ad; no panel is changed here.
        AdManager.VideoAds();
    }

	public void ToPanel2()
	{
		LevelPanel.SetActive (true);
	}
	
    public void ToVehicleSelection()
    {
		// The video ad is requested before the scene change.
		AdManager.VideoAds();
		SceneManager.LoadScene("VehicleSelection");
    }
    public void vehicleSelect()
    {
        PlayerPrefs.SetInt("HighScore", PlayerPrefs.GetInt("HighScore"));
        SceneManager.LoadScene("VehicleSelection");
    }
}
