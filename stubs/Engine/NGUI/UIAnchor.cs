// NGUI stand-in: keeps its object on the centre of widgetContainer.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public UIWidget widgetContainer;

	void Update()
	{
		if (widgetContainer == null) return;
		Transform t = widgetContainer.transform;
		transform.position = t.TransformPoint(NGUIMath.CalculateRelativeWidgetBounds(t).center);
	}
}
