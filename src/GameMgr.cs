/*
 * Runs one race session through the shared GameControll. GameStart marks the race started, and
 * GameUpdate advances it each frame while it is started. The other methods switch the pause
 * panels, camera and control scheme and save the choices to SetManager. gameControll must be
 * assigned before GameStart or GameUpdate is called.
 */
using UnityEngine;

public class GameMgr
{
    public static GameMgr Instance;
    public GameControll gameControll;

	/// <summary>
	/// These fields are static, so they keep their values across GameMgr instances. This class sets
	/// backPanel to Gift and never clears it.
	/// </summary>
	public static AdGetType adGetType;
	public static BackPanel backPanel;


    #region 控制数据
    public int playnum;
    public int tgcount;
    #endregion
  
    private int  inputControll;

    public GameMgr()
    {
        Instance = this;
    }

    public void GameStart()//开始游戏
    {
		inputControll=SetManager.Instance.ControlType;
		// Tested before the increment, so the 1st, 4th and 7th starts (playnum 0, 3, 6) choose the
		// gift panel.
		if (playnum%3==0) {
			backPanel = BackPanel.Gift;
		}
		playnum++;
       
        gameControll.start = true;
        gameControll.GameRacing();
    }

    public void GameUpdate()//开始游戏的轮询函数
    {
        if (!gameControll.start)//如果游戏没开始直接返回
            return;
        gameControll.PlayerUseFull();//角色相关检测动力限制等
        gameControll.AiNos();
        // Elapsed race time grows by the frame delta before CalculateAndUpdateTime reads it.
        gameControll.time+=Time.deltaTime;
        gameControll.CalculateAndUpdateTime();
    }
    public void GamePause(bool isPause)//暂停游戏控制
    {
        
        if (isPause)
        {
            PanelBase<GameView>.Instance.ShowPanel();
            PanelBase<GameInfoView>.Instance.UIGameObject.SetActive(true);
            Time.timeScale = 1;
        }
        else
        {
            PanelBase<GameView>.Instance.Hide();
            PanelBase<GameInfoView>.Instance.UIGameObject.SetActive(false);
            Time.timeScale = 0;
        }
    }
    public void SetCamera()
    {
        RCC_Camera.Instance.PlayerChangeCamera();
        // The saved value is 1 for FPS mode and 0 for any other mode.
        SetManager.Instance.CameraType = RCC_Camera.Instance.cameraMode == RCC_Camera.CameraMode.FPS ? 1 : 0;
    }

    public void SetControll()
    {
        // Toggles SetManager.ControlType between 0 and 1.
        inputControll = SetManager.Instance.ControlType + 1;
		// Example: ControlType 1 gives 2, which wraps to 0, and ControlType 0 gives 1. Any stored
		// value of 1 or more becomes 0.
		if (inputControll > 1) {
			inputControll = 0;
		}
        SetManager.Instance.ControlType = inputControll;
        InputSystem.Instance.SwitchController(inputControll);
    }
}
