/*
 * Requests the ad configuration on Start and draws ads in every OnGUI. Start sets the scale
 * factors and lcAds and builds scaled copies of the frame images. OnGUI first reloads textures
 * when downloads have flagged it, then picks a start position from the game state. It draws adtype
 * 0 entries as a row of buttons and adtype 1 entries as a full-screen ad, limited by interval and
 * count. Clicks pass the entry's package to GameManager.OpenDownload.
 */
using System;

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LcAds : MonoBehaviour {
	public static LcAds lcAds;
	public static AdsWL adsWL=new AdsWL();
	
	private float startx = 20;
	private float starty = 10;
	private float space = 10;
	
	private float preShowTime=0;
	private bool bSwitchPage = true;
	private bool bShowFullAds = false;
	
	public Texture2D gameImg;
	private Texture2D gameImgTmp;
	
	public Texture2D gameClose;
	private Texture2D gameCloseTmp;
	
	public static float xScale,yScale;

	// Use this for initialization
	void Start () {
		CheckLc ();

		xScale = Screen.width / 800.0f;
		yScale = Screen.height / 480.0f;
		// yScale is overwritten with xScale so images keep their proportions; a screen 1600 wide
		// gives 2 for both.
		yScale = xScale;
		
		// Set before the coroutine starts, so that getAdsRet can reach this instance through
		// LcAds.lcAds.
		lcAds = this;

		StartCoroutine (adsWL.getAds());

		// Instantiate makes a copy, so Bilinear resizes the copy and not the assigned texture.
		gameImgTmp=GameObject.Instantiate (gameImg);
		TextureScale.Bilinear (gameImgTmp, (int)(60*xScale), (int)(60*yScale));

		gameCloseTmp=GameObject.Instantiate (gameClose);
		TextureScale.Bilinear (gameCloseTmp, (int)(45*xScale), (int)(46*yScale));
	}

	private void CheckLc(){
		if ("test".Equals(GameLc.packageName)) {
		}
		if(GameInterface.gameInterface==null)
		{
			Debug.LogError("GameInterface Not Set");
		}

		if(!GameManager.CheckPackage()){
			Application.Quit();
		}

	}
	
	void OnGUI(){
		// The reload runs inside OnGUI on the main thread, and the flag is cleared only after
		// every texture has been rebuilt.
		if(AdsWL.bUpdateImageToBtn){
			AdsWL.gameWLManager.loadTextures();
			AdsWL.bUpdateImageToBtn=false;
		}

		GameStateLc state = GameLc.gameState;
		switch(state){
		case GameStateLc.MENU:
			// Configured positions are scaled too, so the default menu position (25,25) lands at
			// (50,50) when xScale is 2.
			startx = AdsWL.gameWLManager.menuShowPos.x*xScale;
			starty = AdsWL.gameWLManager.menuShowPos.y*yScale;
			break;
		case GameStateLc.EXIT:
			startx = AdsWL.gameWLManager.exitShowPos.x*xScale;
			starty = AdsWL.gameWLManager.exitShowPos.y*yScale;
			break;
		case GameStateLc.PAUSE:
		case GameStateLc.GAMEPLAY:
		case GameStateLc.GAMEOVER:
			startx = AdsWL.gameWLManager.playShowPos.x*xScale;
			starty = AdsWL.gameWLManager.playShowPos.y*yScale;
			break;
		default:
			startx = AdsWL.gameWLManager.storeShowPos.x*xScale;
			starty = AdsWL.gameWLManager.storeShowPos.y*yScale;
			break;
		}
		space = 5 * xScale;
		// ShowAdsBtn advances startx for each drawn button, so the row rebuilds from the start
		// position on every OnGUI call.
		for (int i=0;i < AdsWL.gameWLManager.gameWLS.Count; i++) {
			GameWL gameWl=(GameWL)AdsWL.gameWLManager.gameWLS[i];
			if(gameWl.adtype==0)
			{
				state = GameLc.gameState;
				switch(state){
				case GameStateLc.MENU:
					if(!gameWl.bMenuShow)continue;
					ShowAdsBtn(gameWl);
					break;
				case GameStateLc.EXIT:
					if(!gameWl.bExitShow)continue;
					ShowAdsBtn(gameWl);
					break;
				case GameStateLc.PAUSE:
				case GameStateLc.GAMEPLAY:
				case GameStateLc.GAMEOVER:
					if(!gameWl.bPlayShow)continue;
					ShowAdsBtn(gameWl);
					break;
				default:
					if(!gameWl.bStoreShow)continue;
					ShowAdsBtn(gameWl);
					break;
				}
			}
			else if(gameWl.adtype==1)
				if(GameLc.gameState!= GameStateLc.GAMEPLAY)
				if(gameWl.texture!=null)
			{
				if(bSwitchPage)
				{
					// A preShowTime of 0 means nothing has been shown yet; otherwise more than
					// showinterval seconds must pass, e.g. last shown at 10 with interval 180
					// needs Time.time above 190.
					if(preShowTime ==0 || (Time.time-preShowTime)>gameWl.showinterval)
					{
						if(gameWl.hasShowCount<gameWl.showcount)
						{
							bShowFullAds=true;
							bSwitchPage=false;
							preShowTime=Time.time;
							gameWl.hasShowCount++;
						}
					}
				}
				// bShowFullAds is shared, so while it is true every qualifying adtype 1 entry is
				// drawn across the whole screen.
				if(bShowFullAds)
				{
					ShowAdsFullads(gameWl);
				}
			}
		}
	}

	void ShowAdsFullads(GameWL gamewl){
		if (GUI.Button (new Rect (0, 0, Screen.width, Screen.height), gamewl.texture)) {
			GameManager.OpenDownload (gamewl.package);
		}
		// The close button sits at the top right, sized from the scaled copy, and only hides the
		// ad.
		if (GUI.Button (new Rect (Screen.width - gameCloseTmp.width, 0, gameCloseTmp.width, gameCloseTmp.height), gameCloseTmp)) {
			bShowFullAds = false;
		}
	}

	void ShowAdsBtn(GameWL gamewl){
		// An entry with no texture yet takes no space in the row.
		if (gamewl.texture == null)
			return;
		if (GUI.Button (new Rect (startx, starty, gamewl.texture.width, gamewl.texture.height), gamewl.texture)) {
			GameManager.OpenDownload (gamewl.package);
		}
		startx += gamewl.texture.width + space;
	}
	
	public void DownloadImg(GameWL gamewl){
		FileManager fm = new FileManager();
		StartCoroutine (fm.DownloadFile (gamewl.img,fm.PathForFile(gamewl.filename)));
	}

	/// <summary>
	/// Starts one coroutine per entry at the same time; each one raises the reload flag when its
	/// file is saved.
	/// </summary>
	public void DownloadImg(){
		for (int i=0;i < AdsWL.gameWLManager.gameWLS.Count; i++) {
			GameWL gw=(GameWL)AdsWL.gameWLManager.gameWLS[i];
			FileManager fm = new FileManager();
			StartCoroutine (fm.DownloadFile (gw.img,fm.PathForFile(gw.filename)));
		}
	}
}
