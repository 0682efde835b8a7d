using System;

/// <summary>
/// Full-screen ad before the menu opens the garage.
/// </summary>
public static class AdsManager
{
    /// <summary>
    /// The interstitial is only requested, so onDone runs at once whether or not an ad shows.
    /// </summary>
    public static void ShowFullAds(Action onDone)
    {
        EvneTixManager.ShowInterstitialAd_Shop();
        onDone();
    }
}
