/*
 * Runs a paid prize wheel. Show opens the panel, fades the wheel in and shows an interstitial ad.
 * A start click spends 10 tickets and spins the wheel for a random time, with its speed shaped by
 * a curve. When the spin ends, the prize image pointed at most directly by the check marker is
 * paid out in GetAward. isStart is the shared lock. It is set when a spin begins, blocks start and
 * free-chance clicks, and is cleared, with the action buttons re-enabled, once a prize is granted.
 * StartBonusX/CheckX offer a sliding-strip spin that chooses the nearest image by distance
 * instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Bonus : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so a later Bonus's Awake overwrites it.
    /// </summary>
    public static Bonus Instance;

    public GameObject UiGameObject;

    public GameObject yuanpan;
    public GameObject carviewBottom;

    /// <summary>
    /// Made non-interactable for the whole spin and made interactable again in GetAward and at the
    /// end of AwardAnimation.
    /// </summary>
    public Button[] btnActives;

    /// <summary>
    /// The index of each entry is its prize id in GetAward (0 to 7). The rotating spin turns only
    /// imgBonus[0]'s parent, so entries under another parent would not move with it.
    /// </summary>
    public Image[] imgBonus;
    public Button btnStart;
    public Button btnFreeChance;

    /// <summary>
    /// Pointer of the wheel. Its up axis chooses the prize in CheckAngle, and AwardAnimation moves
    /// the won image onto it.
    /// </summary>
    public Image check;

    /// <summary>
    /// Evaluated at normalized time 0..1 and multiplied by the random peak speed. ac2 is used the
    /// same way for the award pop scale.
    /// </summary>
    public AnimationCurve ac;
    public AnimationCurve ac2;

    /// <summary>
    /// Left x limit for the sliding strip: an image at or past it is moved to the right end.
    /// </summary>
    float minx;


    /// <summary>
    /// Spin lock read by IsOK and OnBtnStartClick.
    /// </summary>
    public bool isStart = false;

    /// <summary>
    /// Opens the panel, relabels it, and hides the wheel and start button so UIAnimation can bring
    /// them back with a 0.2 duration.
    /// </summary>
    public void Show()
    {
        UiGameObject.SetActive(true);
        ChangeUI();
        yuanpan.SetActive(false);
        btnStart.gameObject.SetActive(false);

        if (carviewBottom)
        {
            carviewBottom.SetActive(false);
        }
        // Below 10 tickets the player cannot pay for a spin, so the free-chance button's GiftAni
        // is switched on.
        if (PlayerManager.Instance.Tickets < 10)
        {
            btnFreeChance.GetComponent<GiftAni>().enabled = true;
        }

        UIAnimation.Instance.ShowOrHideGameObject(yuanpan, 0.2f, true);
        UIAnimation.Instance.ShowOrHideGameObject(btnStart.gameObject, 0.2f, true);


        // The banner stays closed while the panel is open; Hide shows it again.
        EvneTixManager.CloseBannerAds();
        StartCoroutine(ShowAds());
       
    }






    public void Hide()
    {
        EvneTixManager.ShowBannerAds();
        UiGameObject.SetActive(false);
        if (carviewBottom)
        {
            carviewBottom.SetActive(true);
        }
    }
    /// <summary>
    /// Listeners are attached once here. The free-chance click only records GameMgr.adGetType, and
    /// only when no spin is running.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        btnStart.onClick.AddListener(OnBtnStartClick);
        btnFreeChance.onClick.AddListener(() =>
        {
            if (!IsOK) return;
            GameMgr.adGetType = AdGetType.FreeBonus;
        });
    }

    public bool IsOK { get { return !isStart; } }

    /// <summary>
    /// Ignores clicks during a spin. A spin starts only when GetTickets(10) returns true; otherwise
    /// it shows "钻石不足" (not enough diamonds) and plays "wrong".
    /// </summary>
    void OnBtnStartClick()
    {
        if (isStart) { return; }
        if (PlayerManager.Instance.GetTickets(10))
        {
            StartBonus();
        }
        else
        {
            MessageWindow.Instance.ShowMessageTusi("钻石不足");
            SoundManager.Instance.PlayAudio("wrong");
        }
    }

    /// <summary>
    /// Public, with no ticket check of its own. It locks the buttons before starting the coroutine
    /// so that nothing can be clicked during the spin.
    /// </summary>
    public void StartBonus()
    {
        isStart = true;
        for (int i = 0; i < btnActives.Length; i++)
        {
            btnActives[i].interactable = false;
        }
        StartCoroutine(StartBonusRotate());
        PanelBase<CarsView>.Instance.UpdateTickets();
        SoundManager.Instance.PlayAudio("lottery");
    }
    void BackBonusGame()
    {
        if (isStart)
        {
            return;
        }
        check.transform.parent.gameObject.SetActive(false);
    }
    /// <summary>
    /// Slides every image left each frame, then moves any image at or past minx to the far right.
    /// The integer Random.Range overloads give a peak of 200..399 and a duration of 5..7 seconds.
    /// </summary>
    IEnumerator StartBonusX()
    {
        minx = -742;
        float timer = 0;
        float peakSpeed = Random.Range(200, 400);
        int duration = Random.Range(5, 8);
        while (timer <= duration)
        {
            // Yielding a value waits one frame, so timer advances by each frame's deltaTime.
            yield return 1;
            timer += Time.deltaTime;
            // Example: timer 3 with duration 6 gives ac.Evaluate(0.5) times the peak speed.
            float speed = ac.Evaluate(timer / duration) * peakSpeed;
            for (int i = 0; i < imgBonus.Length; i++)
            {
                imgBonus[i].rectTransform.Translate(Vector3.left * Time.deltaTime * speed);
            }
            for (int i = 0; i < imgBonus.Length; i++)
            {
                if (imgBonus[i].rectTransform.localPosition.x <= minx)
                {
                    if (i == 0)
                    {
                        // Image 0 wraps behind the last image. Example: last at x 500 and width
                        // 106 puts it at 606.
                        imgBonus[0].rectTransform.localPosition = new Vector3(imgBonus[imgBonus.Length - 1].rectTransform.localPosition.x + imgBonus[0].rectTransform.sizeDelta.x, imgBonus[0].rectTransform.localPosition.y, imgBonus[0].rectTransform.localPosition.z);
                    }
                    else
                    {
                        // Other images wrap one width to the right of their predecessor, using
                        // image 0's width and the predecessor's y and z.
                        imgBonus[i].rectTransform.localPosition = new Vector3(imgBonus[i - 1].rectTransform.localPosition.x + imgBonus[0].rectTransform.sizeDelta.x, imgBonus[i - 1].rectTransform.localPosition.y, imgBonus[i - 1].rectTransform.localPosition.z);
                    }
                }
            }
        }
        CheckX();
    }
    /// <summary>
    /// Picks the image nearest the check marker in world space. It starts at index 0, and ties keep
    /// the lower index.
    /// </summary>
    void CheckX()
    {
        int id = 0;
        for (int i = 0; i < imgBonus.Length; i++)
        {
            if (Vector3.Distance(check.transform.position, imgBonus[i].transform.position) < Vector3.Distance(check.transform.position, imgBonus[id].transform.position))
            {
                id = i;
            }
        }
        GetAward(id);
    }

    /// <summary>
    /// Turns the prize parent around its z axis. The peak is 1200..1599 degrees per second times
    /// ac, and the duration is 8..11 seconds. The loop ends on the first frame past the duration.
    /// </summary>
    IEnumerator StartBonusRotate()
    {
        float timer = 0;
        float peakSpeed = Random.Range(1200, 1600);
        int duration = Random.Range(8, 12);
        while (timer <= duration)
        {
            yield return 1;
            timer += Time.deltaTime;
            float speed = ac.Evaluate(timer / duration) * peakSpeed;
            imgBonus[0].transform.parent.Rotate(Vector3.forward, speed * Time.deltaTime);
        }
        CheckAngle();
    }
    /// <summary>
    /// Picks the prize whose direction from the marker makes the smallest angle with the marker's
    /// up vector. Ties keep the lower index.
    /// </summary>
    void CheckAngle()
    {
        int id = 0;
        for (int i = 0; i < imgBonus.Length; i++)
        {
            if (Vector3.Angle(check.transform.up, imgBonus[i].transform.position - check.transform.position) < Vector3.Angle(check.transform.up, imgBonus[id].transform.position - check.transform.position))
            {
                id = i;
            }
        }
        GetAward(id);
    }

    /// <summary>
    /// Reparents the won image under check and moves it onto check during the first 0.5 s. It
    /// scales the image for 2 s, then lerps it back for 0.5 s before restoring the parent and the
    /// lock.
    /// </summary>
    IEnumerator AwardAnimation(RectTransform rct, int id)
    {
        Transform oldParent = rct.parent;
        rct.parent = check.transform;
        rct.SetAsLastSibling();
        Vector3 oldPos = rct.position;
        Vector3 targetPos = check.transform.position;
        Vector3 scale = Vector3.one;
        float timer = 0;
        while (timer <= 2f)
        {
            yield return 1;
            timer += Time.deltaTime;
            if (timer < 0.5f)
            {
                rct.position = Vector3.Lerp(oldPos, targetPos, timer * 2);
            }
            // Example: at timer 1, scale is ac2.Evaluate(0.5) × 2 on both axes.
            scale.x = ac2.Evaluate(timer / 2f) * 2;
            scale.y = ac2.Evaluate(timer / 2f) * 2;
            rct.localScale = scale;
        }
        timer = 0;

        yield return 1.5f;

        while (timer <= 0.5f)
        {
            yield return 1;
            timer += Time.deltaTime;
            rct.position = Vector3.Lerp(targetPos, oldPos, timer * 2);
            // Each frame lerps from the current scale toward one, so the shrink speeds up as timer
            // grows.
            rct.localScale = Vector3.Lerp(rct.localScale, Vector3.one, timer * 2);

        }
        isStart = false;

        rct.parent = oldParent;
        for (int i = 0; i < btnActives.Length; i++)
        {
            btnActives[i].interactable = true;
        }
    }
    /// <summary>
    /// Releases the lock and the buttons first, then reads the prize icon from the child named
    /// "Image" of the chosen entry.
    /// </summary>
    void GetAward(int awardId)
    {
        isStart = false;
        for (int i = 0; i < btnActives.Length; i++)
        {
            btnActives[i].interactable = true;
        }
        Sprite sprite = imgBonus[awardId].transform.FindChild("Image").GetComponent<Image>().sprite;
        string txt = string.Empty;
        // Ids 0 to 2 pay coins, 3, 4 and 7 pay tickets, and 5 and 6 pay nos. Any other id grants
        // nothing and shows an empty text.
        switch (awardId)
        {
            case 0:
                PlayerManager.Instance.AddCoins(1500);
                txt = "X1500";
                break;
            case 1:
                PlayerManager.Instance.AddCoins(3000);
                txt = "X3000";
                break;
            case 2:
                PlayerManager.Instance.AddCoins(6000);
                txt = "X6000";
                break;
            case 3:
                PlayerManager.Instance.AddTickets(20);
                txt = "X20";
                break;
            case 4:
                PlayerManager.Instance.AddTickets(50);
                txt = "X50";
                break;
            case 5:
                PlayerManager.Instance.AddNos(3);
                txt = "X3";
                break;
            case 6:
                PlayerManager.Instance.AddNos(8);
                txt = "X8";
                break;
            case 7:
                PlayerManager.Instance.AddTickets(5);
                txt = "X5";
                break;
        }
        SoundManager.Instance.PlayAudio("lucky");
        MessageWindow.Instance.ShowGiftOrAward(sprite, txt);
        // CarsView counters are animated over 1 s only when that view is visible.
        if (PanelBase<CarsView>.Instance.UIGameObject.activeSelf)
        {
            PanelBase<CarsView>.Instance.UpdateCoinsWithAni(1f);
            PanelBase<CarsView>.Instance.UpdateNosWithAni(1f);
            PanelBase<CarsView>.Instance.UpdateTicWithAni(1f);
        }
        // A prize that leaves fewer than 10 tickets turns the free-chance hint back on.
        if (PlayerManager.Instance.Tickets < 10)
        {
            btnFreeChance.GetComponent<GiftAni>().enabled = true;
        }
    }

    /// <summary>
    /// Hides the free-chance button. Any child named "Text" whose text is exactly "Cost       10"
    /// is replaced with the Chinese label.
    /// </summary>
    void ChangeUI()
    {
        btnFreeChance.gameObject.SetActive(false);
        var rects = UiGameObject.transform.GetComponentsInChildren<RectTransform>();
        for (int i = 0; i < rects.Length; i++)
        {
            if (rects[i].gameObject.name == "Text" && rects[i].GetComponent<Text>().text == "Cost       10")
            {
                rects[i].GetComponent<Text>().text = "消耗       10";
            }
        }
    }

    /// <summary>
    /// Waits 0.1 s after Show before the interstitial is requested.
    /// </summary>
    IEnumerator ShowAds()
    {
        yield return new WaitForSeconds(0.1f);
        EvneTixManager.ShowInterstitialAd_Shop();
    }
}
