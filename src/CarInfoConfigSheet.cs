/// <summary>
/// One upgrade level of a car. price is [currency flag, buy price] (flag 0 = coins) and is read
/// from a car's first row only, as is rate (a CarLevel name). Each stat is [currency flag, upgrade
/// price, value].
/// </summary>
[System.Serializable]
public class CarInfoConfigSheet
{
	public int carid;
	public int[] price;
	public string rate;
	public int[] carMaxSpeed;
	public int[] carAcc;
	public int[] carBrake;
	public float[] carNos;
}
