/*
 * Runs an elimination race. A frame-driven clock removes the worst-ranked active car every 15
 * seconds, or ends the game when that car is the player's. It keeps the countdown, clock and speed
 * text on the shared info view current. Once the race ends it gives stars by finishing rank and
 * builds the results in rank order, marking cars that fell short of the map's laps as eliminated.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public sealed class GC_WeedOut : GameControll
{
    /// <summary>
    /// 淘汰倒计时
    /// </summary>
    public int weedOutTimer;

    public GC_WeedOut()
    {
        // Counts whole seconds since the last elimination and runs from 0 to 15, so the label set
        // below starts the first cycle in step with it.
        weedOutTimer = 0;
        GameInfoView.Instance.txtLap.gameObject.SetActive(true);
        GameInfoView.Instance.txtNexteltminationTime.transform.parent.gameObject.SetActive(true);
        GameInfoView.Instance.txtOut.gameObject.SetActive(false);
        GameInfoView.Instance.txtNexteltminationTime.text = "15";
        GameInfoView.Instance.txtPlayerOutTime.gameObject.SetActive(false);
    }

    /// <summary>
    /// 计算用户名次得到星级
    /// </summary>
    protected override void CalculateStar(int rank)
    {
        // Stars are set and the map is passed only when the player has done the map's laps. Ranks
        // outside 1 to 4 keep the previous star value but still pass the map.
        if (playerAICarControll.lap >= MapManager.Instance.currentMap.lap)
        {
            switch (rank)
            {
                case 1:
                    star = 3;
                    MapManager.Instance.currentMap.StarNum = 3;
                    break;
                case 2:
                    star = 2;
                    MapManager.Instance.currentMap.StarNum = 2;
                    break;
                case 3:
                    star = 2;
                    MapManager.Instance.currentMap.StarNum = 2;
                    break;
                case 4:
                    star = 1;
                    MapManager.Instance.currentMap.StarNum = 1;
                    break;
            }
            PassCurrentMap();
        }
    }

    public override void CalculateAndUpdateTime()
    {
        //计时策略：使用Time.deltatime，得出间隔时间，每到1秒，就更新一次秒钟和毫秒
        //使用Time.deltatiem，不需要每帧调用系统时间，只需要得到一个间隔时间即可
        millisecond += Time.deltaTime;
        if (millisecond >= 1)
        {
            // Subtracting one keeps the fraction, so no time is lost: 0.98 plus a 0.05 frame
            // becomes 1.03, and 0.03 carries into the next second.
            millisecond--;
            second++;

            weedOutTimer++;
            GameInfoView.Instance.txtNexteltminationTime.text = (15 - weedOutTimer).ToString();
            // With 10 to 14 seconds gone this shows 5 down to 1. At 15 the elimination runs and
            // the counter resets, while the label reads 0 for that tick.
            if (weedOutTimer >= 10 && weedOutTimer != 15)
            {
                GameInfoView.Instance.ShowPlayerOutTime((15 - weedOutTimer).ToString());
            }
            if (weedOutTimer == 15)
            {
                WeedOut();
                weedOutTimer = 0;
            }

            if (second >= 60)
            {
                minute++;
                second = 0;
                GameInfoView.Instance.txtMinute.text = minute.ToString(twoDigits) + timeSeparator;
            }

            GameInfoView.Instance.txtSecond.text = second.ToString(twoDigits) + timeSeparator;
        }
        txtUpdateTimer += Time.deltaTime;
        // Speed and hundredths are redrawn about ten times a second, not every frame. Here
        // millisecond 0.37 shows as 37.
        if (txtUpdateTimer > 0.1f)
        {
            txtUpdateTimer = 0;
            GameInfoView.Instance.txtCurrentSpeed.text = (playerCarControll.CurrentSpeed * 1.5f).ToString(threeDigits);
            GameInfoView.Instance.txtMilliSecond.text = (millisecond * 100).ToString(twoDigits);
        }
    }

    public void WeedOut()
    {

        // Picks the largest rank number, which is last place. On ties the earlier index stays, and
        // an empty list would throw at the first lookup.
        int lastIndex = 0;
        for (int i = 0; i < activeCars.Count; i++)
        {
            if (activeCars[i].rank > activeCars[lastIndex].rank)
            {
                lastIndex = i;
            }
        }
        // The player is never removed. Coming last ends the game instead.
        if (activeCars[lastIndex] != playerAICarControll)
        {
            SoundManager.Instance.PlayAudio("racerout");
            activeCars[lastIndex].gameObject.SetActive(false);
            activeCars[lastIndex].GetComponent<MapMarker>().Disabled();
            GameInfoView.Instance.ShowtxtOut(activeCars[lastIndex].racername + "  淘汰");
            activeCars.RemoveAt(lastIndex);
            GameInfoView.Instance.txtCarsNum.text = "/" + activeCars.Count;
        }
        else
        {
            GameOver();

        }
    }

    /// <summary>
    /// 此类需要override
    /// </summary>
    public override OverArgs Settlement()
    {
        List<OverRankInfoArgs> rankInfos = new List<OverRankInfoArgs>();
        OverRankInfoArgs[] rankedInfos = new OverRankInfoArgs[cars.Count];

        for (int i = 0; i < cars.Count; i++)
        {
            // The player's time is the race clock, as in the base class: the player's own
            // controller is disabled during the race.
            OverRankInfoArgs info = new OverRankInfoArgs(cars[i].rank,
            cars[i].racername,
            cars[i].cl,
            cars[i].carname,
            cars[i].isPlayer ? alltime : cars[i].alltime, cars[i].isPlayer, cars[i].lap
            );
            rankInfos.Add(info);
        }
        for (int i = 0; i < rankInfos.Count; i++)
        {
            // Each result goes to slot rank minus one, so ranks must be unique and run from 1 to
            // the car count. Otherwise a slot stays null or the index falls out of range.
            rankedInfos[rankInfos[i].rank - 1] = rankInfos[i];
        }
        for (int i = 0; i < rankedInfos.Length; i++)
        {
            // Cars that never finished every lap show the eliminated label in place of their time.
            if (rankedInfos[i].alllap < MapManager.Instance.currentMap.lap)
            {
                rankedInfos[i].time = "淘汰";
            }
        }
        return new OverArgs(rankedInfos, lapdates.ToArray(), star, MapManager.Instance.currentMap.Id,
            MapManager.Instance.currentMap.isexam, MapManager.Instance.Episodes[MapManager.Instance.GetCurrentMapInEpisode()].episode_name, playerAICarControll.rank);

    }

}
