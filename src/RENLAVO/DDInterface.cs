/*
 * Abstract entry point to the five services. sInstance builds a DDMobileImpl on first access and
 * returns it from then on, and subclasses such as DDImpl supply the service properties.
 */
using UnityEngine;

namespace RENLAVO
{
    abstract class DDInterface
    {
        static DDInterface _sInstance = null;
        public static DDInterface sInstance
        {
            get
            {
                // Created lazily, so nothing is constructed until the first read of sInstance.
                if (_sInstance == null)
                {
                    _sInstance = new DDMobileImpl();//所有Impl的统一接口
                }

                return _sInstance;
            }
        }

        public abstract IDDIAP iap
        {
            get;
        }

        public abstract IDDAD ad
        {
            get;
        }

        public abstract IDDLOG log
        {
            get;
        }

        public abstract IDDRATE rate
        {
            get;
        }

        public abstract IDDMoreApps moreapps
        {
            get;
        }
    }
}
