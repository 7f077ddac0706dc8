using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Loading : MonoBehaviour
{
    string sceneName = "GamePlay", str="";
    AsyncOperation async;

    float perx = 0;
    public Image bar;
    /// <summary>
    /// The scene name is forced to GamePlay every time this object is enabled.
    /// </summary>
    void OnEnable()
    {
        sceneName = "GamePlay";
        StartCoroutine(LoadScene());

    }
    IEnumerator LoadScene()
    {
        if (sceneName == "")
            yield break;//do nothing if nothing is assigned
        load();
        async = Application.LoadLevelAsync(sceneName);
        // While this is false, Unity keeps the scene waiting instead of switching to it.
        async.allowSceneActivation = false;//hold the scene until it is activated
        yield return async;
    }
    void SwitchScene()
    {
        Debug.Log("switching");
        if (async != null)
        {
            async.allowSceneActivation = true;//load the scene if loaded value is true
        }
    }

    public void ActivateScene()
    {
        if (async != null)
        {
            async.allowSceneActivation = true;//load the scene if loaded value is true
        }
    }



    void load()
    {

        InvokeRepeating("ProgressBarCount", 0.0f, 1.0f);
    }
    /// <summary>
    /// Adds 10 each second. Activation is released at 60, after six seconds, and the repeat stops
    /// at 100 if this scene is still running.
    /// </summary>
    void ProgressBarCount()
    {

        perx = perx + 10;

        if (perx == 60)
        {
            ActivateScene();
        }
        else
          if (perx == 100)
        {

            CancelInvoke("ProgressBarCount");
        }


        // perx of 0 to 100 maps to a fill of 0 to 1, for example 60 gives 0.6.
        bar.GetComponent<Image>().fillAmount = perx / 100;
    }
}
