/*
 * Runs the level-select screen. It locks every level, then unlocks levels up to "UnlockedLevel".
 * Picking an unlocked button saves "LevelId" from the button's 1-based name, and Next loads the
 * "Loding" scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelS_UI : MonoBehaviour {
	public GameObject[] levels;
	public GameObject[] locks;
	public GameObject[] unlocks;
	public GameObject popUp;
	public AudioClip clickSound;

	private AudioSource audio;
	int unlockedLevels;
    
	void Awake () {
		audio = GetComponent<AudioSource>();
		for (int i = 0; i < unlocks.Length; i++) {

            unlocks[i].SetActive(false);
            locks[i].SetActive(true);
            levels[i].SetActive(true);
        }
		// A stored value of 0 covers both a missing key and zero; either way the key is written as
		// 0.
		if (PlayerPrefs.GetInt("UnlockedLevel", 0).Equals(0)) {
			PlayerPrefs.SetInt("UnlockedLevel", 0);
		}

		popUp.SetActive (false);
		unlockedLevels = PlayerPrefs.GetInt("UnlockedLevel", 0);
		_setLevels();
	}

	private void Start() {
		// Restores normal time, which the gameplay win flow sets to 0 or near 0.
		Time.timeScale = 1f;
	}

	public void _setLevels() {
		// With "UnlockedLevel" 2, indexes 0 to 2 (levels 1 to 3) are unlocked; the locks.Length
		// bound stops overruns.
		for(int i = 0; i <= unlockedLevels && i < locks.Length; i++) {
			locks[i].SetActive(false);
		}
		// Without a pick, "LevelId" points at the newest unlocked level.
		PlayerPrefs.SetInt("LevelId", unlockedLevels);
	}

	public void _OnLevelSelect(GameObject levelNumber) {
		onClick();
		// The button's name must parse as an integer, or int.Parse throws FormatException; name
		// "3" maps to index 2.
		if(!locks[int.Parse(levelNumber.name)-1].gameObject.activeSelf)	{
			for (int i = 0; i < unlocks.Length; i++)
				unlocks[i].SetActive(false);
			PlayerPrefs.SetInt("LevelId", int.Parse(levelNumber.name) - 1);
			unlocks[int.Parse(levelNumber.name)-1].gameObject.SetActive(true);
			return;
		}
		// Checking popUp first keeps a second popup coroutine from starting while one is showing.
		if (!popUp.activeSelf) {
			popUp.SetActive (true);
			StartCoroutine (ShowpopUp ());
		}
	}
	public IEnumerator ShowpopUp()
	{
		Debug.Log("Notselect");
		yield return new WaitForSeconds (1f);
		popUp.gameObject.SetActive (false);
	}

	public void onNextBack(GameObject obj) {
		switch (obj.name) {
			case "Next":
				onClick();
				SceneManager.LoadScene ("Loding");
				break;
			case "Back":
				onClick();
				SceneManager.LoadScene ("MainMenu");
                break;
		}
	}

	public void onClick() {
		audio.PlayOneShot(clickSound);
	}
}
