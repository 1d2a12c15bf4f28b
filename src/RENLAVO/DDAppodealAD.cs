/*
 * Wraps the Appodeal SDK as the game's banner, interstitial ("page") and rewarded ad service. The
 * constructor initializes the SDK for those three formats and sends every SDK event to one
 * MyAdListener. A show call stores a wrapper in mPageBonusAction or mRewardBonusAction. When the
 * SDK reports the close, the listener passes it through DDMTDelayCallManager to OnPageClose or
 * OnRewardClose, which request new loads, stamp mLastShowAdTime, run the stored wrapper and clear
 * the showing flag. The showing flags are set only by the listener's shown events, and a rewarded
 * request with no video loaded falls back to an interstitial.
 */
using System;
using UnityEngine;
using RENLAVO;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

namespace RENLAVO
{
    class DDAppodealAD : IDDAD, IDDAdBanner, IDDAdReward, IDDAdPage
    {
        /// <summary>
        /// Set true by MyAdListener.onInterstitialShown and reset at the end of OnPageClose, so it
        /// spans the time the interstitial is on screen.
        /// </summary>
        public bool mIsPageShowing;
        public bool mIsRewardShowing;
        /// <summary>
        /// Records that the game asked for a banner; onBannerLoaded calls BannerAdShow again when
        /// this is set while mIsBannerShowing is false, and BannerAdDestroy clears both.
        /// </summary>
        public bool mIsNeedShowBanner;
        public bool mIsBannerShowing;
        /// <summary>
        /// Kept in a field so the single listener registered for all three formats stays referenced
        /// by this object.
        /// </summary>
        private MyAdListener mMyAdListener;
        /// <summary>
        /// Wrapper built by myPageAdShow and run by OnPageClose; each new interstitial show
        /// replaces the previous one.
        /// </summary>
        private Action<bool> mPageBonusAction;
        /// <summary>
        /// Wrapper built by RewardAdShow and run by OnRewardClose with the SDK's finished flag.
        /// </summary>
        private Action<bool> mRewardBonusAction;
        public DDAppodealAD()
        {
            DDLog.LogMethod();
            DDLog.Log("DDGlobalData.ANDROID_APPODEAL_KEY=", DDGlobalData.ANDROID_APPODEAL_KEY);

            // Called before initialize so the SDK starts without its location permission check.
            AppodealAds.Unity.Api.Appodeal.disableLocationPermissionCheck();
            // The format flags are OR-ed into one mask, so a single initialize covers
            // interstitial, banner and rewarded video.
            AppodealAds.Unity.Api.Appodeal.initialize(DDGlobalData.ANDROID_APPODEAL_KEY, AppodealAds.Unity.Api.Appodeal.INTERSTITIAL | AppodealAds.Unity.Api.Appodeal.BANNER | AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO);



            // Each time the app regains focus the SDK gets onResume; losing focus does nothing
            // here.
            DDApplicationFocus.sInstance.AddApplicationFocusCallback((bool hasFocus) =>
            {
                if (hasFocus)
                {
                    Appodeal.onResume();
                }
            });

            // Registered after initialize; the same listener receives banner, interstitial and
            // rewarded events.
            mMyAdListener = new MyAdListener(this);
            AppodealAds.Unity.Api.Appodeal.setBannerCallbacks(mMyAdListener);
            AppodealAds.Unity.Api.Appodeal.setInterstitialCallbacks(mMyAdListener);
            AppodealAds.Unity.Api.Appodeal.setRewardedVideoCallbacks(mMyAdListener);







            DDLog.LogMethod();
        }

        public void BannerAdShow(bool aBottom = true)
        {
            DDLog.LogMethod();

            if (DDAd.IsNoAd())
            {
                // 4.点击地图 走到某处 进入墓碑准备广告时，已经加载好了，突然购买noad 如果不销毁 仍然会展示banner
                BannerAdDestroy();
                return;
            }

            // Set before the show request so a banner that finishes loading later can be shown
            // again from onBannerLoaded.
            mIsNeedShowBanner = true;

            // Shown at the bottom position; mIsBannerShowing is set as soon as the request is made
            // rather than from onBannerShown.
            AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.BANNER_BOTTOM);
            mIsBannerShowing = true;
            DDLog.LogMethod("调用了显示");
        }

        public void BannerAdDestroy()
        {
            DDLog.LogMethod();
            // Hides the banner and clears both flags so a later onBannerLoaded does not bring it
            // back.
            AppodealAds.Unity.Api.Appodeal.hide(AppodealAds.Unity.Api.Appodeal.BANNER);

            mIsBannerShowing = false;
            mIsNeedShowBanner = false;

            DDLog.LogMethod();
        }

