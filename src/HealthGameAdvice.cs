/*
 * On start, loads the next scene in build order in the background and holds its activation for two
 * seconds. It then lets the scene activate and calls the Android activity's begain method.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HealthGameAdvice : MonoBehaviour {
    AsyncOperation async;

    private void Start()
    {
        StartCoroutine(Load());
    }

    IEnumerator Load()
    {
       async = SceneManager.LoadSceneAsync(SceneManager.GetActiveScene().buildIndex + 1);//预加载下一个场景
        // Holding activation keeps the loaded scene from replacing this one before the wait ends.
        async.allowSceneActivation = false;
        Debug.Log("等待两秒");
        yield return new WaitForSeconds(2f);
        async.allowSceneActivation = true;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("begain");
            }
        }
    }
    private void Update()
    {
    }
}
