/*
 * Fetches the ad configuration from the server as a coroutine and unwraps the JSON reply into an
 * RMD. When its rc is 0, it reads the XML in the data field into shared static state: ad network
 * ids go into AdsIds, and button positions and the list of GameWL entries go into gameWLManager.
 * It then asks LcAds.lcAds to download each entry's image. Each finished download sets
 * bUpdateImageToBtn, which LcAds checks on its next OnGUI to reload textures, so LcAds.Start must
 * set lcAds before the reply arrives.
 */
using System;
using System.Xml;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Security.Cryptography;

using UnityEngine;
using UnityEngine.UI;

using LitJson;
using Cookie = System.Collections.Generic.Dictionary<string,string>;
using Headers = System.Collections.Generic.Dictionary<string,string>;

public class AdsWL {
	public const string Server = "http://api.adserver.example/ads/adswl";
	public static bool bTest=false;
	
	public static string session=null;
	public static int ret=-1;
	/// <summary>
	/// Holds the last parsed reply; getRMD replaces it on every call, and getAdsRet reads this
	/// static field rather than the returned value.
	/// </summary>
	public static RMD rmd=null;

	//ads
	public static GameWLManager gameWLManager = new GameWLManager ();
	/// <summary>
	/// Set by FileManager.DownloadFile after each saved image and cleared by LcAds.OnGUI once it
	/// has reloaded every texture, so several downloads finishing before one frame cause a single
	/// reload.
	/// </summary>
	public static bool bUpdateImageToBtn = false;

	//ads
	private void Reset(){
		ret = -1;
	}
	
	/// <summary>
	/// A fresh RMD is created before parsing, so when the text is not JSON or lacks rc, msg or
	/// data, the catch leaves it holding only the setters that ran before the failure.
	/// </summary>
	private RMD getRMD(string postRet){
		rmd = new RMD ();
		try{
			UnityEngine.Debug.Log(postRet);
			JsonData jd;
			jd = JsonMapper.ToObject(postRet);
			// rc goes through ToString and int.Parse, so it is accepted whether the JSON holds it
			// as a number or as a numeric string.
			rmd.setRc(int.Parse(jd["rc"].ToString()));
			rmd.setMsg(jd["msg"].ToString());
			rmd.setData(jd["data"]);
	
		}catch(Exception ex){
		}
		return rmd;
		
	} 

	public   IEnumerator  getAds()
	{
		WWW www = new WWW (Server);
		// The yield suspends the coroutine until the request completes, and only then is its text
		// parsed.
		yield return www;
		getAdsRet (www.text);
	}

	void getAdsRet(string postRet){
		getRMD (postRet);
		// Only rc 0 leads to parsing; data is turned back into text with ToString, so the XML is
		// expected as a JSON string.
		if (rmd.getRc () == 0) {
			ParseAdsXml (rmd.getData ().ToString ());
			// Downloads start only after ParseAdsXml has filled gameWLS, because DownloadImg walks
			// that list.
			LcAds.lcAds.DownloadImg ();
		}
	}

