/// <summary>
/// One AI car: carname names its template in GameContext.AICars, rate is a CarLevel name.
/// </summary>
[System.Serializable]
public class AiCarInfoConfigSheet
{
	public string rate;
	public string carname;
	public float maxspeed;
	public float acc;
}
