using System;

/// <summary>
/// Interstitial before a race restarts from the pause panel.
/// </summary>
public class Ads
{
    public static Ads ads = new Ads();

    /// <summary>
    /// The interstitial is only requested, so onDone runs at once whether or not an ad shows.
    /// </summary>
    public void showAdMobInterstitialOnly(Action onDone)
    {
        EvneTixManager.ShowInterstitialAd_Pause();
        onDone();
    }
}
