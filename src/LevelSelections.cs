using UnityEngine;

public class LevelSelections : MonoBehaviour {
    [SerializeField]
    private GameObject[] levels;

    public static int totel_Target = 0;
    public static int pick_Target = 0;

    /// <summary>
    /// Reads "LevelId", the level chosen by the level picker, and keeps its own target counts.
    /// </summary>
    private int[] targetsOfAllLevels = { 2, 4, 5, 5, 7, 7, 9, 10, 11, 12 };
    private int levelNO;
    private bool isActive = true;
    private bool isLevelComplete;

    void Start() {
        for (int i = 0; i < levels.Length; i++) {
            levels[i].SetActive(false);
        }
        levelNO = PlayerPrefs.GetInt("LevelId", 0);
        totel_Target = targetsOfAllLevels[levelNO];
        levels[levelNO].SetActive(true);
    }

    void Update() {
        // isLevelComplete makes completion fire once even though pick_Target is reset to 0.
        if (totel_Target == pick_Target && !isLevelComplete) {
            isLevelComplete = true;
            iTween.CameraFadeAdd();
            iTween.CameraFadeTo(1f, 3f);
            Invoke("levelCompleteCalling", 2.5f);
            pick_Target = 0;
            GamePlaySound.audio_Instance.Audio.Pause();
            UI.ui_Intance.audio.PlayOneShot(UI.ui_Intance.levelCom_Sound);    //Level Complete Sound
            // Uses the picker's keys, so winning the newest unlocked level unlocks the next one.
            if (PlayerPrefs.GetInt("LevelId", 0) == PlayerPrefs.GetInt("UnlockedLevel", 0)) {
                PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel", 0) + 1);
            }
            Debug.Log("LevelComplete..........");
        }
    }
    void levelCompleteCalling() {
        // A near-zero scale instead of 0 freezes gameplay while leaving time able to advance.
        Time.timeScale = 0.000001f;
        AdsNetwork.ShowNonIncentiveAd("unity"); //Only Unity
        UI.ui_Intance.winPanel.SetActive(true);
    }
}
