/*
 * Shows one of three popups from a single window object: a dialog (tanchang) whose buy button runs
 * the caller's action, a toast (tusi) that scales up, holds and scales down, and an image panel
 * (Props) for gifts or awards. Init must run first; it stores the static Instance, hides the
 * window, collapses the toast to scale zero and binds the cancel and close buttons to Hide. Before
 * a dialog or toast appears, a ChangeUI method sets the buy button caption and swaps a placeholder
 * heading.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MessageWindow : MonoBehaviour
{
    public static MessageWindow Instance;

    public float timeA = 0.3f;//提示框向上放大使用的缓进时间
    public float wait = 2;//提示框出现在展示界面的时间
    public float timerV = .3f;//提示框消失使用的缓进速度

    [Header("弹窗")]
    public GameObject tanchang;//提示语弹窗
    public Text txtMessageTanKuang;
    public Button btnBuy;//领奖或，者订阅...
    public Button btnCanel;

    [Header("图片")]
    public GameObject Props;//奖励或者每日礼包图片
    public Image gift;
    public Text giftnum;
    public Button btnClose;

    [Header("吐丝")]
    public GameObject tusi;//提示语吐槽弹窗
    public Text txtMessageTuSi;

    #region 公共接口
    public void Init()
    {
        // Each Init overwrites Instance, so the most recently initialised window is the one
        // reached statically.
        Instance = this;
        gameObject.SetActive(false);
        tusi.transform.localScale = Vector3.zero;
        btnCanel.onClick.AddListener(Hide);
        // btnClose is optional; without it only btnCanel and the buy button close the window.
        if (btnClose)
        {
            btnClose.onClick.AddListener(Hide);
        }
    }
    //显示提示信息弹框
    public void ShowMessageTangKuang(string msg, UnityAction action)
    {
        // Exact text matches pick the caption: two messages share ChangeUI1_1, one uses
        // ChangeUI1_2, one uses ChangeUI2, and any other text falls to ChangeUI1.
        if (msg == "观看广告可以领取礼包")
        {
            ChangeUI1_1();
        }
        else if (msg == "观看广告领取氮气")
        {
            ChangeUI1_1();
        }
        else if (msg == "领取广告奖励")
        {
            ChangeUI1_2();
        }
        else if (msg == "次数不足,请观看视频获取次数累计奖励")
        {
            ChangeUI2();
        }
        else
        {
            ChangeUI1();
        }
        gameObject.SetActive(true);
        tusi.SetActive(false);
        tanchang.SetActive(true);
        // Clearing first stops actions from earlier calls firing again. Listeners run in the order
        // added, so the caller's action runs before Hide.
        btnBuy.onClick.RemoveAllListeners();
        btnBuy.onClick.AddListener(action);
        btnBuy.onClick.AddListener(Hide);
        txtMessageTanKuang.text = msg;
    }
    //显示吐丝
    public void ShowMessageTusi(string mes)
    {
        ChangeUI2();
        gameObject.SetActive(true);
        tusi.SetActive(true);
        tanchang.SetActive(false);
        txtMessageTuSi.text = mes;
        // StopCoroutine(string) only finds coroutines started by name, which is why StartCoroutine
        // also uses the string form. A new toast arriving mid-animation restarts it from the
        // current scale.
        StopCoroutine("ShowTusi");
        gameObject.SetActive(true);
        StartCoroutine("ShowTusi");
    }
    #endregion
    #region 私有方法
    /// <summary>
    /// Each step lerps from the current scale toward the target with a rising fraction that reaches
    /// 1 at the end. With timeA 0.3 and 0.1-second frames the fractions are 0.33, 0.67 and 1, so
    /// the toast ends at exactly full size.
    /// </summary>
    IEnumerator ShowTusi()
    {
        float growElapsed = 0;
        while (growElapsed < timeA)
        {
            growElapsed += TimeWJ.DeltaTime;
            tusi.transform.localScale = Vector3.Lerp(tusi.transform.localScale, Vector3.one, growElapsed / timeA);
            yield return 1;
        }
        // This hold uses WaitForSeconds, which follows Time.timeScale, while the scaling steps use
        // TimeWJ.DeltaTime.
        yield return new WaitForSeconds(wait);
        float shrinkElapsed = 0;
        while (shrinkElapsed < timerV)
        {
            shrinkElapsed += TimeWJ.DeltaTime;
            tusi.transform.localScale = Vector3.Lerp(tusi.transform.localScale, Vector3.zero, shrinkElapsed / timerV);
            yield return 1;
        }
        // The shrink ends at scale zero, so the next toast starts collapsed.
        gameObject.SetActive(false);

    }
    //隐藏当前窗口
    void Hide()
    {
        // Closes both the dialog and the image panel; tusi is left as it is.
        SoundManager.Instance.PlayAudio("confirm");
        tanchang.SetActive(false);
        Props.SetActive(false);
        gameObject.SetActive(false);
    }
    #endregion
    #region 每日礼包和奖励的图片弹窗
    public void ShowGiftOrAward(Sprite sp, string str)
    {
        // Only Props is switched on here; closing depends on a button that calls Hide.
        gameObject.SetActive(true);
        Props.SetActive(true);
        gift.sprite = sp;
        giftnum.text = str;
    }
    #endregion

    #region 测试代码
    /// <summary>
    /// 微信版本解开订阅
    /// </summary>
    void ChangeUI1()
    {
        // WindowSwitch chooses between two captions for the buy button.
        if (EvneTixManager.WindowSwitch)
        {
            btnBuy.gameObject.GetComponentInChildren<Text>().text = "观看视频";
        }
        else
        {
            btnBuy.gameObject.GetComponentInChildren<Text>().text = "前往";
        }
        // Scans active RectTransforms under tanchang for a Text named "Text" still reading "NOTE".
        // Once it is replaced it no longer matches, so later calls leave it alone.
        RectTransform[] rs = tanchang.transform.GetComponentsInChildren<RectTransform>();
        for (int i = 0; i < rs.Length; i++)
        {
            if (rs[i].GetComponent<Text>() != null)
            {
                if (rs[i].name == "Text" && rs[i].GetComponent<Text>().text == "NOTE")
                {
                    rs[i].GetComponent<Text>().text = "提示";
                }
            }

        }
    }
    /// <summary>
    /// 观看视频看广告
    /// </summary>
    void ChangeUI2()
    {
        // Same heading swap as ChangeUI1; only the WindowSwitch captions differ.
        if (EvneTixManager.WindowSwitch)
        {
            btnBuy.gameObject.GetComponentInChildren<Text>().text = "观看广告";
        }
        else
        {
            btnBuy.gameObject.GetComponentInChildren<Text>().text = "观看";
        }
        RectTransform[] rs = tanchang.transform.GetComponentsInChildren<RectTransform>();
        for (int i = 0; i < rs.Length; i++)
        {
            if (rs[i].GetComponent<Text>() != null)
            {
                if (rs[i].name == "Text" && rs[i].GetComponent<Text>().text == "NOTE")
                {
                    rs[i].GetComponent<Text>().text = "提示";
                }
            }

        }
    }
    /// <summary>
    /// 补贴中心
    /// </summary>
    void ChangeUI1_1()
    {
        // Uses a fixed caption regardless of WindowSwitch.
        btnBuy.gameObject.GetComponentInChildren<Text>().text = "观看广告";
        RectTransform[] rs = tanchang.transform.GetComponentsInChildren<RectTransform>();
        for (int i = 0; i < rs.Length; i++)
        {
            if (rs[i].GetComponent<Text>() != null)
            {
                if (rs[i].name == "Text" && rs[i].GetComponent<Text>().text == "NOTE")
                {
                    rs[i].GetComponent<Text>().text = "提示";
                }
            }

        }
    }
    /// <summary>
    /// 广告奖励中心
    /// </summary>
    void ChangeUI1_2()
    {
        // Fixed caption with the same heading swap.
        btnBuy.gameObject.GetComponentInChildren<Text>().text = "领取奖励";
        RectTransform[] rs = tanchang.transform.GetComponentsInChildren<RectTransform>();
        for (int i = 0; i < rs.Length; i++)
        {
            if (rs[i].GetComponent<Text>() != null)
            {
                if (rs[i].name == "Text" && rs[i].GetComponent<Text>().text == "NOTE")
                {
                    rs[i].GetComponent<Text>().text = "提示";
                }
            }

        }
    }
    #endregion
}
