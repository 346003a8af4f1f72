// SDK stand-in (Kochava attribution tracker): only records the events and the identity links it is given; sends nothing.
using System.Collections.Generic;

namespace Kochava
{
	public class Tracker
	{
		public static List<string> m_lstEvents = new List<string>();	// "name" or "name:data"
		public static Dictionary<string, string> m_IdentityLinkDic = new Dictionary<string, string>();

		public static void SendEvent(string eventName)
		{
			m_lstEvents.Add(eventName);
		}

		public static void SendEvent(string eventName, string eventData)
		{
			m_lstEvents.Add(eventName + ":" + eventData);
		}

		public static void SetIdentityLink(Dictionary<string, string> identityLink)
		{
			foreach (KeyValuePair<string, string> kv in identityLink)
				m_IdentityLinkDic[kv.Key] = kv.Value;
		}
	}
}
