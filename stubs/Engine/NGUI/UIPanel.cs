// NGUI stand-in: a panel that draws the widgets under it; holds its alpha and its clip area (centre x, y, width, height).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public Vector4 clipRange;
}
