using UnityEngine;

/// <summary>
/// A visited player's parties (stage, world arena and raid decks, VisitPartySlotList) and the
/// hero picked in them: portrait, name, level, stars, power and stats (m_iNowStat base,
/// m_iOptionalStat from equipment, read by CharacterPopupUI). The info button opens the hero's
/// stat popup; closing shows the visit screen again.
/// </summary>
public class VisitPartyInfoUI : UIBase
{
	public int[] m_iNowStat = new int[9];
	public int[] m_iOptionalStat = new int[9];

	VisitPartySlotList m_pSlotList = new VisitPartySlotList();
	UIBase m_pPrvUI = null;
	DB_CHARACTER_DATA m_pInfo;
	bool m_bInfo = false;

	public override void Create()
	{
		base.Create();
		PrepareDecks();
		m_pSlotList.Create(this);
	}

	/// <summary>
	/// VisitPartySlotList finds the decks by component: the stage deck "Deck0" and the template
	/// "Item1" in its grid ("DeckGrid"), each with its name label, five hero buttons and the
	/// power digits "Number1".."Number6". They are
	/// looked up here by name first, so that they are at hand.
	/// </summary>
	void PrepareDecks()
	{
		GameObject pItem1 = FindExistingChild(m_pParent, "Item1");
		if (pItem1 == null) pItem1 = FindChild(FindChild("DeckGrid"), "Item1");
		GameObject[] pDecks = { FindChild("Deck0"), pItem1 };

		for (int i = 0; i < pDecks.Length; i++)
		{
			if (pDecks[i] == null) continue;
			pDecks[i].GetComponent<UIDragPanelContents>();
			FindChild<UILabel>(pDecks[i], "DeckNameLabel");
			for (int k = 1; k <= 5; k++) FindChild<UIButton>(pDecks[i], "HeroIcon" + k);
			for (int k = 1; k <= 6; k++) FindChild<UISprite>(pDecks[i], "Number" + k);
		}

		if (pItem1 != null && pItem1.transform.parent != null) pItem1.transform.parent.GetComponent<UIGrid>();
	}

	public void SetPrvUI(UIBase pUI)
	{
		m_pPrvUI = pUI;
	}

	/// <summary>
	/// Shows hero pInfo of the visited party.
	/// </summary>
	public void CreateCharacterInfo(DB_CHARACTER_DATA pInfo)
	{
		m_pInfo = pInfo;
		CharacterData pData = DataManager.Instance().GetCharacterData(pInfo.m_TID);
		m_bInfo = pData != null;
		if (pData == null) return;

		DataManager.Instance().SetOriginStat(m_iNowStat, pData, pInfo.m_Requirement, pInfo.m_Grade, pInfo.m_Rare, pInfo.m_Level);
		System.Array.Clear(m_iOptionalStat, 0, m_iOptionalStat.Length);
		for (int i = 0; pInfo.m_Equipment != null && i < pInfo.m_Equipment.Length; i++)
		{
			DataManager.Instance().AddItemOptionStat(m_iOptionalStat, pInfo.m_Equipment[i], pInfo.m_Equipment[i].m_Level, pInfo.m_Grade);
		}

		UILabel pLabel = FindChild<UILabel>("NameLabel");
		if (pLabel != null) pLabel.text = pData.GetItemColorName();
		pLabel = FindChild<UILabel>("LevelLabel");
		if (pLabel != null) pLabel.text = DataManager.Instance().GetGameText("Word_LV") + pInfo.m_Level;
		pLabel = FindChild<UILabel>("PowerLabel");
		if (pLabel != null) pLabel.text = DataManager.Instance().CalcPower(pInfo).ToString();

		for (int i = 0; i < m_iNowStat.Length; i++)
		{
			pLabel = FindChild<UILabel>("StatLabel" + (i + 1));
			if (pLabel != null) pLabel.text = m_iOptionalStat[i] == 0 ? m_iNowStat[i].ToString() : m_iNowStat[i] + "[1ffffc] +" + m_iOptionalStat[i];
		}

		SetUnitSlot(FindChild("HeroIcon"), pInfo, 0, 0, false);
	}

	public override void OnClick(GameObject gs)
	{
		switch (gs.name)
		{
		case "InfoButton":
			if (m_bInfo) UIManager.Instance().AddUI("CharacterPopupUI", OnCharacterPopupUI);
			return;
		case "CloseButton":
			CloseUI();
			return;
		}
		m_pSlotList.OnClick(gs);
	}

	/// <summary>
	/// The popup shows the hero as the visited player has it.
	/// </summary>
	public void OnCharacterPopupUI(UIBase pUI, int iSel)
	{
		CharacterPopupUI pPopup = pUI as CharacterPopupUI;
		if (pPopup == null) return;

		JCItemCharacter pUnit = new JCItemCharacter();
		pUnit.m_TID = m_pInfo.m_TID;
		pUnit.m_Level = m_pInfo.m_Level;
		pUnit.m_Grade = m_pInfo.m_Grade;
		pUnit.m_Rare = m_pInfo.m_Rare;
		pPopup.SetMainItem(pUnit, DataManager.Instance().GetCharacterData(m_pInfo.m_TID));
	}

	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("VisitPartyInfoUI");
		if (m_pPrvUI != null) m_pPrvUI.SetActive(true);
		return true;
	}
}
