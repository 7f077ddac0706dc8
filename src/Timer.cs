using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Countdown shown as minutes:seconds that calls levelFail when both reach 0. It ticks once a
/// second, starting immediately.
/// </summary>
public class Timer : MonoBehaviour 
{
	public float minutes ;
	public float seconds ;
	public Text timerTxt;

	// Use this for initialization
	void Start ()
	{
		InvokeRepeating ("timerFunction",0f,1f);
	}

	void timerFunction()
	{
		
		// The decrement happens before display, so a start of 1:30 shows 1:29 first.
		seconds--;
		timerTxt.text = minutes.ToString() + ":" + seconds.ToString("00");

		// Carry: at 0 seconds with minutes left, a minute is taken and seconds become 60, so the
		// next tick shows 59.
		if (seconds == 0 && minutes > 0) {
			minutes--;
			seconds = 60;
		} 
		// The repeat stops at 0:00, so levelFail is called once and the display stays there.
		if (minutes == 0 && seconds == 0)
		{
			CancelInvoke("timerFunction");
			GamePlaymanager._instance.levelFail ();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
