using System;

namespace RENLAVO
{
    /// <summary>
    /// The game's entry to ads: forwards to DDInterface.sInstance.ad.
    /// </summary>
    class DDAd
    {
        static DDAd _sInstance;
        public static DDAd sInstance
        {
            get
            {
                if (_sInstance == null)
                {
                    _sInstance = new DDAd();
                }
                return _sInstance;
            }
        }

        /// <summary>
        /// True once the no-ads purchase is recorded (GamePref.CloseAd == 1).
        /// </summary>
        public static bool IsNoAd()
        {
            return GamePref.sInstance.CloseAd == 1;
        }

        public void BannerAdShow()
        {
            DDInterface.sInstance.ad.BannerAdShow();
        }

        public bool RewardAdIsReady()
        {
            return DDInterface.sInstance.ad.RewardAdIsReady();
        }

        public void RewardAdShow(Action<bool> aBonusAction)
        {
            DDInterface.sInstance.ad.RewardAdShow(aBonusAction);
        }

        /// <summary>
        /// The game has no house ad of its own, so none is ever showing.
        /// </summary>
        public bool SelfAdIsShowing()
        {
            return false;
        }
    }
}
