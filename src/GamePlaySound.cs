/*
 * Plays Sound at start and again every 59 seconds. The first instance becomes audio_Instance, so
 * other scripts can pause its Audio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GamePlaySound : MonoBehaviour {
    public AudioClip Sound;
    private bool isPlaying = true;

    [HideInInspector]
    public AudioSource Audio;

    public static GamePlaySound audio_Instance;

    void Start () {
        Audio = GetComponent<AudioSource>();
        if(audio_Instance == null) {
            audio_Instance = this;
        }
    }

    public void PlaySound() {
        Audio.PlayOneShot(Sound);
    }

    void Update() {
        // Wait clears isPlaying before it yields, so only one coroutine runs per cycle.
        // WaitForSeconds uses scaled time, so the cycle stalls while Time.timeScale is 0.
        if (isPlaying) {
            StartCoroutine("Wait");
        }
    }

    IEnumerator Wait() {
        PlaySound();
        isPlaying = false;
        yield return new WaitForSeconds(59f);
        isPlaying = true;
    }
}
