using UnityEngine;

/// <summary>
/// A part of an effect prefab that starts hidden and is switched on when its projectile is fired.
/// </summary>
public class Eff_EffectActive : MonoBehaviour
{
	public void SetActive()
	{
		gameObject.SetActive(true);
	}
}
