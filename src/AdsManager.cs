/*
 * Routes banner and full-screen ad requests to one of two ad back ends, chosen by the shared
 * static selectedAds. The Appflood value goes to com.dev.util.advertising.Advertisement, and every
 * other value goes to Adunion4Unity.Instance. Each method logs a screen name to GoogleAnalytics
 * and then does nothing more while isReceived is false. Any exception thrown by the back end
 * inside the try block is swallowed silently. Preloading and showing are separate calls for each
 * ad format.
 */
using UnityEngine;

public class AdsManager
{
    /// <summary>
    /// Gates every ad call below; it starts true, so ads run until other code clears it.
    /// </summary>
    public static bool isReceived = true;
    public static int GAME_ID = 1;
    /// <summary>
    /// Only Appflood is tested, so NOT_SELECTED and all other values take the Adunion4Unity branch.
    /// </summary>
    public static com.dawn.util.ads_control.AdsData.ADS_TYPE selectedAds = com.dawn.util.ads_control.AdsData.ADS_TYPE.NOT_SELECTED;
    public static string errorDescription = string.Empty;
    private static bool isShowLargeAd = false;

    public static void preloadFullAd()
    {
        GoogleAnalytics.LogScreen("Request Full Ad");
        try
        {
            if (isReceived)
                if (AdsManager.selectedAds == com.dawn.util.ads_control.AdsData.ADS_TYPE.Appflood)
                {
                    com.dev.util.advertising.Advertisement.requestFullscreenAd();
                }
                else
                {
                    Adunion4Unity.Instance.preloadInterstitialAd();
                }
        }
        catch
        {
        }
    }

    public static void showInterestialAd(string type)
    {
        GoogleAnalytics.LogScreen("Show Full Ad");
        try
        {
            if (isReceived)
            {
                if (AdsManager.selectedAds == com.dawn.util.ads_control.AdsData.ADS_TYPE.Appflood)
                {
                    // On the Appflood path the banner is hidden through its visibility flag, so no
                    // "Hide Banner" event is logged here.
                    com.dev.util.advertising.Advertisement.setFullscreenAdVisibility(true);
                    com.dev.util.advertising.Advertisement.setBannerVisibility(false);
                }
                else
                {
                    // Going through hideBanner logs its own "Hide Banner" event and checks
                    // isReceived a second time before the interstitial shows.
                    AdsManager.hideBanner();
                    Adunion4Unity.Instance.showInterstitialAd(type);
                }
            }
        }
        catch
        {
        }
    }

    public static void preloadBanner()
    {
        GoogleAnalytics.LogScreen("Request Banner");
        try
        {
            if (isReceived)
                if (AdsManager.selectedAds == com.dawn.util.ads_control.AdsData.ADS_TYPE.Appflood)
                {
                    com.dev.util.advertising.Advertisement.requestBanner();
                }
                else
                {
                    Adunion4Unity.Instance.preloadBannerAd();
                }
        }
        catch
        {
        }
    }

    public static void showBanner()
    {
        GoogleAnalytics.LogScreen("Show Banner");
        try
        {
            if (isReceived)
            {
                if (AdsManager.selectedAds == com.dawn.util.ads_control.AdsData.ADS_TYPE.Appflood)
                {
                    // Showing the banner on the Appflood path also hides any visible full-screen
                    // ad, the reverse of showInterestialAd.
                    com.dev.util.advertising.Advertisement.setFullscreenAdVisibility(false);
                    com.dev.util.advertising.Advertisement.setBannerVisibility(true);
                }
                else
                {
                    Adunion4Unity.Instance.showBannerAd(7);
                }
            }
        }
        catch
        {
        }
    }

    public static void hideBanner()
    {
        GoogleAnalytics.LogScreen("Hide Banner");
        try
        {
            if (isReceived)
            {
                if (AdsManager.selectedAds == com.dawn.util.ads_control.AdsData.ADS_TYPE.Appflood)
                {
                    com.dev.util.advertising.Advertisement.setBannerVisibility(false);
                }
                else
                {
                    Adunion4Unity.Instance.closeBannerAd();
                }
            }
        }
        catch
        {
        }
    }
}
