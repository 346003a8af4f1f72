/*
 * Runs the guild buff panel, which shows the guild's passive skills. Create finds the labels and
 * the "MemberPanel" root by child name and then hides the panel. SetActive(true) runs
 * RefreshSkillPanel, which builds a packed list of passive skills from DataManager IDs and the
 * local team's GuildBuff levels, fills the header labels, sets button states and fills one
 * DragPanel row per skill through SetSkillInfo. OnClick handles closing, the paid skill-point
 * reset, guild level up and per-row skill level up. A skill level up passes through
 * SendSkillLevelUP, the GuildManagePopupUI callback and OnSkillLevelUp, and these share the chosen
 * row in m_LevelUPIndex.
 */
using UnityEngine;

public class GuildBuffPanel
{
    /// <summary>
    /// Root object whose active state is the panel's visibility. It is null until Create, and
    /// SetActive, Update and OnClick return early while it is null.
    /// </summary>
    GameObject m_pParent = null;
    /// <summary>
    /// The "MemberPanel" child, used as the root object when m_pSkillDragPanel is first built.
    /// </summary>
    GameObject m_pDragPanel = null;
    /// <summary>
    /// Scrolling list with one row per listed passive skill. It is built lazily by the first
    /// RefreshSkillPanel that finds a guild.
    /// </summary>
    protected DragPanel m_pSkillDragPanel = null;

    // 길드 레벨
    UILabel m_pGuildLevelLabel = null;
    // 필요 포인트
    UILabel m_pGuildNeedPointLabel = null;
    // 보유 포인트
    UILabel m_pGuildTotalPointLabel = null;
    // 보유 길드 스킬 포인트
    UILabel m_pGuildSkillPointLabel = null;
	//  패시브 레벨업 인덱스
	protected int m_LevelUPIndex;

	/// <summary>
	/// Skill data for rows 0..count-1, in order of the nonzero passive IDs. Each refresh clears it,
	/// so entries past the current count are null.
	/// </summary>
	protected  SkillData[]	m_GuildBuffs = new SkillData[7];
	/// <summary>
	/// Maps each row to its passive slot in the DataManager ID list and in m_iGuildPassiveLevel.
	/// For example, with IDs {0, 101, 0, 102, ...}, row 0 maps to slot 1 and row 1 maps to slot 3.
	/// </summary>
	protected  int[]		m_GuildBuffsIndex = new int[7];

    public GuildBuffPanel() { }

    public void Create(GameObject pParent)
    {
        m_pParent = pParent;
        if (m_pParent == null)
        {
            return;
        }

        // The true argument includes inactive descendants, so labels under hidden children are
        // still found. If two children share a name, the later one in the array wins.
        Transform[] Transforms = m_pParent.GetComponentsInChildren<Transform>(true);

        Transform pTransform = null;
        UILabel pLabel = null;

        for (int i = 0; i < Transforms.Length; ++i)
        {
            pTransform = Transforms[i];
            switch (pTransform.name)
            {
                case "MemberPanel":
                    {
                        m_pDragPanel = pTransform.gameObject;
                    }
                    break;
                case "GuildLevelLabel":
                    {
                        // 길드 레벨
                        pLabel = pTransform.gameObject.GetComponent<UILabel>();
                        if (pLabel != null)
                        {
                            m_pGuildLevelLabel = pLabel;
                        }
                    }
                    break;
                // The child named "MyGuildMemberLabel" becomes the label that shows the required
                // points, and "NeedGuildPointLabel" below becomes the label that shows the held
                // skill points. Rename the cases, not the fields, to change which object shows
                // which value.
                case "MyGuildMemberLabel":
                    {
                        // 필요 포인트
                        pLabel = pTransform.gameObject.GetComponent<UILabel>();
                        if (pLabel != null)
                        {
                            m_pGuildNeedPointLabel = pLabel;
                        }
                    }
                    break;
                case "GuildPointLabel":
                    {
                        // 보유 경험치
                        pLabel = pTransform.gameObject.GetComponent<UILabel>();
                        if (pLabel != null)
                        {
                            m_pGuildTotalPointLabel = pLabel;
                        }
                    }
                    break;
                case "NeedGuildPointLabel":
                    {
                        // 보유 길드 스킬 포인트
                        pLabel = pTransform.gameObject.GetComponent<UILabel>();
                        if (pLabel != null)
                        {
                            m_pGuildSkillPointLabel = pLabel;
                        }
                    }
                    break;
            }
        }

        // The panel starts hidden, so the first SetActive(true) goes through the refresh path.
        m_pParent.SetActive(false);
    }

