// Analytics stand-in (Unity Analytics): records the events and the user id, sends nothing.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		static List<KeyValuePair<string, IDictionary<string, object>>> s_lstEvents = new List<KeyValuePair<string, IDictionary<string, object>>>();
		static string s_strUserId;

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
