// NGUI stand-in: a check box; a click toggles it, and each change sends functionName with the box's object to eventReceiver.
// A box of a radio group (radioButtonRoot, the group's common parent) is only ticked by a click, and a tick unticks the
// others of its group without a message (the receivers take the message as "this box was chosen").
// Before its Start a change is only kept; at its Start a ticked box announces itself, as the widget does.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	public Transform radioButtonRoot;
	bool m_bChecked;

	public bool isChecked
	{
		get { return m_bChecked; }
		set { Set(value); }
	}

	void Start()
	{
		if (m_bChecked) Announce();
	}

	void OnClick()
	{
		if (enabled && (radioButtonRoot == null || !m_bChecked)) Set(!m_bChecked);
	}

	public void Set(bool bState)
	{
		if (m_bChecked == bState) return;
		m_bChecked = bState;
		if (m_bStarted) Announce();
	}

	void Announce()
	{
		if (m_bChecked && radioButtonRoot != null)
			foreach (UICheckbox pBox in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
				if (pBox != this && pBox.radioButtonRoot == radioButtonRoot) pBox.m_bChecked = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
