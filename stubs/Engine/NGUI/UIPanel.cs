// NGUI stand-in: a panel that draws the widgets under it; holds its alpha (kept within 0 to 1) and its clip area (centre x, y, width, height).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	float m_fAlpha = 1f;
	public float alpha { get { return m_fAlpha; } set { m_fAlpha = Mathf.Clamp01(value); } }
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public Vector4 clipRange;
}
