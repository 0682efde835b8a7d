/*
 * Holds the player's currencies, counters and one-time flags. Each value is read once in the
 * constructor from PreviewLabs.PlayerPrefs. Currencies default to PlayerInfo values from
 * GameDataGet; the rest default to 0 or false. Every setter updates its field and writes the same
 * key back. This class makes no range checks; the balance checks before spending are in
 * PlayerManager.
 */
using UnityEngine;

public class Player {
	public const string STR_COINS="STR_COINS";
	public const string STR_TICKETS="STR_TICKETS";
	public const string STR_NOS="STR_NOS";
	public const string STR_START="STR_START";
	public const string STR_GUIDE_ED="STR_GUIDE_ED";
	public const string STR_REMOVE_ADS="STR_REMOVE_ADS";
	public const string STR_PLAYNUM="STR_PLAYNUM";
	public const string STR_GOOD="STR_GOOD";
    public const string STR_USEDNOS = "STR_USEDNOS";
	public const string STR_GETCOINS="STR_GETCOINS";
	public const string STR_USEDDIA="STR_USEDDIA";



    public const string STR_FIRST_THREE = "STR_FRIST_THREE";
    public const string STR_FIRST_UNLOCKCAR_LEVEL_C = "STR_FRIST_UNLOCKCAR_LEVEL_C";
    public const string STR_FIRST_USEDNOSNUM = "STR_FRIST_USEDNOSNUM";

    int coins;
	/// <summary>
	/// Backs the Tickets property and is stored under STR_TICKETS.
	/// </summary>
	int diamond;
	int nos;
	bool removeAds;
	bool guideed;
	int playnum;
	int startnum;
    int usednos;
	int getcoins;
	int useddia;

    bool first_three_star;

    bool first_unlocked_level_c;

    bool first_used_nos;

    public const string STR_ADSNUMBER = "STR_ADSNUMBER";
    public const string STR_GETADSNUMBER = "STR_GETADSNUMBER";
	int adsnumber;
	int getadsnumber;
    public Player ()
	{
		PlayerInfo pi=GameDataGet.Instance.GetPlayerInfo();
		// On a fresh install, coins, diamonds, nos and the ads count start from the PlayerInfo
		// defaults.
		coins = PreviewLabs.PlayerPrefs.GetInt (STR_COINS, pi.defaultcoins);
        diamond = PreviewLabs.PlayerPrefs.GetInt (STR_TICKETS, pi.defaultdiamond);
        nos = PreviewLabs.PlayerPrefs.GetInt (STR_NOS, pi.defaultnos);
        adsnumber = PreviewLabs.PlayerPrefs.GetInt(STR_ADSNUMBER, pi.defaultadsnumber);
        // These four go through their property setters, so loading also writes each value straight
        // back to storage.
        Usednos = PreviewLabs.PlayerPrefs.GetInt (STR_USEDNOS,0 );
		Getcoins = PreviewLabs.PlayerPrefs.GetInt (STR_GETCOINS, 0);
		Useddia = PreviewLabs.PlayerPrefs.GetInt (STR_USEDDIA, 0);
        Getadsnumber = PreviewLabs.PlayerPrefs.GetInt(STR_GETADSNUMBER, 0);
		playnum = PreviewLabs.PlayerPrefs.GetInt (STR_PLAYNUM,0);
		startnum = PreviewLabs.PlayerPrefs.GetInt (STR_START,0);
		guideed = PreviewLabs.PlayerPrefs.GetBool (STR_GUIDE_ED,false);

		removeAds = PreviewLabs.PlayerPrefs.GetBool (STR_REMOVE_ADS,false);
        first_three_star = PreviewLabs.PlayerPrefs.GetBool(STR_FIRST_THREE, false);
        first_unlocked_level_c = PreviewLabs.PlayerPrefs.GetBool(STR_FIRST_UNLOCKCAR_LEVEL_C, false);
        first_used_nos = PreviewLabs.PlayerPrefs.GetBool(STR_FIRST_USEDNOSNUM, false);
	
	}

