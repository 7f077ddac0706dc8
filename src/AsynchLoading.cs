/*
 * Starts loading the scene at build index 1 asynchronously as soon as this object starts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class AsynchLoading : MonoBehaviour
{
    IEnumerator Start()
    {

        AsyncOperation async = SceneManager.LoadSceneAsync(1);
        yield return async;

    }
}
