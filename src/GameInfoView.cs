/*
 * Drives a race HUD panel. Show registers the in-game button, fills in the lap and car counts,
 * then swaps some English captions for Chinese. ShowLimitTime writes three star time limits as
 * minutes, seconds and hundredths. ShowNiXing and HideNiXing set a flag that a coroutine checks to
 * blink an image with a sound. ShowRankChange creates the rank animation once and reuses it on
 * later calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameInfoView : PanelBase<GameInfoView>
{
    Vector3 propPos;
    Vector3 propScale;
    bool aniing = false;

    public Image imgFuel;
    public Image imgNostime;
    public Image imgNixing;

    public Text txtNos;
    public Text txtCurrentSpeed;
    public Text txtCarsNum;
    public Text txtRank;
    public Text txtLap;
    public Text txtNexteltminationTime;
    public Text txtPlayerOutTime;
    public Text txtOut;
    public Text txtMinute;
    public Text txtSecond;
    public Text txtMilliSecond;
    public Text txtLapNum;
    public Text txtOneStar;
    public Text txtTwoStar;
    public Text txtThreeStar;

    public RectTransform rankAniPos;
    public UIFollowTarget uifollowTarget;
    public Button btnUseFull;

    public ColorAAni FullAAni;
    /// <summary>
    /// Read by Nixing only at the top of each loop, so after HideNiXing the current one-second
    /// cycle still finishes.
    /// </summary>
    bool show = false;
    public RankAni rankAni;
    /// <summary>
    /// Set on the first ShowRankChange, after which rankAni refers to the created copy instead of
    /// the original object.
    /// </summary>
    bool isInstance = false;

    public void DestroySomeThing()
    {
        // Destroys the parent of the elimination time text, so its container goes too.
        Destroy(txtNexteltminationTime.transform.parent.gameObject);
        Destroy(txtPlayerOutTime.gameObject);
        Destroy(txtOut.gameObject);
    }


    public void Show(int lap, int carNum, int lapNum)
    {
        RegisterBtn(btnUseFull, GameMgr.Instance.gameControll.UseFullInGame, true);

        txtCarsNum.text = "/" + carNum;
        txtLapNum.text = "/" + lapNum;
        txtLap.text = lap.ToString();
        ChangeUI();
    }

    public void ShowLimitTime(float time)
    {
        // The two earlier limits earn more stars. For example, time 90 gives 70 for three stars,
        // 80 for two and 90 for one.
        ShowLimitTime( time - 20, 3);
        ShowLimitTime( time - 10, 2);
        ShowLimitTime( time, 1);
    }
    /// <summary>
    /// Example: 75.456 gives minute 1, second 15.456, wholeSecond 15 and centiSecond 45, shown as
    /// "01:15:45". index is the star count the time earns, and picks its text.
    /// </summary>
    private void ShowLimitTime( float time , int index )
    {
        Text txtStar = index == 3 ? txtThreeStar : index == 2 ? txtTwoStar : txtOneStar;
        int minute = (int)time / 60;
        float second = time - minute * 60;
        int wholeSecond = (int)second;
        float fraction = second - wholeSecond;
        int centiSecond = (int)(fraction * 100);
        txtStar.text = minute.ToString("00") + ":" +
            wholeSecond.ToString("00")
            + ":" + centiSecond.ToString("00");
        txtStar.gameObject.SetActive(true);

    }


    public void ShowNiXing()
    {
        show = true;
        // Each call starts another loop. Repeated calls while show is true run loops side by side.
        StartCoroutine("Nixing");
    }
    public void HideNiXing()
    {
        show = false;
    }
    IEnumerator Nixing()
    {
        while (show)
        {
            imgNixing.gameObject.SetActive(true);
            SoundManager.Instance.PlayAudio("wrong");
            // Visible for 0.5 s, then hidden for 0.5 s, so the sound plays once per second.
            yield return new WaitForSeconds(0.5f);
            imgNixing.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.5f);
        }
    }

    public void full2Animation()
    {
    }

    public void ShowtxtOut( string str)
    {
        txtOut.text = str;
        // HideOut shows the text for one second, then hides it.
        StartCoroutine(HideOut());
    }

    IEnumerator HideOut()
    {
        txtOut.gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        txtOut.gameObject.SetActive(false);
    }

    public void ShowPlayerOutTime(string str)
    {
        SoundManager.Instance.PlayAudio("timeout");
        txtPlayerOutTime.gameObject.SetActive(true);
        txtPlayerOutTime.text = str;
        UIAnimation.Instance.TransFontSize(txtPlayerOutTime, 100, 20, 0.9f, true);

    }

    public void ShowRankChange(int rank)
    {
        if (isInstance == false)
        {
            isInstance = true;
            // Instantiate places the copy under rankAniPos. Assigning it back to the field means
            // later calls animate that copy.
            rankAni = Instantiate(rankAni, rankAniPos);
        }
        rankAni.ShowAni();
        rankAni.SetImg(rank);
    }

    void ChangeUI()
    {
        Transform[] trans;
        // By default inactive children are skipped, so captions hidden at this point keep their
        // English text.
        trans = UIGameObject.transform.GetComponentsInChildren<RectTransform>();
        for (int i = 0; i < trans.Length; i++)
        {
            if (trans[i].gameObject.GetComponent<Text>() != null)
            {
                // Both the object name and the current text must match. A caption that is already
                // translated no longer matches, so calling Show again leaves it as it is.
                if (trans[i].gameObject.name == "Text" && trans[i].GetComponent<Text>().text == "Km/H")
                {
                    trans[i].GetComponent<Text>().text = "千米/小时";
                    trans[i].GetComponent<Text>().fontSize = 25;
                }
                else if (trans[i].gameObject.name == "Text" && trans[i].GetComponent<Text>().text == "LAP")
                {
                    trans[i].GetComponent<Text>().text = "圈数";
                    trans[i].GetComponent<Text>().fontSize = 20;
                }
                else if (trans[i].gameObject.name == "txtNexteltmination" && trans[i].GetComponent<Text>().text == "Remain")
                {
                    trans[i].GetComponent<Text>().text = "剩余时间";
                    trans[i].GetComponent<Text>().fontSize = 13;
                }

            }
        }
    }

}