        public bool RewardAdIsReady()
        {
            // Read first because this call also asks the SDK to cache an interstitial when none is
            // loaded and none is precaching.
            bool aPageIsReady = this.PageAdIsReady();
            bool aIsReady = AppodealAds.Unity.Api.Appodeal.isLoaded(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO);

            DDLog.LogMethod(aIsReady + "," + aPageIsReady);

            // With a rewarded video loaded the answer is true at once and no rewarded cache
            // request is made.
            if (aIsReady)
            {
                return aIsReady;
            }

            // Otherwise a rewarded load is requested and readiness is taken from the interstitial,
            // because RewardAdShow falls back to it; for example, no video but a loaded
            // interstitial gives true.
            if (!AppodealAds.Unity.Api.Appodeal.isPrecache(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO))
            {
                AppodealAds.Unity.Api.Appodeal.cache(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO);
            }
            return aPageIsReady;

        }

        public bool RewardAdIsShowing()
        {
            DDLog.LogMethod();
            return mIsRewardShowing;
        }

        /// <summary>
        /// If a rewarded video is loaded it is shown; otherwise myPageAdShow falls back to an
        /// interstitial with the no-ads and cooldown checks skipped.
        /// </summary>
        public void RewardAdShow(Action<bool> aBonusAction = null)
        {
            DDLog.LogMethod();

            if (AppodealAds.Unity.Api.Appodeal.isLoaded(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO))
            {
                // The wrapper stamps mLastShowAdTime before forwarding aIsBonus, which is the
                // finished flag that OnRewardClose receives.
                mRewardBonusAction = (aIsBonus) =>
                {
                    //看完则更新最后时间
                    this.UpdateLastShowAdTime();
                    if (aBonusAction != null)
                    {
                        aBonusAction(aIsBonus);
                    }
                };

                Appodeal.show(Appodeal.REWARDED_VIDEO);
                return;
            }

            // Without a loaded interstitial this path ends with aBonusAction(false) before
            // anything is shown.
            myPageAdShow(aBonusAction, false);
        }

        public bool PageAdIsReady()
        {
            bool aIsReady = AppodealAds.Unity.Api.Appodeal.isLoaded(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL);
            // A load is requested only when nothing is loaded and isPrecache reports false, so a
            // call made while one is loaded or precaching adds no cache request.
            if (!aIsReady && !AppodealAds.Unity.Api.Appodeal.isPrecache(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL))
            {
                AppodealAds.Unity.Api.Appodeal.cache(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL);
            }
            DDLog.LogMethod(aIsReady);
            return aIsReady;
        }

        public bool PageAdIsShowing()
        {
            DDLog.LogMethod(mIsPageShowing);
            return mIsPageShowing;
        }

        public void UpdateLastShowAdTime()
        {
            DDLog.LogMethod("1 UpdateLastShowAdTime()");
            DDLog.Log("2 mLastShowAdTime", mLastShowAdTime);
            DDLog.Log("3 Time.realtimeSinceStartup", Time.realtimeSinceStartup);
            // Seconds since app start on Unity's real-time clock; myPageAdShow compares this stamp
            // against a 30 second gap.
            mLastShowAdTime = Time.realtimeSinceStartup;
            DDLog.Log("4 mLastShowAdTime", mLastShowAdTime);
            DDLog.Log("5 Time.realtimeSinceStartup", Time.realtimeSinceStartup);
        }

        /// <summary>
        /// Starts at 0, so for the first 30 seconds after startup the cooldown refuses checked
        /// interstitials; for example, at realtimeSinceStartup 12, 12 - 0 &lt; 30 and aBonusAction
        /// gets false.
        /// </summary>
        private float mLastShowAdTime;
        public void PageAdShow(Action<bool> aBonusAction = null)
        {
            // Ordinary interstitial requests always run with the no-ad and cooldown checks.
            myPageAdShow(aBonusAction);
        }
        /// <summary>
        /// Checks run in a fixed order: no-ad, then readiness, then cooldown. Any failure calls
        /// aBonusAction(false) synchronously and shows nothing. Passing needCheckNoAdAndLastTime as
        /// false, as RewardAdShow does, leaves only the readiness check.
        /// </summary>
        private void myPageAdShow(Action<bool> aBonusAction = null, bool needCheckNoAdAndLastTime = true)
        {
            DDLog.LogMethod();

            if (needCheckNoAdAndLastTime)
            {
                if (DDAd.IsNoAd())
                {
                    if (aBonusAction != null)
                    {
                        // 这里写false 表示广告不成功
                        aBonusAction(false);
                    }
                    return;
                }
            }


            // Readiness is checked before the cooldown, so a request the cooldown later refuses
            // can still trigger an interstitial cache request inside PageAdIsReady.
            if (!this.PageAdIsReady())
            {
                if (aBonusAction != null)
                {
                    aBonusAction(false);
                }
                //不会出广告自然不会有下面的事情，不要广告算花钱了
                return;
            }

            DDLog.Log("mLastShowAdTime", mLastShowAdTime);
            DDLog.Log("Time.realtimeSinceStartup", Time.realtimeSinceStartup);

            if (needCheckNoAdAndLastTime)
            {
                // Example: the last ad at 100 s and now 125 s gives 25 < 30, so the request is
                // refused; at 131 s it goes ahead.
                if (Time.realtimeSinceStartup - mLastShowAdTime < 30f)
                {
                    if (aBonusAction != null)
                    {
                        aBonusAction(false);
                    }
                    //不会出广告自然不会有下面的事情，不要广告算花钱了
                    return;
                }
            }



            // The wrapper passes true to aBonusAction whatever value it receives, so on this path
            // success means the interstitial was shown and closed.
            mPageBonusAction = (aIsClick) =>
            {
                //看完了 记录最后展示广告的时间
                this.UpdateLastShowAdTime();
                if (aBonusAction != null)
                {
                    aBonusAction(true);
                }
            };
            AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL);


