/*
 * Supplies the frame delta that subclasses use in place of Time.deltaTime, scaled by m_fTimeRate
 * between EnableTimeScheduler and DisableTimeScheduler.
 */
using UnityEngine;

public class Eff_Base : MonoBehaviour 
{
	protected float m_fTimeRate;
	protected bool m_bTimeScheduler;

	public void Awake()
	{
	}
	
	public float GetDeltaTime()
	{
		if (m_bTimeScheduler == false)
		{
			return Time.deltaTime;
		}
		
		return Time.deltaTime * m_fTimeRate;
	}
	
	public virtual void EnableTimeScheduler(float fRate)
	{
		m_fTimeRate = fRate;
		m_bTimeScheduler = true;
	}
	
	public virtual void DisableTimeScheduler()
	{
		m_bTimeScheduler = false;
	}
}
