// Stand-in for the Appodeal ad SDK (AppodealAds.Unity.Api): no network, no key check; ads are
// "loaded" by initialize/cache and "shown" by a log line and the listener callbacks.
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int BANNER = 2;
        public const int REWARDED_VIDEO = 4;
        public const int BANNER_BOTTOM = 8;

        static int sLoaded;
        static IBannerAdListener sBannerListener;
        static IInterstitialAdListener sInterstitialListener;
        static IRewardedVideoAdListener sRewardedListener;

        public static void initialize(string appKey, int adTypes)
        {
            cache(adTypes);
        }

        public static void disableLocationPermissionCheck()
        {
        }

        public static void onResume()
        {
        }

        public static void setBannerCallbacks(IBannerAdListener listener)
        {
            sBannerListener = listener;
        }

        public static void setInterstitialCallbacks(IInterstitialAdListener listener)
        {
            sInterstitialListener = listener;
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener)
        {
            sRewardedListener = listener;
        }

        public static bool isLoaded(int adTypes)
        {
            return (sLoaded & Kind(adTypes)) != 0;
        }

        /// <summary>
        /// Loading is immediate here, so no request is ever still precaching.
        /// </summary>
        public static bool isPrecache(int adTypes)
        {
            return false;
        }

        public static void cache(int adTypes)
        {
            int aNew = Kind(adTypes) & ~sLoaded;
            sLoaded |= aNew;
            if ((aNew & BANNER) != 0 && sBannerListener != null) sBannerListener.onBannerLoaded(false);
            if ((aNew & INTERSTITIAL) != 0 && sInterstitialListener != null) sInterstitialListener.onInterstitialLoaded(false);
            if ((aNew & REWARDED_VIDEO) != 0 && sRewardedListener != null) sRewardedListener.onRewardedVideoLoaded();
        }

        /// <summary>
        /// Shows a loaded ad of that type; a shown interstitial or video must be cached again.
        /// </summary>
        public static bool show(int adTypes)
        {
            int aKind = Kind(adTypes);
            if (!isLoaded(aKind))
            {
                UnityEngine.Debug.Log("Appodeal: no ad loaded to show (" + adTypes + ")");
                return false;
            }
            if (aKind == BANNER)
            {
                UnityEngine.Debug.Log("Appodeal: banner shown");
                if (sBannerListener != null) sBannerListener.onBannerShown();
                return true;
            }
            sLoaded &= ~aKind;
            if (aKind == INTERSTITIAL)
            {
                UnityEngine.Debug.Log("Appodeal: interstitial shown and closed");
                if (sInterstitialListener != null)
                {
                    sInterstitialListener.onInterstitialShown();
                    sInterstitialListener.onInterstitialClosed();
                }
                return true;
            }
            UnityEngine.Debug.Log("Appodeal: rewarded video shown, finished and closed");
            if (sRewardedListener != null)
            {
                sRewardedListener.onRewardedVideoShown();
                sRewardedListener.onRewardedVideoFinished(1, "reward");
                sRewardedListener.onRewardedVideoClosed(true);
            }
            return true;
        }

        public static void hide(int adTypes)
        {
            UnityEngine.Debug.Log("Appodeal: banner hidden");
        }

        /// <summary>
        /// BANNER_BOTTOM is a place to show the banner, not a kind of ad of its own.
        /// </summary>
        static int Kind(int adTypes)
        {
            return (adTypes & BANNER_BOTTOM) != 0 ? (adTypes & ~BANNER_BOTTOM) | BANNER : adTypes;
        }
    }
}
