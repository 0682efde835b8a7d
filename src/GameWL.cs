/*
 * One ad entry parsed by AdsWL; these defaults apply whenever the server reply omits the matching
 * tag.
 */
using UnityEngine;

public class GameWL {
	
	public int adtype;

	public string name=string.Empty;
	public string package=string.Empty;
	public string img=string.Empty;
	public string filename=string.Empty;
	
	public bool bMenuShow=true;
	public bool bStoreShow=false;
	public bool bPlayShow=true;
	public bool bExitShow=false;
	public int showinterval=180;
	public int showcount=2;
	/// <summary>
	/// Counted up by LcAds each time a full-screen ad starts and compared against showcount.
	/// </summary>
	public int hasShowCount=0;
	public  Texture2D texture;
}
