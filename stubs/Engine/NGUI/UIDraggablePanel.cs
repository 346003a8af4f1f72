// NGUI stand-in: a scrolling panel; SetDragAmount moves the contents so the given point (0..1 across, 0..1 down) shows at the edge of the clip area.
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
	public Vector2 relativePositionOnReset = Vector2.zero;

	public void SetDragAmount(float x, float y, bool updateScrollbars = false)
	{
		UIPanel[] arr = GetComponents<UIPanel>();
		if (arr.Length == 0 || GetComponentsInChildren<UIWidget>().Length == 0) return;
		UIPanel pPanel = arr[0];
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
		Vector4 vClip = pPanel.clipRange;
		float fLeft = b.min.x + vClip.z * 0.5f;
		float fRight = Mathf.Max(fLeft, b.max.x - vClip.z * 0.5f);
		float fTop = b.max.y - vClip.w * 0.5f;
		float fBottom = Mathf.Min(fTop, b.min.y + vClip.w * 0.5f);
		float fX = Mathf.Lerp(fLeft, fRight, x);
		float fY = Mathf.Lerp(fTop, fBottom, y);
		// the panel moves one way and its clip area the other, so the view stays where it is on screen
		transform.localPosition += new Vector3(vClip.x - fX, vClip.y - fY, 0f);
		vClip.x = fX;
		vClip.y = fY;
		pPanel.clipRange = vClip;
	}

	public void ResetPosition()
	{
		SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y, false);
	}
}
