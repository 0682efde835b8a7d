/*
 * Drives one shop item cell. Init loads a GoodInfo by id, registers the cell in
 * GameContext.ProDictionary under its itemName, adds it to ShopView.gms and wires its button to
 * Request. Request picks a path from good_type and itemName and calls ShopView.ShopDiaTranCoin
 * with a price of 0 or goodinfo.price, passing GetSomething as the callback. GetSomething grants
 * the item's contents, marks it owned, hides it if it cannot be rebought, and runs Check on every
 * registered cell. Check and HideItem apply per-item display rules, and some items are turned into
 * rewards for watching a number of videos.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class GoodMono : MonoBehaviour
{
	public  Image Img;
	public  Image imgGetType;
	public  Text txtcost;
	public  Text money;
	public  Text txtdiscount;
	public  Text txtGiftname;
	public  Text txtInfoGet;
	public  Image imgdia;
	public  Button btnClick;

	GoodInfo goodinfo;

	/// <summary>
	/// When true, GetSomething confirms with a short message; when false, it shows an award popup
	/// with this cell's Img sprite.
	/// </summary>
	public bool tusi = true;

	/// <summary>
	/// Reads goodinfo, so it is usable only after one of the Init overloads has run.
	/// </summary>
	public string GoodName{get{
			return goodinfo.itemName;
		}
	}

    // Use this for initialization
    public void Init(int goodid)
	{
		// Registers without placing the cell on a page. The dictionary keeps only the most recent
		// cell for each itemName.
		goodinfo = GameDataGet.Instance.GetGoodInfo(goodid);

		if(GameContext.gameContext.ProDictionary.Keys.Contains(goodinfo.itemName))
		{
			GameContext.gameContext.ProDictionary[goodinfo.itemName] = this;
		}
		else
		{
			GameContext.gameContext.ProDictionary.Add(goodinfo.itemName,this);
		}
		// Each Init call adds another listener, so repeated calls on one cell make Request run
		// once per call.
		btnClick.onClick.AddListener(Request);
		if(PanelBase<ShopView>.Instance != null)
		{
			PanelBase<ShopView>.Instance.gms.Add(this);
		}

		Check();

	}

	/// <summary>
	/// Places the cell under parents[goodinfo.page], so parents must have more entries than the
	/// page number. It then fills the icon, amount and price texts before registering.
	/// </summary>
	public void Init(int goodid, Transform[] parents)
	{
		goodinfo = GameDataGet.Instance.GetGoodInfo(goodid);
		transform.parent = parents[goodinfo.page];
		transform.localScale = Vector3.one;
		txtGiftname.transform.parent.gameObject.SetActive(false);
		// Page 0 shows coins, 1 diamonds, 2 nos and 3 a named gift. Pages 0 to 2 look up their
		// picture by picid in the matching ShopView array.
		switch (goodinfo.page)
		{
			case 0:
				this.txtInfoGet.text = goodinfo.coinsnum.ToString();
				this.imgGetType.sprite = PanelBase<ShopView>.Instance.coin;
				Img.sprite = PanelBase<ShopView>.Instance.coins[goodinfo.picid];
				this.txtInfoGet.color = Color.yellow;
				break;
			case 1:
				this.txtInfoGet.text = goodinfo.diamondnum.ToString();
				this.imgGetType.sprite = PanelBase<ShopView>.Instance.diamond;
				Img.sprite = PanelBase<ShopView>.Instance.diamonds[goodinfo.picid];
				// Light blue: 204/255, 230/255, 1.
				this.txtInfoGet.color = new Color(204.0f / 255, 230.0f / 255, 1, 1);
				break;
			case 2:
				this.txtInfoGet.text = goodinfo.nosnum.ToString();
				this.imgGetType.sprite = PanelBase<ShopView>.Instance.nos;
				Img.sprite = PanelBase<ShopView>.Instance.noss[goodinfo.picid];
				this.txtInfoGet.color = Color.white;
				break;
			case 3:
				this.txtInfoGet.gameObject.SetActive(false);
				this.txtGiftname.transform.parent.gameObject.SetActive(true);
				this.txtGiftname.text = goodinfo.itemName;
				this.imgGetType.gameObject.SetActive(false);
				Img.sprite = PanelBase<ShopView>.Instance.gifts[goodinfo.picid];
				this.txtInfoGet.color = Color.white;
				break;
		}

		// Runs after the sprites are assigned, so each image is sized to its new sprite.
		imgGetType.SetNativeSize();
		Img.SetNativeSize();

		this.money.text = goodinfo.money;

		// Prices beginning with "$" hide the diamond icon; any other price shows it.
		if (goodinfo.money.StartsWith("$") )
		{
			imgdia.gameObject.SetActive(false);
		}
		else
		{
			imgdia.gameObject.SetActive(true);
		}

		if (!string.IsNullOrEmpty(goodinfo.discount))
		{
			this.txtdiscount.text = goodinfo.discount;
		}
		else
		{
			this.txtdiscount.transform.parent.gameObject.SetActive(false);
		}
		if (!string.IsNullOrEmpty(goodinfo.cost))
		{
			this.txtcost.text = goodinfo.cost;
		}
		else
		{
			this.txtcost.gameObject.SetActive(false);
		}
		// A non-rebuyable item the player already has is hidden. The early return also skips
		// registration and the click listener.
		if (goodinfo.rebuy == false && PlayerManager.Instance.CheckForHave(goodinfo.id))
		{
			this.gameObject.SetActive(false);
			return;
		}
		if (PanelBase<ShopView>.Instance != null)
		{
			PanelBase<ShopView>.Instance.gms.Add(this);
		}
		if (GameContext.gameContext.ProDictionary.Keys.Contains(goodinfo.itemName))
		{
			GameContext.gameContext.ProDictionary[goodinfo.itemName] = this;
		}
		else
		{
			GameContext.gameContext.ProDictionary.Add(goodinfo.itemName, this);
		}
		btnClick.onClick.AddListener(Request);

		// Check runs before HideItem, so HideItem's SetActive(true) on 15000.coins and 30.nos
		// comes after any hiding Check does.
		Check();

		HideItem();

	}

	/// <summary>
	/// Type 2 items in the fixed name list go to ShopDiaTranCoin with price 0. 30.nos and
	/// 15000.coins first need GetAdsNumber(20) or GetAdsNumber(10) to return true. Other type 2
	/// names do nothing.
	/// </summary>
	public void Request()
	{
		if(goodinfo.good_type == 2)
		{
			if(goodinfo.itemName == "110.diamonds" || goodinfo.itemName == "720.diamonds"
				|| goodinfo.itemName == "1250.diamonds" || goodinfo.itemName == "2700.diamonds"
				|| goodinfo.itemName == "7500.diamonds" || goodinfo.itemName == "18000.diamonds"
				|| goodinfo.itemName == "remove.ads" || goodinfo.itemName == "topup.gift"
				|| goodinfo.itemName == "fast.gift" || goodinfo.itemName == "furious.gift"
				|| goodinfo.itemName == "race.gift" || goodinfo.itemName == "super.gift"
				|| goodinfo.itemName == "200000.coins" || goodinfo.itemName == "1300000.coins"
				|| goodinfo.itemName == "75.nos" || goodinfo.itemName == "150.nos"
				)
			{
				PanelBase<ShopView>.Instance.ShopDiaTranCoin(0, GetSomething);
			}
			if(goodinfo.itemName == "30.nos")
			{
				if (PlayerManager.Instance.GetAdsNumber(20))
				{
					PanelBase<ShopView>.Instance.ShopDiaTranCoin(0, GetSomething);
				}
				else
				{
					// The message says there are not enough views. Its confirm action plays an ad,
					// and a successful view adds one count only if adstype is still 1, then resets
					// adstype to 0.
					MessageWindow.Instance.ShowMessageTangKuang("次数不足,请观看视频获取次数累计奖励",()=>
					{
						EvneTixManager.adstype = 1;
						EvneTixManager.ShowInterstitialAd_ShopBox((bool _success) =>
						{
							if (_success)
							{
								if (EvneTixManager.adstype == 1)
								{
									PlayerManager.Instance.AddAdsNumber(1);
								}
								EvneTixManager.adstype = 0;
							}
						});
					});
					SoundManager.Instance.PlayAudio("wrong");
				}
			}
			if (goodinfo.itemName == "15000.coins")
			{
				if (PlayerManager.Instance.GetAdsNumber(10))
				{
					// The 10 here matches the "10 videos" label that HideItem writes for this
					// item.
					PanelBase<ShopView>.Instance.ShopDiaTranCoin(0, GetSomething);
				}
				else
				{
					MessageWindow.Instance.ShowMessageTangKuang("次数不足,请观看视频获取次数累计奖励", () =>
					{
						EvneTixManager.adstype = 1;
						EvneTixManager.ShowInterstitialAd_ShopBox((bool _success) =>
						{
							if (_success)
							{
								if (EvneTixManager.adstype == 1)
								{
									PlayerManager.Instance.AddAdsNumber(1);
								}
								EvneTixManager.adstype = 0;
							}
						});
					});
					SoundManager.Instance.PlayAudio("wrong");
				}
			}
		}
		//钻石购买
		if (goodinfo.good_type == 1)
		{
			// Type 1 items cost goodinfo.price and are handled only while a ShopView exists.
			if (PanelBase<ShopView>.Instance != null)
			{
				PanelBase<ShopView>.Instance.ShopDiaTranCoin(goodinfo.price, GetSomething);

			}
		}
	}

	/// <summary>
	/// Rebuyable items stay visible after purchase.
	/// </summary>
	void Haved()
	{
		if(goodinfo.rebuy == false)
		{
			this.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Purchase callback. It adds coins, adds diamondnum as tickets, and adds nos, then refreshes
	/// the nos text if GameInfoView exists. RemoveAds only changes while it is still false, so a
	/// purchase never turns it off.
	/// </summary>
	public void GetSomething()
	{
		PlayerManager.Instance.AddCoins(goodinfo.coinsnum);
		PlayerManager.Instance.AddTickets(goodinfo.diamondnum);
		PlayerManager.Instance.AddNos(goodinfo.nosnum);
		if (PanelBase<GameInfoView>.Instance != null)
		{
			PanelBase<GameInfoView>.Instance.txtNos.text = "X" + PlayerManager.Instance.Nos;
		}
		if(PlayerManager.Instance.RemoveAds == false)
		{
			PlayerManager.Instance.RemoveAds = goodinfo.removeads;
		}
		// A first car id of -1 unlocks every car; otherwise each listed id is unlocked. An empty
		// array unlocks nothing.
		if(goodinfo.carids.Length>0)
		{
			if(goodinfo.carids[0] == -1)
			{
				CarManager.Instance.UnLockedAllCar();
			}
			else
			{
				for (int i = 0; i < goodinfo.carids.Length; i++)
				{
					CarManager.Instance.UnLockedOneCar(goodinfo.carids[i]);
				}
			}
		}
		if(tusi)
		{
			MessageWindow.Instance.ShowMessageTusi(goodinfo.des);
		}
		else
		{
			MessageWindow.Instance.ShowGiftOrAward(Img.sprite, goodinfo.des);
		}
		
		PlayerManager.Instance.SetGoodHave(goodinfo.id);
		if(PanelBase<ShopView>.Instance && PanelBase<ShopView>.Instance.UIGameObject.activeSelf)
		{
			PanelBase<ShopView>.Instance.UpdateTopTextWithAni(1f);
		}
		// Hides this cell before every registered cell runs Check again.
		Haved();
		for (int i = 0; i < PanelBase<ShopView>.Instance.gms.Count; i++)
		{
			PanelBase<ShopView>.Instance.gms[i].Check();
		}
		SoundManager.Instance.PlayAudio("reward");
	}

	/// <summary>
	/// Always hides the remove.ads item. It swaps known English descriptions for Chinese ones in
	/// place, so a later call finds no match and leaves des unchanged.
	/// </summary>
	public void Check()
	{
		if(goodinfo.itemName == "remove.ads")
		{
			gameObject.SetActive(false);
		}
		
		//购买成功
		if(goodinfo.des == "You've purchased the pack and removed the Ads.")
		{
			goodinfo.des = "购买礼包成功";
		}
		else if(goodinfo.des == "+ 7500 Coins")
		{
			goodinfo.des = "+ 7500 金币";
		}
		else if(goodinfo.des == "+ 30000 Coins")
		{
			goodinfo.des = "+ 30000 金币";
		}
		else if(goodinfo.des == "+ 180000 Coins")
		{
			goodinfo.des = "+ 180000 金币";
		}
		else if(goodinfo.des == "+ 15000 Coins")
		{
			goodinfo.des = "+ 15000 金币";
		}
		else if(goodinfo.des == "+ 200000 Coins")
		{
			goodinfo.des = "+ 200000 金币";
		}
		else if(goodinfo.des == "+ 1300000 Coins")
		{
			goodinfo.des = "+ 1300000 金币";
		}
		else if(goodinfo.des == "+ 110 Diamonds")
		{
			goodinfo.des = "+ 110 钻石";
		}
		else if(goodinfo.des == "+ 720 Diamonds")
		{
			goodinfo.des = "+ 720 钻石";
		}
		else if(goodinfo.des == "+ 1250 Diamonds")
		{
			goodinfo.des = "+ 1250 钻石";
		}
		else if(goodinfo.des == "+ 2700 Diamonds")
		{
			goodinfo.des = "+ 2700 钻石";
		}
		else if(goodinfo.des == "+ 7500 Diamonds")
		{
			goodinfo.des = "+ 7500 钻石";
		}
		else if(goodinfo.des == "+ 18000 Diamonds")
		{
			goodinfo.des = "+ 18000 钻石";
		}
		else if(goodinfo.des == "+ 15 N2Os")
		{
			goodinfo.des = "+ 15 氮气";
		}
		else if(goodinfo.des == "+ 75 N2Os")
		{
			goodinfo.des = "+ 75 氮气";
		}
		else if(goodinfo.des == "+ 150 N2Os")
		{
			goodinfo.des = "+ 150 氮气";
		}
		else if(goodinfo.des == "+ 30 N2Os")
		{
			goodinfo.des = "+ 30 氮气";
		}
		else if(goodinfo.des == "+ 75 N2Os")
		{
			goodinfo.des = "+ 75 氮气";
		}
		else if(goodinfo.des == "+ 150 N2Os")
		{
			goodinfo.des = "+ 150 氮气";
		}
	}

    //隐藏商品
    private void HideItem()
    {
        // Hides each listed item and returns at the first match. 15000.coins and 30.nos are
        // instead shown and restyled as video rewards. The price label is rewritten only when its
        // text is exactly "$ 0.99", the value Init copied from goodinfo.money.
        if (goodinfo.itemName == "110.diamonds")
        {
            this.gameObject.SetActive(false);
            return;
        }
        if (goodinfo.itemName == "720.diamonds")
        {
            this.gameObject.SetActive(false);
            return;
        }
        if (goodinfo.itemName == "1250.diamonds")
        {
            this.gameObject.SetActive(false);
            return;
        }
        if (goodinfo.itemName == "2700.diamonds")
        {
            this.gameObject.SetActive(false);
            return;
        }
        if (goodinfo.itemName == "7500.diamonds")
        {
            this.gameObject.SetActive(false);
            return;
        }
        if (goodinfo.itemName == "18000.diamonds")
        {
            this.gameObject.SetActive(false);
            return;
        }
        if (goodinfo.itemName == "remove.ads")
        {
            this.gameObject.SetActive(false);
            return;
        }
        if (goodinfo.itemName == "topup.gift")
        {
            this.gameObject.SetActive(false);
            return;
        }
        if (goodinfo.itemName == "fast.gift")
        {
            this.gameObject.SetActive(false);
            return;
        }
        if (goodinfo.itemName == "furious.gift")
        {
            this.gameObject.SetActive(false);
            return;
        }
        if (goodinfo.itemName == "race.gift")
        {
            this.gameObject.SetActive(false);
            return;
        }
        if (goodinfo.itemName == "super.gift")
        {
            this.gameObject.SetActive(false);
            return;
        }
        if (goodinfo.itemName == "15000.coins")
        {
            this.gameObject.SetActive(true);

			//转颜色
			var rects = this.gameObject.GetComponentsInChildren<RectTransform>();
			for (int i = 0; i < rects.Length; i++)
			{
				if (rects[i].GetComponent<Image>() != null)
                {
					if (rects[i].gameObject.name == "Image (1)")
					{
					    // Tints the child named "Image (1)" with RGB 0.34, 0.73, 0.54.
					    rects[i].GetComponent<Image>().color = new Color(0.34f, 0.73f, 0.54f);
					}
				}
				if (rects[i].GetComponent<Text>() != null)
                {
					//改货币，原价改为个数
					if (rects[i].gameObject.name == "txtmoney" && rects[i].GetComponent<Text>().text == "$ 0.99")
					{
						// Replaces the price with "10 videos needed", sets font size 20 and moves
						// the label 95 units left to fit the longer text.
						rects[i].GetComponent<Text>().text = "需累计看完10次视频";
						rects[i].GetComponent<Text>().fontSize = 20;
						rects[i].transform.localPosition = new Vector2(rects[i].transform.localPosition.x - 95, rects[i].transform.localPosition.y);
					}
				}
			}
			return;
		}

        if (goodinfo.itemName == "200000.coins")
        {
            this.gameObject.SetActive(false);
            return;
        }
        if (goodinfo.itemName == "1300000.coins")
        {
            this.gameObject.SetActive(false);
            return;
        }
        if (goodinfo.itemName == "30.nos")
        {
            this.gameObject.SetActive(true);

			//转颜色
			var rects = this.gameObject.GetComponentsInChildren<RectTransform>();
			for (int i = 0; i < rects.Length; i++)
			{
				if (rects[i].GetComponent<Image>() != null)
				{
					if (rects[i].gameObject.name == "Image (1)")
					{
						rects[i].GetComponent<Image>().color = new Color(0.34f, 0.73f, 0.54f);
					}
				}
				if (rects[i].GetComponent<Text>() != null)
				{
					//改货币，原价改为个数
					if (rects[i].gameObject.name == "txtmoney" && rects[i].GetComponent<Text>().text == "$ 0.99")
					{
						// Same relabel as 15000.coins, but with the 20 that Request checks through
						// GetAdsNumber(20).
						rects[i].GetComponent<Text>().text = "需累计看完20次视频";
						rects[i].GetComponent<Text>().fontSize = 20;
						rects[i].transform.localPosition = new Vector2(rects[i].transform.localPosition.x - 95, rects[i].transform.localPosition.y);
					}
				}
			}
            return;
        }
        if (goodinfo.itemName == "75.nos")
        {
            this.gameObject.SetActive(false);
            return;
        }
        if (goodinfo.itemName == "150.nos")
        {
            this.gameObject.SetActive(false);
            return;
        }
    }
}
