/*
 * Contract for a purchase module: registering products by kind, Init, buying, restoring, a
 * callback for bought items, and product names and prices.
 */
namespace RENLAVO
{
	public interface IDDIAP
	{
		void RegComsumable可消耗(string aItemID);
		void RegNonComsumable不可消耗(string aItemID);
		void RegSubscription订阅(string aItemID);
		void RegFindBoughtDelay(IDDIAPCallback.OnBought aOnBought);
		void RestoreImmediately(IDDIAPCallback.OnRestore aOnRestore);
		void Buy(string aItemID, IDDIAPCallback.OnBuy aOnBuy);
		bool HasProductInfo();
		string GetProductName(string aItemID);
		string GetProductPrice(string aItemID);
		void Init();
	}
}
