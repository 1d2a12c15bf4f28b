/*
 * Stub ad service that never reports an ad as ready or showing and never shows one. Both show
 * calls answer their callback at once, with true only when DDAdRandom.Range(0, 2) returns 0.
 */
using System;

namespace RENLAVO
{

    class DDEmptyAD : IDDAD, IDDAdBanner, IDDAdReward, IDDAdPage
    {
        public DDEmptyAD()
        {
        }



        public void BannerAdShow(bool aBottom = true)
        {
        }

        public void BannerAdDestroy()
        {
        }

        public bool RewardAdIsReady()
        {
            return false;
        }

        public bool RewardAdIsShowing()
        {
            return false;
        }

        /// <summary>
        /// The callback runs synchronously inside this call, before it returns.
        /// </summary>
        public void RewardAdShow(Action<bool> aBonusAction = null)
        {
            int aRand = DDAdRandom.Range(0, 2);

            if (aBonusAction != null)
            {
                aBonusAction(0 == aRand);
            }
        }

        public bool PageAdIsReady()
        {
            return false;
        }

        public bool PageAdIsShowing()
        {
            return false;
        }

        public void PageAdShow(Action<bool> aBonusAction = null)
        {
            int aRand = DDAdRandom.Range(0, 2);

            if (aBonusAction != null)
            {
                aBonusAction(0 == aRand);
            }
        }
    }
}
