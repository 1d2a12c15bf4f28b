/*
 * Stub purchase service that keeps registered item IDs and their types in a dictionary and fakes
 * the store's answers. Buy and RestoreImmediately call their callbacks synchronously with outcomes
 * drawn at random, and product names and prices are built from the ID.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using RENLAVO;
using System.Collections.Generic;

namespace RENLAVO
{
    class DDEmptyIAP : IDDIAP
    {
        /// <summary>
        /// Each ID maps to the type it was first registered with; registering the same ID again
        /// shows a message box and keeps the first type.
        /// </summary>
        Dictionary<string, DDIAPItemType> mItemIDs = new Dictionary<string, DDIAPItemType>();

        public DDEmptyIAP()
        {
        }


        public void RegComsumable可消耗(string aItemID)
        {
            if (mItemIDs.ContainsKey(aItemID))
            {
                DDMsg.msgBox("RegisterComsumable 重复注册" + aItemID);
            }
            else
            {
                mItemIDs.Add(aItemID, DDIAPItemType.ConsumableItem);
            }
        }

        public void RegNonComsumable不可消耗(string aItemID)
        {
            if (mItemIDs.ContainsKey(aItemID))
            {
                DDMsg.msgBox("RegisterNoneComsumable 重复注册" + aItemID);
            }
            else
            {
                mItemIDs.Add(aItemID, DDIAPItemType.NonConsumableItem);
            }
        }

        public void RegSubscription订阅(string aItemID)
        {
            if (mItemIDs.ContainsKey(aItemID))
            {
                DDMsg.msgBox("RegisterSubscription 重复注册" + aItemID);
            }
            else
            {
                mItemIDs.Add(aItemID, DDIAPItemType.SubscriptionItem);
            }
        }

        /// <summary>
        /// Keeps nothing and never calls aOnBought.
        /// </summary>
        public void RegFindBoughtDelay(IDDIAPCallback.OnBought aOnBought)
        {

        }

        /// <summary>
        /// Consumables are never reported; each non-consumable or subscription is reported on its
        /// own draw, so any subset, including none, can come back.
        /// </summary>
        public void RestoreImmediately(IDDIAPCallback.OnRestore aOnRestore)
        {
            foreach (var aPair in mItemIDs)
            {
                if (aPair.Value == DDIAPItemType.NonConsumableItem || aPair.Value == DDIAPItemType.SubscriptionItem)
                {
                    //50%可能性  真正的实现的是HasProductQurey的回调 同样有可能没有买过哈
                    if (DDAdRandom.Range(0, 2) == 0)
                    {
                        aOnRestore(aPair.Key);
                    }

                }
            }

        }

        public void Buy(string aItemID, IDDIAPCallback.OnBuy aOnBuy)
        {
            if (mItemIDs.ContainsKey(aItemID))
            {
                DDIAPItemType aItemType = mItemIDs[aItemID];


                // UnityEngine.Random.Range with int arguments excludes the upper bound, so 0, 1
                // and 2 each come up with equal chance.
                switch (UnityEngine.Random.Range(0, 3))
                {
                    case 0:
                        // A non-empty error string.
                        aOnBuy(aItemID, "error");
                        break;

                    case 1:
                        // An empty but non-null errInfo, distinct from the null passed by the
                        // default branch.
                        aOnBuy(aItemID, string.Empty);
                        break;
                    default:
                        //没错就是没错 不是空字符串
                        aOnBuy(aItemID, null);
                        break;
                }
            }
            else
            {
                // An unregistered ID still gets its callback, with a non-null error text.
                DDMsg.msgBox("Buy时发现RegisterItem没有注册" + aItemID);
                aOnBuy(aItemID, "没有注册");
            }

        }

        public bool HasProductInfo()
        {
            return true;
        }

        /// <summary>
        /// For example, item "gold" gives "Ngold", and GetProductPrice gives "Pgold".
        /// </summary>
        public string GetProductName(string aItemID)
        {
            return "N" + aItemID;
        }

        public string GetProductPrice(string aItemID)
        {
            return "P" + aItemID;
        }

        public void Init()
        {
        }
    }
}
