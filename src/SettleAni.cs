using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Result banner that drops in from three times its size, then raises OnComplete.
/// </summary>
public class SettleAni : MonoBehaviour
{
    public Image img;
    public Action OnComplete;

    private const float Duration = 0.5f;
    private float t = -1;

    /// <summary>
    /// The animation runs in Update, so it also plays when the panel around it is shown only
    /// after this call (OverView.ShowSuccess).
    /// </summary>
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
        transform.localScale = Vector3.one * Mathf.Lerp(3f, 1f, t / Duration);
        if (t >= Duration)
        {
            t = -1;
            if (OnComplete != null)
            {
                OnComplete();
            }
        }
    }
}
