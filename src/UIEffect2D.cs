/*
 * Plain data for 2D UI effects: an animation clip with a ratio, an effect's object, path, ID and
 * load flags, and a spawned effect's parent, creation time, loop flag, position and scale.
 */
using UnityEngine;

[System.Serializable]
public class UIAnimData
{	
	public int	m_iRatio;
	public AnimationClip m_pCip;
	[HideInInspector]
	public int	m_iIndex;
}

public class UI2DEffectData
{
	public GameObject	m_pObj;
	public string 		strPath;
	public string 		strID;
	public int 			iLocal;
	
	public bool			m_bAccess;
	public bool			m_bLoad;
}

public class UI2DEffect
{
	//외부에서 이펙트를 제어하기위해 있음
	public UI2DEffectData m_pLinkEffect;
	public GameObject	m_pEffect;
	
	public GameObject	m_pParent;
	public float 		m_fCreateTime;
	public string 		m_strName;
	
	public bool			m_bIsLoop;
	public Vector3 		m_vPos;
	public Vector3 		m_vScale;
}
