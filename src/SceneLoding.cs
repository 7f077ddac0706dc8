/*
 * Loads the GamePlay scene asynchronously on Start and shows its progress on a slider and a
 * percentage text each frame until loading ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class SceneLoding : MonoBehaviour
{
    public GameObject lodingScene;
    public Text progressText;
    public Slider progressBar;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(SceneLoad("GamePlay"));
    }

    IEnumerator SceneLoad(string scene)
    {
        AsyncOperation asyOperation = SceneManager.LoadSceneAsync(scene);
        lodingScene.SetActive(true);
        while (!asyOperation.isDone)
        {
            // Loading progress stops at 0.9 before the scene activates, so dividing by 0.9
            // rescales it to 0..1; a raw 0.45 fills half the bar.
            float progress = Mathf.Clamp01(asyOperation.progress / 0.9f);
            progressBar.value = progress;
            int per = (int)Math.Ceiling(progress * 100.0f);
            progressText.text = per+"%";
            yield return null;
        }
    }
}
