/*
 * Tracks level progress and ends the level. LevelsManager holds the counter and limit.
 * DinoCollisions calls checkTotalDestroyedObject on each hit, and reaching the limit starts the
 * levelComplete coroutine. That coroutine saves the next level number and the highest level
 * reached, then shows the success panel. Failure and success both finish through levelEndDelay,
 * which requests an ad and nearly freezes time.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
public class GamePlaymanager : MonoBehaviour
{
    public static GamePlaymanager _instance;
    public GameObject character, DeadEnemy, camera, minimapTarget, powerUpCapsul, mainGate;

    public Text _text;

    void Awake()
    {
        _instance = this;
    }
    void LateUpdate()
    {
        // Rewritten every frame as "counter/limit", for example "3/5".
        _text.text = LevelsManager._instance.destroyObjectCounter + "/" + LevelsManager._instance.destroyObjectLimit;
    }

    public void levelFail()
    {
        // The panel's active state works as a guard, so repeated fail calls do nothing.
        if (!GamePlayUI._instance.failPanel.activeSelf)
        {
            Debug.Log("fail");
            GamePlayUI._instance.failPanel.SetActive(true);


            // The 0.2 second delay lets the panel appear before time is slowed.
            Invoke("levelEndDelay", 0.2f);
        }
    }
    IEnumerator levelComplete()
    {
        // This wait runs on scaled time, so a pause during these 2.5 seconds stretches it.
        yield return new WaitForSeconds(2.5f);
        // "levelno" has not been increased yet, so this checks the level just played.
        if (PlayerPrefs.GetInt("levelno") == 1 || PlayerPrefs.GetInt("levelno") == 4)
        {
            GamePlayUI._instance.rateUsPanel.SetActive(true);
        }
        if (!GamePlayUI._instance.successPanel.activeSelf)
        {
            Debug.Log("complete");
            GamePlayUI._instance.successPanel.SetActive(true);
            int currentlevel = PlayerPrefs.GetInt("levelno");
            // For example, finishing level 3 saves 4. If totallevels was 3 it becomes 4; on a
            // replay of level 2 with totallevels 4, it stays 4.
            currentlevel = currentlevel + 1;

            PlayerPrefs.SetInt("levelno", currentlevel);

            int maxlevel = PlayerPrefs.GetInt("totallevels");
            //if current level is greater then we are increasing the maxlevel value to current level // so that replay of level will not be incresing max level
            if (maxlevel < currentlevel)
            {
                maxlevel = currentlevel;
                PlayerPrefs.SetInt("totallevels", maxlevel);//saving the max value to save time playr progress
            }



            Invoke("levelEndDelay", 0.2f);

        }


    }

    void levelEndDelay()
    {
        if (GamePlayUI._instance.failPanel.activeSelf)
        {
            AdsNetwork.ShowNonIncentiveAd("unity");
        }
        else
        {
            AdsNetwork.ShowNonIncentiveAd("unity");
        }
        // Both branches request the same ad. GamePlayUI's restart and menu buttons set the scale
        // back to 1.
        Time.timeScale = 0.000001f;
    }


    public void checkTotalDestroyedObject()
    {

        LevelsManager._instance.destroyObjectCounter++;
        // An equality test fires only at the moment the counter reaches the limit, so later hits
        // past it start nothing.
        if (LevelsManager._instance.destroyObjectLimit == LevelsManager._instance.destroyObjectCounter)
        {
            StartCoroutine("levelComplete");
        }
    }


}
