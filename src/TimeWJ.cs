/*
 * Each Update stores in static DeltaTime the real seconds since the previous Update, unaffected by
 * Time.timeScale.
 */
using UnityEngine;

public class TimeWJ : MonoBehaviour {

    public static float DeltaTime;
    public float lastTime;

    private void Update() {
        DeltaTime = Time.realtimeSinceStartup - lastTime;
        lastTime = Time.realtimeSinceStartup;
    }
}
