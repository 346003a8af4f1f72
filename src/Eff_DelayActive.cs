/*
 * Hides the listed objects at Start and shows them again once m_fTime seconds of scheduler-scaled
 * time have passed.
 */
using UnityEngine;

[AddComponentMenu("Effect/Eff_DelayActive")]
public class Eff_DelayActive : Eff_Base
{
	[SerializeField]
	private GameObject[] m_ActiveThis;
	
	[SerializeField]
	private float m_fTime = 1.0f;
	
	// Use this for initialization
	void Start () 
	{
		int i = 0;
		for (i = 0; i < m_ActiveThis.Length; ++i)
		{
			if (m_ActiveThis[i] == null)
			{
				continue;
			}
				
			m_ActiveThis[i].gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// After the countdown m_fTime stays at or below zero, so activation happens once.
		if (m_fTime <= 0.0f)
		{
			return;
		}
		
		if (m_fTime > 0.0f)
		{
			m_fTime -= GetDeltaTime();
		}
		
		if (m_fTime > 0.0f)
		{
			return;
		}
		
		int i = 0;
		for (i = 0; i < m_ActiveThis.Length; ++i)
		{
			if (m_ActiveThis[i] == null)
			{
				continue;
			}
			
			m_ActiveThis[i].gameObject.SetActive(true);
		}
	}
}
