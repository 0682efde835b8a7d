/*
 * Handles the exit dialog, which can also show as a page of two store buttons. Yes quits the
 * application, No and Close hide the panel, and the two game buttons open store pages.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 退出游戏
/// </summary>
public class ShareView : PanelBase<ShareView>
{
    public Button btnGame1;

    public Button btnGame2;

    public Button btnClose;

    public Button btnYes;

    public Button btnNo;

    public Text txtTitle;


    public override void Awake()
    {
        base.Awake();
        RegisterBtn(btnGame1, OnBtnGameClick, 1);
        RegisterBtn(btnGame2, OnBtnGameClick, 2);
        RegisterBtn(btnClose, HidePanel);
        RegisterBtn(btnNo, HidePanel);
        // Application.Quit is registered directly; it has no effect in the Unity editor.
        RegisterBtn(btnYes, Application.Quit);
    }

    private void OnBtnGameClick(int i)
    {
        // Awake passes 1 and 2; any other value does nothing.
        switch (i)
        {
            case 1:
                GameManager.OpenDownload("com.racing.car.driving.city.obdelin");
                break;
            case 2:
                GameManager.OpenDownload("com.racing.city.traffic.drift.car.obdelin");
                break;
        }
    }

    public void ShowPanel()
    {
        UIGameObject.SetActive(true);
        // ShowPanel always hides the game buttons' parents and brings back Yes/No.
        // ShowPanelAndMore then hides Yes/No, clears the title to a space and shows the game buttons.
        HideUI();
        ShowYesNo();
    }

    public void HidePanel()
    {
        UIGameObject.SetActive(false);
    }

    public void ShowPanelAndMore()
    {
        ShowPanel();
        HideYesNo();
        // The parents are toggled rather than the buttons, so everything under each parent is
        // shown or hidden with it.
        btnGame1.gameObject.transform.parent.gameObject.SetActive(true);
        btnGame2.gameObject.transform.parent.gameObject.SetActive(true);
    }

    public void ShowYesNo()
    {
        btnYes.gameObject.SetActive(true);

        btnNo.gameObject.SetActive(true);

        txtTitle.text = "退出游戏";
    }

    public void HideYesNo()
    {
        btnYes.gameObject.SetActive(false);

        btnNo.gameObject.SetActive(false);

        txtTitle.text = " ";
    }

    private void HideUI()
    {
        btnGame1.gameObject.transform.parent.gameObject.SetActive(false);
        btnGame2.gameObject.transform.parent.gameObject.SetActive(false);

        // The Yes and No labels are rewritten on every ShowPanel call.
        btnYes.GetComponentInChildren<Text>().text =  "确定";
        btnNo.GetComponentInChildren<Text>().text =  "取消";
    }
}
