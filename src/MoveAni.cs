using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Result caption that slides in from the left to where it was placed.
/// </summary>
public class MoveAni : MonoBehaviour
{
    public Image img;

    private const float Duration = 0.5f;
    private Vector3 endPos;
    private float t = -1;

    private void Awake()
    {
        endPos = transform.localPosition;
    }

    public void ShowAni()
    {
        gameObject.SetActive(true);
        t = 0;
    }

    private void Update()
    {
        if (t < 0)
        {
            return;
        }
        t += Time.deltaTime;
        transform.localPosition = Vector3.Lerp(endPos + Vector3.left * 400, endPos, t / Duration);
        if (t >= Duration)
        {
            t = -1;
        }
    }
}
