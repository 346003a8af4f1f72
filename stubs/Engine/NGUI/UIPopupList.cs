// NGUI stand-in: a drop-down list; setting selection to another item sends functionName with it to eventReceiver and calls onSelectionChange.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public delegate void OnSelectionChange(string item);

	public List<string> items = new List<string>();
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";
	public OnSelectionChange onSelectionChange;
	string m_strSelection;

	public string selection
	{
		get { return m_strSelection; }
		set
		{
			if (m_strSelection == value) return;
			m_strSelection = value;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, m_strSelection, SendMessageOptions.DontRequireReceiver);
			if (onSelectionChange != null) onSelectionChange(m_strSelection);
		}
	}
}
