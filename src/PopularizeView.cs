/*
 * Shows a promotion panel that picks one random entry from parallel icon, image and name arrays,
 * and opens the matching store page when its button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 推广界面
/// </summary>
public class PopularizeView : PanelBase<PopularizeView>
{
    public Button btnClose;

    public Button btnGame3;

    public Text txtTgName;

    public Image TGIcon;
    public Image TGXc;

    /// <summary>
    /// Set by ShowPanel and read by OnBtnGame3Click; values 0 to 2 open a page, and others do
    /// nothing.
    /// </summary>
    public int index;

    /// <summary>
    /// icons, xcs and tgNane are indexed together, so xcs and tgNane need at least as many entries
    /// as icons.
    /// </summary>
    public Sprite[] icons;

    public Sprite[] xcs;

    public string[] tgNane;

    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnClose, Hide);
        RegisterBtn(btnGame3, OnBtnGame3Click);
    }

    public override void Hide()
    {
        // The click sound plays after the base Hide has run.
        base.Hide();
        SoundManager.Instance.PlayAudio("click");
    }

    private void OnBtnGame3Click()
    {
        switch (index)
        {
            case 0:
                GameManager.OpenDownload("com.racing.car.driving.city.obdelin");
                break;

            case 1:
                GameManager.OpenDownload("com.racing.city.traffic.drift.car.obdelin");
                break;
            case 2:
                GameManager.OpenDownload("com.racing.moto.fever.obdelin");
                break;
        }
    }
    /// <summary>
    /// 显示界面
    /// </summary>
    public void ShowPanel()
    {
        // The count lives on GameMgr and is incremented even when the panel is refused. Only the
        // first three calls (counts 1, 2 and 3) open the panel; the fourth returns with count 4.
        GameMgr.Instance.tgcount++;
        if (GameMgr.Instance.tgcount > 3)
        {
            return;
        }

        UIGameObject.SetActive(true);
        // Random.Range with ints excludes the upper bound, giving 0 to icons.Length - 1.
        index = UnityEngine.Random.Range(0, icons.Length);
        TGIcon.sprite = icons[index];
        TGXc.sprite = xcs[index];
        txtTgName.text = tgNane[index];
    }
}
