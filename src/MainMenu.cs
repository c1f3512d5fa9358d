/*
 * Runs the main menu: a splash hides after three seconds, and on start audio is unmuted and a
 * banner ad is shown. Buttons mute or unmute sound, open store links and quit. They also load
 * VehicleSelection, either after a one-second delay or asynchronously with a progress slider.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

using System.Collections;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{


    public GameObject volume;
    public AudioSource audio;
    public GameObject loadingPanel;
    public GameObject splash;
    public Slider slide;


    void Awake()
    {
        // splashCall is found by name, so renaming it stops the splash from hiding.
        Invoke("splashCall", 3);

    }

    public void splashCall()
    {
        splash.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        audio = GetComponent<AudioSource>();

        Time.timeScale = 1;

        AudioListener.volume = 1;
        ConsoliAds.Instance.ShowBanner(0);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void playLoading()
    {
        loadingPanel.SetActive(true);
        Invoke("Play", 1);
    }

    public void Play()
    {
        SceneManager.LoadScene("VehicleSelection");
    }

    public void VehicleSelection()
    {
        SceneManager.LoadScene("VehicleSelection");
    }
    public void VolumeOff()
    {
        // The child at index 0 of volume marks the muted state, and VolumeOn hides it again.
        volume.transform.GetChild(0).gameObject.SetActive(true);
        AudioListener.volume = 0;
    }


    public void VolumeOn()
    {
        volume.transform.GetChild(0).gameObject.SetActive(false);
        AudioListener.volume = 1;
    }


    public void Exit()
    {
        Application.Quit();

    }

    public void More()
    {
        Application.OpenURL(ConsoliAds.Instance.MoreFunURL());

    }

    public void RateUs()
    {
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());

    }
    AsyncOperation async;


    public void loadingScreenExample()
    {
        StartCoroutine(loadingScreen());
    }
    private IEnumerator loadingScreen()
    {
        loadingPanel.SetActive(true);
        async = SceneManager.LoadSceneAsync("VehicleSelection");
        // While activation is blocked, progress holds at 0.9. The loop then fills the slider and
        // allows the switch, after which isDone ends the loop.
        async.allowSceneActivation = false;

        
        while (!async.isDone)
        {

            slide.value = async.progress;
            if (async.progress == 0.9f)
            {
                slide.value = 1f;
                async.allowSceneActivation = true;
            }

            yield return null;
        }
    }
}
