// SDK stand-in (AppsFlyer attribution): only records the events and the user id it is given; sends nothing.
using System.Collections.Generic;

public class AppsFlyer
{
	public static string m_strCustomerUserID;
	public static List<KeyValuePair<string, Dictionary<string, string>>> m_lstEvents = new List<KeyValuePair<string, Dictionary<string, string>>>();

	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
	{
		m_lstEvents.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, eventValues));
	}

	public static void setCustomerUserID(string id)
	{
		m_strCustomerUserID = id;
	}
}
