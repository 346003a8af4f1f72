// NGUI stand-in: what sprites share: how they are drawn (type) and how much of them is filled.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	public enum Type
	{
		Simple,
		Filled,
	}

	public enum FillDirection
	{
		Horizontal,
	}

	public Type type = Type.Simple;
	public FillDirection fillDirection = FillDirection.Horizontal;
	float m_fFillAmount = 1f;

	public float fillAmount
	{
		get { return m_fFillAmount; }
		set { m_fFillAmount = Mathf.Clamp01(value); }
	}
}
