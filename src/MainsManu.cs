/*
 * Runs the main menu: Start shows the main panel and hides the exit confirmation, Escape swaps
 * them, and each button passes its own GameObject to _OnClick, which acts on that object's name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainsManu : MonoBehaviour
{
    public GameObject mainPanel;
    public GameObject exitPanel;

	void Start () 
	{
        exitPanel.SetActive(false);
        mainPanel.SetActive(true);
	}
	
	void Update () 
	{
        // The activeSelf test makes a second Escape while the confirmation is open change nothing.
        if (Input.GetKeyDown(KeyCode.Escape) && !exitPanel.activeSelf)
        {
            mainPanel.SetActive(false);
            exitPanel.SetActive(true);
        }
	}

    public void _OnClick(GameObject obj)
    {
        // Names must match exactly, so a renamed button falls through to default and does nothing.
        switch (obj.name)
        { 
        case "Play":
                SceneManager.LoadScene("LevelSelection");
            break;
        case "Rate":
                Debug.Log("RateUs...");
            break;
        case "More":
                Debug.Log("More...");
            break;
        case "RemoveAids":
                Debug.Log("RemoveAids...");
            break;
        case "Restore":
                Debug.Log("Restore...");
            break;
        case "Yes":
                Application.Quit();
            break;
        case "No":
                exitPanel.SetActive(false);
                mainPanel.SetActive(true);
            break;
        default:
                break;
        }
    }
}