	public void ParseAdsXml(string text)
	{
		
		XmlDocument doc = new XmlDocument();
		// With no resolver, LoadXml does not fetch external DTDs or entities named in the text.
		doc.XmlResolver = null;
		doc.LoadXml (text);
		
		// The root must be an element named game, otherwise SelectSingleNode yields null and
		// ChildNodes throws; child names not matched below are ignored.
		foreach (XmlNode node in doc.SelectSingleNode("game").ChildNodes) {
			
			if ("id".Equals(node.Name))
			{
				UnityEngine.Debug.Log(node.InnerText);
				// This parse sits outside any try, so a non-numeric id throws out of ParseAdsXml
				// and the nodes after it are not read.
				gameWLManager.id = int.Parse(node.InnerText);
			}
			else if ("admobbannerid".Equals(node.Name))
			{
				UnityEngine.Debug.Log(node.InnerText);
				AdsIds.admobBannerId = node.InnerText.Trim();
			}
			else if ("admobfullid".Equals(node.Name))
			{
				UnityEngine.Debug.Log(node.InnerText);
				AdsIds.admobFullId = node.InnerText.Trim();
			}
			else if ("unityid".Equals(node.Name))
			{
				UnityEngine.Debug.Log(node.InnerText);
				AdsIds.unityId = node.InnerText.Trim();
			}
			else if ("chartboostappid".Equals(node.Name))
			{
				UnityEngine.Debug.Log(node.InnerText);
				AdsIds.chartboostAppId = node.InnerText.Trim();
			}
			else if ("chartboostappsign".Equals(node.Name))
			{
				UnityEngine.Debug.Log(node.InnerText);
				AdsIds.chartboostAppSign = node.InnerText.Trim();
			}
			else if ("MenuShowPos".Equals(node.Name))
			{
				try{
					// Text such as "120, 40" splits into x from part 0 and y from part 1, and
					// later parts are ignored; "7,abc" sets x to 7, then throws into the catch and
					// leaves y unchanged.
					string[] xy = node.InnerText.Split(new char[] {',',});
					for (int i=0;i < xy.Length; i++) {
						if (i == 0) {
							gameWLManager.menuShowPos.x = int.Parse (xy [i].Trim ());
						} else if (i == 1) {
							gameWLManager.menuShowPos.y = int.Parse (xy [i].Trim ());
						}
					}
					UnityEngine.Debug.Log (gameWLManager.menuShowPos);
				}catch(Exception ex){
				}
			}
			else if ("StoreShowPos".Equals(node.Name))
			{
				try{
					string[] xy = node.InnerText.Split(new char[] {',',});
					for (int i=0;i < xy.Length; i++) {
						if (i == 0) {
							gameWLManager.storeShowPos.x = int.Parse (xy [i].Trim ());
						} else if (i == 1) {
							gameWLManager.storeShowPos.y = int.Parse (xy [i].Trim ());
						}
					}
					UnityEngine.Debug.Log (gameWLManager.storeShowPos);
				}catch(Exception ex){
				}
			}
			else if ("PlayShowPos".Equals(node.Name))
			{
				try{
					string[] xy = node.InnerText.Split(new char[] {',',});
					for (int i=0;i < xy.Length; i++) {
						if (i == 0) {
							gameWLManager.playShowPos.x = int.Parse (xy [i].Trim ());
						} else if (i == 1) {
							gameWLManager.playShowPos.y = int.Parse (xy [i].Trim ());
						}
					}
					UnityEngine.Debug.Log (gameWLManager.playShowPos);
				}catch(Exception ex){
				}
			}
			else if ("ExitShowPos".Equals(node.Name))
			{
				try{
					string[] xy = node.InnerText.Split(new char[] {',',});
					for (int i=0;i < xy.Length; i++) {
						if (i == 0) {
							gameWLManager.exitShowPos.x = int.Parse (xy [i].Trim ());
						} else if (i == 1) {
							gameWLManager.exitShowPos.y = int.Parse (xy [i].Trim ());
						}
					}
					UnityEngine.Debug.Log (gameWLManager.exitShowPos);
				}catch(Exception ex){
				}
			}
			else if ("ads".Equals(node.Name))
			{
				// Each ad child becomes a new GameWL that starts from its field defaults, and only
				// the tags present override them; children not named ad are skipped.
				foreach (XmlNode ad in node) {
					if("ad".Equals(ad.Name)){
						GameWL gameWL=new GameWL();
						foreach(XmlNode childNode in ad){
							if("adtype".Equals(childNode.Name))
							{
								try{
									// A non-integer adtype leaves the default 0, which LcAds draws
									// as a button.
									gameWL.adtype=int.Parse(childNode.InnerText);
									UnityEngine.Debug.Log(gameWL.bMenuShow);
								}catch(Exception ex){
								}
							}
							else if("name".Equals(childNode.Name))
							{
								gameWL.name=childNode.InnerText;
								UnityEngine.Debug.Log(gameWL.name);
							}
							else if("package".Equals(childNode.Name))
							{
								gameWL.package=childNode.InnerText;
								UnityEngine.Debug.Log(gameWL.package);
							}
							else if("img".Equals(childNode.Name))
							{
								gameWL.img=childNode.InnerText;
								UnityEngine.Debug.Log(gameWL.img);
							}
							else if("filename".Equals(childNode.Name))
							{
								gameWL.filename=childNode.InnerText;
								UnityEngine.Debug.Log(gameWL.filename);
							}
							else if("MenuShow".Equals(childNode.Name))
							{
								try{
									
									// bool.Parse accepts true or false in any letter case with
									// surrounding spaces; any other text leaves the default flag.
									gameWL.bMenuShow=bool.Parse(childNode.InnerText);
									UnityEngine.Debug.Log(gameWL.bMenuShow);
								}catch(Exception ex){
								}
							}
							else if("StoreShow".Equals(childNode.Name))
							{
								try{
									
									gameWL.bStoreShow=bool.Parse(childNode.InnerText);
									UnityEngine.Debug.Log(gameWL.bStoreShow);
								}catch(Exception ex){
								}
							}
							else if("PlayShow".Equals(childNode.Name))
							{
								try{
									
									gameWL.bPlayShow=bool.Parse(childNode.InnerText);
									UnityEngine.Debug.Log(gameWL.bPlayShow);
								}catch(Exception ex){
								}
							}
							else if("ExitShow".Equals(childNode.Name))
							{
								try{
									
									gameWL.bExitShow=bool.Parse(childNode.InnerText);
									UnityEngine.Debug.Log(gameWL.bExitShow);
								}catch(Exception ex){
								}
							}
							else if("showinterval".Equals(childNode.Name))
							{
								try{
									
									gameWL.showinterval=int.Parse(childNode.InnerText);
									UnityEngine.Debug.Log(gameWL.bExitShow);
								}catch(Exception ex){
								}
							}
							else if("showcount".Equals(childNode.Name))
							{
								try{
									
									gameWL.showcount=int.Parse(childNode.InnerText);
									UnityEngine.Debug.Log(gameWL.showcount);
								}catch(Exception ex){
								}
							}
						}
						// addGameWL removes an entry already listed with the same package before
						// appending, so a repeated package keeps the later ad, placed at the end.
						gameWLManager.addGameWL(gameWL);
					}

				}
			}
		}
	}
}
