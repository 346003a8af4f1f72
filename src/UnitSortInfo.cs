using UnityEngine;

/// <summary>
/// One hero of a hero list: the owned character (null when not owned), its table data, the
/// fragments held for it, and the list object showing it.
/// </summary>
public class UnitSortInfo
{
	public JCItemCharacter pServerData;
	public CharacterData pClientData;
	public JCItemMaterial pMaterialData;
	/// <summary>
	/// Table ID of the hero.
	/// </summary>
	public int iTID;
	/// <summary>
	/// ID of the owned character; 0 when the hero is not owned.
	/// </summary>
	public int iUID;
	/// <summary>
	/// Not owned, but enough fragments are held to summon it.
	/// </summary>
	public bool bSummonEnable;
	public GameObject pObject;
	public int iValue;

	public void SetServerData(JCItemCharacter pNetData, CharacterData pCharData)
	{
		pServerData = pNetData;
		pClientData = pCharData;
		iTID = (pCharData != null) ? pCharData.iID : pNetData.m_TID;
		iUID = (pNetData != null) ? pNetData.m_TID : 0;

		// A hero's fragments are the material with the hero's own ID; summoning takes the first
		// requirement count of its tier (as HeroUI checks before it sends the summon).
		pMaterialData = JCNetworkManager.Instance.GetItemMaterialInfo(iTID);
		bSummonEnable = false;
		if (pNetData == null && pCharData != null && pMaterialData != null)
		{
			UpRareCharacterRequirement pRequirement = DataManager.Instance().GetCharacterUpRareRequirement(pCharData.iTear);
			bSummonEnable = (pRequirement != null && pRequirement.m_ReqCount[0] <= pMaterialData.m_Count);
		}
	}
}
