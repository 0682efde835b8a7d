/*
 * Runs a seven-day sign-in panel whose claim count and last claim time persist in PlayerPrefs.
 * Init loads both, hooks the buttons, hides the panel and decides whether a claim is allowed now.
 * ShowSign opens the panel, flips the day slots in and marks each claimed, open or locked. A claim
 * pays the reward for the current count, saves the new count and time, redraws the slots and
 * closes through the close handler. When no claim is allowed yet, the UpdateTime coroutine polls
 * each second and shows the sign button once the date changes.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections;
using System;

public class Sign : MonoBehaviour {
    /// <summary>
    /// Days already claimed, from 0 up to 7; slots below it show as claimed and at 7 signing ends.
    /// </summary>
    private int signNum;
    /// <summary>
    /// Time of the last claim, rebuilt from six separate int keys because PlayerPrefs stores only
    /// ints, floats and strings.
    /// </summary>
    public DateTime lastSign;
    public Button btnSign;
    public Button btnClose;
    /// <summary>
    /// Geteds and Locked are read with the same slot index, so Locked must be at least as long as
    /// Geteds.
    /// </summary>
    public Image[] Geteds;
    public Image[] Locked;
    public bool canSign;

    /// <summary>
    /// PlayerPrefs keys; renaming one makes existing saves read back their defaults.
    /// </summary>
    private string SIGNNUM = "SIGNNUM";
    private string Year = "Year_STR";
    private string Month = "Month_STR";
    private string Day = "Day_STR";
    private string Hour = "Hour_STR";
    private string Minute = "Minute_STR";
    private string Second = "Second_STR";

    public void Init() {
        // Missing keys fall back to a fixed moment in the past, so a first run may claim at once.
        lastSign = new DateTime(PlayerPrefs.GetInt(Year, 2018), PlayerPrefs.GetInt(Month, 4), PlayerPrefs.GetInt(Day, 16), PlayerPrefs.GetInt(Hour, 10), PlayerPrefs.GetInt(Minute, 30), PlayerPrefs.GetInt(Second, 5));
        signNum = PlayerPrefs.GetInt(SIGNNUM, 0);

        // Listeners are added on every Init call, so calling Init twice would make each click run
        // its handler twice.
        btnSign.onClick.AddListener(OnBtnSignClick);
        btnClose.onClick.AddListener(OnBtnCloseClick);

        this.gameObject.SetActive(false);

        if (signNum < 7) {
            // A claim is allowed once more than a full day has passed or the day or month differs;
            // e.g. a claim at 23:50 allows another at 00:05 the next day.
            if ((DateTime.Now - lastSign).Days > 1 || (DateTime.Now.Day != lastSign.Day || DateTime.Now.Month != lastSign.Month)) {
                canSign = true;
            } else {
                canSign = false;
            }
        } else {
            canSign = false;
            //隐藏签到按钮
            CarsView.Instance.btnShowSign.gameObject.SetActive(false);
        }
    }

    private void OnBtnSignClick() {
        GetAwardAndUpdateLastSign();

    }
    private void OnBtnCloseClick() {
        // StopCoroutine by string stops only a coroutine started by that same string, as ShowSign
        // starts it.
        StopCoroutine("UpdateTime");

        // Refreshes the currency readouts so rewards just granted appear once the panel closes.
        CarsView.Instance.UpdateCoins();
        CarsView.Instance.UpdateNos();
        CarsView.Instance.UpdateTickets();

        this.gameObject.SetActive(false);
    }

    public void ShowSign() {
        this.gameObject.SetActive(true);
        // canSign is taken again here, as Init took it, so a day that began since then counts.
        canSign = signNum < 7 && ((DateTime.Now - lastSign).Days > 1 || (DateTime.Now.Day != lastSign.Day || DateTime.Now.Month != lastSign.Month));
        ChangeUI();//游戏有误点改为第几天将 day一些改为第几天这种的

        // Any running countdown is stopped before the button state is decided again, so two
        // pollers never overlap.
        StopCoroutine("UpdateTime");
        btnSign.gameObject.SetActive(false);

        Vector3 rotateStart = new Vector3(0, -90f, 0);

        //首先显示时间和状态
        for (int i = 0; i < Geteds.Length; i++) {
            // Each slot's parent turns from -90 to 0 degrees about Y over 0.2 seconds, each
            // starting 0.2 seconds after the one before; slot 3 starts at 0.6 seconds.
            float waitTime = 0.2f * i;

            UIAnimation.Instance.TransformRotate(Geteds[i].transform.parent, rotateStart, Vector3.zero, 0.2f, waitTime);

            // Slots below signNum are claimed, the slot at signNum is open only when canSign,
            // later ones locked; e.g. signNum 2 with canSign true gives slots 0 and 1 claimed, 2
            // open, 3 to 6 locked.
            if (i < signNum) {
                Geteds[i].gameObject.SetActive(true);
                Locked[i].gameObject.SetActive(false);

            } else {
                Geteds[i].gameObject.SetActive(false);

                if (i == signNum && canSign) {
                    Locked[i].gameObject.SetActive(false);
                } else {
                    Locked[i].gameObject.SetActive(true);
                }
            }
        }

        if (signNum < 7) {
            btnSign.gameObject.SetActive(true);

            // The button's visibility here uses a whole elapsed day rather than canSign's calendar
            // test; under a day hides it and hands over to UpdateTime.
            if ((DateTime.Now - lastSign).Days >= 1) {
                btnSign.gameObject.SetActive(true);
            } else {
                btnSign.gameObject.SetActive(false);
                StartCoroutine("UpdateTime");
            }
        }
    }

    /// <summary>
    /// Loops once a second while the last claim shares today's day and month and is at most a day
    /// old; when the date rolls over the loop ends and the sign button appears.
    /// </summary>
    IEnumerator UpdateTime() {
        //协程
        while (((DateTime.Now - lastSign).Days <= 1 && (DateTime.Now.Day == lastSign.Day && DateTime.Now.Month == lastSign.Month))) {

            yield return new WaitForSeconds(1f);
        }

        btnSign.gameObject.SetActive(true);
    }


    /// <summary>
    /// Pays the reward for slot signNum; counts 0 to 6 each map to one grant, and any other count
    /// skips the switch but still advances.
    /// </summary>
    private void GetAwardAndUpdateLastSign() {
        switch (signNum) {
            case 0:
                //获取奖励                  
                PlayerManager.Instance.AddNos(5);
                MessageWindow.Instance.ShowMessageTusi("+ 5 氮气");

                break;

            case 1:
                //获取奖励                  
                PlayerManager.Instance.AddCoins(6000);
                MessageWindow.Instance.ShowMessageTusi("+ 6000 金币");

                break;

            case 2:
                //获取奖励                  
                PlayerManager.Instance.AddTickets(10);
                MessageWindow.Instance.ShowMessageTusi("+ 10 钻石");


                break;

            case 3:
                //获取奖励                
                PlayerManager.Instance.AddNos(10);
                MessageWindow.Instance.ShowMessageTusi("+ 10 氮气");


                break;

            case 4:
                //获取奖励                  
                PlayerManager.Instance.AddTickets(20);
                MessageWindow.Instance.ShowMessageTusi("+ 20 钻石");

                break;


            case 5:
                //获取奖励              
                PlayerManager.Instance.AddCoins(24000);
                MessageWindow.Instance.ShowMessageTusi("+ 24000 金币");

                break;


            case 6:
                //获取奖励             
                CarManager.Instance.cars[6].Locked = false;
                MessageWindow.Instance.ShowMessageTusi("涡流 已解锁!");

                break;

        }
        SoundManager.Instance.PlayAudio("reward");

        //更新签到时间，和签到天数
        lastSign = DateTime.Now;
        // lastSign is set to now before this, so the canSign test below sees a claim made this
        // instant and yields false, locking the next slot until the date changes.
        signNum++;

        // The count and each date part are saved under their own keys; Init reads all six date
        // keys back to rebuild lastSign.
        PlayerPrefs.SetInt(SIGNNUM, signNum);
        PlayerPrefs.SetInt(Year, lastSign.Year);
        PlayerPrefs.SetInt(Month, lastSign.Month);
        PlayerPrefs.SetInt(Day, lastSign.Day);
        PlayerPrefs.SetInt(Hour, lastSign.Hour);
        PlayerPrefs.SetInt(Minute, lastSign.Minute);
        PlayerPrefs.SetInt(Second, lastSign.Second);

        //更新ui
        if (signNum < 7) {
            if ((DateTime.Now - lastSign).Days > 1 || (DateTime.Now.Day != lastSign.Day || DateTime.Now.Month != lastSign.Month)) {
                canSign = true;
            } else {
                canSign = false;
            }
        } else {
            canSign = false;
        }

        // Same slot-state rule as ShowSign, redrawn without the flip animation.
        for (int i = 0; i < Geteds.Length; i++) {
            if (i < signNum) {
                Geteds[i].gameObject.SetActive(true);
                Locked[i].gameObject.SetActive(false);

            } else {
                Geteds[i].gameObject.SetActive(false);

                if (i == signNum && canSign) {
                    Locked[i].gameObject.SetActive(false);
                } else {
                    Locked[i].gameObject.SetActive(true);
                }
            }
        }

        btnSign.gameObject.SetActive(false);
        // The panel closes after a claim as the close button closes it, currency displays refreshed.
        OnBtnCloseClick();

    }


    /// <summary>
    /// Relabels the seven day captions by matching each child's object name together with its exact
    /// current text; once replaced, a caption no longer matches, so later calls leave it as it is.
    /// </summary>
    void ChangeUI() {
        RectTransform[] childTrans = this.gameObject.transform.GetComponentsInChildren<RectTransform>();
        for (int i = 0; i < childTrans.Length; i++) {
            if (childTrans[i].gameObject.name == "Text" && childTrans[i].GetComponent<Text>().text == "DAY 1") {
                childTrans[i].GetComponent<Text>().text = "第一天";
                childTrans[i].GetComponent<Text>().fontSize = 27;
            } else if (childTrans[i].gameObject.name == "Text (1)" && childTrans[i].GetComponent<Text>().text == "DAY 2") {
                childTrans[i].GetComponent<Text>().text = "第二天";
                childTrans[i].GetComponent<Text>().fontSize = 27;
            } else if (childTrans[i].gameObject.name == "Text (2)" && childTrans[i].GetComponent<Text>().text == "DAY 3") {
                childTrans[i].GetComponent<Text>().text = "第三天";
                childTrans[i].GetComponent<Text>().fontSize = 27;
            } else if (childTrans[i].gameObject.name == "Text (3)" && childTrans[i].GetComponent<Text>().text == "DAY 4") {
                childTrans[i].GetComponent<Text>().text = "第四天";
                childTrans[i].GetComponent<Text>().fontSize = 27;
            } else if (childTrans[i].gameObject.name == "Text (4)" && childTrans[i].GetComponent<Text>().text == "DAY 5") {
                childTrans[i].GetComponent<Text>().text = "第五天";
                childTrans[i].GetComponent<Text>().fontSize = 27;
            } else if (childTrans[i].gameObject.name == "Text (5)" && childTrans[i].GetComponent<Text>().text == "DAY 6") {
                childTrans[i].GetComponent<Text>().text = "第六天";
                childTrans[i].GetComponent<Text>().fontSize = 27;
            } else if (childTrans[i].gameObject.name == "Text (6)" && childTrans[i].GetComponent<Text>().text == "DAY 7") {
                childTrans[i].GetComponent<Text>().text = "第七天";
                childTrans[i].GetComponent<Text>().fontSize = 27;
            }
        }
    }


}
