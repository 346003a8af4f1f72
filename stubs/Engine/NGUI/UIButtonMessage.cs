// NGUI stand-in: on the touch it is set to, sends functionName with its own object to target (itself when none).
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	// what the camera sends to the touched object
	void OnClick()
	{
		if (trigger == Trigger.OnClick) Send();
	}

	void OnPress(bool bPressed)
	{
		if (trigger == (bPressed ? Trigger.OnPress : Trigger.OnRelease)) Send();
	}

	void Send()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject pTarget = target != null ? target : gameObject;
		pTarget.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
