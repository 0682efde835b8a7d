using UnityEngine;

public class GameInterfaceImp : GameInterface {
	public static int allRecond;
	public static GameObject RewardPanel;

	public override void AddCoins (int num)
	{
		// Fixed amounts per ad: 3 Nos or 3000 coins.
		int nosnumber = 3;
		int coinsnum = 3000;
		// In the Garage the menu panels are refreshed; elsewhere only the in-race Nos text is
		// updated. An AdGetType with no branch for the current scene grants nothing.
		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name=="Garage")
		{
			if (GameMgr.gt == AdGetType.Coins)
			{
				PlayerManager.Instance.AddCoins (coinsnum);
					MessageWindow.Instance.ShowMessageTusi ("获得 " + coinsnum + " 金币.");
				PanelBase<CarsView>.Instance.UpdateCoins ();
				PanelBase<MapView>.Instance.UpdateTopText ();
			}
		else if (GameMgr.gt == AdGetType.Nos)
		{
			PlayerManager.Instance.AddNos(nosnumber);
				MessageWindow.Instance.ShowMessageTusi ("获得 " + nosnumber + " Nos.");
		    PanelBase<CarsView>.Instance.UpdateCoins();
			PanelBase<MapView>.Instance.UpdateTopText();
		}
		else if(GameMgr.gt == AdGetType.NosAndLoad)
		{
			// Nos are added before LoadGameByVideo, so the race that loads already has them.
			PlayerManager.Instance.AddNos(nosnumber);
				MessageWindow.Instance.ShowMessageTusi ("获得 " + nosnumber + " Nos.");
			PanelBase<MapView>.Instance.LoadGameByVideo();
		}
		else if (GameMgr.gt == AdGetType.FreeBonus)
		{
				MessageWindow.Instance.ShowMessageTusi ("获得1次免费机会");
			Bonus.Instance.StartBonus();
		}


		}
		else
		{
			if (GameMgr.gt == AdGetType.Coins)
			{
				PlayerManager.Instance.AddCoins (coinsnum);
					MessageWindow.Instance.ShowMessageTusi ("获得 " + coinsnum + " 金币.");
			}
			else if (GameMgr.gt == AdGetType.Nos) {
				PlayerManager.Instance.AddNos (nosnumber);
					MessageWindow.Instance.ShowMessageTusi ("获得 " + nosnumber + " Nos.");
				PanelBase<GameInfoView>.Instance.txtNos.text = "X" + PlayerManager.Instance.Nos;
			}
			else if (GameMgr.gt == AdGetType.DoubleReward)
			{
				// Adds allRecond once more. RewardPanel is destroyed only if it was set, so
				// callers may leave it null.
				PlayerManager.Instance.AddCoins(allRecond);
					MessageWindow.Instance.ShowMessageTusi ("获得 " + allRecond * 2 + " 金币.");
				if (RewardPanel != null)
				{
					GameObject.Destroy (RewardPanel);
				}
			}
		}
	}
}
