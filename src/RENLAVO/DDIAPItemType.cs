/*
 * Enumerates purchase item kinds: consumable, non-consumable and subscription, numbered zero to
 * two.
 */
namespace RENLAVO
{
	public enum DDIAPItemType
	{
		ConsumableItem = 0,
		NonConsumableItem = 1,
		SubscriptionItem = 2,
	}
}
