/*
 * Holds the delegate types used by the purchase interface; the private constructor means the class
 * itself is never instantiated.
 */
using System.Collections.Generic;

namespace RENLAVO
{
    public sealed class IDDIAPCallback
    {
        IDDIAPCallback()
        {
        }

        //IAP.Buy与找回Bought
        public delegate void OnBought(HashSet<string> aItemIDs);
        /// <summary>
        /// DDEmptyIAP passes null, an empty string or an error text as errInfo, and its own comment
        /// treats null as the no-error case.
        /// </summary>
        public delegate void OnBuy(string aItemID, string errInfo);

        //Restore
        public delegate void OnRestore(string aItemID);
    }
}
