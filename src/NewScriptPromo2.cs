/*
 * Rotates three promo images, showing one at a time, and opens a store page for each of three
 * promo buttons.
 */
using UnityEngine;

public class NewScriptPromo2 : MonoBehaviour 
{

	public GameObject []obj;
	bool isPromo2 = false;
	int val;

	// Use this for initialization
	void Start () 
	{
		// The first swap comes after 5 seconds, then one every 4. val starts at 0, so obj[0] shows
		// first, then obj[1], obj[2] and back; obj needs at least three entries.
		InvokeRepeating ("RotateImage",5f,4f);
	}
	
	void RotateImage()
	{
		if (val == 0) 
		{
			obj [0].SetActive (true);
			obj [1].SetActive (false);
			obj [2].SetActive (false);
			val = 1;
		}
		else if (val == 1) 
		{
			obj [0].SetActive (false);
			obj [1].SetActive (true);
			obj [2].SetActive (false);
			val = 2;
		}
		else
		{
			obj [0].SetActive (false);
			obj [1].SetActive (false);
			obj [2].SetActive (true);
			val = 0;
		}
	}

	public void OnClick1()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.us.army.commando.solider.training.school.game");
	}

	public void OnClick2()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.lifeguard.beach.rescue.team.rescue.duty.game");
	}

	public void OnClick3()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.police.horse.street.crime.chase.ny.city.cop.duty");
	}

}
