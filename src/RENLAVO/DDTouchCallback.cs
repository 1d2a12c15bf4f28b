/*
 * Declares a delegate that takes a DDTouch and returns a bool.
 */
namespace RENLAVO
{
	public delegate bool DDTouchCallback(DDTouch touch);
}
