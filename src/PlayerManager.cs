/*
 * The single access point for the player's economy. Constructing it sets the static Instance,
 * loads a Player, and counts one more start. Add methods credit a balance and, where tracked, its
 * earned total. Get methods spend only when the balance covers the amount; otherwise they return
 * false and change nothing. Several reward methods also refresh CarsView or ShopView text, so
 * those panels must exist when these methods run.
 */
using UnityEngine;
public class PlayerManager  {

	public static PlayerManager Instance;

	Player player;
	/// <summary>
	/// Reward tables for RandomGetReward, indexed 0 to 4.
	/// </summary>
	int [] diamond=new int[]{10,20,30,40,50};
	int [] coins=new int[]{1000,2000,3000,4000,5000};
    public PlayerManager ()
	{
		Instance = this;
        player=new Player();
			
		// Each construction counts as one start and is saved at once.
		StartNum++;
	}
    public void AddNos(int num){
        player.Nos +=num;
    }
    
	
	/// <summary>
	/// For example, with 3 nos, GetNos(2) leaves 1 and adds 2 to UsedNos, while GetNos(4) returns
	/// false and changes nothing.
	/// </summary>
	public bool GetNos(int num){
		if(num<=player.Nos){
			player.Nos-=num;
            player.Usednos += num;

			return true;
		}
		return false;
	}

	public void AddCoins(int num){
		player.Coins +=num;
		player.Getcoins+=num;
	}

	/// <summary>
	/// Unlike AddCoins, spending coins updates no running total.
	/// </summary>
	public bool GetCoins(int num){
		if (num <= player.Coins) {
			player.Coins-=num;
			return true;
		}
		return false;
	}

	public int  Coins{
		get{return player.Coins;}
	}

	public int Tickets{
		get{return player.Tickets;}
	}


    
	#region ("STR_NOS")
	public int Nos{
		get{return player.Nos;}
	}
	public int UsedNos{
		get{return player.Usednos;}
	}
	#endregion
	public int Getcoins{
		get{return player.Getcoins;}
	}
	public int UsedDia{
		get{return player.Useddia;}
	}
	public void AddTickets(int num){
		player.Tickets +=num;
	}
	/// <summary>
	/// 获取钻石
	/// </summary>
	/// <returns><c>true</c>, if tickets was gotted, <c>false</c> otherwise.</returns>
	/// <param name="num">Number.</param>
	public bool GetTickets(int num){
		if(num<=player.Tickets)
		{
			player.Tickets-=num;
			player.Useddia+=num;
			return true;
		}
		return false;
	}


	/// <summary>
	/// Sums stars over MapManager's map list on every read; the total is not cached.
	/// </summary>
	public int Star{
		get{             
			int starNum=0;

			for (int i = 0; i <  MapManager.Instance.mapList.Count; i++) {
				starNum += MapManager.Instance.mapList [i].StarNum;
			}
			return starNum;
		}
	}
	public bool CheckForHave(int goodid){
		return player.CheckForHave(goodid);
	}

	public void  SetGoodHave(int goodid){
		player.SetGoodHave(goodid);
	}

	public bool RemoveAds{
		get{
			return true;
				}
		set{
			player.RemoveAds=value;
		}
	}

	public bool GuideEd{
		get{return player.Guideed;}
		set{player.Guideed=value;}
	}


	public int PlayNum{
		get{
			return player.Playnum;
				}
		set{
			player.Playnum=value;
		}


	
	}	

	public int StartNum{
		get{
			return player.Startnum;
		}
		set{
			player.Startnum=value;
		}
		
		
		
	}

    public bool First_three_star
    {
        get { return player.First_three_star; }
        set
        {
            player.First_three_star=value;
        }
    }

    public bool First_unlocked_level_c
    {
        get { return player.First_unlocked_level_c; }
        set
        {
            player.First_unlocked_level_c = value;
        }
    }

    public bool First_used_nos
    {
        get { return player.First_used_nos; }
        set
        {
            player.First_used_nos = value;
        }
    }

    public void RandomGetReward()
    {
        // Integer Random.Range excludes the upper bound, so rewardKind is 0 or 1 with equal odds
        // and the table index is 0 to 4.
        int rewardKind = Random.Range(0, 2);

        if (rewardKind == 0)
        {
            Instance.AddCoins(coins[Random.Range(0, 5)]);
        }
        else if (rewardKind == 1)
        {
            Instance.AddTickets(diamond[Random.Range(0, 5)]);
        }
       
        PanelBase<CarsView>.Instance.UpdateTopTextWithAni(1);

    }
    #region 广告次数
    public void AddAdsNumber(int num)
    {
        player.AdsNumber += num;
        player.Getadsnumber +=num;
        PanelBase<ShopView>.Instance.UpdateAdsNumberText();
    }

    public int AdsNumber
    {
        get { return player.AdsNumber; }
    }
	public int Getadsnumber{
		get { return player.Getadsnumber; }
	}
    /// <summary>
    /// On success, refreshes the shop text. Unlike GetNos and GetTickets, it keeps no spent total.
    /// </summary>
    public bool GetAdsNumber(int num)
    {
        if (num <= player.AdsNumber)
        {
            player.AdsNumber -= num;
            PanelBase<ShopView>.Instance.UpdateAdsNumberText();

            return true;
        }
        return false;
    }
    #endregion


    public void FreeGetCoin(int num)
    {
        Instance.AddCoins(num);
        PanelBase<ShopView>.Instance.UpdateTopTextWithAni(1);
    }

    public void RandomGetCoins()
    {
        // The upper bound 10001 is exclusive, so amount lies between 2000 and 10000 inclusive.
        int amount = Random.Range(2000, 10001);
        Instance.AddCoins(amount);
        PanelBase<CarsView>.Instance.UpdateTopTextWithAni(1);
    }

    /// <summary>
    /// Same bookkeeping as AddAdsNumber, but leaves ShopView untouched.
    /// </summary>
    public void AddAdsNumberOverView(int num)
    {
        player.AdsNumber += num;
        player.Getadsnumber += num;
    }

    public void FreeGetTickets(int num)
    {
        Instance.AddTickets(num);
        PanelBase<ShopView>.Instance.UpdateTopTextWithAni(1);
    }
}