    /// <summary>
    /// Returns false when there is no parent or when the panel is asked to hide while already
    /// hidden. Otherwise it returns true. Only a change from hidden to shown refreshes, and that
    /// refresh uses bRefresh true. Showing a panel that is already shown changes nothing.
    /// </summary>
    public bool SetActive(bool bActive)
    {
        if (m_pParent == null)
        {
            return false;
        }

        if (bActive == false && m_pParent.activeSelf)
        {
            m_pParent.SetActive(false);
            return true;
        }
        else if (bActive == false && m_pParent.activeSelf == false)
        {
            return false;
        }
        else if (bActive == true && m_pParent.activeSelf == true)
        {
            return true;
        }

        m_pParent.SetActive(true);

        // A full refresh also calls DragPanel.Refresh and resets the icon colour fields of each
        // row.
        RefreshSkillPanel(true);

        return true;
    }

    public void Update()
    {
        if (m_pParent == null)
        {
            return;
        }

        if (m_pParent.activeSelf == false)
        {
            return;
        }

        // m_pSkillDragPanel is created by RefreshSkillPanel, which runs when the panel is first
        // shown but returns before creating it when there is no guild.
        if (m_pSkillDragPanel != null)
        {
            m_pSkillDragPanel.Update();
        }
    }

    /// <summary>
    /// Reloads every row's textures. It does nothing before the drag panel exists and does not
    /// check whether the panel is visible.
    /// </summary>
    public void Update_Texture()
    {
        if (m_pSkillDragPanel != null)
        {
            m_pSkillDragPanel.UpdateAll(true);
        }
    }

    /// <summary>
    /// Closes the panel through GuildUI rather than by hiding m_pParent directly, and always
    /// reports success.
    /// </summary>
    public bool CloseUI()
    {
        if (GuildUI.Instance() != null)
        {
            GuildUI.Instance().SetBuffPanel(false);
        }

        return true;
    }

    /// <summary>
    /// Returns true when the click was handled. It returns false when the panel is not shown, when
    /// the guild level-up case breaks because there is no guild, or when the clicked object matches
    /// no case.
    /// </summary>
    public bool OnClick(GameObject gs)
    {
        if (m_pParent == null)
        {
            return false;
        }

        if (m_pParent.activeSelf == false)
        {
            return false;
        }

        GuildData myGuild = JCNetworkManager.Instance.m_pMyGuild;

        switch (gs.name)
        {
            case "GuildBuffButton":
                {
                    if (GuildUI.Instance() != null)
                    {
                        GuildUI.Instance().SetBuffPanel(false);
                    }
                    return true;
                }
            case "CloseButton":
                {
                    if (GuildUI.Instance() != null)
                    {
                        GuildUI.Instance().SetBuffPanel(false);
                    }
                }
                return true;

            case "GuildLevelRefreshButton":
                {
                    // The reset price is looked up for action level 0 and compared against guild
                    // experience. For example, with a price of 500 and experience of 300, only an
                    // OK error popup appears. Otherwise an OK/Cancel payment popup appears, and
                    // its OK calls PopupCallBack_GuildLevelRefreshButton.
                    PriceData Price = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_InitGuildSkill, 0);
                    if (Price.m_Amount > myGuild.m_GuildExp)
                    {
                        UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EErrorType_NotEnoughGuildExpPoint"),
                            ePopupType.ePopup_Payment, ePopupButtonType.eOK, Price.m_Type, Price.m_Amount);
                    }
                    else
                    {
                        UIManager.Instance().OpenPopup(PopupCallBack_GuildLevelRefreshButton, null, DataManager.Instance().GetGameText("Guild_popupsp02"),
                            ePopupType.ePopup_Payment, ePopupButtonType.eOKCancel, Price.m_Type, Price.m_Amount);
                    }
                }
                return true;

