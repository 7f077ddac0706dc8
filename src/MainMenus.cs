/*
 * Runs the main menu. It dispatches button clicks by the clicked object's name, plays a click
 * sound and shows an exit-confirmation panel when Escape is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenus : MonoBehaviour {
    public AudioClip mainSound;
    public AudioClip clickSound;

    private AudioSource audio;

    public GameObject ePanel;
    public GameObject mainPanel;

    void Awake() {
        audio = GetComponent<AudioSource>();
    }

    void Start() {
        ePanel.SetActive(false);
    }

    void Update() {
        // Escape only opens the exit panel; the "No" button closes it.
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (!ePanel.activeSelf) {
                ePanel.SetActive(true);
                mainPanel.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Names must match a case exactly; any other name does nothing and plays no sound. "Rate",
    /// "More", "Restore" and "RemoveAids" only log.
    /// </summary>
    public void _OnSelect(GameObject obj) {
        switch (obj.name) {
            case "Play":
                onClick();
                SceneManager.LoadScene("LevelSelection");
                break;
            case "Rate":
                onClick();
                Debug.Log("RateUs");
                break;
            case "More":
                onClick();
                Debug.Log("More");
                break;
            case "Yes":
                onClick();
                // Application.Quit has no effect inside the Editor.
                Application.Quit();
                break;
            case "No":
                onClick();
                ePanel.SetActive(false);
                mainPanel.SetActive(true);
                break;
            case "Restore":
                onClick();
                Debug.Log("Restore...........");
                break;
            case "RemoveAids":
                onClick();
                Debug.Log("Remove Aids......");
                break;
        }
    }

    public void onClick() {
        // Needs the AudioSource on this object, fetched in Awake.
        audio.PlayOneShot(clickSound);
    }
}
