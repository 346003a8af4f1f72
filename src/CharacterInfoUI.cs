using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The hero screen, opened from the hero list for one hero (ChangeUnit): name, level, exp, power,
/// stars, the nine stats (m_iNowStat base, m_iOptionalStat from equipment), the skills with their
/// levels, the four worn pieces. Tabs: 0 skills and stats (the default), 1 items, 2 story, 3 skins.
/// The six upgrade sources of the grade are applied one by one ("RequireSlot1".."6"); one that is
/// made from materials opens CombineUI. A skill up takes a skill point (shown with the time to the
/// next); with none left the refill is offered.
/// Buttons lead to level up (exp potions), grade up (once all six are applied), evolve (soul
/// stones), skill up, leader, the stat popup, rating, where to find the hero's stones and the worn
/// pieces. Closing hides it (the lobby keeps it) and shows the hero list again.
/// </summary>
public class CharacterInfoUI : UIBase
{
	const int SKILLCOUNT = 4;
	const int EQUIPCOUNT = 4;
	static readonly string[] TABNAMES = { "SkillTab", "ItemTab", "InfoTab", "SkinTab" };
	static readonly int[] EXPITEMS = { 2013, 2014, 2015, 2016 };

	public int m_iEquipSortType = 0;
	public int m_iCloseCount = 0;
	public int m_iTabIndex = 0;
	public int[] m_iNowStat = new int[CharacterData.STAT_COUNT];
	public int[] m_iOptionalStat = new int[CharacterData.STAT_COUNT];

	JCItemCharacter m_pServerUnit = null;
	CharacterData m_pClientData = null;
	UI2DEffect m_pEquipEffect = null;
	// the player's equipment on the items tab (ItemPanel), in shown order
	ListPanelInven m_pDragPanel = new ListPanelInven();
	List<JCItemEquip> m_lstEquip = new List<JCItemEquip>();

	public override void Create()
	{
		base.Create();
		m_pDragPanel.Create(FindChild("ItemPanel"));
		m_pDragPanel.SettingIconCnt(EQUIPCOUNT, "ItemCard");
		m_pDragPanel.SettingButtonCnt(EQUIPCOUNT);
		for (int i = 0; i < EQUIPCOUNT; i++) m_pDragPanel.SettingButtonInfo(i, "ItemButton" + (i + 1));
	}

	/// <summary>
	/// A hero shows the level up mark while exp potions are held and it is below its top level.
	/// </summary>
	public static bool IsLevelUpNew(JCItemCharacter pServerUnit)
	{
		if (pServerUnit == null || DataManager.Instance().IsMaxLevel(pServerUnit.m_Rare, pServerUnit.m_Level)) return false;

		for (int i = 0; i < EXPITEMS.Length; i++)
		{
			if (JCNetworkManager.Instance.GetItemCount(EXPITEMS[i]) > 0) return true;
		}
		return false;
	}

	public void ChangeUnit(JCItemCharacter pServerUnit, CharacterData pClientData)
	{
		m_pServerUnit = pServerUnit;
		m_pClientData = pClientData;
		RefreshAllChInfo();
		TutorialManager.ExecuteEvolveCharacter(pServerUnit, pClientData, this);
	}

	public void RefreshAllChInfo()
	{
		RefreshNowChInfo(true);
		RefreshItemList(m_iEquipSortType);
		SetTab(m_iTabIndex);
	}

