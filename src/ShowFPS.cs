/*
 * Counts frames and, each time updateInterval seconds of real time pass, sets fps to frames
 * divided by the elapsed time, then shows it as a label; for example 30 frames over 0.5 s gives
 * 60.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour
{
    public float updateInterval = 0.5f;
 
    private float lastInterval;
    private int frames = 0;
    private float fps;
    Rect rct = new Rect(0, 400, 200, 60);
    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }
 
    void Update()
    {
        ++frames;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow >= lastInterval + updateInterval)
        {
            fps = frames / (timeNow - lastInterval);
            frames = 0;
            lastInterval = timeNow;
        }
    }
    void OnGUI()
    {
        GUI.Label(rct, fps + "");
    }
}