            case "GuildLevelUpButton":
                {
                    if (myGuild == null)
                        break;

                    // 길드 레벨업 레벨 경험치치가 넘지 않으면 요구 경험치 보다 낮으면 안된다.
                    PriceData needGuildExp = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_GuildLevelUp, myGuild.m_GuildLevel);
                        if (myGuild.m_GuildExp >= needGuildExp.m_Amount)
                        {
						UIManager.Instance().AddUI("GuildManagePopupUI", UICallback_GuildLevelUpGuildManagePopupUI);
                    }
                }
                return true;
            case "SkillUpButton":
                {
                    // 스킬 레벨 상향
                    for (int i = 0; i < m_pSkillDragPanel.GetPanelCount(); ++i)
                    {
                        PanelItemInfo pPanel = m_pSkillDragPanel.GetPanel(i);
                        if (pPanel != null)
                        {
                            UIButton[] pPanelButton = pPanel.pPanelRootObj.GetComponentsInChildren<UIButton>();
                            for (int j = 0; j < pPanelButton.Length; ++j)
                            {
                                if (pPanelButton[j].gameObject == gs)
                                {
                                    SendSkillLevelUP(i);
                                    return true;
                                }
                            }
                        }

                    }
                }
				break;
        }

        return false;
    }


    /// <summary>
    /// Only OK sends the request. SendSetGuildSkill(0, 0, ...) is the reset call, and its reply
    /// goes to JCCallbackFunc_GuildSkillPointReset.
    /// </summary>
    public void PopupCallBack_GuildLevelRefreshButton(bool bOk)
    {
        if (bOk == false)
        {
            return;
        }

        JCNetworkManager.Instance.SendSetGuildSkill(0, 0, JCCallbackFunc_GuildSkillPointReset);
    }

    /// <summary>
    /// A nonzero error code is dropped without feedback. On success the panel redraws without the
    /// full drag-panel refresh.
    /// </summary>
    public void JCCallbackFunc_GuildSkillPointReset(short Error)
    {
        if (Error != 0)
        {
            return;
        }

        RefreshSkillPanel(false);
    }

    /// <summary>
    /// Rebuilds the panel from the network guild state. It returns before doing anything when there
    /// is no guild, so the drag panel is not created then. Otherwise it packs the skills, fills the
    /// header labels and button states, resizes the rows and fills each row. It finishes by asking
    /// GuildUI to refresh its panels.
    /// </summary>
    public void RefreshSkillPanel(bool bRefresh)
    {
        int iCurSkillCount = 0;
        int i = 0;
        int iGuildPassiveLevelSum = 0;

        if (JCNetworkManager.Instance.m_pMyGuild == null)
        {
            return;
        }

        GuildData guild = JCNetworkManager.Instance.m_pMyGuild;
        GuildBuff buff = JCNetworkManager.Instance.m_GuildBuff[GuildBuff.MYTEAM];

        // Clears both arrays first, so rows from an earlier refresh do not survive when fewer
        // skills are listed now.
        for (i = 0; i < 7; ++i)
        {
            m_GuildBuffs[i] = null;
            m_GuildBuffsIndex[i] = 0;
        }

        int[] iIDs = DataManager.Instance().m_iGuildPassiveIDs;
        if (iIDs != null)
        {
            // Reads seven ID slots. Zero IDs and IDs with no skill data are skipped, and
            // iCurSkillCount advances only for kept skills, which packs the rows. The level sum
            // counts only kept skills, and later disables the reset button when nothing has been
            // learned.
            for (i = 0; i < 7; ++i)
            {
                if (iIDs[i] == 0)
                {
                    continue;
                }

                m_GuildBuffs[iCurSkillCount] = DataManager.Instance().GetSkillData(iIDs[i]);
                if (m_GuildBuffs[iCurSkillCount] == null)
                {
                    continue;
                }

                m_GuildBuffsIndex[iCurSkillCount] = i;

                iGuildPassiveLevelSum += buff.m_iGuildPassiveLevel[i];

                iCurSkillCount++;
            }
        }

        if (m_pSkillDragPanel == null)
        {
            // Builds the drag panel once, with one icon child "ItemCard", one button "ItemButton1"
            // and the "skill/icon_" icon path prefix.
            m_pSkillDragPanel = new DragPanel();
            m_pSkillDragPanel.Create(m_pDragPanel);
            m_pSkillDragPanel.SettingIconCnt(1, "ItemCard");
            m_pSkillDragPanel.SettingButtonCnt(1);
            m_pSkillDragPanel.SettingButtonInfo(0, "ItemButton1");
            m_pSkillDragPanel.SetIconName("skill/icon_");
        }

        GuildLevelData CurData = null;
        // TryGetValue leaves CurData or nextData null when a level has no entry. That null hides
        // or blanks the level-up controls below.
        DataManager.Instance().m_GuildLevelExpDic.TryGetValue(guild.m_GuildLevel, out CurData);

        GuildLevelData nextData = null;
        DataManager.Instance().m_GuildLevelExpDic.TryGetValue(guild.m_GuildLevel + 1, out nextData);

        PriceData priceInitGuildExp = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_InitGuildSkill, 0);

        m_pGuildLevelLabel.text = guild.m_GuildLevel.ToString();

        //레벨업이되어 경험치가 필요할경우
        if (nextData != null && CurData != null)
        {
            m_pGuildNeedPointLabel.text = CurData.m_iExpl.ToString();
        }
        else
        {
            m_pGuildNeedPointLabel.text = "-";
        }

        m_pGuildTotalPointLabel.text = guild.m_GuildExp.ToString();
        m_pGuildSkillPointLabel.text = guild.m_GuildSP.ToString();

        // Inactive buttons are included, so a level-up button hidden earlier can be shown again.
        UIButton[] pUIbuttons = m_pParent.GetComponentsInChildren<UIButton>(true);
        UIButton button = null;
        for (i = 0; i < pUIbuttons.Length; ++i)
        {
            button = pUIbuttons[i];
            switch (button.name)
            {
                case "GuildLevelRefreshButton":
                    {
                        // Because && binds tighter than ||, the button is disabled when GuildUI
                        // exists and is not on the master panel, when the reset price exceeds
                        // guild experience, or when no listed skill has a level above zero.
                        if ((GuildUI.Instance() != null && GuildUI.Instance().m_ePanelIdx != EGuildUIPanel.E_GuildMasterPanel
                            || priceInitGuildExp.m_Amount > guild.m_GuildExp
                            || iGuildPassiveLevelSum <= 0)
                            )
                        {
                            button.EnableButton(false);
                        }
                        else
                        {
                            button.EnableButton(true);
                        }
                    }
                    break;
                case "GuildLevelUpButton":
                    {
                        // The level-up button is hidden when there is no data for the current
                        // level, when the level is 50 or more, or when no next level exists.
                        // Otherwise it is shown and is enabled only on the master panel with
                        // experience of at least CurData.m_iExpl.
                        if (CurData == null)
                        {
                            button.gameObject.SetActive(false);
                            break;
                        }

                        // 길드 레벨 50 이상은 안된다
                        if (guild.m_GuildLevel >= 50 || nextData == null)
                        {
                            button.gameObject.SetActive(false);
                        }
                        else
                        {
                            button.gameObject.SetActive(true);

                            // 길드 레벨업 레벨 경험치치가 넘지 않으면 요구 경험치 보다 낮으면 안된다.
                            if ((GuildUI.Instance() != null && GuildUI.Instance().m_ePanelIdx != EGuildUIPanel.E_GuildMasterPanel)
                                || CurData.m_iExpl > guild.m_GuildExp)
                            {
                                button.EnableButton(false);
                            }
                            else
                            {
                                button.EnableButton(true);
                            }
                        }
                    }
                    break;
            }

        }

        // Sets the row count to the number of packed skills before the rows are filled.
        m_pSkillDragPanel.ResetUICount(iCurSkillCount, true);

        if (bRefresh)
        {
            m_pSkillDragPanel.Refresh(true);
        }

        for (i = 0; i < iCurSkillCount; ++i)
        {
            PanelItemInfo pPanel = m_pSkillDragPanel.GetPanel(i);
            // Each row's level is read through its passive slot, not its row index.
            SetSkillInfo(i, pPanel, m_GuildBuffs[i], buff.m_iGuildPassiveLevel[m_GuildBuffsIndex[i]]);
            m_pSkillDragPanel.SetIconIndex(i, m_GuildBuffs[i].iIconID, 0);
            // Only a full refresh resets the first icon's m_Initcolor to black at alpha 0.1 and
            // sets m_bFirst.
            if (bRefresh)
            {
                pPanel.pIconTexture[0].m_Initcolor = new UnityEngine.Color(0.0f, 0.0f, 0.0f, 0.1f);
                pPanel.pIconTexture[0].m_bFirst = true;
            }
        }

        if (GuildUI.Instance() != null)
        {
            GuildUI.Instance().RefreshUIPanels();
        }
    }

    /// <summary>
    /// Fills one row. It does nothing when the row or the skill is null. Each descendant is handled
    /// by the first kind that applies: label, then button, then plain object name. The level-up
    /// cost is keyed by iBaseLevel plus the current level, so base 1 at level 3 uses the price for
    /// 4.
    /// </summary>
    public void SetSkillInfo(int iIndex, PanelItemInfo pPanel, SkillData pSkillData, int iSkillLevel)
    {
        if (pPanel == null)
        {
            return;
        }

        if (pSkillData == null)
        {
            return;
        }

        GuildData myGuild = JCNetworkManager.Instance.m_pMyGuild;

        PriceData needMineSp = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_GuildSkillLevelUp, pSkillData.iBaseLevel + iSkillLevel);

        string szBuff = string.Format("{0} +{1}%", DataManager.Instance().GetGameText("ToolTip_Skill_AbnormalType" + pSkillData.byAbnormalType), (int)pSkillData.GetActionBaseParam(iSkillLevel) * 100 / 10000.0f);


        int i = 0;
        Transform[] pTrList = pPanel.pPanelRootObj.GetComponentsInChildren<Transform>(true);

        UILabel label = null;
        UIButton button = null;
        for (i = 0; i < pTrList.Length; ++i)
        {
            if ((label = pTrList[i].GetComponent<UILabel>()) != null)
            {
                switch (label.name)
                {
                    case "NameLabel":
                        {
                            label.text = pSkillData.pSkillName;
                        }
                        break;
                    case "NeedSpLabel":
                        {
                            label.text = needMineSp.m_Amount.ToString();
                        }
                        break;
                    case "SkillInfoLabel":
                        {
                            // The (int) cast applies only to the base parameter, and the division
                            // is done in float. For example, a parameter of 250 gives
                            // 250*100/10000 = 2.5, shown as "+2.5%".
                            label.text = string.Format("{0} +{1}%", DataManager.Instance().GetGameText("ToolTip_Skill_AbnormalType" + pSkillData.byAbnormalType), (int)pSkillData.GetActionBaseParam(iSkillLevel) * 100 / 10000.0f);
                        }
                        break;
                    case "BufflevelLabel":
                        {
							// A negative level hides the label. Otherwise the localized
							// "CharacterSkillLevel" format is used, with "Word_LV" plus the number
							// as the fallback when that text is empty.
							if ( iSkillLevel >= 0)
							{
								string fmt = DataManager.Instance().GetGameText("CharacterSkillLevel");

								if (string.IsNullOrEmpty(fmt) == false)
								{
									label.text = string.Format(fmt, iSkillLevel);
								}
								else
								{
									label.text = DataManager.Instance().GetGameText("Word_LV") + iSkillLevel.ToString();
								}
								label.gameObject.SetActive(true);
							}
							else
							{
								label.gameObject.SetActive(false);
							}
                        }
                        break;
                }
                continue;
            }

            if ((button = pTrList[i].GetComponent<UIButton>()) != null)
            {
                switch (button.name)
                {
                    case "SkillUpButton":
                        {

                            // The button stays active only when the level is in [0, iMaxLevel),
                            // the view is the master panel (or GuildUI is absent) and the guild
                            // has enough SP. In the other cases it is hidden rather than disabled.
                            // For example, with a maximum level of 10, level 10 hides it.
                            if (iSkillLevel >= 0 && iSkillLevel < pSkillData.iMaxLevel)
                            {
                                button.gameObject.SetActive(true);

                                if ((GuildUI.Instance() != null && GuildUI.Instance().m_ePanelIdx != EGuildUIPanel.E_GuildMasterPanel) || needMineSp.m_Amount > myGuild.m_GuildSP)
                                {
                                    button.gameObject.SetActive(false);
                                }
                                else
                                {
                                    button.EnableButton(true);
                                }
                            }
                            else
                            {
                                button.gameObject.SetActive(false);
                            }
                        }
                        break;
                    case "GuildSkillIcon":
                        {
                            // Skill icons get the tooltip with a 0.1 delay instead of the default
                            // 0.5.
                            SetTip(button.gameObject, pSkillData, iSkillLevel, 0.0f, 0.0f, 0.1f);
                        }
                        break;
                }

                continue;
            }

            switch (pTrList[i].name)
            {
                case "SkillPointUp":
                    {
                        // The skill-point-up marker is visible only on the master panel view.
                        if (GuildUI.Instance().m_ePanelIdx != EGuildUIPanel.E_GuildMasterPanel)
                        {
                            pTrList[i].gameObject.SetActive(false);
                        }
                        else
                        {
                            pTrList[i].gameObject.SetActive(true);
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Reuses the tooltip component on the object or adds one, then binds it to the ALLBG tooltip
    /// object. If the ALLBG UI is not found, nothing happens.
    /// </summary>
    public void SetTip(GameObject pObject, SkillData pSkillData, int iSkillLevel, float fx = 0.0f, float fy = 0.0f, float fDelay = 0.5f)
    {
        AllBGUI rootUI = (AllBGUI)UIManager.Instance().GetUI("ALLBG");
        if (rootUI != null)
        {
            TooTip_SkillInfo pToolTip = null;
            if (pObject.GetComponent<TooTip_SkillInfo>() != null)
            {
                pToolTip = pObject.GetComponent<TooTip_SkillInfo>();
            }
            else
            {
                pToolTip = pObject.AddComponent<TooTip_SkillInfo>();
            }

            if (pToolTip != null)
            {
                pToolTip.Create(rootUI.GetToolTipObject());
                pToolTip.SetTip(pObject, pSkillData, iSkillLevel, false, 0.0f, 0.0f, false, fDelay);
            }
        }
    }

	/// <summary>
	/// Ignores the selection argument and anything that is not a GuildManagePopupUI. A matching
	/// popup is switched into guild level-up mode.
	/// </summary>
	public void UICallback_GuildLevelUpGuildManagePopupUI(UIBase pUi, int iSel)
	{
		GuildManagePopupUI pTarget = pUi as GuildManagePopupUI;
		if( pTarget == null )
		{
			return;
		}

		pTarget.SettingGuildLevelUp();
	}

	/// <summary>
	/// Takes a packed row index from 0 to 6. It returns without action for an empty row or when
	/// there is no guild. If the row's next level costs more SP than the guild holds, it shows the
	/// Guild_popupsp04 popup. Otherwise it remembers the row and opens GuildManagePopupUI.
	/// </summary>
	public void SendSkillLevelUP(int iSKillIndex)
	{
		if( iSKillIndex < 0 || iSKillIndex >= 7 )
		{
			return;
		}

		if( m_GuildBuffs[iSKillIndex] == null )
		{
			return;
		}

		// 길드가 없을때
		if( JCNetworkManager.Instance.m_pMyGuild == null )
		{
			return;
		}

		// 데이타
		GuildData GuildData = JCNetworkManager.Instance.m_pMyGuild;
		GuildBuff Guildbuff = JCNetworkManager.Instance.m_GuildBuff[GuildBuff.MYTEAM];

		int TargetSkillLevel = Guildbuff.m_iGuildPassiveLevel[ m_GuildBuffsIndex[iSKillIndex]];

		// 길드 스킬 포인트 체크
		PriceData NeedLevelUpSp = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_GuildSkillLevelUp, m_GuildBuffs[iSKillIndex].iBaseLevel + TargetSkillLevel);
		if( NeedLevelUpSp.m_Amount > GuildData.m_GuildSP )
		{
			UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("Guild_popupsp04"), ePopupType.ePopup_Basic, ePopupButtonType.eOK );
			return;
		}

		// Must be stored before AddUI, because the popup callback reads this index to pick the
		// skill.
		m_LevelUPIndex = iSKillIndex;
		UIManager.Instance().AddUI("GuildManagePopupUI", UICallback_SkillUpGuildManagePopupUI);
	}

	public void UICallback_SkillUpGuildManagePopupUI(UIBase pUi, int iSel)
	{
		GuildManagePopupUI pTarget = pUi as GuildManagePopupUI;
		if( pTarget == null )
		{
			return;
		}

		// 데이타
		GuildBuff Guildbuff = JCNetworkManager.Instance.m_GuildBuff[GuildBuff.MYTEAM];

		// Gives the popup the selected skill and its current level, read through the row's passive
		// slot.
		pTarget.SettingBuffUpgrade( m_GuildBuffs[m_LevelUPIndex],  Guildbuff.m_iGuildPassiveLevel[ m_GuildBuffsIndex[m_LevelUPIndex]]);
	}

	/// <summary>
	/// Refreshes the rows with the new levels without a full refresh and plays the level-up sound.
	/// It then places an effect over the first button of row m_LevelUPIndex.
	/// </summary>
	public void OnSkillLevelUp()
	{
		GuildBuff GuildBuff = JCNetworkManager.Instance.m_GuildBuff[GuildBuff.MYTEAM];

		RefreshSkillPanel(false);
		{
			SoundManager.Instance().PlayEffect("skilllevelup", false);
		}

		PanelItemInfo pPanel= m_pSkillDragPanel.GetPanel(m_LevelUPIndex);

		int currentPassiveLevel = GuildBuff.m_iGuildPassiveLevel[ m_GuildBuffsIndex[m_LevelUPIndex] ];

		if (GuildUI.Instance() != null && pPanel != null)
		{	
			UI2DEffect ui2DEffect = UIManager.Instance().Create2DEffect("FxGuildSkillLevelUp", false);
			if (ui2DEffect != null)
			{
				Vector3 pos = GuildUI.Instance().GetUIPos(pPanel.pButtons[0].gameObject, "GuildBuffPanel"); 
				// The effect position adds UIManager's converted offsets of the button's UI
				// position to the local position of the ancestor three levels above the panel's
				// parent.
				UIManager.Instance().SetUI2DEffectPos (ui2DEffect, 
					new Vector3 (m_pParent.transform.parent.parent.parent.transform.localPosition.x + UIManager.Get2DEffectPosX((int)pos.x - 640), 
						m_pParent.transform.parent.parent.parent.transform.localPosition.y + UIManager.Get2DEffectPosY((int)pos.y - 360),
						1.0f));
			}
		}			
	}
}
