/*
 * Builds one display variant of a model from the Part node's child elements and then answers
 * lookups on it. Load walks the nodes once and sends each element to a store: Mesh goes to the
 * part slots, the two weapon elements go to the weapon slots, and Effect goes to the effect map.
 * When an element kind repeats, the later element replaces the earlier one. The part accessors
 * range-check the type, so a bad value reads as null and writes are ignored. Scale starts at 1 and
 * changes only through SetScale, never through Load.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// One display variant (Part ID) of a model: its part meshes, main and sub weapon, scale, and the
/// effects that replace the animation events' effects. Loaded from the Part node's children:
/// &lt;Mesh Part File&gt;, &lt;MainWeapon File Scale Attach&gt;, &lt;SubWeapon ...&gt;, &lt;Effect ID File&gt;.
/// </summary>
public class ModelDisplayInfo
{
	public WeaponInfo[] m_pWeapons = new WeaponInfo[2];		// 0 : 주무기, 1 : 보조무기

	protected string[] m_strParts = new string[(int)eModelPartType.eModelPart_Max];
	protected Dictionary<string, string> m_EffectDic = new Dictionary<string, string>();
	protected float m_fScale = 1.0f;

	public void Load(int iDisplayID, XmlNodeList pNodes)
	{
		if (pNodes == null)
			return;

		for (int i = 0; i < pNodes.Count; i++)
		{
			XmlElement pElement = pNodes[i] as XmlElement;
			if (pElement == null)
				continue;

			if (pElement.Name == "Mesh")
			{
				// A part name that maps to eModelPart_Max is skipped, so an unrecognised Part
				// attribute leaves every slot as it was.
				eModelPartType eType = ModelManager.GetPartTypeFromStr(pElement.GetAttribute("Part"));
				if (eType != eModelPartType.eModelPart_Max)
					SetPart(eType, pElement.GetAttribute("File"));
			}
			else if (pElement.Name == "MainWeapon" || pElement.Name == "SubWeapon")
			{
				WeaponInfo pWeapon = new WeaponInfo();
				pWeapon.strFile = pElement.GetAttribute("File");
				pWeapon.strAttachBone = pElement.GetAttribute("Attach");
				// A missing or unparsable Scale attribute falls back to 1.0.
				if (float.TryParse(pElement.GetAttribute("Scale"), out pWeapon.fScale) == false)
					pWeapon.fScale = 1.0f;
				// MainWeapon fills slot 0 and SubWeapon fills slot 1; a repeated element of either
				// kind replaces the earlier WeaponInfo.
				m_pWeapons[pElement.Name == "MainWeapon" ? 0 : 1] = pWeapon;
			}
			else if (pElement.Name == "Effect")
			{
				AddEffectList(pElement.GetAttribute("ID"), pElement.GetAttribute("File"));
			}
		}
	}

	public string GetPart(eModelPartType eType)
	{
		// An enum value can hold any int, so this check keeps the array index in range.
		if (eType < 0 || eType >= eModelPartType.eModelPart_Max)
			return null;
		return m_strParts[(int)eType];
	}

	public void SetPart(eModelPartType eType, string strFile)
	{
		if (eType >= 0 && eType < eModelPartType.eModelPart_Max)
			m_strParts[(int)eType] = strFile;
	}

	public void RemovePart(eModelPartType eType)
	{
		SetPart(eType, null);
	}

	public WeaponInfo GetWeaponInfo(bool bMain)
	{
		// Either slot is null when the XML had no element of that kind.
		return m_pWeapons[bMain ? 0 : 1];
	}

	public float GetScale()
	{
		return m_fScale;
	}

	public void SetScale(float fScale)
	{
		m_fScale = fScale;
	}

	public Dictionary<string, string> GetEffectDic()
	{
		return m_EffectDic;
	}

	public string Geteffect(string strID)
	{
		string strFile;
		if (strID != null && m_EffectDic.TryGetValue(strID, out strFile))
			return strFile;
		return null;
	}

	public void AddEffectList(string strID, string strFile)
	{
		// Null or empty IDs are dropped; a repeated ID keeps the file given last.
		if (string.IsNullOrEmpty(strID))
			return;
		m_EffectDic[strID] = strFile;
	}
}
