/*
 * Handles the racer's trigger contacts: crossing a "finish" trigger ends the race, and
 * "word1"–"word5" pickups reveal letters of a word. On finish, the object tagged Player shows the
 * level-complete UI, sets audio volume to 0, sets "volPause" and stops time. On levels 1–5 it adds
 * the "Reward" score only if "pick" was set by word pickups; on other levels it raises the
 * "position" stored in PlayerPrefs and pays that place's reward. Opponents that finish earlier
 * raise that same "position" value.
 */
using UnityEngine;
using UnityEngine.UI;

public class playerController : MonoBehaviour {

	public GameObject character;
	public GameObject ragDoll;
	public GameObject PlayerCars;
	public GameObject bike;
	public GameObject levelComplete;
	public GameObject positionPanel;
	public GameObject rewardPanel;
	public ScoreManager sm;
	public GameObject[] words;
	public Text pos;
	public Text rewardText;
	public Text posReward;
	/// <summary>
	/// Counts finish crossings by this object; used only for log output.
	/// </summary>
	public int i;
	/// <summary>
	/// Next child of the word object to reveal. It starts at 1, so child 0 is never revealed by a
	/// pickup, and the same counter is used by all five word tags.
	/// </summary>
	public int index=1;

	void Start () {

	}

	// Update is called once per frame
	void Update () {
		PlayerPrefs.SetInt ("position", PlayerPrefs.GetInt ("position"));
	}

	void OnCollisionEnter(Collision other){
		if(other.gameObject.tag=="Player"){
		}
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "finish") {
			i = i + 1;
			if(gameObject.tag=="Player"){
				// On these levels no place is ranked, and the reward depends only on the "pick"
				// flag.
				if (PlayerPrefs.GetInt ("Level") == 1 || PlayerPrefs.GetInt ("Level") == 2 || PlayerPrefs.GetInt ("Level") == 3 || PlayerPrefs.GetInt ("Level") == 4 || PlayerPrefs.GetInt ("Level") == 5) {
					levelComplete.SetActive (true);
					AudioListener.volume = 0;
					PlayerPrefs.SetInt ("volPause", 1);
					Time.timeScale = 0;
					if (PlayerPrefs.GetInt ("pick") == 1) {
						sm.addScore (PlayerPrefs.GetInt ("Reward"));
						rewardText.text = string.Empty + PlayerPrefs.GetInt ("Reward").ToString();
						rewardPanel.SetActive (true);
					}
				} else {
					print (i);
					// Opponents that crossed first raised this value already. For example, with 2
					// opponents ahead it goes from 2 to 3, so the "position3" reward is paid.
					PlayerPrefs.SetInt ("position", PlayerPrefs.GetInt ("position") + 1);
					Debug.Log ("P" + i);
					pos.text = "Position  " + PlayerPrefs.GetInt ("position").ToString ();
					if(PlayerPrefs.GetInt("position")==1){
						sm.addScore (PlayerPrefs.GetInt ("position1"));
						posReward.text = "REWARD  " + PlayerPrefs.GetInt ("position1").ToString ();
					}else if(PlayerPrefs.GetInt("position")==2){
						sm.addScore (PlayerPrefs.GetInt ("position2"));
						posReward.text = "REWARD  " + PlayerPrefs.GetInt ("position2").ToString ();
					}else if(PlayerPrefs.GetInt("position")==3){
						sm.addScore (PlayerPrefs.GetInt ("position3"));
						posReward.text = "REWARD  " + PlayerPrefs.GetInt ("position3").ToString ();

					}
					levelComplete.SetActive (true);

					positionPanel.SetActive (true);
					AudioListener.volume = 0;
					PlayerPrefs.SetInt ("volPause", 1);
					Time.timeScale = 0;
				}
			}else if(gameObject.tag=="opponent"){
				PlayerPrefs.SetInt ("position", PlayerPrefs.GetInt ("position") + 1);
				// Untagging means later finish triggers match neither tag, so this opponent raises
				// the position only once.
				gameObject.tag = "Untagged";
			}

		}else if(other.gameObject.tag=="word1"){
			// Reveals children 1–5 over five pickups. "pick" is set on the fourth pickup, when
			// index is 4.
			if (index < 6) {
				other.gameObject.SetActive (false);
				words [0].transform.GetChild (index).gameObject.SetActive(true);
				if (index == 4) {
					PlayerPrefs.SetInt ("pick", 1);
				} 
				index = index + 1;
			}
		}else if(other.gameObject.tag=="word2"){
			// Reveals children 1–4, and sets "pick" when child 3 is shown.
			if (index < 5) {
				other.gameObject.SetActive (false);
				words [1].transform.GetChild (index).gameObject.SetActive(true);
				if (index == 3) {
					PlayerPrefs.SetInt ("pick", 1);
				} 
				index = index + 1;
			}
		}else if(other.gameObject.tag=="word3"){
			if (index < 6) {
				Debug.Log ("word3");
				other.gameObject.SetActive (false);
				words [2].transform.GetChild (index).gameObject.SetActive(true);
				if (index == 4) {
					PlayerPrefs.SetInt ("pick", 1);
				} 
				index = index + 1;
			}
		}else if(other.gameObject.tag=="word4"){
			// Reveals children 1–8, and sets "pick" when child 7 is shown.
			if (index < 9) {
				other.gameObject.SetActive (false);
				words [3].transform.GetChild (index).gameObject.SetActive(true);
				if (index == 7) {
					PlayerPrefs.SetInt ("pick", 1);
				} 
				index = index + 1;
			}
		}else if(other.gameObject.tag=="word5"){
			if (index < 9) {
				other.gameObject.SetActive (false);
				words [4].transform.GetChild (index).gameObject.SetActive(true);
				if (index == 7) {
					PlayerPrefs.SetInt ("pick", 1);
				} 
				index = index + 1;
			}
		}
	}
}
