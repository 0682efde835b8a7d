/// <summary>
/// Ad network ids read from the promotion setup (AdsWL.ParseAdsXml).
/// </summary>
public static class AdsIds
{
    public static string admobBannerId;
    public static string admobFullId;
    public static string unityId;
    public static string chartboostAppId;
    public static string chartboostAppSign;
}
