using UnityEngine;

/// <summary>
/// Countdown camera. GamePlay places a copy at the player's start point, sets Go to the level's
/// start gate and calls CameraAnimation; UIStart shows fonts[0..2] (the 3-2-1 digits).
/// </summary>
public class CameraStartAni : MonoBehaviour
{
    public new Camera camera;
    public GameObject[] fonts;
    public GameObject Go;

    /// <summary>
    /// The countdown in UIStart lasts three steps of 1.5 s + 0.5 s.
    /// </summary>
    private const float Duration = 6f;
    private Vector3 from;
    private float t = -1;

    /// <summary>
    /// Moves the camera from where it stands to the start gate over the countdown, then shows the
    /// gate's sign (the level hides it at the start).
    /// </summary>
    public void CameraAnimation()
    {
        from = camera.transform.position;
        t = 0;
    }

    private void Update()
    {
        if (t < 0)
        {
            return;
        }
        t += Time.deltaTime;
        camera.transform.position = Vector3.Lerp(from, Go.transform.position, t / Duration);
        if (t >= Duration)
        {
            t = -1;
            Go.SetActive(true);
        }
    }
}
