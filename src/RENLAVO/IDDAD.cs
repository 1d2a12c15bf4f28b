namespace RENLAVO
{
	/// <summary>
	/// One ad module: banner, rewarded video and interstitial page together.
	/// </summary>
	public interface IDDAD : IDDAdBanner, IDDAdReward, IDDAdPage
	{
	}
}
