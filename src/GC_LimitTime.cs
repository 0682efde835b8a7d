using UnityEngine;

/// <summary>
/// 计时赛: arrive within the map's passtimer seconds.
/// </summary>
public sealed class GC_LimitTime : GameControll
{
    public GC_LimitTime()
    {
        // The elimination timer and knock-out texts belong to the elimination race only.
        GameInfoView.Instance.DestroySomeThing();
        GameInfoView.Instance.ShowLimitTime(MapManager.Instance.currentMap.passtimer);
    }

    /// <summary>
    /// 按用时得到星级: 3 stars within passtimer - 20 s, 2 within passtimer - 10 s, 1 within
    /// passtimer, only with every lap completed. GameOver has set alltime before this runs.
    /// </summary>
    protected override void CalculateStar(int rank)
    {
        if (playerAICarControll.lap >= MapManager.Instance.currentMap.lap)
        {
            float passtimer = MapManager.Instance.currentMap.passtimer;
            if (alltime <= passtimer - 20)
            {
                star = 3;
            }
            else if (alltime <= passtimer - 10)
            {
                star = 2;
            }
            else if (alltime <= passtimer)
            {
                star = 1;
            }
            if (star > 0)
            {
                MapManager.Instance.currentMap.StarNum = star;
                PassCurrentMap();
            }
        }
    }
}
