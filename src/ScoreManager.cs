/*
 * Keeps a per-instance score and mirrors each change into the persisted "HighScore" total, which
 * LevelSelection spends as its unlock balance.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScoreManager : MonoBehaviour {
	public int currentScore;
    public Text Score;
    public Text hScore;
	public Text target;
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    
    
   


    public void addScore(int AddScoreValue)
    {
    
       currentScore= currentScore + AddScoreValue;
       
        PlayerPrefs.SetInt("HighScore", PlayerPrefs.GetInt("HighScore") + AddScoreValue);
    }
	public void minusScore(int minus)
	{

		// Only the persisted total is lowered; currentScore is left unchanged.
		PlayerPrefs.SetInt("HighScore", PlayerPrefs.GetInt("HighScore") - minus);
	}
}
