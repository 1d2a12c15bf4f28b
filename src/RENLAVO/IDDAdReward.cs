/*
 * Contract to query and show a reward ad with an optional bool callback.
 */
namespace RENLAVO
{
	public interface IDDAdReward
	{
		bool RewardAdIsReady();
		bool RewardAdIsShowing();
		void RewardAdShow(System.Action<bool> aBonusAction = null);
	}
}
