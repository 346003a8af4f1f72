/*
 * Fades the material's _TintColor from its starting colour through m_pChangeColor, taking
 * m_fFadeTime per step, either at random or in list order. In order mode with m_bLoop on, the last
 * colour fades back to the original and the list starts again. With m_bLoop off, updates stop once
 * the last colour is reached.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Effect/Eff_ColorChanger")]
public class Eff_ColorChanger : Eff_Base 
{
	[SerializeField]
	private List<Color> m_pChangeColor = new List<Color>();
	
	[SerializeField]
	private float m_fFadeTime = 0.5f;
	
	[SerializeField]
	private bool m_bLoop = true;
	
	[SerializeField]
	private bool m_bRandom = true;
	
	// 로직 전용 변수.	
	protected float m_fTime;
	protected Color m_OriginColor;
	protected Color m_FromColor;
	protected Color m_ToColor;
	
	protected int m_iIndex;
	
	void Start () 
	{
		Renderer pRenderer = GetComponent<Renderer>();
		
		if (pRenderer == null || pRenderer.material == null)
		{
			return;
		}
		
		m_OriginColor = pRenderer.material.GetColor("_TintColor");
		
		m_FromColor = m_OriginColor;
		
		if (m_pChangeColor != null && m_pChangeColor.Count > 0)
		{
			m_ToColor = m_pChangeColor[0];
			
			m_iIndex = 0;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		Renderer pRenderer = GetComponent<Renderer>();
		
		if (pRenderer == null || pRenderer.material == null)
		{
			return;
		}
		
		if (m_pChangeColor == null || m_pChangeColor.Count <= 0 || m_fFadeTime <= 0.0f)
		{
			return;
		}
		
		if (m_iIndex == -1 && m_bLoop == false)
		{
			return;
		}
		
		m_fTime += GetDeltaTime();
		
		float fRatio = 0.0f;
		// Once the fade time is passed the step finishes at ratio 1 and the timer restarts; the
		// overshoot is dropped.
		if (m_fTime > m_fFadeTime)
		{
			fRatio = 1.0f;
			m_fTime = 0.0f;
		}
		else
		{
			fRatio = m_fTime / m_fFadeTime;
		}
		
		Color theColor = new Color(m_FromColor.r + (m_ToColor.r - m_FromColor.r) * fRatio,
					 m_FromColor.g + (m_ToColor.g - m_FromColor.g) * fRatio,
					 m_FromColor.b + (m_ToColor.b - m_FromColor.b) * fRatio,
					 m_FromColor.a + (m_ToColor.a - m_FromColor.a) * fRatio);
		
		pRenderer.material.SetColor("_TintColor", new Color(theColor.r, theColor.g, theColor.b, theColor.a));
		
		if (fRatio >= 1.0f)
		{
			m_FromColor = m_ToColor;
			
			// 랜덤하게 변경하기.
			if (m_bRandom)
			{
				// The integer range gives 0 to Count; Count picks the original colour, so with 3
				// colours the original comes up one time in four.
				m_iIndex = Random.Range(0, m_pChangeColor.Count + 1);
				
				// 이런 경우라면 원상태로 돌아가야 함. 루프상태..
				if (m_pChangeColor.Count <= m_iIndex)
				{
					m_ToColor = m_OriginColor;
				}
				else
				{
					m_ToColor = m_pChangeColor[m_iIndex];
				}
				
				return;
			}
			// ~랜덤하게 변경하기.
			
			// 순차적으로 변경하기.
			m_iIndex++;
			
			if (m_iIndex >= m_pChangeColor.Count)
			{
				m_ToColor = m_OriginColor;
				
				// -1 marks the fade back to the original; the next step increments it to 0 and
				// restarts the list.
				m_iIndex = -1;
			}
			else
			{
				m_ToColor = m_pChangeColor[m_iIndex];
			}
			// ~순차적으로 변경하기.
		}
	}
}
