// Analytics stand-in (Unity Analytics): records the events and the user id, sends nothing.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		static List<KeyValuePair<string, IDictionary<string, object>>> s_lstEvents = new List<KeyValuePair<string, IDictionary<string, object>>>();
		static string s_strUserId;

		// what was recorded (for the tests)
		public static IList<KeyValuePair<string, IDictionary<string, object>>> RecordedEvents { get { return s_lstEvents; } }
		public static string RecordedUserId { get { return s_strUserId; } }

		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			s_lstEvents.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult SetUserId(string userId)
		{
			s_strUserId = userId;
			return AnalyticsResult.Ok;
		}
	}
}
