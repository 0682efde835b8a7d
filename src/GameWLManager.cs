using System.Collections;
using UnityEngine;

/// <summary>
/// Positions are in an 800-wide reference layout and multiplied by LcAds scale factors when drawn.
/// </summary>
public class GameWLManager {
	public int id = -1;
	public ArrayList gameWLS=new ArrayList();

	public Vector2 menuShowPos = new Vector2(25,25);
	public Vector2 storeShowPos = new Vector2(0,410);
	public Vector2 playShowPos = new Vector2(0,410);
	public Vector2 exitShowPos = new Vector2(0,410);

	public void  addGameWL(GameWL gamewl){
		for (int i=0;i < gameWLS.Count; i++) {
			GameWL gw=(GameWL)gameWLS[i];
			if (gw.package.Equals(gamewl.package)) {
				// No break after removal, so the next element shifts into index i and is skipped;
				// addGameWL keeps packages unique only while the list already holds no duplicates.
				gameWLS.RemoveAt(i);
			}
		}
		gameWLS.Add (gamewl);
	}

	/// <summary>
	/// Reloads every texture from disk, so calling it again rescales from the file, not from an
	/// already scaled texture. The texture it replaces is destroyed.
	/// </summary>
	public void loadTextures(){
		FileManager fm = new FileManager();
		for (int i=0;i < gameWLS.Count; i++) {
			GameWL gameWl=(GameWL)gameWLS[i];
			Object.Destroy(gameWl.texture);
			gameWl.texture=new Texture2D(1,1);
			try{
					gameWl.texture.LoadImage(fm.ReadFile(fm.PathForFile(gameWl.filename)));
					// Scales by the screen factor, e.g. a 120x60 image on a 1600-wide screen
					// (xScale 2) becomes 240x120.
					TextureScale.Bilinear (gameWl.texture, (int)(gameWl.texture.width*LcAds.xScale), (int)(gameWl.texture.height*LcAds.yScale));

				Debug.Log("gameWl.texture"+gameWl.texture.width+", "+gameWl.texture.height);
			}catch(System.Exception ex){
					// A missing or unreadable file leaves texture null; OnGUI skips full-screen
					// ads with no texture.
					Object.Destroy(gameWl.texture);
					gameWl.texture=null;
					Debug.Log(ex.ToString());
			}
		}
	}

}
