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
		timerTxt.text = minutes.ToString() + ":" + seconds.ToString();

		// Carry: at 0 seconds with minutes left, a minute is taken and seconds become 60, so the
		// next tick shows 59.
		if (seconds == 0 && minutes > 0) {
			minutes--;
			seconds = 60;
		} 
		// levelFail is called again on every later tick, because seconds keeps dropping below 0
		// and never returns to 0 without a minute to carry.
		if (minutes == 0 && seconds == 0)
		{
			GamePlaymanager._instance.levelFail ();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