	/// <summary>
	/// Reads the hero again from the account (bRefresh) and redraws it.
	/// </summary>
	public void RefreshNowChInfo(bool bRefresh)
	{
		if (m_pClientData == null) return;
		if (bRefresh) m_pServerUnit = JCNetworkManager.Instance.GetCharacterItemTID(m_pClientData.iID);

		int iLevel = m_pServerUnit != null ? m_pServerUnit.m_Level : 1;
		int iRare = m_pServerUnit != null ? m_pServerUnit.m_Rare : 1;
		int iGrade = m_pServerUnit != null ? m_pServerUnit.m_Grade : 1;

		SetLabel("NameLabel", m_pClientData.GetItemColorName());
		SetLabel("LevelLabel", DataManager.Instance().GetGameText("Word_LV") + iLevel);
		SetLabel("JobLabel", DataManager.Instance().GetJobString(m_pClientData.iJobType));
		SetLabel("PowerLabel", DataManager.Instance().CalcPower(m_pServerUnit).ToString());

		UISprite pStar = FindChild<UISprite>("RareImg");
		if (pStar != null) pStar.spriteName = "StarSmall" + DataManager.Instance().GetCharRare(m_pClientData.iID, iRare);

		UITexture pCard = FindChild<UITexture>("ItemCard");
		if (pCard != null)
		{
			UITextureInfo pTex = UIManager.Instance().GetUITex(GetIconPath(m_pClientData.iIconID));
			if (pTex != null) pCard.SetCustomTexture(pTex);
		}

		if (m_pServerUnit != null)
		{
			SetCharExpProgress(FindChild<UISprite>("ExpSprite"), iLevel, m_pServerUnit.m_EXP, iLevel, m_pServerUnit.m_EXP);
			SetLabel("ExpLabel", m_pServerUnit.m_EXP + "/" + DataManager.Instance().GetMaxExp(iRare));
		}

		// Stats: the hero's own and what the worn pieces add.
		DataManager.Instance().SetOriginStat(m_iNowStat, m_pClientData, m_pServerUnit != null ? m_pServerUnit.m_Requirement : null, iGrade, iRare, iLevel);
		System.Array.Clear(m_iOptionalStat, 0, m_iOptionalStat.Length);
		if (m_pServerUnit != null)
		{
			for (int i = 0; i < m_pServerUnit.m_Equipment.Length; i++)
			{
				DataManager.Instance().AddItemOptionStat(m_iOptionalStat, m_pServerUnit.m_Equipment[i], m_pServerUnit.m_Equipment[i].m_Level, iGrade);
			}
		}
		for (int i = 0; i < m_iNowStat.Length; i++)
		{
			SetLabel("SLabel" + (i + 1), DataManager.Instance().GetStatString(i + 1));
			SetLabel("StatLabel" + (i + 1), m_iOptionalStat[i] == 0 ? m_iNowStat[i].ToString() : m_iNowStat[i] + "[1ffffc] +" + m_iOptionalStat[i]);
		}

		// Skills.
		for (int i = 0; i < SKILLCOUNT; i++)
		{
			SkillData pSkill = DataManager.Instance().GetSkillData(m_pClientData.aiSkillTID[i]);
			GameObject pIcon = FindChild("SkillIcon" + (i + 1));
			SetActive(pIcon, pSkill != null);
			if (pSkill == null) continue;

			int iSkillLevel = m_pServerUnit != null ? m_pServerUnit.m_SkillLevel[i] : 1;
			SetLabel("SkillLevelLabel" + (i + 1), DataManager.Instance().GetGameText("Word_LV") + iSkillLevel);
			UITexture pTex = pIcon.GetComponent<UITexture>();
			UITextureInfo pInfo = UIManager.Instance().GetUITex("skill/icon_" + string.Format("{0:0000}", pSkill.iIconID));
			if (pTex != null && pInfo != null) pTex.SetCustomTexture(pInfo);
			SetTip(pIcon, pSkill, iSkillLevel, false);
		}

		RefreshItemInfo();
		RefreshRequirement();

		bool bOwn = m_pServerUnit != null;
		SetNewIcon(FindChild("LevelUpButton"), "NewImg", IsLevelUpNew(m_pServerUnit));
		SetEnabled(FindChild<UIButton>("LevelUpButton"), bOwn);
		// a grade up takes all six upgrade sources of the grade applied
		SetEnabled(FindChild<UIButton>("GradeUpButton"), DataManager.Instance().IsGradeUpgrade(m_pServerUnit));
		SetEnabled(FindChild<UIButton>("LeaderButton"), bOwn);
		for (int i = 0; i < SKILLCOUNT; i++) SetEnabled(FindChild<UIButton>("SkillUpButton" + (i + 1)), bOwn);

		// Evolving takes soul stones of the hero (m_ReqCount by rarity); an unowned hero's are the summon's (m_ReqCount[0]).
		UpRareCharacterRequirement pEvolve = DataManager.Instance().GetCharacterUpRareRequirement(m_pClientData.iTear);
		int iStep = bOwn ? iRare : 0;
		int iNeed = pEvolve != null && iStep < pEvolve.m_ReqCount.Length ? pEvolve.m_ReqCount[iStep] : 0;
		int iHave = JCNetworkManager.Instance.GetItemCount(m_pClientData.iID);
		SetLabel("SoulStoneLabel", iHave + "/" + iNeed);
		SetEnabled(FindChild<UIButton>("RareUpButton"), bOwn && iNeed > 0 && iHave >= iNeed);
	}

