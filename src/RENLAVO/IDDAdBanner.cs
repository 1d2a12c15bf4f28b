/*
 * Contract for showing a banner ad, at the bottom by default, and destroying it.
 */
namespace RENLAVO
{
	public interface IDDAdBanner
	{
		void BannerAdShow(bool aBottom = true);
		void BannerAdDestroy();
	}
}
