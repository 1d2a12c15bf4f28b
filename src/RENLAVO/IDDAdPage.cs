/*
 * Contract to query readiness, query showing state and show a page ad with an optional bool
 * callback.
 */
namespace RENLAVO
{
	public interface IDDAdPage
	{
		bool PageAdIsReady();
		bool PageAdIsShowing();
		void PageAdShow(System.Action<bool> aBonusAction = null);
	}
}
