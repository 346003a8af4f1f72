// NGUI stand-in: a slider; holds its value between 0 and 1.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	float m_fValue = 1f;

	public float sliderValue
	{
		get { return m_fValue; }
		set { m_fValue = Mathf.Clamp01(value); }
	}
}
