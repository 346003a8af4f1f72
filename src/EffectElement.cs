using UnityEngine;

/// <summary>
/// One played effect: where it goes, and its instance once the prefab is loaded.
/// </summary>
public class EffectElement
{
	public EffectData m_pLinkData;
	public GameObject m_pEffectLink;
	public Vector3 m_vPos;
	public Vector3 m_vRot;
	public float m_fScale = 1.0f;
	public bool m_bCreate;
	public bool m_bLinfEffect;			// 본에 붙는 이펙트
	public Transform m_pRefTransForm;
	public Vector3 m_vRefOffset;
}
