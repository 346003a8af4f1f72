using UnityEngine;

/// <summary>
/// Levels up a piece of equipment (from the inventory, or worn by a hero) with enhance stones:
/// the item with its level and exp toward the next one, the stones chosen ("Plus", "Minus",
/// "Max" buttons) out of those held; the enhance button sends the request. Closing goes back to
/// the inventory as the other enhance screens do.
/// </summary>
public class EquipEnhanceNormalUI : UIBase
{
	int m_iItem = 0;
	bool m_bEquipedItem = false;
	JCItemCharacter m_pEquipUnit = null;

	int m_iItemTID = 0;
	int m_iItemLevel = 0;
	int m_iItemExp = 0;
	int m_iMaterialCount = 0;

	/// <summary>
	/// The inventory item with uid iItem, or (bEquipedItem) the piece in slot iItem of pServer.
	/// </summary>
	public void SetMainItem(int iItem, bool bEquipedItem = false, JCItemCharacter pServer = null)
	{
		m_iItem = iItem;
		m_bEquipedItem = bEquipedItem;
		m_pEquipUnit = pServer;
		m_iMaterialCount = 0;
		RefreshItemInfo();
	}

	void ReadItem()
	{
		m_iItemTID = 0;
		if (m_bEquipedItem)
		{
			if (m_pEquipUnit == null || m_iItem < 0 || m_iItem >= m_pEquipUnit.m_Equipment.Length) return;
			m_iItemTID = m_pEquipUnit.m_Equipment[m_iItem].m_TID;
			m_iItemLevel = m_pEquipUnit.m_Equipment[m_iItem].m_Level;
			m_iItemExp = m_pEquipUnit.m_Equipment[m_iItem].m_EXP;
		}
		else
		{
			JCItemEquip pItem = JCNetworkManager.Instance.GetEquipItemInfo(m_iItem);
			if (pItem == null) return;
			m_iItemTID = pItem.m_TID;
			m_iItemLevel = pItem.m_Level;
			m_iItemExp = pItem.m_EXP;
		}
	}

	int GetHaveMaterial()
	{
		return JCNetworkManager.Instance.GetItemCount(TutorialManager.TID_REINFORCE_MATERIAL);
	}

	public void RefreshItemInfo()
	{
		ReadItem();
		ItemEquipData pData = DataManager.Instance().GetItemEquipData(m_iItemTID);
		if (m_iMaterialCount > GetHaveMaterial()) m_iMaterialCount = GetHaveMaterial();

		UILabel pLabel = FindChild<UILabel>("TitleLabel");
		if (pLabel != null && pData != null) pLabel.text = m_iItemLevel > 0 ? pData.GetItemColorName() + " [1FFFFC]+" + m_iItemLevel : pData.GetItemColorName();
		pLabel = FindChild<UILabel>("LevelLabel");
		if (pLabel != null) pLabel.text = "+" + m_iItemLevel;

		JCEquipmentLevelData pLevel = DataManager.Instance().GetEquipmentLevelData(m_iItemLevel);
		int iExpMax = pLevel != null ? pLevel.m_iEXPMax : 0;
		pLabel = FindChild<UILabel>("ExpLabel");
		if (pLabel != null) pLabel.text = m_iItemExp + "/" + iExpMax;
		SetProgress(false, FindChild<UISprite>("ExpSprite"), iExpMax > 0 ? (float)m_iItemExp / iExpMax : 1.0f, false);

		pLabel = FindChild<UILabel>("MaterialCountLabel");
		if (pLabel != null) pLabel.text = m_iMaterialCount + "/" + GetHaveMaterial();

		RestoreTexture();

		bool bMax = pData != null && pData.iUpgradeMaxLevel > 0 && m_iItemLevel >= pData.iUpgradeMaxLevel;
		SetEnabled(FindChild<UIButton>("EnhanceButton"), m_iMaterialCount > 0 && bMax == false);
	}

	/// <summary>
	/// The item and stone icons again (after another screen used the textures).
	/// </summary>
	public void RestoreTexture()
	{
		GameObject pIcon = FindChild("ItemIcon");
		SetIconUI(m_iItemTID, pIcon, m_iItemLevel);
		if (m_iItemTID != 0) SetIconTip(m_iItemTID, pIcon);

		GameObject pMaterial = FindChild("MaterialIcon");
		SetIconUI(TutorialManager.TID_REINFORCE_MATERIAL, pMaterial, 0, 0, 0, m_iMaterialCount);
		SetIconTip(TutorialManager.TID_REINFORCE_MATERIAL, pMaterial, m_iMaterialCount);
	}

	public override void OnClick(GameObject gs)
	{
		if (m_bWaitServer) return;

		switch (gs.name)
		{
		case "PlusButton":
			if (m_iMaterialCount < GetHaveMaterial()) m_iMaterialCount++;
			RefreshItemInfo();
			break;
		case "MinusButton":
			if (m_iMaterialCount > 0) m_iMaterialCount--;
			RefreshItemInfo();
			break;
		case "MaxButton":
			m_iMaterialCount = GetHaveMaterial();
			RefreshItemInfo();
			break;
		case "EnhanceButton":
			if (m_iMaterialCount > 0 && m_iItemTID != 0)
			{
				m_bWaitServer = true;
				// a worn piece goes by its hero and 1-based slot, as EnchantPopupUI sends it
				int iCharacter = m_bEquipedItem && m_pEquipUnit != null ? m_pEquipUnit.m_TID : 0;
				JCNetworkManager.Instance.SendEquipmentLevelReq(OnEnhance, iCharacter, iCharacter != 0 ? m_iItem + 1 : m_iItem, new int[] { TutorialManager.TID_REINFORCE_MATERIAL }, new int[] { m_iMaterialCount });
			}
			break;
		case "MagicButton":
			UIManager.Instance().AddUI("EquipEnhanceMagicUI", delegate(UIBase pUI, int iSel) { SetActive(false); });
			break;
		case "CloseButton":
			CloseUI();
			break;
		}
	}

	public void OnEnhance(short sError)
	{
		m_bWaitServer = false;
		m_iMaterialCount = 0;
		RefreshItemInfo();
		if (sError == 0) SoundManager.Instance().PlayEffect("skilllevelup", false);

		CharacterInfoUI pInfo = UIManager.Instance().GetUI("CharacterInfoUI") as CharacterInfoUI;
		if (pInfo != null) pInfo.RefreshNowChInfo(true);
	}

	/// <summary>
	/// Closes the enhance screens together and shows the inventory (with this item picked) or the
	/// hero screen again.
	/// </summary>
	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("EquipEnhanceMagicUI");
		UIManager.Instance().RemoveUI("EquipEnhanceTranscendUI");
		UIManager.Instance().RemoveUI("EquipEnhanceNormalUI");

		InvenUI pInven = UIManager.Instance().GetUI("InvenUI") as InvenUI;
		if (pInven != null && m_bEquipedItem == false)
		{
			pInven.SetActive(true);
			pInven.RefreshEquip();
			int iSlot = pInven.GetFindSlot(m_iItem);
			pInven.SelectEquipSlot(iSlot < 0 ? 0 : iSlot);
		}

		CharacterInfoUI pInfo = UIManager.Instance().GetUI("CharacterInfoUI") as CharacterInfoUI;
		if (pInfo != null && m_bEquipedItem)
		{
			pInfo.SetActive(true);
			pInfo.RefreshItemInfo();
		}
		return true;
	}
}
