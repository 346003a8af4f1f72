// NGUI stand-in: the UI camera's touch state; the host sets hoveredObject (the object under the finger) and touchCount.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject;
	public static int touchCount;
}
