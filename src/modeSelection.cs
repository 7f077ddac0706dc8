/*
 * Runs the mode-selection screen. The Next button stays disabled until a mode button is pressed,
 * the choice is stored in PlayerPrefs as the "carrierMode" and "freeMode" flags, and _OnNext opens
 * the panel for the stored mode. Other handlers load scenes directly, setting the flags first on
 * the free and carrier paths.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class modeSelection : MonoBehaviour {

    public Image[] modeButton;
    public GameObject backPanel;
    public GameObject[] nextPanel;
    public Button _next;

    void OnEnable(){
        // Runs each time the object is enabled, so showing this screen again requires a new pick
        // before Next works.
        _next.GetComponent<Button>().interactable = false;
    }

    void Hide()
    {
        // Stops at Length - 1, so the last button stays visible. With fewer than two buttons the
        // loop never runs and the flags keep their values.
        for (int i = 0; i < modeButton.Length-1;i++)
        {           
            modeButton[i].gameObject.SetActive(false);
            PlayerPrefs.SetInt("carrierMode",0);
            PlayerPrefs.SetInt("freeMode",0);
        }      
    }

    public void _OnModeHandler(Button btn){

        // The GameObject name of the button, "carrier" or "free", picks the mode. The other flag is
        // cleared, so only the picked mode's flag is 1.
        switch (btn.gameObject.name)
        {
                    case "carrier":
                                 PlayerPrefs.SetInt("carrierMode",1);
                                 PlayerPrefs.SetInt("freeMode",0);
                                 Debug.Log("Hunting Mode....");
                                _next.GetComponent<Button>().interactable = true;
                                 break;
                     case "free":
                                PlayerPrefs.SetInt("freeMode", 1);
                                PlayerPrefs.SetInt("carrierMode",0);
                                Debug.Log("Free Mode....");
                                _next.GetComponent<Button>().interactable = true;
                                break;
        }

		// A button with any other name changes no flag and leaves Next as it was, though the click
		// still plays.
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound ();
		}
    }

    public void _OnNext(){

        // nextPanel[1] is the carrier panel and nextPanel[0] the free one.
        if (PlayerPrefs.GetInt("carrierMode") == 1){

            nextPanel[1].SetActive(true);
            Debug.Log("Hunting Mode...");
        }
        else if (PlayerPrefs.GetInt("freeMode") == 1){
            // Carrier is tested first, so if both flags were 1 only the carrier panel opens; with
            // neither set, no panel opens.
            nextPanel[0].SetActive(true);
            Debug.Log("Free Mode...");
        }
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound ();
		}

    }

   public void _OnBack(){

		SceneManager.LoadScene("Main");
    }

        void HidePanel()
        {
          gameObject.SetActive(false);
        }

     public void onChallengesMode(){
		// Leaves the mode flags as stored, unlike the free and carrier loaders below.
		SceneManager.LoadScene("LevelsSelection");
     }

     public void onFreeMode(){
		PlayerPrefs.SetInt("freeMode", 1);
		PlayerPrefs.SetInt("carrierMode", 0);
		SceneManager.LoadScene("Loding1");
     }

     public void onCarrierMode(){
		PlayerPrefs.SetInt("carrierMode", 1);
		PlayerPrefs.SetInt("freeMode", 0);
		SceneManager.LoadScene("LevelSelection");
     }

}
