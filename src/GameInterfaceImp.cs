/*
 * Grants an ad reward whose kind is read from GameMgr.adGetType and whose amounts are fixed
 * locally (3000 coins or 3 Nos). The Garage scene handles Coins, Nos, NosAndLoad and FreeBonus and
 * refreshes the garage panels. Other scenes handle Coins, Nos and DoubleReward and update the
 * in-game Nos text.
 */
using UnityEngine;

public class GameInterfaceImp : GameInterface {
	/// <summary>
	/// The DoubleReward branch adds this amount once more.
	/// </summary>
	public static int allRecord;
	public static GameObject RewardPanel;

	public override void AddCoins (int num)
	{
		int nosnumber = 3;
		int coinsnum = 3000;
		// Reward types are only handled in the scene branch that lists them. For example,
		// DoubleReward in the Garage or FreeBonus in a race changes nothing.
		if(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name=="Garage")
		{
			if (GameMgr.adGetType == AdGetType.Coins)
			{
				PlayerManager.Instance.AddCoins (coinsnum);
					MessageWindow.Instance.ShowMessageTusi ("获得 " + coinsnum + " 金币.");
				PanelBase<CarsView>.Instance.UpdateCoins ();
				PanelBase<MapView>.Instance.UpdateTopText ();
			}
		else if (GameMgr.adGetType == AdGetType.Nos)
		{
			PlayerManager.Instance.AddNos(nosnumber);
				MessageWindow.Instance.ShowMessageTusi ("获得 " + nosnumber + " Nos.");
		    PanelBase<CarsView>.Instance.UpdateCoins();
			PanelBase<MapView>.Instance.UpdateTopText();
		}
		else if(GameMgr.adGetType == AdGetType.NosAndLoad)
		{
			PlayerManager.Instance.AddNos(nosnumber);
				MessageWindow.Instance.ShowMessageTusi ("获得 " + nosnumber + " Nos.");
			// Starts the level through MapView after the Nos are added.
			PanelBase<MapView>.Instance.LoadGameByVideo();
		}
		else if (GameMgr.adGetType == AdGetType.FreeBonus)
		{
				MessageWindow.Instance.ShowMessageTusi ("获得1次免费机会");
			Bonus.Instance.StartBonus();
		}


		}
		else
		{
			if (GameMgr.adGetType == AdGetType.Coins)
			{
				PlayerManager.Instance.AddCoins (coinsnum);
					MessageWindow.Instance.ShowMessageTusi ("获得 " + coinsnum + " 金币.");
			}
			else if (GameMgr.adGetType == AdGetType.Nos) {
				PlayerManager.Instance.AddNos (nosnumber);
					MessageWindow.Instance.ShowMessageTusi ("获得 " + nosnumber + " Nos.");
				// Rewrites the HUD counter from the player's new total.
				PanelBase<GameInfoView>.Instance.txtNos.text = "X" + PlayerManager.Instance.Nos;
			}
			else if (GameMgr.adGetType == AdGetType.DoubleReward)
			{
				// Adds allRecord once more. RewardPanel is destroyed only if it was set, so
				// callers may leave it null.
				PlayerManager.Instance.AddCoins(allRecord);
					// The message shows twice the amount added. With allRecord 500, 500 coins are
					// added and the message reports 1000.
					MessageWindow.Instance.ShowMessageTusi ("获得 " + allRecord * 2 + " 金币.");
				if (RewardPanel != null)
				{
					GameObject.Destroy (RewardPanel);
				}
			}
		}
	}
}
