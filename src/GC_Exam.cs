using UnityEngine;

/// <summary>
/// 考试: only first place passes, with 3 stars (OverView unlocks the episode on 3 stars).
/// </summary>
public sealed class GC_Exam : GameControll
{
    public GC_Exam()
    {
        // The elimination timer and knock-out texts belong to the elimination race only.
        GameInfoView.Instance.DestroySomeThing();
    }

    protected override void CalculateStar(int rank)
    {
        if (playerAICarControll.lap >= MapManager.Instance.currentMap.lap && rank == 1)
        {
            star = 3;
            MapManager.Instance.currentMap.StarNum = 3;
            // PassCurrentMap unlocks the exam's episode and moves currentMap to its first map; the
            // results (exam toast, no Run-again) and OverView's Continue still need the exam here.
            Map exam = MapManager.Instance.currentMap;
            PassCurrentMap();
            MapManager.Instance.currentMap = exam;
        }
    }
}
