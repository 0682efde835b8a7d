/// <summary>
/// One map. A class, because GameDataGet rewrites its texts in place through a foreach variable.
/// price holds the awards for 1..3 stars; level_unlock_price and exam_cost are [currency flag,
/// amount] (flag 0 = coins); aiInfoId indexes the AI car rows.
/// </summary>
[System.Serializable]
public class MapInfoConfigSheet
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
	public int lap;
	public float passtimer;
	public int record;
	public int first_price;
	public int[] price;
	public int[] level_unlock_price;
	public int advice_car;
	public int[] aiInfoId;
	public int[] exam_cost;
	public string[] exam_des;
}
