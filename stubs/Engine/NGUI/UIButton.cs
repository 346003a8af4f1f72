// NGUI stand-in: a button; holds whether it takes taps and tints its widget with disabledColor while it doesn't.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
	public bool enableButton = true;	// this project's flag, set by EnableButton
	Color m_DefaultColor;
	bool m_bDefaultColor;

	// a disabled button takes no taps (its colliders are off)
	public bool isEnabled
	{
		get { return enableButton; }
	}

	public void EnableButton(bool enable)
	{
		enableButton = enable;
		foreach (Collider c in GetComponents<Collider>())
			c.enabled = enable;
		UpdateColor(enable, false);
	}

	// there are no colour tweens here, so every change is immediate
	public void UpdateColor(bool bEnabled, bool bImmediate)
	{
		UIWidget[] arr = GetComponentsInChildren<UIWidget>(true);
		if (arr.Length == 0) return;
		if (!m_bDefaultColor)
		{
			m_DefaultColor = arr[0].color;
			m_bDefaultColor = true;
		}
		arr[0].color = bEnabled ? m_DefaultColor : disabledColor;
	}
}
