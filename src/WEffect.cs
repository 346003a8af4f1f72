using UnityEngine;

/// <summary>
/// Marks every effect instance made by EffectManager, so the scene can find the effects in play.
/// </summary>
public class WEffect : MonoBehaviour
{
}
