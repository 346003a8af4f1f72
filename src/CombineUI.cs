using UnityEngine;

/// <summary>
/// Beside the hero screen: making an item the hero needs from three materials (the recipe of the
/// hero's class and rank). Shows the item, each material ("MaterialButton1".."3") with the count
/// held and the count the item takes (its ItemUpgradeRequirementData, else one); the make button
/// asks the server to make it once every material is there, and a missing material leads
/// (GoMapUI) to a stage that drops it.
/// </summary>
public class CombineUI : UIBase
{
	JCItemCharacter m_pServerUnit = null;
	CharacterData m_pClientData = null;
	int[] m_iMaterials = new int[3];
	int m_iMakeItem = 0;

	public void SetInfo(JCItemCharacter pServerUnit, CharacterData pClientData, int iMaterial1)
	{
		m_pServerUnit = pServerUnit;
		m_pClientData = pClientData;
		m_iMaterials[0] = iMaterial1;
		RefreshNowItem();
	}

	public void SetCombineItemInfo(int iMaterial2, int iMaterial3)
	{
		m_iMaterials[1] = iMaterial2;
		m_iMaterials[2] = iMaterial3;
		RefreshNowItem();
	}

	int GetRank()
	{
		return m_pServerUnit != null ? m_pServerUnit.m_Grade - 1 : 0;
	}

	/// <summary>
	/// How many of iMaterial the item takes.
	/// </summary>
	int GetNeed(int iMaterial)
	{
		ItemUpgradeRequirementData pMake = DataManager.Instance().GetItemUpgradeRequirementData(m_iMakeItem);
		for (int i = 0; pMake != null && i < pMake.iReqItemID.Length; i++)
		{
			if (pMake.iReqItemID[i] == iMaterial) return pMake.iReqItemCount[i];
		}
		return 1;
	}

	bool IsEnough()
	{
		for (int i = 0; i < m_iMaterials.Length; i++)
		{
			if (m_iMaterials[i] != 0 && JCNetworkManager.Instance.GetItemCount(m_iMaterials[i]) < GetNeed(m_iMaterials[i])) return false;
		}
		return m_iMakeItem != 0;
	}

	public void RefreshNowItem()
	{
		m_iMakeItem = m_pClientData != null ? DataManager.Instance().GetCombineItem(m_pClientData.iSubJobType, GetRank(), m_iMaterials[0], m_iMaterials[1], m_iMaterials[2]) : 0;

		GameObject pMake = FindChild("MakeItemButton");
		SetIconUI(m_iMakeItem, pMake, 0, 0, 0, 0);
		if (m_iMakeItem != 0) SetIconTip(m_iMakeItem, pMake);

		for (int i = 0; i < m_iMaterials.Length; i++)
		{
			GameObject pButton = FindChild("MaterialButton" + (i + 1));
			int iHave = m_iMaterials[i] != 0 ? JCNetworkManager.Instance.GetItemCount(m_iMaterials[i]) : 0;
			SetIconUI(m_iMaterials[i], pButton, 0, 0, 0, iHave);
			if (m_iMaterials[i] != 0) SetIconTip(m_iMaterials[i], pButton, iHave);
			UILabel pCount = FindChild<UILabel>(pButton, "QuantityLabel");
			SetActive(pCount, m_iMaterials[i] != 0);
			if (pCount != null) pCount.text = iHave + "/" + GetNeed(m_iMaterials[i]);
		}

		SetEnabled(FindChild<UIButton>("CombineButton"), IsEnough());
	}

	public override void OnClick(GameObject gs)
	{
		if (m_bWaitServer) return;

		switch (gs.name)
		{
		case "CombineButton":
			if (IsEnough())
			{
				m_bWaitServer = true;
				JCNetworkManager.Instance.SendMakingRequirementReq(OnMaking, m_iMakeItem);
			}
			return;
		case "CloseButton":
			CloseUI();
			return;
		}

		for (int i = 0; i < m_iMaterials.Length; i++)
		{
			if (gs.name == "MaterialButton" + (i + 1) && m_iMaterials[i] != 0)
			{
				GoMaterial(m_iMaterials[i]);
				return;
			}
		}
	}

	public void OnMaking(short sError)
	{
		m_bWaitServer = false;
		if (sError == 0)
		{
			UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("MakingComplete"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
		}
		RefreshNowItem();

		CharacterInfoUI pInfo = UIManager.Instance().GetUI("CharacterInfoUI") as CharacterInfoUI;
		if (pInfo != null) pInfo.RefreshNowChInfo(true);
	}

	/// <summary>
	/// To a playable stage that drops iItemID.
	/// </summary>
	bool GoMaterial(int iItemID)
	{
		System.Collections.Generic.List<StageInfo> lstStage = LocationUI.FindDropStages(iItemID);
		for (int i = lstStage.Count - 1; i >= 0; i--)
		{
			if (LocationUI.IsPlayable(lstStage[i]) == false) continue;

			LocationUI.OpenStage(lstStage[i].m_Index, m_pClientData != null ? m_pClientData.iID : -1, m_iMakeItem, m_iMaterials);
			SetActive(false);
			return true;
		}
		return false;
	}

	/// <summary>
	/// To the map for the first material missing.
	/// </summary>
	public void GoMapUI()
	{
		for (int i = 0; i < m_iMaterials.Length; i++)
		{
			if (m_iMaterials[i] != 0 && JCNetworkManager.Instance.GetItemCount(m_iMaterials[i]) < GetNeed(m_iMaterials[i]) && GoMaterial(m_iMaterials[i])) return;
		}
	}

	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("CombineUI");
		return true;
	}
}
