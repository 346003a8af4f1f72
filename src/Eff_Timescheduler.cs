using UnityEngine;

/// <summary>
/// Sets the time rate of every effect script in this effect, so it keeps its own pace while the
/// game time is slowed (1 is normal).
/// </summary>
public class Eff_Timescheduler : MonoBehaviour
{
	protected float m_fRate = 1.0f;

	public void SetSlowTime(float fRate)
	{
		m_fRate = fRate;

		Eff_Base[] pEffects = gameObject.GetComponentsInChildren<Eff_Base>(true);
		for (int i = 0; i < pEffects.Length; i++)
			pEffects[i].EnableTimeScheduler(m_fRate);
	}
}
