/*
 * Posts a leaderboard score or achievement progress through Unity's Social API, then opens the
 * matching built-in UI. The two request methods store their arguments in public fields and set
 * showType, so SignInCallback can resubmit the last request after a successful sign-in. Start
 * publishes the instance in the static socialAndroid field for other scripts to reach.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;


public class SocialAndroid : MonoBehaviour
{

    public static SocialAndroid socialAndroid;
    public int tmpscore;
    public int tmptype;
    public int cjmaxLevel = 0;
    public int showType = 0;
    public int usedNos = 0;
    public int getcoins = 0;
    public int useddiamond = 0;
    public int carunlockednum = 0;
    void Start()
    {
        socialAndroid = this;
        SetPlayGame();
    }
    public void SetPlayGame()
    {
       
    }


    /// <summary>
    /// Nothing is retried on failure. A showType of 0 resubmits the stored score, and any other
    /// value resubmits the stored achievement values.
    /// </summary>
    public void SignInCallback(bool success)
    {
        if (success)
        {
            if (showType == 0)
            {
                submitScore();
            }
            else
            {
                SubmitAchievementE();
            }
        }
    }
    public void SignIn()
    {
        Debug.Log("clicked:SignIn");

    }

    public void DoPostScore(int score, string leaderboardId)
    {


        // The leaderboard UI opens in the callback whether or not the report succeeded.
        Social.ReportScore(score, leaderboardId, (bool success) =>
        {

            DoLeaderboardUI();
        });
    }
    public void DoLeaderboardUI()
    {
        Social.ShowLeaderboardUI();

    }

    public void DoAchievementUnlock(string achievementId, float score)
    {
        Social.ReportProgress(achievementId, score, (bool success) =>
        {

        });
    }
    public void DoAchievementUI()
    {
        Social.ShowAchievementsUI();
    }

    //排行榜
    public void ShowLeaderboardsRequested(int maxlevel, int type)
    {
        showType = 0;
        tmpscore = maxlevel;
        tmptype = type;
        submitScore();
    }

    void submitScore()
    {
        // Only type 1 posts a score. Any other type does nothing, and no UI opens.
        if (tmptype == 1)
        {
            DoPostScore(tmpscore, "YOUR_LEADERBOARD_ID");
        }
    }

    //成就
    public void ShowAchievementsRequested(int maxLevel, int usedNos, int getcoins, int useddiamond, int carunlockednum)
    {
        showType = 1;
        cjmaxLevel = maxLevel;
        this.usedNos = usedNos;
        this.getcoins = getcoins;
        this.useddiamond = useddiamond;
        this.carunlockednum = carunlockednum;
        SubmitAchievementE();
    }

    /// <summary>
    /// Each counter is reported as progress only once it reaches its threshold, for example
    /// getcoins of 100000 or more. The achievements UI opens even when no counter qualifies.
    /// </summary>
    public void SubmitAchievementE()
    {
        if (cjmaxLevel > 5)
        {
            DoAchievementUnlock("YOUR_ACHIEVEMENT_ID_1", cjmaxLevel);
        }
        if (usedNos >= 30)
        {
            DoAchievementUnlock("YOUR_ACHIEVEMENT_ID_2", usedNos);
        }
        if (getcoins >= 100000)
        {
            DoAchievementUnlock("YOUR_ACHIEVEMENT_ID_3", getcoins);
        }
        if (useddiamond >= 2000)
        {
            DoAchievementUnlock("YOUR_ACHIEVEMENT_ID_4", useddiamond);
        }
        if (carunlockednum >= 2)
        {
            DoAchievementUnlock("YOUR_ACHIEVEMENT_ID_5", carunlockednum);
        }
        DoAchievementUI();
    }

}
