/*
 * Tracks player health, sizes a health bar to it, and on death pauses music, plays the fail sound,
 * then shows an ad and the fail panel and freezes time.
 */
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
    [SerializeField]
    private RectTransform healthbar;
    public static PlayerHealth player_Instance;
    private float maxHealth = 100f;
    public static bool isReach;
    public float player_Damage_Rang = 5f;
    public bool Reach;
    // Use this for initialization
    void Start()
    {
        // Only the first instance to start becomes the shared instance.
        if (player_Instance == null)
        {
            player_Instance = this;
        }
    }
    // Update is called once per frame
    void Update()
    {
    }

    public void _PlayerHeathDec(int demage)
    {
        maxHealth -= demage;
        healthbar.sizeDelta = new Vector2(maxHealth, healthbar.sizeDelta.y);
        // True only on the hit that crosses zero: at 5 health a 10 damage hit gives -5, and -5+10
        // > 0, but any later hit keeps the sum at or below zero.
        if (maxHealth <= 0 && maxHealth + demage > 0)
        {
            Debug.Log("Die...........");
            Invoke("Wait", 2f);
            GamePlaySound.audio_Instance.Audio.Pause();
            UI.ui_Intance.audio.PlayOneShot(UI.ui_Intance.levelFail_Sound);
        }
    }
    void Wait()
        { 
        AdsNetwork.ShowNonIncentiveAd("unity");
        UI.ui_Intance.failPanel.SetActive(true);
        Time.timeScale = 0f;
        }

    }
