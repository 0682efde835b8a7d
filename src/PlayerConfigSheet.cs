/// <summary>
/// One player config row: starting balances and the ad reward amounts.
/// </summary>
[System.Serializable]
public class PlayerConfigSheet
{
	public int defaultcoins;
	public int defaultdiamond;
	public int defaultnos;
	public int defaultcoinsByAds;
	public int defaultnosByAds;
}
