/*
 * Contract for the rating module: one call, Rate, with no result.
 */
namespace RENLAVO
{
	public interface IDDRATE
	{
		void Rate();
	}
}
