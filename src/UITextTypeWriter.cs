/*
 * Types out the current level's mission text one character at a time. Start picks the text from
 * the stored "levelno", saves it, clears the label and starts a coroutine that appends one
 * character every 0.1 seconds with a typewriter sound.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

public class UITextTypeWriter : MonoBehaviour
{
	Text txt;
	string story;

	// Use this for initialization
	void Start () 
	{
		assigCurrentLevelText ();
		
	}

	//method to set the current level's mission text and type it out
	void assigCurrentLevelText()
	{
		txt = GetComponent<Text>();
		// A levelno outside 1 to 10 matches no case, so whatever text the label already has is
		// typed out instead.
		switch(PlayerPrefs.GetInt("levelno"))
		{
		case 1:
			txt.text="Ready to Destroy the City Step By Step. Your first task is to destroy 2 blue Mail Boxes.";
			break;
		case 2:
			txt.text="Destroy 4 Mail Boxes.";
			break;
		case 3:
			txt.text="Search and destroy 5 red phone booth at different location of city.";
			break;
		case 4:
			txt.text="Destroy 9 red phone booth.";
			break;
		case 5:
			txt.text="Now its time to destroy trees, Go and break 8 trees.";
			break;
		case 6:
			txt.text="Go and break 12 trees.";
			break;
		case 7:
			txt.text="You have done enough destruction in city, Now your target is to kill 4 civillions.";
			break;
		case 8:
			txt.text="People are running randomly your task is to kill 7 civillions.";
			break;
		case 9:
			txt.text="Destroy at least 8 city street lights.";
			break;
		case 10:
			txt.text="Destroy at least 15 city street lights.";
			break;
		}
		story = txt.text;
		txt.text="";
		StartCoroutine("PlayText");
	}

	//enumerator
	IEnumerator PlayText()
	{
		foreach(char c in story)
		{
			txt.text += c;
			// At 0.1 s per character, "Destroy 4 Mail Boxes." has 21 characters and takes about
			// 2.1 s.
			yield return new WaitForSeconds (0.1F);
			if(SoundManager.instance != null)
			{
				SoundManager.instance.playTypeWriter ();
			}
		}
	}
}
