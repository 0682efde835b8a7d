/// <summary>
/// One good. good_type 1 is paid in diamonds (price), good_type 2 is a store product whose id is
/// itemName. page picks the shop page (0 coins, 1 diamonds, 2 nitro, 3 gift).
/// </summary>
[System.Serializable]
public class GoodsInfoConfigSheet
{
	public int id;
	public int good_type;
	public int page;
	public int picid;
	public string itemName;
	public string money;
	public int price;
	public int coinsnum;
	public int diamondnum;
	public int nosnum;
	public int[] carids;
	public bool removeads;
	public string des;
	public string cost;
	public string discount;
	public bool rebuy;
}
