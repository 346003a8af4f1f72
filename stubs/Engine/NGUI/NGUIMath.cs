// NGUI stand-in: widget geometry helpers.
using UnityEngine;

public static class NGUIMath
{
	// the box around the active widgets under t, in t's local space
	public static Bounds CalculateRelativeWidgetBounds(Transform t)
	{
		UIWidget[] arr = t.GetComponentsInChildren<UIWidget>();
		if (arr.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
		Bounds b = new Bounds(t.InverseTransformPoint(arr[0].transform.position), Vector3.zero);
		foreach (UIWidget w in arr)
		{
			Vector2 vSize = w.LocalSize();
			float fLeft = w.pivot == UIWidget.Pivot.Left ? 0f : (w.pivot == UIWidget.Pivot.Right ? -vSize.x : -vSize.x * 0.5f);
			for (int i = 0; i < 4; i++)
			{
				Vector3 v = new Vector3(fLeft + (i % 2) * vSize.x, (i / 2 - 0.5f) * vSize.y, 0f);
				b.Encapsulate(t.InverseTransformPoint(w.transform.TransformPoint(v)));
			}
		}
		return b;
	}
}
