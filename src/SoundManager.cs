/*
 * Holds the game's audio clips and plays them through two sources: one kept for button clicks and
 * one shared by every gameplay sound. Each play call swaps the clip, so it cuts off whatever that
 * source was playing.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	//Audio Sources / only One sound can play at time.
	public AudioSource soundManagerAudioSource;
	public AudioSource generalButtonAudioSource;

	public AudioClip generalButtonClip;
	public AudioClip typewriter;
	public AudioClip humanHit;
	public AudioClip humanDeath;
	public AudioClip pickUp;

	public static SoundManager instance;

	// Use this for initialization
	void Start ()
	{
		// Set in Start, not on load, so callers can still see null early on; the callers shown
		// check before use.
		instance =this;
	}

	// Update is called once per frame
	void Update ()
	{

	}

	public void playGenralButtonSound()
	{
		generalButtonAudioSource.clip = generalButtonClip;
		generalButtonAudioSource.Play();
	}

	public void playHumanHitButtonSound()
	{
		soundManagerAudioSource.volume=1f;
		soundManagerAudioSource.clip=humanHit;
		soundManagerAudioSource.Play();
	}

	public void playHumenDeath()
	{
		soundManagerAudioSource.volume=1f;
		soundManagerAudioSource.clip=humanDeath;
		soundManagerAudioSource.Play();
	}

	public void playTypeWriter()
	{
		// Volume is set on every call because the source is shared: the typewriter plays at half
		// volume and the other clips put it back to 1.
		soundManagerAudioSource.volume=0.5f;
		soundManagerAudioSource.clip=typewriter;
		soundManagerAudioSource.Play();
	}

	public void pickUpItem()
	{
		soundManagerAudioSource.volume=1f;
		soundManagerAudioSource.clip=pickUp;
		soundManagerAudioSource.Play();
	}
}
