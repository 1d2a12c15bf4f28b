/*
 * Declares a tab enum whose only member, Welcome, is zero.
 */
namespace TalroDor
{
	public enum VSTab
	{
		Welcome = 0,
	}
}