	/// <summary>
	/// The four worn pieces.
	/// </summary>
	public void RefreshItemInfo()
	{
		for (int i = 0; i < EQUIPCOUNT; i++)
		{
			GameObject pSlot = FindChild("EquipSlot" + (i + 1));
			if (pSlot == null) continue;

			int iTID = m_pServerUnit != null && i < m_pServerUnit.m_Equipment.Length ? m_pServerUnit.m_Equipment[i].m_TID : 0;
			// an empty slot shows neither the icon nor the frame of the piece it held
			SetActive(pSlot.transform.Find("ItemCard"), iTID != 0);
			SetActive(pSlot.transform.Find("BoxSprite"), iTID != 0);
			if (iTID == 0) continue;
			SetIconUI(iTID, pSlot, m_pServerUnit.m_Equipment[i].m_Level);
			SetIconTip(iTID, pSlot);
		}
	}

	/// <summary>
	/// The six upgrade sources of the hero's grade (UpgradeCharacterRequirement of its class): an
	/// applied one shows its icon; else the slot shows whether the source is held (or can be made
	/// from the materials held) at the hero level it needs (CardSlotAddActive, a tap applies a held
	/// one), below it (CardSlotAddDeactive) or neither. A tap on one not held that is made from
	/// materials opens CombineUI for it.
	/// </summary>
	void RefreshRequirement()
	{
		for (int i = 0; i < UpgradeCharacterRequirement.SLOT_COUNT; i++)
		{
			GameObject pSlot = FindChild("RequireSlot" + (i + 1));
			if (pSlot == null) continue;

			int iReqLevel;
			int iItemID = GetRequirementItem(i, out iReqLevel);
			bool bApplied = iItemID != 0 && m_pServerUnit.m_Requirement[i] != 0;
			bool bHave = iItemID != 0 && (JCNetworkManager.Instance.GetItemCount(iItemID) > 0 || JCNetworkManager.Instance.GetCombineItemCount(iItemID) >= 1);
			SetActive(pSlot.transform.Find("ItemCard"), bApplied);
			SetActive(pSlot.transform.Find("BoxSprite"), bApplied);
			if (bApplied) SetIconUI(iItemID, pSlot);

			Transform pState = pSlot.transform.Find("SlotSprite");
			SetActive(pState, !bApplied);
			if (pState != null) pState.GetComponent<UISprite>().spriteName = !bHave ? "CardSlotEmpty" : m_pServerUnit.m_Level >= iReqLevel ? "CardSlotAddActive" : "CardSlotAddDeactive";
			SetEnabled(pSlot.GetComponent<UIButton>(), IsRequirementReady(i) || GetRequirementRecipe(i) != null);
		}
	}

	/// <summary>
	/// The upgrade source of slot iSlot at the hero's grade and the hero level it needs; 0 for none.
	/// </summary>
	int GetRequirementItem(int iSlot, out int iReqLevel)
	{
		iReqLevel = 0;
		if (m_pServerUnit == null || m_pServerUnit.m_Grade < 1 || m_pServerUnit.m_Grade > UpgradeCharacterRequirement.MAX_GRADE) return 0;

		UpgradeCharacterRequirement pReq = DataManager.Instance().GetCharacterGradeRequirement(m_pClientData.iSubJobType);
		if (pReq == null) return 0;
		iReqLevel = pReq.m_ReqLevel[m_pServerUnit.m_Grade - 1, iSlot];
		return pReq.m_iItems[m_pServerUnit.m_Grade - 1, iSlot];
	}

