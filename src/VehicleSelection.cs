/*
 * Runs a car-selection screen. Right and Left step index through the children of vehicles, price
 * the shown car at 500 coins per step, and move the stored SelectedCar by the same step. The coin
 * balance lives in the HighScore preference. unlock spends it and writes a purchase flag, Car2 to
 * Car6, for SelectedCar 1 to 5. Start, Update, Right and Left all read that flag to switch buttons
 * between child 0 (unlocked) and child 1 (locked) and to show or hide LockImage, with car 0
 * treated as unlocked. unlockPanelShow pauses time, and close or a successful unlock restores it;
 * selectPlay waits two seconds, then select saves index as SelectedCar and loads the Levels scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class VehicleSelection : MonoBehaviour
{
    /// <summary>
    /// Displays the HighScore preference, which this screen uses as the spendable coin balance.
    /// </summary>
    public Text TotalCoins;
    /// <summary>
    /// Parent whose children are the cars, one per index. Right can raise index to 4, so at least
    /// five children are expected. Right and Left deactivate the child at the old index and
    /// activate the one at the new index.
    /// </summary>
    public GameObject vehicles;
    /// <summary>
    /// Position of the shown car, kept between 0 and 4 by the guards in Right and Left; it moves in
    /// step with the stored SelectedCar.
    /// </summary>
    public int index;
    public GameObject modePanel;
    public Text coins;
    /// <summary>
    /// Price of the shown car, recomputed as 500 * index on each step, e.g. index 3 costs 1500;
    /// unlock compares it with the balance.
    /// </summary>
    public int coinsNeed;
    public bool isUnlock;
    /// <summary>
    /// Child 0 is shown when the current car is unlocked, child 1 when it is locked.
    /// </summary>
    public GameObject buttons;
    public GameObject loading;
    /// <summary>
    /// Purchase panel opened by unlockPanelShow; coinsShow on it repeats coinsNeed.
    /// </summary>
    public GameObject unlockPanel;
    public Text coinsShow;
    /// <summary>
    /// Overlay shown for a locked car and hidden for an unlocked one.
    /// </summary>
    public GameObject LockImage;
    /// <summary>
    /// Navigation buttons; Update shows or hides them from index every frame.
    /// </summary>
    public GameObject rigtBtn, leftBtn;

    /// <summary>
    /// Writes 0 to SelectedCar before Start reads it, so the screen opens on car 0.
    /// </summary>
    void Awake()
    {
        PlayerPrefs.SetInt("SelectedCar", 0);
    }

    void Start()
    {
        // Time.timeScale is global and unlockPanelShow sets it to 0, so it is reset when this
        // screen starts.
        Time.timeScale = 1;
        // Writes HighScore back with its own value; GetInt returns 0 for a missing key, so this
        // stores 0 when no balance exists yet.
        PlayerPrefs.SetInt("HighScore", PlayerPrefs.GetInt("HighScore"));
        TotalCoins.text = "" + PlayerPrefs.GetInt("HighScore").ToString();
        // Shows the first car, matching the SelectedCar value of 0 written in Awake.
        vehicles.transform.GetChild(0).gameObject.SetActive(true);

        // Car 0 needs no purchase, so this branch gives it the unlocked buttons and no lock
        // overlay.
        if (PlayerPrefs.GetInt("SelectedCar") == 0)
        {
            buttons.transform.GetChild(0).gameObject.SetActive(true);
            buttons.transform.GetChild(1).gameObject.SetActive(false);
            LockImage.gameObject.SetActive(false);
        }

        // For SelectedCar n from 1 to 5 the flag key is Car(n+1), with 1 meaning bought; e.g.
        // SelectedCar 2 reads Car3. A missing key reads as 0, so that car counts as locked.
        if (PlayerPrefs.GetInt("SelectedCar") == 1)
        {
            if (PlayerPrefs.GetInt("Car2") == 1)
            {
                buttons.transform.GetChild(0).gameObject.SetActive(true);
                buttons.transform.GetChild(1).gameObject.SetActive(false);
                LockImage.gameObject.SetActive(false);
            }

            else
            {
                buttons.transform.GetChild(0).gameObject.SetActive(false);
                buttons.transform.GetChild(1).gameObject.SetActive(true);
                LockImage.gameObject.SetActive(true);
            }

        }
        else if (PlayerPrefs.GetInt("SelectedCar") == 2)
        {
            if (PlayerPrefs.GetInt("Car3") == 1)
            {
                buttons.transform.GetChild(0).gameObject.SetActive(true);
                buttons.transform.GetChild(1).gameObject.SetActive(false);
                LockImage.gameObject.SetActive(false);
            }

            else
            {
                buttons.transform.GetChild(0).gameObject.SetActive(false);
                buttons.transform.GetChild(1).gameObject.SetActive(true);
                LockImage.gameObject.SetActive(true);
            }
        }
        else if (PlayerPrefs.GetInt("SelectedCar") == 3)
        {
            if (PlayerPrefs.GetInt("Car4") == 1)
            {
                buttons.transform.GetChild(0).gameObject.SetActive(true);
                buttons.transform.GetChild(1).gameObject.SetActive(false);
                LockImage.gameObject.SetActive(false);
            }

            else
            {
                buttons.transform.GetChild(0).gameObject.SetActive(false);
                buttons.transform.GetChild(1).gameObject.SetActive(true);
                LockImage.gameObject.SetActive(true);
            }
        }
        else if (PlayerPrefs.GetInt("SelectedCar") == 4)
        {
            if (PlayerPrefs.GetInt("Car5") == 1)
            {
                buttons.transform.GetChild(0).gameObject.SetActive(true);
                buttons.transform.GetChild(1).gameObject.SetActive(false);
                LockImage.gameObject.SetActive(false);
            }

            else
            {
                buttons.transform.GetChild(0).gameObject.SetActive(false);
                buttons.transform.GetChild(1).gameObject.SetActive(true);
                LockImage.gameObject.SetActive(true);
            }
        }
        else if (PlayerPrefs.GetInt("SelectedCar") == 5)
        {
            if (PlayerPrefs.GetInt("Car6") == 1)
            {
                buttons.transform.GetChild(0).gameObject.SetActive(true);
                buttons.transform.GetChild(1).gameObject.SetActive(false);
                LockImage.gameObject.SetActive(false);
            }

            else
            {
                buttons.transform.GetChild(0).gameObject.SetActive(false);
                buttons.transform.GetChild(1).gameObject.SetActive(true);
                LockImage.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Rebuilds navigation and lock state every frame from index and the stored preferences, so a
    /// purchase made by unlock shows up on the next frame without extra calls.
    /// </summary>
    void Update()
    {
        // Both arrows start visible and the checks below hide at most one: index 4 hides the right
        // arrow, index 0 hides the left, and 1 to 3 leave both shown.
        rigtBtn.SetActive(true);
        leftBtn.SetActive(true);

        if (index > 3)
        {
            rigtBtn.SetActive(false);
        }
        else if(index == 0)
        {
            leftBtn.SetActive(false);
            rigtBtn.SetActive(true);
        }
        else if(index > 0)
        {
            leftBtn.SetActive(true);
        }
        else if(index <= 3)
        {
            leftBtn.SetActive(true);
        }

        // Shows the overlay for any SelectedCar other than 0. The per-car checks that follow
        // override this for 0 through 5 in the same frame, so it only stands for values outside
        // that range.
        if (PlayerPrefs.GetInt("SelectedCar") == 0)
        {
            LockImage.gameObject.SetActive(false);
        }
        else
        {
            LockImage.gameObject.SetActive(true);
        }
            

        // Refreshes the balance text each frame so it reflects any spend made by unlock.
        TotalCoins.text = "" + PlayerPrefs.GetInt("HighScore").ToString();

        // Car 0 is free, so index 0 marks isUnlock true.
        if (index == 0)
        {
            isUnlock = true;
        }

        // Repeats the Start logic. This is also what restores the unlocked buttons after Left
        // steps down to car 0, since Left has no branch for SelectedCar 0.
        if (PlayerPrefs.GetInt("SelectedCar") == 0)
        {
            buttons.transform.GetChild(0).gameObject.SetActive(true);
            buttons.transform.GetChild(1).gameObject.SetActive(false);
            LockImage.gameObject.SetActive(false);
        }

        if (PlayerPrefs.GetInt("SelectedCar") == 1)
        {
            if (PlayerPrefs.GetInt("Car2") == 1)
            {
                buttons.transform.GetChild(0).gameObject.SetActive(true);
                buttons.transform.GetChild(1).gameObject.SetActive(false);
                LockImage.gameObject.SetActive(false);
            }

            else
            {
                buttons.transform.GetChild(0).gameObject.SetActive(false);
                buttons.transform.GetChild(1).gameObject.SetActive(true);
                LockImage.gameObject.SetActive(true);
            }

        }
        else if (PlayerPrefs.GetInt("SelectedCar") == 2)
        {
            if (PlayerPrefs.GetInt("Car3") == 1)
            {
                buttons.transform.GetChild(0).gameObject.SetActive(true);
                buttons.transform.GetChild(1).gameObject.SetActive(false);
                LockImage.gameObject.SetActive(false);
            }

            else
            {
                buttons.transform.GetChild(0).gameObject.SetActive(false);
                buttons.transform.GetChild(1).gameObject.SetActive(true);
                LockImage.gameObject.SetActive(true);
            }
        }
        else if (PlayerPrefs.GetInt("SelectedCar") == 3)
        {
            if (PlayerPrefs.GetInt("Car4") == 1)
            {
                buttons.transform.GetChild(0).gameObject.SetActive(true);
                buttons.transform.GetChild(1).gameObject.SetActive(false);
                LockImage.gameObject.SetActive(false);
            }

            else
            {
                buttons.transform.GetChild(0).gameObject.SetActive(false);
                buttons.transform.GetChild(1).gameObject.SetActive(true);
                LockImage.gameObject.SetActive(true);
            }
        }
        else if (PlayerPrefs.GetInt("SelectedCar") == 4)
        {
            if (PlayerPrefs.GetInt("Car5") == 1)
            {
                buttons.transform.GetChild(0).gameObject.SetActive(true);
                buttons.transform.GetChild(1).gameObject.SetActive(false);
                LockImage.gameObject.SetActive(false);
            }

            else
            {
                buttons.transform.GetChild(0).gameObject.SetActive(false);
                buttons.transform.GetChild(1).gameObject.SetActive(true);
                LockImage.gameObject.SetActive(true);
            }
        }
        else if (PlayerPrefs.GetInt("SelectedCar") == 5)
        {
            if (PlayerPrefs.GetInt("Car6") == 1)
            {
                buttons.transform.GetChild(0).gameObject.SetActive(true);
                buttons.transform.GetChild(1).gameObject.SetActive(false);
                LockImage.gameObject.SetActive(false);
            }

            else
            {
                buttons.transform.GetChild(0).gameObject.SetActive(false);
                buttons.transform.GetChild(1).gameObject.SetActive(true);
                LockImage.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Steps to the next car. The guard index &lt;= 3 lets index reach at most 4. The old child is
    /// hidden before index changes, so the correct one is deactivated. The price becomes 500 per
    /// step, e.g. moving from 1 to 2 sets coinsNeed to 1000.
    /// </summary>
    public void Right()
    {
        if (index <= 3)
        {
            vehicles.transform.GetChild(index).gameObject.SetActive(false);
            index = index + 1;
            vehicles.transform.GetChild(index).gameObject.SetActive(true);
            coinsNeed = 500 * index;
            coins.text = "" + coinsNeed.ToString();

            // SelectedCar is incremented rather than set from index, so it matches index as long
            // as both start equal, since every step changes both by one.
            PlayerPrefs.SetInt("SelectedCar", PlayerPrefs.GetInt("SelectedCar") + 1);

            // Chooses the buttons and lock overlay from the Car(n+1) flag of the new selection,
            // the same mapping used in Start and Update.
            if (PlayerPrefs.GetInt("SelectedCar") == 1)
            {
                if (PlayerPrefs.GetInt("Car2") == 1)
                {
                    buttons.transform.GetChild(0).gameObject.SetActive(true);
                    buttons.transform.GetChild(1).gameObject.SetActive(false);
                    LockImage.gameObject.SetActive(false);
                }

                else
                {
                    buttons.transform.GetChild(0).gameObject.SetActive(false);
                    buttons.transform.GetChild(1).gameObject.SetActive(true);
                    LockImage.gameObject.SetActive(true);
                }
            }
            else if (PlayerPrefs.GetInt("SelectedCar") == 2)
            {
                if (PlayerPrefs.GetInt("Car3") == 1)
                {
                    buttons.transform.GetChild(0).gameObject.SetActive(true);
                    buttons.transform.GetChild(1).gameObject.SetActive(false);
                    LockImage.gameObject.SetActive(false);
                }

                else
                {
                    buttons.transform.GetChild(0).gameObject.SetActive(false);
                    buttons.transform.GetChild(1).gameObject.SetActive(true);
                    LockImage.gameObject.SetActive(true);
                }
            }
            else if (PlayerPrefs.GetInt("SelectedCar") == 3)
            {
                if (PlayerPrefs.GetInt("Car4") == 1)
                {
                    buttons.transform.GetChild(0).gameObject.SetActive(true);
                    buttons.transform.GetChild(1).gameObject.SetActive(false);
                    LockImage.gameObject.SetActive(false);
                }

                else
                {
                    buttons.transform.GetChild(0).gameObject.SetActive(false);
                    buttons.transform.GetChild(1).gameObject.SetActive(true);
                    LockImage.gameObject.SetActive(true);
                }
            }
            else if (PlayerPrefs.GetInt("SelectedCar") == 4)
            {
                if (PlayerPrefs.GetInt("Car5") == 1)
                {
                    buttons.transform.GetChild(0).gameObject.SetActive(true);
                    buttons.transform.GetChild(1).gameObject.SetActive(false);
                    LockImage.gameObject.SetActive(false);
                }

                else
                {
                    buttons.transform.GetChild(0).gameObject.SetActive(false);
                    buttons.transform.GetChild(1).gameObject.SetActive(true);
                    LockImage.gameObject.SetActive(true);
                }
            }
            else if (PlayerPrefs.GetInt("SelectedCar") == 5)
            {
                if (PlayerPrefs.GetInt("Car6") == 1)
                {
                    buttons.transform.GetChild(0).gameObject.SetActive(true);
                    buttons.transform.GetChild(1).gameObject.SetActive(false);
                    LockImage.gameObject.SetActive(false);
                }

                else
                {
                    buttons.transform.GetChild(0).gameObject.SetActive(false);
                    buttons.transform.GetChild(1).gameObject.SetActive(true);
                    LockImage.gameObject.SetActive(true);
                }
            }

            // Clears isUnlock for the newly shown car; Update sets it again only when index is 0.
            isUnlock = false;
        }
        else
        {
            // At index 4 the button is hidden here; Update also hides it each frame while index is
            // above 3.
            rigtBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Mirror of Right. The guard index &gt; 0 keeps index from going below 0. Stepping from 2 to 1
    /// drops coinsNeed from 1000 to 500, and at index 0 the price is 0.
    /// </summary>
    public void Left()
    {
        if (index > 0)
        {
            vehicles.transform.GetChild(index).gameObject.SetActive(false);
            index = index - 1;
            vehicles.transform.GetChild(index).gameObject.SetActive(true);
            coinsNeed = 500 * index;
            coins.text = "" +coinsNeed.ToString();

            // Decrements SelectedCar to keep it in step with index. Reaching 0 matches none of the
            // branches below, so the buttons for car 0 are set by Update.
            PlayerPrefs.SetInt("SelectedCar", PlayerPrefs.GetInt("SelectedCar") - 1);

            if (PlayerPrefs.GetInt("SelectedCar") == 1)
            {
                if (PlayerPrefs.GetInt("Car2") == 1)
                {
                    buttons.transform.GetChild(0).gameObject.SetActive(true);
                    buttons.transform.GetChild(1).gameObject.SetActive(false);
                    LockImage.gameObject.SetActive(false);
                }

                else
                {
                    buttons.transform.GetChild(0).gameObject.SetActive(false);
                    buttons.transform.GetChild(1).gameObject.SetActive(true);
                    LockImage.gameObject.SetActive(true);
                }
            }
            else if (PlayerPrefs.GetInt("SelectedCar") == 2)
            {
                if (PlayerPrefs.GetInt("Car3") == 1)
                {
                    buttons.transform.GetChild(0).gameObject.SetActive(true);
                    buttons.transform.GetChild(1).gameObject.SetActive(false);
                    LockImage.gameObject.SetActive(false);
                }

                else
                {
                    buttons.transform.GetChild(0).gameObject.SetActive(false);
                    buttons.transform.GetChild(1).gameObject.SetActive(true);
                    LockImage.gameObject.SetActive(true);
                }
            }
            else if (PlayerPrefs.GetInt("SelectedCar") == 3)
            {
                if (PlayerPrefs.GetInt("Car4") == 1)
                {
                    buttons.transform.GetChild(0).gameObject.SetActive(true);
                    buttons.transform.GetChild(1).gameObject.SetActive(false);
                    LockImage.gameObject.SetActive(false);
                }

                else
                {
                    buttons.transform.GetChild(0).gameObject.SetActive(false);
                    buttons.transform.GetChild(1).gameObject.SetActive(true);
                    LockImage.gameObject.SetActive(true);
                }
            }
            else if (PlayerPrefs.GetInt("SelectedCar") == 4)
            {
                if (PlayerPrefs.GetInt("Car5") == 1)
                {
                    buttons.transform.GetChild(0).gameObject.SetActive(true);
                    buttons.transform.GetChild(1).gameObject.SetActive(false);
                    LockImage.gameObject.SetActive(false);
                }

                else
                {
                    buttons.transform.GetChild(0).gameObject.SetActive(false);
                    buttons.transform.GetChild(1).gameObject.SetActive(true);
                    LockImage.gameObject.SetActive(true);
                }
            }
            else if (PlayerPrefs.GetInt("SelectedCar") == 5)
            {
                if (PlayerPrefs.GetInt("Car6") == 1)
                {
                    buttons.transform.GetChild(0).gameObject.SetActive(true);
                    buttons.transform.GetChild(1).gameObject.SetActive(false);
                    LockImage.gameObject.SetActive(false);
                }

                else
                {
                    buttons.transform.GetChild(0).gameObject.SetActive(false);
                    buttons.transform.GetChild(1).gameObject.SetActive(true);
                    LockImage.gameObject.SetActive(true);
                }
            }

            // Clears isUnlock for the newly shown car, as in Right.
            isUnlock = false;
        }
        else
        {
            // At index 0 the left button is hidden here; Update hides it again each frame.
            leftBtn.SetActive(false);
        }
    }



    /// <summary>
    /// Opens the purchase panel with the current price and sets Time.timeScale to 0. This stops
    /// scaled-time work such as Invoke timers until close or a successful unlock sets it back to 1.
    /// </summary>
    public void unlockPanelShow()
    {
        unlockPanel.SetActive(true);
        coinsShow.text = "" + coinsNeed.ToString();

        Time.timeScale = 0;
    }

    /// <summary>
    /// Only restores Time.timeScale; it leaves unlockPanel's active state unchanged.
    /// </summary>
    public void close()
    {
        Time.timeScale = 1;
    }

    /// <summary>
    /// Buys the shown car when the balance covers coinsNeed. E.g. with 1200 coins and SelectedCar 2
    /// (price 1000), the balance becomes 200 and Car3 is set to 1, which Update then shows as
    /// unlocked. When the balance is short, the panel stays open and time stays paused.
    /// </summary>
    public void unlock()
    {
        if (coinsNeed <= PlayerPrefs.GetInt("HighScore"))
        {
            Time.timeScale = 1;
            unlockPanel.SetActive(false);
            // The balance check above keeps the stored result at 0 or more.
            PlayerPrefs.SetInt("HighScore", PlayerPrefs.GetInt("HighScore") - coinsNeed);
            TotalCoins.text = "" + PlayerPrefs.GetInt("HighScore").ToString();

            // The flag key is chosen by the stored SelectedCar while the price came from index;
            // the two agree because Right and Left move them together.
            if (PlayerPrefs.GetInt("SelectedCar") == 1)
            {
                PlayerPrefs.SetInt("Car2", 1);
            }
            else if (PlayerPrefs.GetInt("SelectedCar") == 2)
            {
                PlayerPrefs.SetInt("Car3", 1);
            }
            else if (PlayerPrefs.GetInt("SelectedCar") == 3)
            {
                PlayerPrefs.SetInt("Car4", 1);
            }
            else if (PlayerPrefs.GetInt("SelectedCar") == 4)
            {
                PlayerPrefs.SetInt("Car5", 1);
            }
            else if (PlayerPrefs.GetInt("SelectedCar") == 5)
            {
                PlayerPrefs.SetInt("Car6", 1);
            }
        }

        // isUnlock is set true whether or not the purchase went through.
        isUnlock = true;
    }

    /// <summary>
    /// Hides the current car, shows the loading object and calls select by name after 2 seconds.
    /// Invoke uses scaled time, so the delay only runs while Time.timeScale is above 0, and
    /// renaming select breaks the call.
    /// </summary>
    public void selectPlay()
    {
        vehicles.transform.GetChild(index).gameObject.SetActive(false);
        loading.SetActive(true);
        Invoke("select", 2);
    }

    /// <summary>
    /// Overwrites SelectedCar with index so the stored value names the car on screen. It then loads
    /// the Levels scene and restores normal time; the scene switch completes after this method
    /// returns, so the last line still runs.
    /// </summary>
    public void select()
    {
        PlayerPrefs.SetInt("SelectedCar", index);
        SceneManager.LoadScene("Levels");
        Time.timeScale = 1;
    }

    /// <summary>
    /// Calls AdManager.VideoAds first, then loads the Mainmenu scene, leaving SelectedCar and
    /// Time.timeScale as they are.
    /// </summary>
    public void back()
    {
        AdManager.VideoAds();
        SceneManager.LoadScene("Mainmenu");
    }
}
