using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Glow on a boost button: while on, the alpha of its Image fades out and back in once a second;
/// when off, the alpha is restored.
/// </summary>
public class ColorAAni : MonoBehaviour
{
    private Image img;
    private float alpha;
    private bool show;
    private float t;

    private void Awake()
    {
        img = GetComponent<Image>();
        alpha = img.color.a;
    }

    public void StartShow(bool b)
    {
        show = b;
        t = 0;
        if (!b)
        {
            SetAlpha(alpha);
        }
    }

    private void Update()
    {
        if (!show)
        {
            return;
        }
        t += Time.deltaTime * 2;
        if (t > 2)
        {
            t -= 2;
        }
        SetAlpha(alpha * Mathf.Abs(1 - t));
    }

    private void SetAlpha(float a)
    {
        Color c = img.color;
        c.a = a;
        img.color = c;
    }
}
