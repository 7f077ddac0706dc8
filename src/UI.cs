/*
 * Controls the gameplay overlay: it registers as the shared UI instance, refreshes the target
 * counters every frame, and handles pause, resume, restart, next-level, main-menu and rating
 * buttons, each playing a click sound first. PlayerHealth and TimeCounter use its fail panel and
 * audio.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI : MonoBehaviour
{
    public GameObject pausePanel;
    public GameObject winPanel;
    public GameObject failPanel;
    [HideInInspector]public GameObject ratePanel;
    public GameObject pauseButton;
    public Text t_Targets;
    public Text targetDestroyed;
    public static UI ui_Intance;
    public AudioClip levelCom_Sound;
    public AudioClip levelFail_Sound;
    public AudioClip clickSound;
    public AudioClip attackSound;
    [HideInInspector]public AudioSource audio;
    private bool isPlaying = true;
    // Use this for initialization
    void Start ()
    {
        // Only the first instance becomes ui_Intance; audio is fetched here, so onClick and every
        // handler need Start to have run.
        if (ui_Intance == null)
        {
            ui_Intance = this;
        }
        pauseButton.SetActive(true);
        pausePanel.SetActive(false);
        winPanel.SetActive(false);
        failPanel.SetActive(false);
        audio = GetComponent<AudioSource>();
    }

    public void Update()
    {    
        t_Targets.text = "/ " + LevelSelections.totel_Target;
        targetDestroyed.text = LevelSelections.pick_Target + "";
    }

    public void onPause()
    {
        GamePlaySound.audio_Instance.Audio.Pause();
        onClick();
        // Time scale 0 freezes physics and scaled timers while the panel shows; onResume sets it
        // back to 1.
        Time.timeScale = 0f;
        pauseButton.SetActive(false);
        pausePanel.SetActive(true);
        AdsNetwork.ShowNonIncentiveAd("chartboost");
    }

    public void onMainMenu()
    {
        onClick();
        // Time scale is global and survives scene loads, so it is reset before leaving; the static
        // pick_Target is cleared so the next run counts from zero.
        Time.timeScale = 1f;
        LevelSelections.pick_Target = 0;
        SceneManager.LoadScene("Main");
        AdsNetwork.ShowNonIncentiveAd("unity");
    }

    public void onResume()
    {
        onClick();
        GamePlaySound.audio_Instance.Audio.UnPause();
        Time.timeScale = 1f;
        pauseButton.SetActive(true);
        pausePanel.SetActive(false);
    }

    public void onRestart()
    {
        onClick();
        Time.timeScale = 1f;
        LevelSelections.pick_Target = 0;
        Application.LoadLevel("GamesPlay");
        AdsNetwork.ShowNonIncentiveAd("facebook");
    }

    public void onNext()
    {
        onClick();
        Time.timeScale = 1f;
        // GetInt defaults to 0, so the first call saves 1; TimeCounter reads this id to choose the
        // level's time limit.
        PlayerPrefs.SetInt("LevelId", PlayerPrefs.GetInt("LevelId") + 1);
        SceneManager.LoadScene("LevelsSelection");
    }

    public void onLater()
    {
        onClick();
        ratePanel.SetActive(false);
    }

    public void onRate()
    {
        onClick();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.actiongame");
    }

    public void onClick()
    {
        audio.PlayOneShot(clickSound);
    }
}
