// NGUI stand-in: a check box; a click toggles it, and each change sends functionName with the box's object to eventReceiver.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	bool m_bChecked;

	public bool isChecked
	{
		get { return m_bChecked; }
		set { Set(value); }
	}

	void OnClick()
	{
		if (enabled) Set(!m_bChecked);
	}

	public void Set(bool bState)
	{
		if (m_bChecked == bState) return;
		m_bChecked = bState;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
