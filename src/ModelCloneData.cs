using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A built display variant kept as an inactive template, with the parts and weapons it was built
/// from, so later units of that display are copied instead of built again.
/// </summary>
public class ModelCloneData
{
	public GameObject m_pDraw;
	public Dictionary<eModelPartType, PartInfo> m_ModelDic = new Dictionary<eModelPartType, PartInfo>();
	public Dictionary<eWeaponType, WeaponPartInfo> m_WeaponDic = new Dictionary<eWeaponType, WeaponPartInfo>();
}
