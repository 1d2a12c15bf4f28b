/*
 * Contract for the more-apps module: one call, Open, with no result.
 */
namespace RENLAVO
{
	public interface IDDMoreApps
	{
		void Open();
	}
}
