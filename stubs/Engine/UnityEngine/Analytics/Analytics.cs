// Analytics stand-in (Unity Analytics): takes the events and the user id, sends nothing.
using System.Collections.Generic;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			return AnalyticsResult.Ok;
		}

		public static AnalyticsResult SetUserId(string userId)
		{
			return AnalyticsResult.Ok;
		}
	}
}