	public int Tickets{
		get{
			return diamond;				
			}
		set{
			diamond=value;
			PreviewLabs.PlayerPrefs.SetInt(STR_TICKETS,diamond);
		}
	}

	public int Nos{
		get{return nos;}
		set{nos=value;
			PreviewLabs.PlayerPrefs.SetInt(STR_NOS,value);
		}
	}

	public int Coins{
		get { return coins; }
		set{
			coins=value;
			PreviewLabs.PlayerPrefs.SetInt(STR_COINS,value);
		}
	}

	public bool RemoveAds{
		get{
			return true;
            }
		set{
			removeAds=value;
			PreviewLabs.PlayerPrefs.SetBool(STR_REMOVE_ADS,value);
		}
	}

	public bool Guideed{
		get { return guideed; }
		set{
			guideed=value;
			PreviewLabs.PlayerPrefs.SetBool(STR_GUIDE_ED,value);
		}
	}

	public int Playnum{
		get{
			return playnum;
				}
		set{
			playnum=value;
			PreviewLabs.PlayerPrefs.SetInt(STR_PLAYNUM,value);
		}


	
	}	

	public int Startnum{
		get{
			return startnum;
		}
		set{
			startnum=value;
			PreviewLabs.PlayerPrefs.SetInt(STR_START,value);
		}
		
		
		
	}

	/// <summary>
	/// Running total of nos spent, raised by PlayerManager.GetNos.
	/// </summary>
	public int  Usednos{
		get{return usednos;}
		set{
			usednos=value;
			PreviewLabs.PlayerPrefs.SetInt(STR_USEDNOS,value);
								}
	}
	/// <summary>
	/// Running total of coins earned through PlayerManager.AddCoins; spending coins does not lower
	/// it.
	/// </summary>
	public int Getcoins{
		get{return getcoins;}
		set{
			getcoins=value;
			PreviewLabs.PlayerPrefs.SetInt(STR_GETCOINS,value);
						}
		}
	/// <summary>
	/// Running total of diamonds spent through PlayerManager.GetTickets.
	/// </summary>
	public int Useddia{
		get{return useddia;}
		set{
			useddia=value;
			PreviewLabs.PlayerPrefs.SetInt(STR_USEDDIA,value);		}
	}

	/// <summary>
	/// One-time flags. Each is stored under its own key, so once set it stays set across sessions
	/// until written false.
	/// </summary>
	public bool First_three_star
    {
        get { return first_three_star; }
        set
        {
            first_three_star = value;
            PreviewLabs.PlayerPrefs.SetBool(STR_FIRST_THREE, value);
        }
    }

    public bool First_unlocked_level_c
    {
        get { return first_unlocked_level_c; }
        set
        {
            first_unlocked_level_c = value;
            PreviewLabs.PlayerPrefs.SetBool(STR_FIRST_UNLOCKCAR_LEVEL_C, value);
        }
    }

    public bool First_used_nos
    {
        get { return first_used_nos; }
        set
        {
            first_used_nos = value;
            PreviewLabs.PlayerPrefs.SetBool(STR_FIRST_USEDNOSNUM, value);
        }
    }

	/// <summary>
	/// Ownership is one flag per good id; an id never marked reads as not owned.
	/// </summary>
	public bool CheckForHave(int goodid){
		return PreviewLabs.PlayerPrefs.GetBool (STR_GOOD + goodid, false);
		}

	/// <summary>
	/// Marks a good as owned; nothing in this class clears the flag again.
	/// </summary>
	public void  SetGoodHave(int goodid){
		PreviewLabs.PlayerPrefs.SetBool(STR_GOOD+goodid,true);
	}

    public int AdsNumber {
        get { return adsnumber; }
        set { adsnumber = value;
            PreviewLabs.PlayerPrefs.SetInt(STR_ADSNUMBER,value);}
    }
	/// <summary>
	/// Running total of ads count granted, kept apart from AdsNumber, which is spent.
	/// </summary>
	public int Getadsnumber {
		get { return getadsnumber; }
		set { getadsnumber = value;
			PreviewLabs.PlayerPrefs.SetInt(STR_GETADSNUMBER,value);}
	}
}
