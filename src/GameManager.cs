using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Ad, store and social hooks at the game's main moments. Ads are only requested, so every
/// callback runs at once whether or not an ad shows.
/// </summary>
public static class GameManager
{
    //回到菜单
    public static void GameStart()
    {
        EvneTixManager.ShowBannerAds();
    }

    //暂停
    public static void GamePause(Action onDone)
    {
        EvneTixManager.ShowInterstitialAd_Pause();
        onDone();
    }

    //结算
    public static void GameOver(Action onDone)
    {
        EvneTixManager.InterstitialAd_Over();
        onDone();
    }

    //加载关卡
    public static void LoadGame(Action onDone)
    {
        EvneTixManager.ShowInterstitialAd_Shop();
        // Until the tutorial is done, starting a level plays the tutorial race instead.
        if (!PlayerManager.Instance.GuideEd)
        {
            SceneManager.LoadScene("Guide");
            return;
        }
        onDone();
    }

    /// <summary>
    /// Opens the store page of the given package.
    /// </summary>
    public static void OpenDownload(string packageId)
    {
        Application.OpenURL("market://details?id=" + packageId);
    }

    public static void RateGame()
    {
        OpenDownload(GameLc.packageName);
    }

    /// <summary>
    /// True only when running as the game's own package.
    /// </summary>
    public static bool CheckPackage()
    {
        return Application.identifier == GameLc.packageName;
    }

    //排行榜
    public static void ShowLeaderboardsRequested(int maxLevel, int type)
    {
        SocialAndroid.socialAndroid.ShowLeaderboardsRequested(maxLevel, type);
    }

    //成就
    public static void ShowAchievementsRequested(int maxLevel, int usedNos, int getCoins, int usedDia, int carUnlockedNum)
    {
        SocialAndroid.socialAndroid.ShowAchievementsRequested(maxLevel, usedNos, getCoins, usedDia, carUnlockedNum);
    }
}
