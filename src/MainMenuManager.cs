/*
 * Drives the menu scenes' buttons: every public method is a UI handler that plays the click sound
 * through SoundManager.instance when it exists, then, depending on the button, switches panels,
 * loads "ModeSelection", opens a store page or quits. Progress lives in PlayerPrefs: "totallevels"
 * counts unlocked levels and sets how many lock images Start hides, "levelno" holds the chosen
 * level that UITextTypeWriter later reads for its mission text, and "levelselection" set to 1
 * makes build index 2 open on the level list, after which the flag is cleared. Escape opens the
 * exit panel, whose yes and no handlers quit or close it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuManager : MonoBehaviour 
{
	public GameObject[] items;
	/// <summary>
	/// Lock overlays in level order: element i covers level i + 1. unlockLevels indexes it up to
	/// the stored unlocked count, capped at 10, so it needs at least that many entries.
	/// </summary>
	public GameObject[] lockImgs;

	public GameObject garagePanel;
	public GameObject mainMenuPanel;
	/// <summary>
	/// levelSelectionPanel and modePanel are the two alternatives Start picks between when the
	/// active scene is build index 2.
	/// </summary>
	public GameObject levelSelectionPanel;
	public GameObject exitPanel;
	public GameObject modePanel;

	public int vCounter;
	public int totalVehicles;

	/// <summary>
	/// Shown by Next once the level number is settled; nothing in this class hides it again.
	/// </summary>
	public GameObject loading;


	void Start()
	{
		// Caps the unlocked count at 10 before unlockLevels uses it as a loop bound. A stored 12
		// becomes 10, so the loop touches at most lockImgs[0] to lockImgs[9].
		if(PlayerPrefs.GetInt ("totallevels", 0) >= 10)
		{
			PlayerPrefs.SetInt ("totallevels", 10);
		}
		// A 1 asks for the level list to open directly. The flag is cleared only inside build
		// index 2, so in any other scene it stays set for a later load.
		if(PlayerPrefs.GetInt("levelselection") == 1)
		{
			if(SceneManager.GetActiveScene().buildIndex == 2)
			{
				levelSelectionPanel.SetActive (true);
				modePanel.SetActive (false);
				PlayerPrefs.SetInt("levelselection", 0);
			}
		}
		else
		{
			// Without the flag, build index 2 opens on the mode panel instead of the level list.
			if(SceneManager.GetActiveScene().buildIndex == 2)
			{
				levelSelectionPanel.SetActive (false);
				modePanel.SetActive (true);
			}
		}

		unlockLevels ();
	}

	void Update()
	{
		if (Input.GetKeyDown (KeyCode.Escape))	//if escape run method
		{
			if (exitPanel.activeSelf == false)	//if panel is not open
			{
				exitPanel.SetActive (true);		//open Exit Panel
				// The panel check runs first, so pressing Escape again while the panel is open
				// does nothing. One ad is shown per opening, and no() must close the panel before
				// Escape can show another.
				AdsNetwork.ShowNonIncentiveAd("unity");
				Debug.Log("unityad");
			}
		}
	}

	public void play()
	{
		// SoundManager.instance is assigned in SoundManager.Start, so it is null before that Start
		// runs or when no SoundManager exists. Every handler here checks it, and a missing manager
		// only costs the click sound.
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound ();
		}
		AdsNetwork.ShowNonIncentiveAd("admob");
		// Application.LoadLevel loads by scene name, so "ModeSelection" must be listed in the
		// build settings.
		Application.LoadLevel ("ModeSelection");
	}

	public void moreAps()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		// Opens a store page outside the game; no game state changes.
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void restore()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound ();
		}
		// Plays the click and writes a log line; no PlayerPrefs or panels change.
		Debug.Log ("restore");
	}

	public void removeAds()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		// As with restore, only the click and a log line happen here.
		Debug.Log ("removeAds");
	}

	public void rateUS()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.deadly.dino.survival.city.attack");
	}

	public void goToItems()
	{
		// Swaps the main menu for the garage panel within the same scene. backItemSelection leaves
		// the garage by loading "ModeSelection", not by toggling these panels back.
		garagePanel.SetActive (true);
		mainMenuPanel.SetActive (false);
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
	}

	public void backItemSelection()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.LoadLevel ("ModeSelection");
	}

	public void selectItem()
	{
		// Only logs vCounter; the choice is not written to PlayerPrefs here.
		Debug.Log ("Selected vehicle number is: " + vCounter);
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
	}

	private void unlockLevels()//method to unclock next locked level
	{
		int i;
		// Defaults to 0 on a fresh install, which leaves every lock showing. With a stored 3,
		// lockImgs[0], [1] and [2] are hidden and the rest keep their scene state.
		int totalLevels=PlayerPrefs.GetInt("totallevels",0);
		for(i=0;i<totalLevels;i++)
		{
			lockImgs[i].SetActive (false);
		}
	}

	public void currentLevelNo(GameObject button)
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		// The clicked button's GameObject name carries the level: a button named "7" stores
		// levelno 7. Any name outside "1" to "10" matches no case and leaves levelno as it was, so
		// the buttons' names must be exactly these digits.
		switch(button.name)
		{
		case "1":
			PlayerPrefs.SetInt("levelno",1);
			break;
		case "2":
			PlayerPrefs.SetInt("levelno",2);
			break;
		case "3":
			PlayerPrefs.SetInt("levelno",3);
			break;
		case "4":
			PlayerPrefs.SetInt("levelno",4);
			break;
		case "5":
			PlayerPrefs.SetInt("levelno",5);
			break;
		case "6":
			PlayerPrefs.SetInt("levelno",6);
			break;
		case "7":
			PlayerPrefs.SetInt("levelno",7);
			break;
		case "8":
			PlayerPrefs.SetInt("levelno",8);
			break;
		case "9":
			PlayerPrefs.SetInt("levelno",9);
			break;
		case "10":
			PlayerPrefs.SetInt("levelno",10);
			break;
		}
	}

	public void Next()
	{
		// GetInt returns 0 for a missing key, so with no level chosen yet levelno becomes 1. A
		// stored value such as 4 is written back unchanged.
		if(PlayerPrefs.GetInt("levelno") == 0)
		{
			PlayerPrefs.SetInt ("levelno",1);
		}
		else
		{
			PlayerPrefs.SetInt ("levelno",PlayerPrefs.GetInt("levelno"));
		}
		levelSelectionPanel.SetActive (false);
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		// Next only hides the level list and shows the loading object; it starts no scene load
		// itself.
		loading.SetActive(true);
	}

	public void backLevelSelection()
	{
		// Issuing the load does not end this method, so the panel changes and the click below
		// still run.
		Application.LoadLevel ("ModeSelection");
		mainMenuPanel.SetActive (false);
		levelSelectionPanel.SetActive (false);
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
	}

	public void nextItem()
	{
		// Only the click plays; vCounter is not changed here or in previousItem.
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
	}

	public void previousItem()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
	}

	public void yes()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		// Application.Quit has no effect when running in the editor.
		Application.Quit ();
	}

	public void no()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		// Closing the panel lets the next Escape in Update open it and show an ad again.
		exitPanel.SetActive (false);
	}

	//franchise play store URLs
	public void promotionImpossibleTracks()
	{
		// Each promotion handler below, including the s_ and W_ sets, plays the click and then
		// differs only in the store page passed to Application.OpenURL.
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.impossible.tracks.car.stunts");
	}

	public void promotionUSTruck()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.usa.truck.driver.simulator3d");
	}

	public void promotionPoliceHorse()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.mounted.police.horse.chase.crime.city");
	}

	public void promotionCoastGuardBeachRescue()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.Coast.Lifeguard.Beach.Rescue");
	}

	public void promotionWaterSurfer()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.water.surfer.car.race");
	}

	public void promotionStormRacing()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.city.street.stormracing");
	}

	public void promotionMonsterHero()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.Incredible.Monster.Hero.Future.War");
	}

	public void promotionSuperSpider()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.Super.Spider.Strange.Hero");
	}

	public void promotionGrandGangster()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.grand.mafia.crime.city.battle");
	}

	public void s_promotionImpossibleTracks()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.extreme.impossible.car.stunts.drive3d");
	}

	public void s_promotionUSTruck()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.offroad.cargo.truck.driving.transport");
	}

	public void s_promotionCoastGuardBeachRescue()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.beach.life.guard.rescue.duty");
	}

	public void s_promotionBottleShooter()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.bottle.shooter.expert.shooting.range");
	}

	public void s_promotionMonsterHero()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.Monster.Hero.City.Battle");
	}

	public void s_promotionZombieKiller()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.walking.death.zombie");
	}

	public void s_promotionTaxi()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.crazy.taxi.driving.rush.duty");
	}

	public void s_promotionNinja()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.ninja.war.lord.fight");
	}

	public void s_promotionGrandGangster()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.downtown.gangster.revenge.vegas.crime.city");
	}

	public void W_promotionImpossibleTracks()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.impossible.tracks.stunt.car3d");
	}

	public void W_promotionPoliceHorse()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.police.horse.crime.town.cops");
	}

	public void W_promotionCoastGuardBeachRescue()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.coast.guard.beach.rescue.game");
	}

	public void W_promotionBottleShooter()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.bottle.range.shooter.shooting.king");
	}

	public void W_promotionSuperHero()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.superhero.spider.battle.war3d");
	}

	public void W_promotionMonsterHero()
	{
		if(SoundManager.instance != null)
		{
			SoundManager.instance.playGenralButtonSound();
		}
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.monster.superhero.future.fight.city.battle.game");
	}
}
