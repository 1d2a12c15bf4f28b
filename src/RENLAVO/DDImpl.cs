/*
 * Generic service container that creates each of its five services from its type argument the
 * first time the matching property is read. It returns that same instance on every later read, and
 * the new() constraints let it build the services without arguments.
 */
using UnityEngine;
using RENLAVO;



namespace RENLAVO
{
    class DDImpl<IAPCLASS, ADCLASS, LOGCLASS, RATECLASS, MOREAPPSCLASS> : DDInterface
        where IAPCLASS : class, IDDIAP, new()
        where ADCLASS : class, IDDAD, new()
        where LOGCLASS : class, IDDLOG, new()
        where RATECLASS : class, IDDRATE, new()
        where MOREAPPSCLASS : class, IDDMoreApps, new()
    {
        /// <summary>
        /// Each field stays null until the first read of its property and then holds the one
        /// instance returned from then on.
        /// </summary>
        IDDIAP mIapImpl;
        IDDAD mAdImpl;
        IDDLOG mLogImpl;
        IDDRATE mRateImpl;
        IDDMoreApps mMoreappsImpl;

        public DDImpl()
        {
        }

        public override IDDIAP iap
        {
            get { if (mIapImpl == null) { mIapImpl = new IAPCLASS(); } return mIapImpl; }
        }

        public override IDDAD ad
        {
            get { if (mAdImpl == null) { mAdImpl = new ADCLASS(); } return mAdImpl; }
        }

        public override IDDLOG log
        {
            get { if (mLogImpl == null) { mLogImpl = new LOGCLASS(); } return mLogImpl; }
        }

        public override IDDRATE rate
        {
            get { if (mRateImpl == null) { mRateImpl = new RATECLASS(); } return mRateImpl; }
        }

        public override IDDMoreApps moreapps
        {
            get { if (mMoreappsImpl == null) { mMoreappsImpl = new MOREAPPSCLASS(); } return mMoreappsImpl; }
        }
    }
}