	/// <summary>
	/// Whether slot iSlot's source can be applied: not yet applied, held, and the hero at its level.
	/// </summary>
	bool IsRequirementReady(int iSlot)
	{
		int iReqLevel;
		int iItemID = GetRequirementItem(iSlot, out iReqLevel);
		return iItemID != 0 && m_pServerUnit.m_Requirement[iSlot] == 0 && JCNetworkManager.Instance.GetItemCount(iItemID) > 0 && m_pServerUnit.m_Level >= iReqLevel;
	}

	/// <summary>
	/// Slot iSlot's source when it is not applied, not held and made from materials; else null.
	/// </summary>
	ItemUpgradeRequirementData GetRequirementRecipe(int iSlot)
	{
		int iReqLevel;
		int iItemID = GetRequirementItem(iSlot, out iReqLevel);
		if (iItemID == 0 || m_pServerUnit.m_Requirement[iSlot] != 0 || JCNetworkManager.Instance.GetItemCount(iItemID) > 0) return null;

		ItemUpgradeRequirementData pSource = DataManager.Instance().GetItemUpgradeRequirementData(iItemID);
		return pSource != null && pSource.iReqItemID[0] != 0 ? pSource : null;
	}

	/// <summary>
	/// The skill points held and their most, with the time to the next while below it.
	/// </summary>
	void RefreshSkillPoint()
	{
		JCNetworkManager pNet = JCNetworkManager.Instance;
		int iPoint = pNet.GetSkillPoint();
		int iMax = pNet.GetSkillPointMax();
		SetLabel("SkillPointLabel", iPoint >= iMax ? iPoint + "/" + iMax : iPoint + "/" + iMax + " (" + DataManager.Instance().GetRemainTimeString(pNet.GetSkillPointTime()) + ")");
	}

	/// <summary>
	/// The list of the player's equipment, ordered by iSortType (kept in m_iEquipSortType); pSelect
	/// stays picked.
	/// </summary>
	public void RefreshItemList(int iSortType, bool bReposition = true, JCItemEquip pSelect = null)
	{
		m_iEquipSortType = iSortType;
		SetLabel("EquipCountLabel", JCNetworkManager.Instance.GetEquipItemCount().ToString());
		m_lstEquip.Clear();
		m_lstEquip.AddRange(JCNetworkManager.Instance.GetEquipItemMaterialDic().Values);
		m_pDragPanel.SortEquipItem(m_lstEquip, null, iSortType, bReposition);
		m_pDragPanel.SetSelectSlot(m_lstEquip.IndexOf(pSelect));
		RefreshItemInfo();
	}

	public void PlayEquipEffect(int iSlot)
	{
		GameObject pSlot = FindChild("EquipSlot" + (iSlot + 1));
		if (pSlot == null) return;

		if (m_pEquipEffect != null) UIManager.Instance().Destroy2DEffect(m_pEquipEffect);
		m_pEquipEffect = UIManager.Instance().Create2DEffect("FxSourceSlotIn", false);
		if (m_pEquipEffect != null)
		{
			Vector3 vPos = GetAbsoluteXY(pSlot);
			UIManager.Instance().SetUI2DEffectPos(m_pEquipEffect, new Vector3(m_pParent.transform.localPosition.x + vPos.x, m_pParent.transform.localPosition.y + vPos.y, 1.0f));
		}
		SoundManager.Instance().PlayEffect("EQUIP", false);
	}

	public void SetHeroUserGrade(int iRating)
	{
		SetLabel("RatingLabel", iRating.ToString());
	}

	public void SetSkinNew(bool bNew)
	{
		SetNewIcon(FindChild("SkinTab"), "NewImg", bNew);
	}

	void SetTab(int iTab)
	{
		m_iTabIndex = iTab;
		for (int i = 0; i < TABNAMES.Length; i++)
		{
			SetActive(FindChild(TABNAMES[i].Replace("Tab", "Panel")), i == iTab);
		}
		if (iTab == 0) TutorialManager.ExecuteSkill(this);
	}

