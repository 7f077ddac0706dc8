/*
 * Runs a level countdown. Start writes the level's limit into the text, parses it back, and ticks
 * once a second. At 0:00 it stops the ticks, pauses music and plays the fail sound, then shows an
 * ad and the fail panel and freezes time.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeCounter : MonoBehaviour
{
    public Text time;
    private int minuts;
    private int seconds;
    // Use this for initialization
    void Start()
    {
        // Ids outside 0 to 9 leave the text as already set, and that text must still be in m:ss
        // form for the parsing below.
        SetTime(PlayerPrefs.GetInt("LevelId", 0));
        minuts = int.Parse(time.text.Split(':')[0]);
        seconds = int.Parse(time.text.Split(':')[1]);
        InvokeRepeating("StartCount", 1f, 1f);
    }

    public void StartCount()
    {
        // A borrowed minute sets seconds to 60 before the decrement, so 2:00 ticks to 1:59.
        if(seconds == 0)
        {
            seconds = 60;
            minuts--;
        }
        seconds--;
        // Single-digit seconds get a leading zero, so 5 shows as 1:05.
        if (seconds.ToString().Length == 1)
        {
            time.text = minuts.ToString() + ":0" + seconds.ToString();
        }
        else time.text = minuts.ToString() + ":" + seconds.ToString();
        if (time.text.Equals("0:00"))
        {
            CancelInvoke();
            Invoke("Wait", 1f);
            GamePlaySound.audio_Instance.Audio.Pause();
            UI.ui_Intance.audio.PlayOneShot(UI.ui_Intance.levelFail_Sound);
        }
    }

    void Wait()
    {
        AdsNetwork.ShowNonIncentiveAd("unity");
        UI.ui_Intance.failPanel.SetActive(true);
        Time.timeScale = 0f;
    }
  
    public void SetTime(int levelId)
    {
        switch (levelId)
        { 
        case 0:
            time.text = "2:00";
            break;
        case 1:
            time.text = "5:00";
            break;
        case 2:
            time.text = "7:00";
            break;
        case 3:
            time.text = "8:00";
            break;
        case 4:
            time.text = "8:00";
            break;
        case 5:
            time.text = "10:00";
            break;
        case 6:
            time.text = "10:00";
            break;
        case 7:
            time.text = "12:00";
            break;
        case 8:
            time.text = "14:00";
            break;
        case 9:
            time.text = "14:00";
            break;
        }
    }

}
