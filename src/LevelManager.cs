/*
 * Activates the level saved in "LevelId" and sets t_In_level from targets_In_level. When the
 * static p_Targets equals that target, it plays the level-complete sound and unlocks the next
 * level. After 1.6 s it shows the win panel and freezes time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {
    public static int[] targets_In_level = {2, 5, 6, 8, 10, 11, 12, 13, 14, 17};
    public static int t_In_level = 0;
    public static int p_Targets = 0;

    public GameObject[] levels;
    int c_level;

    public static LevelManager levMan_Instance;
    
	void Awake () {
        if(levMan_Instance == null) {
            levMan_Instance = this;
        }
        for (int i = 0; i < levels.Length; i++) {
            levels[i].SetActive(false);
        }
        c_level = PlayerPrefs.GetInt("LevelId", 0);
        // "LevelId" must index both levels and targets_In_level; for example, LevelId 2 gives a
        // target of 6.
        levels[c_level].SetActive(true);
        t_In_level = targets_In_level[c_level];
    }

    void Update() {
        if(t_In_level == p_Targets) {
            // Resetting p_Targets at once makes the completion branch run only once.
            p_Targets = 0;
            Invoke("Wait", 1.6f);
            GamePlaySound.audio_Instance.Audio.Pause();
            UI.ui_Intance.audio.PlayOneShot(UI.ui_Intance.levelCom_Sound);    //Level Complete Sound
            // Only finishing the highest unlocked level unlocks another; replaying an earlier
            // level changes nothing.
            if (PlayerPrefs.GetInt("LevelId", 0) == PlayerPrefs.GetInt("UnlockedLevel", 0)) {
                PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel", 0) + 1);
            }
        }
    }

    void Wait() {
        UI.ui_Intance.winPanel.SetActive(true);
        Time.timeScale = 0f;
    }
}
