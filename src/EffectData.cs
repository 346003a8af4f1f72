using UnityEngine;

/// <summary>
/// One effect of the effect list: its file, and the prefab once loaded.
/// </summary>
public class EffectData
{
	public string m_EffectFileName;
	public string m_StrFile;
	public int m_iLocal;
	public GameObject m_pEffectData;
	public bool m_bLoad;
	public bool m_bAccess;
}
