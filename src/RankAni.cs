using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rank badge shown when the player's rank changes. GameInfoView clones it once and reuses the
/// clone, so it hides itself after the animation instead of being destroyed.
/// </summary>
public class RankAni : MonoBehaviour
{
    /// <summary>
    /// One sprite per rank, [0] for first place.
    /// </summary>
    public Sprite[] rankSprites;

    private float t = -1;

    /// <summary>
    /// Pops the badge from twice its size to normal in 0.3 s, holds it, hides it after 0.8 s.
    /// </summary>
    public void ShowAni()
    {
        gameObject.SetActive(true);
        t = 0;
    }

    public void SetImg(int rank)
    {
        GetComponent<Image>().sprite = rankSprites[rank - 1];
    }

    private void Update()
    {
        if (t < 0)
        {
            return;
        }
        t += Time.deltaTime;
        transform.localScale = Vector3.one * Mathf.Lerp(2f, 1f, t / 0.3f);
        if (t >= 0.8f)
        {
            t = -1;
            gameObject.SetActive(false);
        }
    }
}
