// NGUI stand-in: the draw batch of a panel; only its clipping modes are used here.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
	public enum Clipping
	{
		None,
	}
}
