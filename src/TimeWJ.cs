/*
 * Each frame, stores the real time since the previous frame in static DeltaTime, unaffected by
 * timeScale.
 */
using UnityEngine;

public class TimeWJ : MonoBehaviour {
    public float lastTime;
    public static float DeltaTime;
    private void Update()
    {
        DeltaTime = Time.realtimeSinceStartup - lastTime;
        lastTime = Time.realtimeSinceStartup;
    }
}