	/// <summary>
	/// The default tab: skills and stats.
	/// </summary>
	public void SelectSkillTab()
	{
		SetTab(0);
	}

	public void GoInfoMenu()
	{
		SetTab(2);
	}

	public void GoSkinMenu()
	{
		SetTab(3);
	}

	void SetLabel(string strName, string strText)
	{
		UILabel pLabel = FindChild<UILabel>(strName);
		if (pLabel != null) pLabel.text = strText;
	}

	public override void SetActive(bool bActive)
	{
		base.SetActive(bActive);
		if (bActive) TextureRefresh();
	}

	public override bool Update()
	{
		if (m_iCloseCount > 0)
		{
			m_iCloseCount--;
			if (m_iCloseCount == 0)
			{
				SetActive(false);
				HeroUI pHero = UIManager.Instance().GetUI("HeroUI") as HeroUI;
				if (pHero != null)
				{
					pHero.SetActive(true);
					pHero.Refresh(false);
				}
				return false;
			}
		}
		m_pDragPanel.Update(this);
		RefreshSkillPoint();
		return true;
	}

	public override bool IsPossibleClose()
	{
		return m_iCloseCount <= 0;
	}

	public override bool CloseUI()
	{
		if (m_iCloseCount > 0) return true;

		UIManager.Instance().RemoveUI("CombineUI");
		UIManager.Instance().RemoveUI("LocationUI");
		m_iCloseCount = 5;
		return true;
	}

	public override void OnActivate(GameObject gs)
	{
		UICheckbox pCheck = gs.GetComponent<UICheckbox>();
		if (pCheck == null || pCheck.isChecked == false) return;
		for (int i = 0; i < TABNAMES.Length; i++)
		{
			if (gs.name == TABNAMES[i]) SetTab(i);
		}
	}