            DDLog.LogMethod();
        }

        /// <summary>
        /// Runs after the SDK's interstitial close has been passed through DDMTDelayCallManager.
        /// </summary>
        internal void OnPageClose()
        {
            // Called for its side effect: it requests caching of a rewarded video and an
            // interstitial when they are not loaded, so the next ad can be prepared.
            this.RewardAdIsReady();
            //关闭的时候更新时间 冲突 但是又不冲突 看到的时候Update一次 关闭的时候再Update一次 ，其实就是在点击的时候把时间交给了这里

            this.UpdateLastShowAdTime();

            DDLog.LogMethod();
            if (mPageBonusAction != null)
            {
                // The catch keeps an exception thrown by game code in the callback from skipping
                // the reset of mIsPageShowing below.
                try
                {
                    mPageBonusAction(true);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            DDLog.LogMethod();

            mIsPageShowing = false;
        }

        /// <summary>
        /// aFinished comes from the SDK's rewarded close event and goes to the wrapper, which
        /// passes it on as aBonusAction's argument.
        /// </summary>
        internal void OnRewardClose(bool aFinished)
        {
            this.RewardAdIsReady();
            //关闭的时候更新时间 冲突 但是又不冲突 看到的时候Update一次 关闭的时候再Update一次 ，其实就是在点击的时候把时间交给了这里
            this.UpdateLastShowAdTime();

            DDLog.LogMethod();
            if (mRewardBonusAction != null)
            {
                // Same guard as in OnPageClose, so mIsRewardShowing is still cleared if the
                // callback throws.
                try
                {
                    mRewardBonusAction(aFinished);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            DDLog.LogMethod();

            mIsRewardShowing = false;
        }
    }

    /// <summary>
    /// Receives every Appodeal event and forwards only some to its DDAppodealAD: the shown events
    /// set flags, while close events and banner loads are passed through DDMTDelayCallManager with
    /// a delay of 0.
    /// </summary>
    class MyAdListener : IBannerAdListener, IInterstitialAdListener, IRewardedVideoAdListener
    {
        private DDAppodealAD mParent;

        public MyAdListener(DDAppodealAD aParent)
        {
            DDLog.LogMethod();
            mParent = aParent;
        }

        //横幅事件
        public void onBannerLoaded(bool isPrecache)
        {
            // Re-shows only when a banner was requested and is not marked as showing.
            DDMTDelayCallManager.sInstance.MTDelayCall(0, () =>
            {
                if (mParent.mIsNeedShowBanner && !mParent.mIsBannerShowing)
                {
                    mParent.BannerAdShow(true);
                }
                DDLog.LogMethod();
            });

        }
        public void onBannerFailedToLoad()
        {
            DDLog.LogMethod();
        }
        public void onBannerShown()
        {
            DDLog.LogMethod();
        }
        public void onBannerClicked()
        {
            DDLog.LogMethod();
        }

        //插页式广告事件
        public void onInterstitialLoaded(bool isPrecache)
        {
            DDLog.LogMethod();
        }
        public void onInterstitialFailedToLoad()
        {
            DDLog.LogMethod();
        }
        public void onInterstitialShown()
        {
            mParent.mIsPageShowing = true;
            DDLog.LogMethod();
        }

        public void onInterstitialClosed()
        {
            DDLog.LogMethod();

            DDMTDelayCallManager.sInstance.MTDelayCall(0, () =>
            {
                mParent.OnPageClose();
            });
        }
        public void onInterstitialClicked()
        {
            DDLog.LogMethod();
        }

        //激励广告事件
        public void onRewardedVideoLoaded()
        {
            DDLog.LogMethod();
        }
        public void onRewardedVideoFailedToLoad()
        {
            DDLog.LogMethod();
        }
        public void onRewardedVideoShown()
        {
            mParent.mIsRewardShowing = true;
        }
        /// <summary>
        /// Left empty; the reward result comes from the finished flag of onRewardedVideoClosed
        /// instead.
        /// </summary>
        public void onRewardedVideoFinished(int amount, string name)
        {

        }
        public void onRewardedVideoClosed(bool finished)
        {
            DDLog.LogMethod();
            DDLog.Log("我是在onRewardedVideoClosed，生效了吗");

            // The close is passed on through DDMTDelayCallManager with a delay of 0 rather than
            // handled inside the SDK callback.
            DDMTDelayCallManager.sInstance.MTDelayCall(0, () =>
            {
                mParent.OnRewardClose(finished);
            });

        }

    }
}
