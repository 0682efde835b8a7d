/*
 * Drives the end-of-race results panel. ShowSuccess plays the win or loss banner animations and,
 * once the settle animation completes, schedules an interstitial ad. ShowSomeThing takes an
 * OverArgs and fills the ranking rows, stars, lap rows and time texts; on a win it also credits
 * the coin award and, after a half-second coroutine, slides in the prize rows. Awake relabels,
 * moves and wires the two main buttons, so it has to run before either results call. Continue
 * loads the Garage scene, and Run Again reloads the active scene with the map chosen by the stored
 * map id.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

/// <summary>
/// Because it derives from PanelBase&lt;OverView&gt;, Instance points to this panel after Awake,
/// and UIGameObject is the root that both results methods switch on.
/// </summary>
public class OverView : PanelBase<OverView>
{
    public MessageWindow messageWindow;
    public GameObject Rate;
    public GameObject Reward;
    public GameObject Prize;
    public Button btnRunAgain;
    public Button btnGetFreeCoins;
    public Button btnContinue;
    public Text txtRank, txtTime, txtFirstPass, txtToatl, txtRecord, txtBestTime;
    public Text txttime, txtAllRecond, txtFirstPassPrize, txtStarPrize, txtRecondPrize, txtForStar;
    public Image imgWinOrLose, imgSettlement, imgRank;
    public RectTransform bottom;
    public Image[] stars;

    public OverRankInfo CarsInfoOver;
    public RectTransform CarsInfoOverPos;
    public OverLapInfo overLapInfo;
    public RectTransform overLapInfoPos;
    public SettleAni settleAni;
    public MoveAni moveAni;
    public Sprite[] successorfail;
    public Sprite[] ranksprites;
    /// <summary>
    /// Set by ShowSomeThing and read later by the Continue handler (exam unlock) and the star prize
    /// label; stays 0 if ShowSomeThing never ran.
    /// </summary>
    int starNum = 0;
    /// <summary>
    /// Index into MapManager.mapList that Run Again uses to restore the map; stays 0 until
    /// ShowSomeThing records oa.currentmapid.
    /// </summary>
    int currentmapid = 0;
    /// <summary>
    /// Kept so that ShowGetPrize, which runs later from a coroutine, can read the award amounts.
    /// </summary>
    OverArgs overargs;

    public override void Awake()
    {
        base.Awake();
        // Modifer runs before the handlers are registered and shifts the buttons relative to
        // wherever the layout placed them.
        Modifer();

        RegisterBtn(btnRunAgain, OnBtnRunAgainClick);
        RegisterBtn(btnContinue, OnBtnContinueClick);
        messageWindow.Init();

        btnGetFreeCoins.gameObject.SetActive(false);
        Prize.gameObject.SetActive(false);
    }

    void OnBtnContinueClick()
    {
        // An exam map unlocks its episode only when the stored star count is exactly 3.
        if (MapManager.Instance.currentMap.isexam)
        {
            if (starNum == 3)
            {
                MapManager.Instance.UnLockedEpisode(MapManager.Instance.currentMap.episodeid);
            }
        }

        SoundManager.Instance.PlayAudio("click");
        GameMgr.backPanel = BackPanel.Map;

        SceneManager.LoadScene("Garage");
    }

    /// <summary>
    /// Only the values 1 and 2 open a download; any other value does nothing.
    /// </summary>
    void OnBtnGameClick(int i)
    {
        switch (i)
        {
            case 1:
                {
                    GameManager.OpenDownload("com.example.racing.one");
                    break;
                }
            case 2:
                {
                    GameManager.OpenDownload("com.example.racing.two");
                    break;
                }
        }
    }

    void OnBtnRunAgainClick()
    {
        SoundManager.Instance.PlayAudio("confirm");
        // Restores currentMap from the recorded id, then reloads the active scene by name so the
        // race starts from scratch.
        MapManager.Instance.currentMap = MapManager.Instance.mapList[currentmapid];

        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// success picks the banner pair. Entries 0 and 2 of successorfail are used for a win and
    /// entries 1 and 3 for a loss, so the array needs at least four sprites. The ad only starts
    /// after the settle animation reports that it has finished.
    /// </summary>
    public void ShowSuccess(bool success)
    {
        if(success)
        {
            //胜利
            settleAni.img.sprite=successorfail[0];
            moveAni.img.sprite = successorfail[2];
            settleAni.OnComplete = () =>
            {
                SoundManager.Instance.PlayAudio("upgrade");
                Debug.Log("游戏成功");            
                StartCoroutine(ShowAds());
            };
        }
        else
        {
            settleAni.img.sprite = successorfail[1];
            moveAni.img.sprite = successorfail[3];
            settleAni.OnComplete = () =>
            {
                SoundManager.Instance.PlayAudio("fail");
                Debug.Log("游戏失败");

                StartCoroutine(ShowAds());

            };
        }
        // OnComplete is assigned above before ShowAni is called, so the callback is already in
        // place when the animation starts.
        settleAni.ShowAni();
        moveAni.ShowAni();
        imgWinOrLose.gameObject.SetActive(true);
        // The banner hides the settlement image; ShowSomeThing later reverses this by hiding
        // imgWinOrLose and showing imgSettlement.
        imgSettlement.gameObject.SetActive(false);
        UIGameObject.SetActive(true);
    }

    public void ShowSomeThing(OverArgs oa)
    {
        imgWinOrLose.gameObject.SetActive(false);
        overLapInfoPos.gameObject.SetActive(false);
        overargs = oa;
        UIGameObject.SetActive(true);
        currentmapid = oa.currentmapid;
        starNum = oa.star;
        // Every star is hidden first, then only the first starNum stars are animated in, so
        // starNum must not exceed stars.Length.
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].gameObject.SetActive(false);
        }

        //第一个图片       
        if (oa.rank<=3)
        {
            imgRank.sprite = ranksprites[oa.rank-1];
            imgRank.GetComponent<SettleAni>().ShowAni();
        }
        else
        {
            imgRank.gameObject.SetActive(false);
        }

        // Star i appears at 0.5 * i seconds and shrinks from 3x to 1x over 0.5 s, so three stars
        // pop in at 0, 0.5 and 1.0 s.
        for (int i = 0; i < starNum; i++)
        {
            UIAnimation.Instance.ShowOrHideGameObject(stars[i].gameObject, 0.5f * i, true);
            UIAnimation.Instance.TransformScale(stars[i].rectTransform, Vector3.one * 3, Vector3.one, 0.5f, 0.5f * i);
        }

        float rowHeight = CarsInfoOverPos.sizeDelta.y;
        int playerrank = 0;//计算玩家在排名第几


        //选出玩家的比赛信息
        Color c = Color.white;
        // A fully transparent white goes on rows 0, 2, 4 and so on, which makes them alternate
        // with the odd rows.
        c.a = 0;
        for (int i = 0; i < oa.carsArgs.Length; i++)
        {
            OverRankInfo ro = Instantiate<OverRankInfo>(CarsInfoOver, CarsInfoOverPos);
            ro.Show(oa.carsArgs[i]);
            if (i % 2 == 0)
            {
                ro.img.color = c;
            }
            // Row i sits rowHeight * i below the first row and slides in from x = -480 to 0 over
            // 0.3 s, starting 0.2 * i s after row 0.
            UIAnimation.Instance.TransformPosition(ro.GetComponent<RectTransform>(),
                new Vector3(-480, -(rowHeight * i), 0),
                new Vector3(0, -(rowHeight * i), 0),
                0.3f, 0.2f * i);
            // playerrank holds the player's index in carsArgs, not a rank value; if no entry is
            // flagged it stays 0, and if several are flagged the last one is kept.
            if (oa.carsArgs[i].isPlayer)
            {
                playerrank = i;
            }
        }

        //本机结束UI弹出动作
        float overlapshowtime = oa.carsArgs.Length * 0.2f + 0.3f;
        UIAnimation.Instance.ShowOrHideGameObject(overLapInfoPos.gameObject, overlapshowtime, true);
        // The bottom bar is dropped 300 units and slides back to its original spot 0.2 s after the
        // lap info appears, together with the click sound.
        Vector3 bottomHidePos = new Vector3(bottom.localPosition.x, bottom.localPosition.y - 300, bottom.localPosition.z);
        Vector3 bottomShowPos = bottom.localPosition;
        bottom.localPosition = bottomHidePos;
        UIAnimation.Instance.TransformPosition(bottom, bottomHidePos, bottomShowPos, 0.3f, overlapshowtime + 0.2f);
        SoundManager.Instance.PlayAudio("click", overlapshowtime+0.2f);

        //总记录的信息
        rowHeight = overLapInfoPos.sizeDelta.y;
        // Several laps each get their own row. A single lap gets one row whose time is replaced by
        // the player's total time. No laps means no rows.
        if (oa.lapdates.Length > 1)
        {
            for (int i = 0; i < oa.lapdates.Length; i++)
            {
                OverLapInfo ol = Instantiate<OverLapInfo>(overLapInfo, overLapInfoPos);
                ol.transform.localPosition = new Vector3(0, -(rowHeight * i), 0);
                ol.Show(oa.lapdates[i]);
            }
        }
        else if (oa.lapdates.Length != 0)
        {
            OverLapInfo ol = Instantiate<OverLapInfo>(overLapInfo, overLapInfoPos);
            ol.transform.localPosition = new Vector3(0, -(rowHeight * 0), 0);
            ol.Show(oa.lapdates[0]);
            ol.time.text = oa.carsArgs[playerrank].time;
        }
        txtToatl.text = "总计   " + oa.carsArgs[playerrank].time;
        // The total line sits just below the last lap row; with 3 laps it goes to -3 * rowHeight.
        txtToatl.transform.localPosition = new Vector3(0, -(rowHeight * oa.lapdates.Length), 0);
        txtRank.text = oa.carsArgs[playerrank].rank.ToString();
        txtTime.text = oa.carsArgs[playerrank].time;

        txtRecord.gameObject.SetActive(oa.hasBestTime);
        txtBestTime.text = Help.FormatSeconds(oa.besttime);
        // The sign of oa.time picks the colour: -2.5 is shown green as 2.5, while zero or any
        // positive value is shown red.
        if (oa.time < 0)
        {
            txttime.text = "<color=green>" +Help.FormatSeconds(Mathf.Abs(oa.time))+"</color>";
        }
        else
        {
            txttime.text = "<color=red>" + Help.FormatSeconds(oa.time) + "</color>";
        }
        if (oa.winorlose)
        {
            if (oa.isExam)
            {
                MessageWindow.Instance.ShowMessageTusi("你通过了考试,解锁了新章节");
            }

            // The sum of the three awards is credited at once through AddCoins, before the prize
            // rows are animated.
            int totalAward = oa.firstPassAward + oa.passAward + oa.record;
            btnContinue.gameObject.SetActive(false);

            if (oa.firstPassAward == 0)
            {
                txtFirstPass.text = "超越";
                txtFirstPass.color = Color.white;
                txtFirstPassPrize.transform.parent.gameObject.SetActive(false);
                // With no first-pass award, the record row takes the star row's slot and then the
                // star row moves into the first-pass slot, closing the gap. Reversing these two
                // lines would lose the star row's original position.
                txtRecondPrize.transform.parent.position = txtStarPrize.transform.parent.position;
                txtStarPrize.transform.parent.position = txtFirstPassPrize.transform.parent.position; 
            }
            else
            {
                txtFirstPass.gameObject.SetActive(true);
            }
            if (oa.record == 0)
            {
                txtRecondPrize.transform.parent.gameObject.SetActive(false);
            }
            GameInterfaceImp.allRecord = totalAward;
            PlayerManager.Instance.AddCoins(totalAward);
            ShowWin();
            // The prize rows appear 0.5 s later, and Run Again is offered only when the map is not
            // an exam.
            StartCoroutine(ShowPrize(0.5f, !oa.isExam));
        }
        else
        {
            txtBestTime.gameObject.SetActive(false);
            txtFirstPass.text = "失败";
            txtFirstPass.color = new Color(221 / 255f, 49 / 255f, 49 / 255f);
            ShowLose();
            if (oa.isExam)
            {
                // A failed exam hides Run Again, leaving Continue as the only way forward.
                btnRunAgain.gameObject.SetActive(false);
            }
            
        }       
        imgSettlement.gameObject.SetActive(true);



        RCC_Camera.Instance.AutoChange();
    }

    void ShowWin()
    {
        // On a win both buttons stay hidden until ShowGetPrize turns them back on after the prize
        // animation is scheduled.
        btnContinue.gameObject.SetActive(false);
        btnRunAgain.gameObject.SetActive(false);
    }
    void ShowLose()
    {
        btnContinue.gameObject.SetActive(true);
        btnRunAgain.gameObject.SetActive(true);
    }

    IEnumerator ShowPrize(float time,bool showRunAgain)
    {
        // WaitForSeconds counts scaled game time, so a paused time scale delays the prize rows.
        yield return new WaitForSeconds(time);
        ShowGetPrize(showRunAgain);
    }

    /// <summary>
    /// 界面奖励信息
    /// </summary>
    void ShowGetPrize(bool showRunAgain)
    {
        Prize.gameObject.SetActive(true);


        // Labels are translated before the rows start sliding.
        ChangeUI();
        int totalAward = overargs.firstPassAward + overargs.passAward + overargs.record;
        float slideTime = 0.3f;
        // shownRows counts the rows already scheduled, so each row waits for the previous one.
        // With all three awards non-zero the delays are 0, 0.3 and 0.6 s, and the total row
        // follows at 0.9 s.
        int shownRows = 0;
        //做动画

        if (overargs.firstPassAward != 0)
        {
            txtFirstPassPrize.text = overargs.firstPassAward.ToString();
            RectTransform row = txtFirstPassPrize.transform.parent.GetComponent<RectTransform>();
            // Each row starts one screen width to the right and slides back to its current local
            // position, which keeps any slot swap made in ShowSomeThing.
            Vector3 hidePos = new Vector3(row.localPosition.x + Screen.width, row.localPosition.y, 0);
            Vector3 showPos = row.localPosition;
            row.localPosition = hidePos;
            SoundManager.Instance.PlayAudio("open");
            UIAnimation.Instance.TransformPosition(row, hidePos, showPos, slideTime);
            shownRows++;
        }
        if (overargs.passAward != 0)
        {
            txtStarPrize.text = overargs.passAward.ToString();
            RectTransform row = txtStarPrize.transform.parent.GetComponent<RectTransform>();
            Vector3 hidePos = new Vector3(row.localPosition.x + Screen.width, row.localPosition.y, 0);
            Vector3 showPos = row.localPosition;

            row.localPosition = hidePos;
            txtForStar.text = string.Format("{0}颗星", starNum);
            float delay = shownRows * slideTime;
            SoundManager.Instance.PlayAudio("open", delay);
            UIAnimation.Instance.TransformPosition(row, hidePos, showPos, slideTime, delay);
            shownRows++;
        }
        if (overargs.record != 0)
        {
            float delay = shownRows * slideTime;
            txtRecondPrize.text = overargs.record.ToString();
            RectTransform row = txtRecondPrize.transform.parent.GetComponent<RectTransform>();
            Vector3 hidePos = new Vector3(row.localPosition.x + Screen.width, row.localPosition.y, 0);
            Vector3 showPos = row.localPosition;
    
            row.localPosition = hidePos;
            SoundManager.Instance.PlayAudio("open", delay);
            UIAnimation.Instance.TransformPosition(row, hidePos, showPos, slideTime, delay);
            shownRows++;
        }
        // The total row is always shown, right after however many award rows were shown.
        float totalDelay = shownRows * slideTime;
        RectTransform totalRow = txtAllRecond.transform.parent.GetComponent<RectTransform>();
        Vector3 totalHidePos = new Vector3(totalRow.localPosition.x + Screen.width, totalRow.localPosition.y, 0);
        Vector3 totalShowPos = totalRow.localPosition;

        totalRow.localPosition = totalHidePos;
        SoundManager.Instance.PlayAudio("open", totalDelay);
        UIAnimation.Instance.TransformPosition(totalRow, totalHidePos, totalShowPos, slideTime, totalDelay);
        txtAllRecond.text = totalAward.ToString();

        Vector3 bottomHidePos = new Vector3(bottom.localPosition.x, bottom.localPosition.y - 300, bottom.localPosition.z);
        Vector3 bottomShowPos = bottom.localPosition;
        bottom.localPosition = bottomHidePos;
        // The bottom bar always rises at a fixed 1 s, whatever the row count, and its sound plays
        // at 1.3 s when the slide ends.
        UIAnimation.Instance.TransformPosition(bottom, bottomHidePos, bottomShowPos, 0.3f, 1f);
        SoundManager.Instance.PlayAudio("open", 1.3f);

        btnContinue.gameObject.SetActive(true);
        if(showRunAgain)
        {
            btnRunAgain.gameObject.SetActive(true);
        }

        Debug.Log("显示结果");
    }


    void ShowbtnGetFreeCoins()
    {  
        // Keeps the button hidden while picking its label. Random.Range with int bounds (0, 2)
        // returns 0 or 1, so each ad type has an even chance.
        btnGetFreeCoins.gameObject.SetActive(false);        

        if (Random.Range(0, 2) == 1)
        {
            GameMgr.adGetType = AdGetType.video_FREE_COINS_Show;
        }
        else
        {
            GameMgr.adGetType = AdGetType.video_FREE_NOS_Show;
        }

        btnGetFreeCoins.transform.FindChild("txt").GetComponent<Text>().text = GameMgr.adGetType == AdGetType.video_FREE_COINS_Show ? "FREE COINS" : "FREE NOS";
    }

    void ChangeUI()
    {
        // A text is replaced only when both the object name and its current text match, so already
        // translated labels are left alone and repeated calls change nothing.
        RectTransform[] rects = Prize.gameObject.transform.GetComponentsInChildren<RectTransform>();
        for (int i = 0; i < rects.Length; i++)
        {

            if (rects[i].transform.GetComponent<Text>() != null)
            {
                if (rects[i].gameObject.name == "FirstPass" && rects[i].transform.GetComponent<Text>().text == "First Pass")
                {
                    rects[i].transform.GetComponent<Text>().text = "初次通过";
                }
                else if (rects[i].gameObject.name == "Recond" && rects[i].transform.GetComponent<Text>().text == "New Recond")
                {
                    rects[i].transform.GetComponent<Text>().text = "新纪录";
                }
                else if (rects[i].gameObject.name == "txtRecond" && rects[i].transform.GetComponent<Text>().text == "Result")
                {
                    rects[i].transform.GetComponent<Text>().text = "结果";
                }
            }
        }
    }

    void Modifer()
    {
        btnRunAgain.GetComponentInChildren<Text>().text = "重新挑战";
        btnGetFreeCoins.gameObject.SetActive(false);
        btnContinue.GetComponentInChildren<Text>().text = "继续游戏";
        // Both buttons move 350 units left and 70 up from their current local positions, so every
        // extra call would move them further.
        btnRunAgain.gameObject.transform.localPosition = new Vector3(btnRunAgain.gameObject.transform.localPosition.x -350,
            btnRunAgain.gameObject.transform.localPosition.y +70,btnRunAgain.gameObject.transform.localPosition.z);

        btnContinue.gameObject.transform.localPosition = new Vector3(btnContinue.gameObject.transform.localPosition.x -350,
            btnContinue.gameObject.transform.localPosition.y +70, btnContinue.gameObject.transform.localPosition.z);

        Debug.Log("重新的位置 " + btnRunAgain.gameObject.transform.localPosition);
        Debug.Log("继续的位置 " + btnContinue.gameObject.transform.localPosition);
    }


    IEnumerator ShowAds()
    {
        // Waits 0.6 s after the banner finishes before asking for the interstitial ad.
        yield return new WaitForSeconds(0.6f);
        EvneTixManager.InterstitialAd_Over();
        
    }
}
