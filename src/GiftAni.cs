using UnityEngine;

/// <summary>
/// Attention pulse on the free-spin button: while enabled, it grows by up to 10% and back once a
/// second.
/// </summary>
public class GiftAni : MonoBehaviour
{
    private float t;

    private void Update()
    {
        t += Time.deltaTime * 2;
        if (t > 2)
        {
            t -= 2;
        }
        transform.localScale = Vector3.one * (1.1f - 0.1f * Mathf.Abs(1 - t));
    }
}
