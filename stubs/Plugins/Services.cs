// Stand-ins for the game's service plugins, which can't be had here: MoPubAds and MoPubAdPosition
// (ads: no ads are shown), IAPPlugin (billing: every purchase answers unpaid), GoogleAnalyticsV4
// (analytics) and AGameUtils (rate, more-apps and feedback links). Each call prints what it was asked.
using System;

public enum MoPubAdPosition { TopLeft }

public static class MoPubAds
{
    public const string _bannerAdUnitId = "banner";
    public const string _interstitialOnSelectionId = "interstitial-selection";
    public const string _interstitialOnGpEndId = "interstitial-gameplay-end";
    public const string _RemoveAdPrefs = "MoPubRemoveAds";

    static void Asked(string what) { Console.WriteLine("[ads] " + what + " (no ads here)"); }
    public static void initBanner(string adUnitId, MoPubAdPosition position) { Asked("init banner " + adUnitId + " at " + position); }
    public static void showBanner() { Asked("show banner"); }
    public static void hideBanner() { Asked("hide banner"); }
    public static void destroyBanner() { Asked("destroy banner"); }
    public static void loadAd(string adUnitId) { Asked("load " + adUnitId); }
    public static void showAd(string adUnitId) { Asked("show " + adUnitId); }
}

public static class IAPPlugin
{
    /// <summary>Never raised here: billing answers unpaid.</summary>
    public static event Action<string> onPurchaseSuccessfullEvent;

    public static void SetUnityCallbackListener(string objectName) { Console.WriteLine("[billing] listener: " + objectName); }

    public static void BuyProduct(string sku)
    {
        Console.WriteLine("[billing] buy " + sku + ": not paid");
    }
}

public class GoogleAnalyticsV4
{
    static readonly GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();
    public static GoogleAnalyticsV4 getInstance() { return instance; }
    public void LogScreen(string screenName) { Console.WriteLine("[analytics] screen " + screenName); }
}

public static class AGameUtils
{
    public static void rateUsLink() { Console.WriteLine("[link] open rate-us page"); }
    public static void moreAppsLink() { Console.WriteLine("[link] open more-apps page"); }
    public static void SendFeedbackMail() { Console.WriteLine("[link] open feedback mail"); }
}
