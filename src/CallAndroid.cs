/*
 * Calls a named method with no arguments on the current Android activity, which it gets from the
 * UnityPlayer class's static currentActivity field.
 */
using UnityEngine;

public class CallAndroid : Singleton<CallAndroid>
{

    public void CallingAndroid(string callName)
    {
        Debug.Log("--->" + callName);
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call(callName);
            }
        }
    }
}
