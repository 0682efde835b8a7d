/*
 * Holds global game state that LcAds reads to place ads.
 */
using UnityEngine;
public class GameLc  {
	public static string packageName = "test";
	public static GameStateLc gameState = GameStateLc.MENU;
}
