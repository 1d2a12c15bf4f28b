/*
 * Contract for an analytics log: an awake hook, events and screen views.
 */
namespace RENLAVO
{
	public interface IDDLOG
	{
		void MyAwake();
		void LogEvent(string eventCategory, string eventAction, string eventLabel, long value);
		void LogEvent(string eventName);
		void LogScreen(string screenTitle);
	}
}