	public override void OnClick(GameObject gs)
	{
		if (m_iCloseCount > 0 || m_bWaitServer || IsTip()) return;
		if (m_pClientData == null && gs.name != "CloseButton") return;

		int iTID = m_pClientData != null ? m_pClientData.iID : 0;
		switch (gs.name)
		{
		case "CloseButton":
			CloseUI();
			return;
		case "LevelUpButton":
			if (m_pServerUnit != null) UIManager.Instance().AddUI("ExpUpPopupUI", delegate(UIBase pUI, int iSel) { ((ExpUpPopupUI)pUI).SetHero(m_pServerUnit, m_pClientData); });
			return;
		case "GradeUpButton":
			if (DataManager.Instance().IsGradeUpgrade(m_pServerUnit))
			{
				m_bWaitServer = true;
				JCNetworkManager.Instance.SendCharacterGradeReq(OnGradeUp, iTID);
			}
			return;
		case "RareUpButton":
			if (m_pServerUnit != null)
			{
				UpRareCharacterRequirement pEvolve = DataManager.Instance().GetCharacterUpRareRequirement(m_pClientData.iTear);
				if (pEvolve == null || m_pServerUnit.m_Rare >= pEvolve.m_ReqCount.Length) return;
				ITEM_BASE_DATA pStone = new ITEM_BASE_DATA();
				pStone.m_ItemTID = iTID;
				pStone.m_ItemCount = pEvolve.m_ReqCount[m_pServerUnit.m_Rare];
				m_bWaitServer = true;
				JCNetworkManager.Instance.SendCharacterRareReq(OnRareUp, iTID, pStone);
			}
			return;
		case "LeaderButton":
			if (m_pServerUnit != null) JCNetworkManager.Instance.SendCharacterLeaderReq(iTID, OnRefresh);
			return;
		case "StatButton":
			UIManager.Instance().AddUI("CharacterPopupUI", delegate(UIBase pUI, int iSel) { ((CharacterPopupUI)pUI).SetMainItem(m_pServerUnit, m_pClientData); });
			return;
		case "RatingButton":
			UIManager.Instance().AddUI("RatingPopupUI", delegate(UIBase pUI, int iSel) { ((RatingPopupUI)pUI).SetTid(iTID); });
			JCNetworkManager.Instance.SendGetCharacterRatingReq(iTID, null);
			return;
		case "LocationButton":
			UIManager.Instance().AddUI("LocationUI", delegate(UIBase pUI, int iSel) { ((LocationUI)pUI).MakeStagePanel(iTID); });
			return;
		}

		for (int i = 0; i < TABNAMES.Length; i++)
		{
			if (gs.name == TABNAMES[i])
			{
				SetTab(i);
				return;
			}
		}

		for (int i = 0; i < SKILLCOUNT; i++)
		{
			if (gs.name == "SkillUpButton" + (i + 1) && m_pServerUnit != null)
			{
				// a skill up takes a skill point: with none left, the refill (its price checked first)
				if (JCNetworkManager.Instance.GetSkillPoint() <= 0)
				{
					UIManager.Instance().OpenBuyPopup(EUserActionType.EUserActionType_SkillPointRecharge, 0, null, null, OnRefresh);
					return;
				}
				m_bWaitServer = true;
				JCNetworkManager.Instance.SendCharacterSkillLevelReq(OnRefresh, iTID, i);
				return;
			}
		}

		// an upgrade source held at its level is applied to the hero; one made from materials opens CombineUI
		for (int i = 0; i < UpgradeCharacterRequirement.SLOT_COUNT; i++)
		{
			if (gs.name != "RequireSlot" + (i + 1)) continue;

			ItemUpgradeRequirementData pSource = GetRequirementRecipe(i);
			if (IsRequirementReady(i))
			{
				m_bWaitServer = true;
				JCNetworkManager.Instance.SendCharacterRequirementReq(OnRefresh, i, iTID);
			}
			else if (pSource != null)
			{
				UIManager.Instance().AddUI("CombineUI", delegate(UIBase pUI, int iSel)
				{
					((CombineUI)pUI).SetInfo(m_pServerUnit, m_pClientData, pSource.iReqItemID[0]);
					((CombineUI)pUI).SetCombineItemInfo(pSource.iReqItemID[1], pSource.iReqItemID[2]);
				});
			}
			return;
		}

		for (int i = 0; i < EQUIPCOUNT; i++)
		{
			if (gs.name == "EquipSlot" + (i + 1) && m_pServerUnit != null && m_pServerUnit.m_Equipment[i].m_TID != 0)
			{
				int iSlot = i;
				UIManager.Instance().AddUI("ItemUI", delegate(UIBase pUI, int iSel) { ((ItemUI)pUI).SetMyItem(iSlot, true, m_pServerUnit, false); });
				return;
			}
		}

		// a piece of the list: its detail, to wear it on this hero
		int iRow, iCol;
		if (m_pDragPanel.GetButtonByGO(gs, out iRow, out iCol) && iRow * EQUIPCOUNT + iCol < m_lstEquip.Count)
		{
			int iUID = m_lstEquip[iRow * EQUIPCOUNT + iCol].m_UID;
			UIManager.Instance().AddUI("ItemUI", delegate(UIBase pUI, int iSel) { ((ItemUI)pUI).SetMyItem(iUID, false, m_pServerUnit, false); });
		}
	}

	public void OnRefresh(short sError)
	{
		m_bWaitServer = false;
		RefreshNowChInfo(true);
	}

	public void OnGradeUp(short sError)
	{
		m_bWaitServer = false;
		RefreshNowChInfo(true);
		if (sError == 0) OpenEnhanceUI(false);
	}

	public void OnRareUp(short sError)
	{
		m_bWaitServer = false;
		RefreshNowChInfo(true);
		if (sError == 0) OpenEnhanceUI(true);
	}

	/// <summary>
	/// The result of a grade up or (bUpRare) an evolution.
	/// </summary>
	void OpenEnhanceUI(bool bUpRare)
	{
		JCItemCharacter pUnit = m_pServerUnit;
		UIManager.Instance().AddUI("CharacterEnhanceUI", delegate(UIBase pUI, int iSel) { ((CharacterEnhanceUI)pUI).SetCharInfo(pUnit, bUpRare); });
	}

	public override void Release()
	{
		if (m_pEquipEffect != null) UIManager.Instance().Destroy2DEffect(m_pEquipEffect);
		m_pEquipEffect = null;
		base.Release();
	}
}
