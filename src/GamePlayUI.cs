/*
 * Holds the gameplay screen's button handlers: pause and resume, restarts, returns to the menu,
 * the objective and rate prompts, and many buttons that open store pages. Every handler first
 * plays the button sound, but only if SoundManager.instance exists. Handlers that leave the scene
 * set Time.timeScale back to 1 before loading, because pausing and level endings (in
 * GamePlaymanager) shrink it. Other scripts reach the panels through the static _instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class GamePlayUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so when more than one instance exists the last to wake wins.
    /// </summary>
    public static GamePlayUI _instance;
    /// <summary>
    /// Panels toggled here and by GamePlaymanager, which shows successPanel, failPanel and
    /// rateUsPanel.
    /// </summary>
    public GameObject pauseBtn, timer, successPanel, failPanel, timesUpPanel, pausePanel, playercarPanel, playerCharacterPanel, objectivPanel, rateUsPanel;

    private void Awake()
    {
        _instance = this;
    }
    // Update is called once per frame
    void Update()
    {

    }
    #region pause & play

    public void pause()
    {

        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        pausePanel.SetActive(true);



        // A tiny but nonzero scale nearly freezes scaled time. resume sets it back to 1.
        Time.timeScale = 0.000001f;
    }

    public void resume()
    {

        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Time.timeScale = 1;
        pausePanel.SetActive(false);



    }

    #endregion

    public void pauseRestart()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        // Time.timeScale is global and survives a scene load, so it must be reset before reloading
        // or the reloaded level would stay frozen.
        Time.timeScale = 1;

        // An ad is requested through the "unity" key, then the current scene is reloaded by its
        // build index.
        AdsNetwork.ShowNonIncentiveAd("unity");
        Application.LoadLevel(Application.loadedLevel);

    }
    public void pauseMainMenu()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        // The main menu is build index 0.
        AdsNetwork.ShowNonIncentiveAd("unity");
        Time.timeScale = 1;

        SceneManager.LoadScene(0);

    }

    /// <summary>
    /// Behaves like pauseMainMenu for the level end panels. Here timeScale is reset before the ad
    /// is requested, the reverse of pauseMainMenu's order.
    /// </summary>
    public void levelEndMainMenu()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Time.timeScale = 1;
        AdsNetwork.ShowNonIncentiveAd("unity");
        SceneManager.LoadScene(0);
    }



    /// <summary>
    /// for completed level
    /// </summary>
    public void levelCompRestart()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Time.timeScale = 1;
        // levelComplete in GamePlaymanager has already added one to "levelno", so subtracting one
        // replays the same level. For example, finishing level 3 saves 4; this saves 3 again, and
        // on reload LevelsManager sets level 3 up.
        int Prevlevelno = PlayerPrefs.GetInt("levelno");// at this point level already increased by previous level complete
        Prevlevelno = Prevlevelno - 1;
        PlayerPrefs.SetInt("levelno", Prevlevelno);
        // This uses a different ad key from the pause restart.
        AdsNetwork.ShowNonIncentiveAd("chartboost");

        Application.LoadLevel(Application.loadedLevel);

    }
    /// <summary>
    /// for failed level
    /// </summary>
    public void levelFailRestart()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Time.timeScale = 1;
        AdsNetwork.ShowNonIncentiveAd("chartboost");
        Application.LoadLevel(Application.loadedLevel);

    }

    /// <summary>
    /// "levelno" was already advanced on completion, so moving on only needs the selection scene.
    /// The totallevels value that levelComplete saves is kept as well.
    /// </summary>
    public void next()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Time.timeScale = 1;
        SceneManager.LoadScene("LevelSelection");
    }

    /// <summary>
    /// Dismisses the objective briefing and shows the timer in its place.
    /// </summary>
    public void skipObjective()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        objectivPanel.SetActive(false);
        timer.SetActive(true);
    }

    /// <summary>
    /// Opens the store page, then hides the prompt that levelComplete shows after levels 1 and 4.
    /// </summary>
    public void rateUS()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app00");
        rateUsPanel.SetActive(false);
    }
    /// <summary>
    /// Closes the rate prompt without opening anything.
    /// </summary>
    public void no()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        rateUsPanel.SetActive(false);
    }
    /// <summary>
    /// Each of these promotion handlers plays the click sound and opens its own fixed store page.
    /// None of them changes panels or time.
    /// </summary>
    public void promotionImpossibleTracks()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app01");

    }
    public void promotionUSTruck()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app02");

    }
    public void promotionPoliceHorse()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app03");

    }
    public void promotionCoastGuardBeachRescue()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app04");

    }
    public void promotionWaterSurfer()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app05");

    }
    public void promotionMonsterHero()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app06");

    }
    public void promotionSuperSpider()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app07");

    }
    #region success more generator
    /// <summary>
    /// This group works the same way as the promotion handlers above, each with its own store page.
    /// By its region name it serves the success panel.
    /// </summary>
    public void s_promotionImpossibleTracks()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app08");
    }

    public void s_promotionUSTruck()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app09");
    }
    public void s_promotionCoastGuardBeachRescue()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app10");
    }
    public void s_promotionBottleShooter()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app11");

    }
    public void s_promotionMonsterHero()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app12");

    }
    public void s_promotionZombieKiller()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app13");

    }
    public void s_promotionTaxi()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app14");

    }
    public void s_promotionNinja()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app15");

    }
    public void s_promotionGrandGangster()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app16");

    }

    #endregion

    #region failed level more generator
    /// <summary>
    /// Same pattern again. By the region name this group serves the fail panel, and each handler
    /// opens its own page.
    /// </summary>
    public void W_promotionImpossibleTracks()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app17");

    }
    public void W_promotionPoliceHorse()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app18");

    }
    public void W_promotionCoastGuardBeachRescue()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app19");

    }
    public void W_promotionBottleShooter()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app20");

    }
    public void W_promotionSuperHero()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app21");

    }
    public void W_promotionMonsterHero()
    {
        if (SoundManager.instance != null)
        {
            SoundManager.instance.playGenralButtonSound();// sound
        }
        // Opening a URL leaves the game paused or running exactly as it was.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app22");

    }
    #endregion





}
