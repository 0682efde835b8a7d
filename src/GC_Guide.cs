using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 新手引导: the tutorial race of the scene "Guide". Each GuideView hint freezes the game
/// (Time.timeScale 0) until its action is done; the next hint follows a few seconds of driving.
/// </summary>
public sealed class GC_Guide : GameControll
{
    /// <summary>
    /// Seconds of driving from one hint to the next.
    /// </summary>
    private const float HintInterval = 5f;
    private float hintTimer;
    private int step;

    public GC_Guide()
    {
        // The elimination timer and knock-out texts belong to the elimination race only.
        GameInfoView.Instance.DestroySomeThing();
    }

    public override void LoadMaps()
    {
        base.LoadMaps();
        // Replaces the race bindings of the brake buttons with the first guide step and lets no
        // driving button take taps until its hint.
        GameView.Instance.InitInGuideScene();
    }

    public override void GameRacing()
    {
        base.GameRacing();
        // Freezes the start until a control type is picked; the pick leads to the steering hint.
        GuideView.Instance.ShowSelectControll();
    }

    /// <summary>
    /// Runs on scaled time only, so the wait for the next hint stands still while a hint is up.
    /// </summary>
    public override void CalculateAndUpdateTime()
    {
        base.CalculateAndUpdateTime();
        hintTimer += Time.deltaTime;
        if (hintTimer < HintInterval)
        {
            return;
        }
        hintTimer = 0;
        switch (step)
        {
            case 0:
                GameView.Instance.InitFullGuideScene();
                GuideView.Instance.ShowHintForBtnFull();
                break;
            case 1:
                GuideView.Instance.ShowHintForBtnBrake();
                break;
            case 2:
                GuideView.Instance.ShowHintForDift();
                break;
            default:
                // HintOver hides the guide overlay once the drift is done.
                if (GuideView.Instance.UIGameObject.activeSelf)
                {
                    return;
                }
                GameOver();
                break;
        }
        step++;
    }

    /// <summary>
    /// The tutorial race has no result: it ends after the last hint, or at the last lap if that
    /// comes first, and then it counts as done.
    /// </summary>
    public override void GameOver()
    {
        PlayerManager.Instance.GuideEd = true;
        SceneManager.LoadScene("Garage");
    }

    /// <summary>
    /// A nitro tap in the guide boosts as in a race.
    /// </summary>
    public override void UseFullInGuide()
    {
        UseFullInGame();
    }
}
