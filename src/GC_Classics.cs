using UnityEngine;

/// <summary>
/// 排名赛: the top three pass.
/// </summary>
public sealed class GC_Classics : GameControll
{
    public GC_Classics()
    {
        // The elimination timer and knock-out texts belong to the elimination race only.
        GameInfoView.Instance.DestroySomeThing();
    }

    /// <summary>
    /// 计算用户名次得到星级: 1st 3 stars, 2nd 2, 3rd 1, only with every lap completed.
    /// </summary>
    protected override void CalculateStar(int rank)
    {
        if (playerAICarControll.lap >= MapManager.Instance.currentMap.lap)
        {
            switch (rank)
            {
                case 1:
                    star = 3;
                    break;
                case 2:
                    star = 2;
                    break;
                case 3:
                    star = 1;
                    break;
            }
            if (star > 0)
            {
                MapManager.Instance.currentMap.StarNum = star;
                PassCurrentMap();
            }
        }
    }
}
