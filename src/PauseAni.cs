using System;
using UnityEngine;

/// <summary>
/// Resume animation of the pause panel. It runs while the game is still paused
/// (Time.timeScale 0), so it counts frames instead of scaled time.
/// </summary>
public class PauseAni : MonoBehaviour
{
    private const int Frames = 10;
    private Action onDone;
    private int frame = -1;

    /// <summary>
    /// Shows itself, shrinks away over 10 frames, hides again and then calls onDone.
    /// </summary>
    public void Show(Action onDone)
    {
        this.onDone = onDone;
        frame = 0;
        transform.localScale = Vector3.one;
        gameObject.SetActive(true);
    }

    private void Update()
    {
        if (frame < 0)
        {
            return;
        }
        frame++;
        transform.localScale = Vector3.one * (1f - (float)frame / Frames);
        if (frame >= Frames)
        {
            frame = -1;
            transform.localScale = Vector3.one;
            gameObject.SetActive(false);
            onDone();
        }
    }
}
