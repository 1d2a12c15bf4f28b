/*
 * Declares a delegate for handlers that receive one untyped data argument.
 */
namespace RENLAVO
{
	public delegate void DDEventCallback(object data);
}
