/*
 * These are plain serializable records with public fields and no behaviour. They let Unity
 * serialize cars, upgrades, AI opponents, maps, episodes, shop goods and player defaults.
 */
using UnityEngine;

[System.Serializable]
public class CarUpData
{
	/// <summary>
	/// Each price carries a flag saying which currency it is in.
	/// </summary>
	public bool isCoins;
	public int price;
	public float theValue;
}
[System.Serializable]
public class CarPrice
{
	public bool isCoins;
	public int price;
}
[System.Serializable]
public class AiCarData
{
	public string carname;
	/// <summary>
	/// The level is stored as a CarLevel value, next to the speed and acceleration floats.
	/// </summary>
	public CarLevel cl;
	public float maxspeed;
	public float acc;
}
[System.Serializable]
public class MapData
{
	public int episodeid;
	public bool isexam;
	public string episode_name;
	public string level_name;
	public string scene_name;
	public string desc;
	public int mode;
	public int sceneid;
	public int levelindex;
	public float passtimer;
	public int lap;
	public int first_price;
	public int record;
	/// <summary>
	/// Holds several prices as an array, unlike the single first_price above.
	/// </summary>
	public int[] price;
	public int advice_car;
	public bool level_unlock_price_type;
	public int level_unlock_price;
	public int aicount;
	/// <summary>
	/// Holds the AI ids as an array, with their number kept separately in aicount.
	/// </summary>
	public int[] aiids;
}

[System.Serializable]
public class EpisodeData
{
	public string episode_name;
	public bool exam_price_type;
	public int exam_price;
	public int exam_sceneid;
	public string exam_level_name;
	public string exam_scene_name;
	public string[] exam_des;
	public int advice_car;
}

[System.Serializable]
public class GoodInfo
{
	public int id;//商品的ID
	public int good_type;
	public int page;
	public string itemName;
	/// <summary>
	/// Money, discount and cost are kept as strings, while price and the grant amounts are ints.
	/// </summary>
	public string money;
	public string discount;
	public string cost;
	public int picid;//商品显示的图标
	public int price;
	public int coinsnum;
	public int diamondnum;
	public int[] carids;
	public int nosnum;
	public bool removeads;
	public bool rebuy;
	public string des;
}
	
/// <summary>
/// Groups the player's starting amounts with the amounts and count tied to ads.
/// </summary>
[System.Serializable]
public class PlayerInfo{
	public int defaultcoins;
	public int defaultdiamond;
    public int defaultnos;
	public int defaultcoinsByAds;
	public int defaultnosByAds;
	public int defaultadsnumber;
}
