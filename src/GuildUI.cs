using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The guild screen. It hosts one panel at a time: no guild (recommended, ranking, invitations),
/// create a guild, the master's (or sub-master's) view or a member's view, with the guild buff
/// panel over them. It asks the server for the lists the panels and the guild popup show
/// (RefreshGuildInfo, RefreshUserInfo, AddDataGuildInfo) and fills their rows
/// (SettingGuildInfo, SettingMemberInfo). Buttons lead to the guild war lobby, the guild maze,
/// the guild shop and the buffs.
/// </summary>
public class GuildUI : UIBase
{
	static GuildUI m_pInstance = null;

	public GuildMemberData m_pSelectMember = null;
	public EGuildPopupUI m_eGuildPopupUI = EGuildPopupUI.ENONE;
	public EGuildUIPanel m_ePanelIdx = EGuildUIPanel.E_NONE;

	public GuildCreate m_pGuildCreateUI = new GuildCreate();
	public GuildBuffPanel m_pGuildBuffPanel = new GuildBuffPanel();
	GuildNone m_pGuildNoneUI = new GuildNone();
	GuildMaster m_pGuildMasterUI = new GuildMaster();
	GuildMember m_pGuildMemberUI = new GuildMember();

	GameObject[] m_pPanels = new GameObject[(int)EGuildUIPanel.E_GuildPanelCnt];
	bool m_bBuffPanel = false;
	int m_iCloseCount = 0;

	public static GuildUI Instance()
	{
		return m_pInstance;
	}

	public override void Create()
	{
		base.Create();
		m_pInstance = this;

		m_pPanels[(int)EGuildUIPanel.E_GuildNonePanel] = FindChild("GuildNonePanel");
		m_pPanels[(int)EGuildUIPanel.E_GuildCreatePanel] = FindChild("GuildCreatePanel");
		m_pPanels[(int)EGuildUIPanel.E_GuildMasterPanel] = FindChild("GuildMasterPanel");
		m_pPanels[(int)EGuildUIPanel.E_GuildMemberPanel] = FindChild("GuildMemberPanel");

		m_pGuildNoneUI.Create(m_pPanels[(int)EGuildUIPanel.E_GuildNonePanel]);
		m_pGuildCreateUI.Create(m_pPanels[(int)EGuildUIPanel.E_GuildCreatePanel]);
		m_pGuildMasterUI.Create(m_pPanels[(int)EGuildUIPanel.E_GuildMasterPanel]);
		m_pGuildMemberUI.Create(m_pPanels[(int)EGuildUIPanel.E_GuildMemberPanel]);
		m_pGuildBuffPanel.Create(FindChild("GuildBuffPanel"));
		SetBuffPanel(false);

		LobbyUI pLobby = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
		if (pLobby != null) pLobby.SetActive(false);

		// The player's guild decides the panel; it is asked for first.
		m_bWaitServer = true;
		JCNetworkManager.Instance.SendGetMyGuildReq(OnGetMyGuild);
	}

	public void OnGetMyGuild(short sError)
	{
		m_bWaitServer = false;

		GuildData pGuild = JCNetworkManager.Instance.m_pMyGuild;
		if (sError != 0 || pGuild == null || pGuild.m_GuildUID == 0)
		{
			SetGuild(EGuildUIPanel.E_GuildNonePanel);
		}
		else
		{
			// The master's list decides between the master's and the member's view.
			JCNetworkManager.Instance.SendGuildMemberAllReq(pGuild.m_GuildName, OnGetMember);
		}
		TutorialManager.ExecuteGuild(this);
	}

	public void OnGetMember(short sError)
	{
		SetGuild(GetMyPanel());
	}

	/// <summary>
	/// The master (member type 3) and sub-master (4) get the master's view.
	/// </summary>
	EGuildUIPanel GetMyPanel()
	{
		GuildData pGuild = JCNetworkManager.Instance.m_pMyGuild;
		if (pGuild == null || pGuild.m_GuildUID == 0) return EGuildUIPanel.E_GuildNonePanel;
		if (pGuild.m_MasterNickName == JCNetworkManager.Instance.GetNickName()) return EGuildUIPanel.E_GuildMasterPanel;

		List<GuildMemberData> lstMember = JCNetworkManager.Instance.m_lstGuildUserData[(int)EGUILDMEMBER.E_MYGUILDMEMBER];
		for (int i = 0; lstMember != null && i < lstMember.Count; i++)
		{
			if (lstMember[i].m_NickName == JCNetworkManager.Instance.GetNickName())
			{
				return (lstMember[i].m_MemberType == 3 || lstMember[i].m_MemberType == 4) ? EGuildUIPanel.E_GuildMasterPanel : EGuildUIPanel.E_GuildMemberPanel;
			}
		}
		return EGuildUIPanel.E_GuildMemberPanel;
	}

	/// <summary>
	/// The player's guild changed (joined, made, left): the panel for it, starting afresh.
	/// </summary>
	public void SetGuild(EGuildUIPanel ePanel)
	{
		if (ePanel == EGuildUIPanel.E_GuildNonePanel) JCNetworkManager.Instance.ResetMyGuild();
		SetPanel(ePanel);
	}

	/// <summary>
	/// Shows panel ePanel (the sub-master uses the master's) and fills it.
	/// </summary>
	public void SetPanel(EGuildUIPanel ePanel)
	{
		if (ePanel == EGuildUIPanel.E_GuildSubMasterPanel) ePanel = EGuildUIPanel.E_GuildMasterPanel;
		m_ePanelIdx = ePanel;

		for (int i = 0; i < m_pPanels.Length; i++)
		{
			SetActive(m_pPanels[i], i == (int)ePanel);
		}
		SetBuffPanel(false);

		switch (ePanel)
		{
		case EGuildUIPanel.E_GuildNonePanel: m_pGuildNoneUI.Init(EGuildNone.E_SortRecommend); break;
		case EGuildUIPanel.E_GuildCreatePanel: m_pGuildCreateUI.Init(); break;
		case EGuildUIPanel.E_GuildMasterPanel: m_pGuildMasterUI.Init(true); break;
		case EGuildUIPanel.E_GuildMemberPanel: m_pGuildMemberUI.Init(true); break;
		}

		bool bGuild = ePanel == EGuildUIPanel.E_GuildMasterPanel || ePanel == EGuildUIPanel.E_GuildMemberPanel;
		SetActive(FindChild("GuildMenu"), bGuild);
		RefreshItemInfo();
	}

	public void SetBuffPanel(bool bActive)
	{
		m_bBuffPanel = bActive && JCNetworkManager.Instance.m_pMyGuild != null;
		m_pGuildBuffPanel.SetActive(m_bBuffPanel);
	}

	/// <summary>
	/// The banner picked while making a guild.
	/// </summary>
	public void ChangeGuildFlag(int iFlag)
	{
		UITexture pFlag = FindChild<UITexture>("GuildFlag");
		if (pFlag == null) return;

		pFlag.gameObject.SetActive(iFlag > 0);
		if (iFlag <= 0) return;

		UITextureInfo pTex = UIManager.Instance().GetUITex(string.Format("guildbanner/flag_{0:0000}", iFlag));
		if (pTex != null) pFlag.SetCustomTexture(pTex);
	}

	/// <summary>
	/// The guild's own details on the open panel, from what is known.
	/// </summary>
	public void RefreshGuildInfo()
	{
		if (m_ePanelIdx == EGuildUIPanel.E_GuildMasterPanel) m_pGuildMasterUI.SettingGuildInfo();
		else if (m_ePanelIdx == EGuildUIPanel.E_GuildMemberPanel) m_pGuildMemberUI.SettingGuildInfo();
		RefreshItemInfo();
	}

	/// <summary>
	/// Asks the server for a list of guilds (first page). The answer fills the list the panels and
	/// the guild popup read; the lists of the popup then open it on their panel.
	/// </summary>
	public void RefreshGuildInfo(EGUILDSUMMARY eSummary)
	{
		JCNetworkManager pNet = JCNetworkManager.Instance;
		switch (eSummary)
		{
		case EGUILDSUMMARY.E_MYGUILD:
			pNet.SendGetMyGuildReq(OnRefreshMyGuild);
			break;
		case EGUILDSUMMARY.E_RANK:
			// A guild member sees the guild war ranking, a player without guild the guild ranking.
			if (pNet.m_pMyGuild != null)
				pNet.SendGetGuildWarRankReq(1, OnRefreshWarRank);
			else
				pNet.SendGuildRankingReq(1, null);
			break;
		case EGUILDSUMMARY.E_RECOMMEND:
			pNet.SendRecommendGuildReq(null);
			break;
		case EGUILDSUMMARY.E_INVITE:
			pNet.SendGuildInvitationListReq(1, null);
			break;
		case EGUILDSUMMARY.E_JOIN:
			pNet.SendGuildSelfInvitationListReq(1, OnRefreshJoin);
			break;
		case EGUILDSUMMARY.E_RECORD:
			pNet.SendGetGuildWarRecordReq(OnRefreshRecord);
			break;
		}
	}

	/// <summary>
	/// Page iPage of a paged list of guilds.
	/// </summary>
	public void AddDataGuildInfo(EGUILDSUMMARY eSummary, int iPage)
	{
		JCNetworkManager pNet = JCNetworkManager.Instance;
		switch (eSummary)
		{
		case EGUILDSUMMARY.E_RANK:
			if (pNet.m_pMyGuild != null)
				pNet.SendGetGuildWarRankReq(iPage, null);
			else
				pNet.SendGuildRankingReq((short)iPage, null);
			break;
		case EGUILDSUMMARY.E_INVITE:
			pNet.SendGuildInvitationListReq((short)iPage, null);
			break;
		case EGUILDSUMMARY.E_JOIN:
			pNet.SendGuildSelfInvitationListReq((short)iPage, null);
			break;
		}
	}

	public void OnRefreshMyGuild(short sError)
	{
		RefreshGuildInfo();
	}

	public void OnRefreshWarRank(short sError)
	{
		OpenPopupPanel(sError, EGuildPopupUI.E_GuildWarRankingPanel);
	}

	public void OnRefreshJoin(short sError)
	{
		OpenPopupPanel(sError, EGuildPopupUI.E_GuildJoinListPanel);
	}

	public void OnRefreshRecord(short sError)
	{
		OpenPopupPanel(sError, EGuildPopupUI.E_GuildRecordPanel);
	}

	public void OnRefreshInviteUser(short sError)
	{
		OpenPopupPanel(sError, EGuildPopupUI.E_GuildInvitePanel);
	}

	/// <summary>
	/// The list for the guild popup has come: the popup (open or opening) shows it on ePanel.
	/// </summary>
	void OpenPopupPanel(short sError, EGuildPopupUI ePanel)
	{
		if (sError != 0) return;

		m_eGuildPopupUI = ePanel;
		GuildPopupUI pPopup = UIManager.Instance().GetUI("GuildPopupUI") as GuildPopupUI;
		if (pPopup != null)
		{
			pPopup.SetActive(true);
			pPopup.Init(ePanel);
		}
	}

	/// <summary>
	/// Asks the server for a list of players: the guild's members, those asking to join, those
	/// invited, or players to invite.
	/// </summary>
	public void RefreshUserInfo(EGUILDMEMBER eMember)
	{
		JCNetworkManager pNet = JCNetworkManager.Instance;
		switch (eMember)
		{
		case EGUILDMEMBER.E_MYGUILDMEMBER:
			if (pNet.m_pMyGuild != null) pNet.SendGuildMemberAllReq(pNet.m_pMyGuild.m_GuildName, null);
			break;
		case EGUILDMEMBER.E_ACCEPTUISER:
			pNet.SendManageGuildMemberReq((int)EGUILDMEMBER.E_ACCEPTUISER, string.Empty, null);
			break;
		case EGUILDMEMBER.E_INVITEUSER:
			pNet.SendManageGuildMemberReq((int)EGUILDMEMBER.E_INVITEUSER, string.Empty, OnRefreshInviteUser);
			break;
		case EGUILDMEMBER.E_SERCHUSER:
			pNet.SendRecommendUserReq(null);
			break;
		}
	}

	public void RefreshMemberInfo()
	{
		RefreshUserInfo(EGUILDMEMBER.E_MYGUILDMEMBER);
	}

	/// <summary>
	/// The guild's details and members asked for again.
	/// </summary>
	public void ResetMyGuildinfo()
	{
		RefreshGuildInfo(EGUILDSUMMARY.E_MYGUILD);
		RefreshMemberInfo();
	}

	/// <summary>
	/// A guild by name: its details open in GuildInfoUI.
	/// </summary>
	public void SeachGuildInfo(string strGuildName)
	{
		JCNetworkManager.Instance.SendSearchGuildReq(EGUILDSUMMARY.E_SEARCH, strGuildName, OnSearchGuild);
	}

	public void OnSearchGuild(short sError)
	{
		List<GuildData> lstGuild = JCNetworkManager.Instance.m_lstGuildInfo[(int)EGUILDSUMMARY.E_SEARCH];
		if (sError != 0 || lstGuild == null || lstGuild.Count == 0)
		{
			UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("GuildUI_PopupNoneSearch"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
			return;
		}

		GuildData pGuild = lstGuild[0];
		UIManager.Instance().AddUI("GuildInfoUI", delegate(UIBase pUI, int iSel)
		{
			((GuildInfoUI)pUI).Init(EGuildNone.E_SortRecommend, pGuild, JCNetworkManager.Instance.m_lstGuildUserData[(int)EGUILDMEMBER.E_SERCHUSER]);
		});
	}

	/// <summary>
	/// A player by nickname, into the list of players to invite.
	/// </summary>
	public void SeachUserInfo(string strNickName)
	{
		JCNetworkManager.Instance.SendSearchUserReq(strNickName, null);
	}

	/// <summary>
	/// Orders a member list, best first: by level, power or guild points.
	/// </summary>
	public void MemberSort(EGUILDMEMBER_ARRAYAL eSort, List<GuildMemberData> lstMember, DragPanel pDragPanel)
	{
		if (lstMember == null) return;

		lstMember.Sort(delegate(GuildMemberData a, GuildMemberData b)
		{
			switch (eSort)
			{
			case EGUILDMEMBER_ARRAYAL.EPOWER: return DataManager.Instance().CalcPower(b.m_LeaderSlot).CompareTo(DataManager.Instance().CalcPower(a.m_LeaderSlot));
			case EGUILDMEMBER_ARRAYAL.EGUILDPOINT: return b.m_DonatePoint.CompareTo(a.m_DonatePoint);
			default: return b.m_Level.CompareTo(a.m_Level);
			}
		});

		if (pDragPanel != null && pDragPanel.GetPanelCount() > 0)
		{
			for (int i = 0; i < pDragPanel.GetPanelCount(); i++) pDragPanel.GetItem(i).bSettingUI = false;
		}
	}

	/// <summary>
	/// Fills a member row: level, name, power or guild points (by eSort), last login and the
	/// leader hero's icon.
	/// </summary>
	public void SettingMemberInfo(PanelItemInfo pItem, GuildMemberData pMember, EGUILDMEMBER_ARRAYAL eSort)
	{
		if (pItem == null || pItem.pPanelRootObj == null || pMember == null) return;

		UILabel[] pLabels = pItem.pPanelRootObj.GetComponentsInChildren<UILabel>(true);
		for (int i = 0; i < pLabels.Length; i++)
		{
			switch (pLabels[i].name)
			{
			case "LevelLabel": pLabels[i].text = DataManager.Instance().GetGameText("Word_LV") + pMember.m_Level; break;
			case "NameLabel": pLabels[i].text = pMember.m_NickName; break;
			case "PowerLabel": pLabels[i].text = DataManager.Instance().CalcPower(pMember.m_LeaderSlot).ToString(); break;
			case "GuildPointLabel": pLabels[i].text = pMember.m_DonatePoint.ToString(); break;
			case "LoginLabel": pLabels[i].text = DataManager.Instance().GetLastLoingTime(pMember.m_LastLoginTime); break;
			}
		}

		CharacterData pData = DataManager.Instance().GetCharacterData(pMember.m_LeaderSlot.m_TID);
		if (pData != null && pItem.iIconID != null) pItem.iIconID[0] = pData.iIconID;
	}

	/// <summary>
	/// Fills a guild row: rank (iRank), name, level, members, master, points and banner.
	/// </summary>
	public void SettingGuildInfo(PanelItemInfo pItem, GuildData pGuild, int iRank)
	{
		if (pItem == null || pItem.pPanelRootObj == null || pGuild == null) return;

		UILabel[] pLabels = pItem.pPanelRootObj.GetComponentsInChildren<UILabel>(true);
		for (int i = 0; i < pLabels.Length; i++)
		{
			switch (pLabels[i].name)
			{
			case "RankLabel": pLabels[i].text = iRank.ToString(); break;
			case "GuildNameLabel": pLabels[i].text = pGuild.m_GuildName; break;
			case "GuildLevelLabel": pLabels[i].text = DataManager.Instance().GetGameText("Guild_level01") + pGuild.m_GuildLevel; break;
			case "MemberLabel": pLabels[i].text = pGuild.m_CurrentMemberCount + "/" + pGuild.m_MaxMemberCount; break;
			case "MasterLabel": pLabels[i].text = pGuild.m_MasterNickName; break;
			case "GuildPointLabel": pLabels[i].text = pGuild.m_GuildExp.ToString(); break;
			}
		}

		if (pItem.iIconID != null) pItem.iIconID[0] = pGuild.m_GuildMark;
	}

	/// <summary>
	/// gs is pParent or lies under it.
	/// </summary>
	public bool IsParentGameObject(GameObject gs, GameObject pParent)
	{
		if (gs == null || pParent == null) return false;
		for (Transform t = gs.transform; t != null; t = t.parent)
		{
			if (t.gameObject == pParent) return true;
		}
		return false;
	}

	/// <summary>
	/// The guild's points and level in the menu.
	/// </summary>
	public void RefreshItemInfo()
	{
		GuildData pGuild = JCNetworkManager.Instance.m_pMyGuild;
		UILabel pLabel = FindChild<UILabel>("GuildPointLabel");
		if (pLabel != null) pLabel.text = JCNetworkManager.Instance.m_GuildPoint.ToString();
		pLabel = FindChild<UILabel>("GuildSPLabel");
		if (pLabel != null) pLabel.text = pGuild != null ? pGuild.m_GuildSP.ToString() : "0";
	}

	public override bool Update()
	{
		if (m_iCloseCount > 0)
		{
			m_iCloseCount--;
			if (m_iCloseCount == 0)
			{
				CloseMainUI();
				return false;
			}
			return true;
		}

		switch (m_ePanelIdx)
		{
		case EGuildUIPanel.E_GuildNonePanel: m_pGuildNoneUI.Update(); break;
		case EGuildUIPanel.E_GuildMasterPanel: m_pGuildMasterUI.Update(); break;
		case EGuildUIPanel.E_GuildMemberPanel: m_pGuildMemberUI.Update(); break;
		}
		if (m_bBuffPanel) m_pGuildBuffPanel.Update();
		return true;
	}

	public override void OnActivate(GameObject gs)
	{
		switch (m_ePanelIdx)
		{
		case EGuildUIPanel.E_GuildNonePanel: m_pGuildNoneUI.OnActivate(gs); break;
		case EGuildUIPanel.E_GuildMasterPanel: m_pGuildMasterUI.OnActivate(gs); break;
		case EGuildUIPanel.E_GuildMemberPanel: m_pGuildMemberUI.OnActivate(gs); break;
		}
	}

	public override void OnClick(GameObject gs)
	{
		if (m_iCloseCount > 0 || m_bWaitServer || IsTip()) return;

		if (m_bBuffPanel && m_pGuildBuffPanel.OnClick(gs)) return;

		bool bDone = false;
		switch (m_ePanelIdx)
		{
		case EGuildUIPanel.E_GuildNonePanel: bDone = m_pGuildNoneUI.OnClick(gs); break;
		case EGuildUIPanel.E_GuildCreatePanel: bDone = m_pGuildCreateUI.OnClick(gs); break;
		case EGuildUIPanel.E_GuildMasterPanel: bDone = m_pGuildMasterUI.OnClick(gs); break;
		case EGuildUIPanel.E_GuildMemberPanel: bDone = m_pGuildMemberUI.OnClick(gs); break;
		}
		if (bDone) return;

		switch (gs.name)
		{
		case "CloseButton":
			CloseUI();
			break;
		case "GuildBuffButton":
			SetBuffPanel(true);
			break;
		case "GuildWarButton":
			// the season and the two guilds at war come first; the lobby shows them as it opens
			if (JCNetworkManager.Instance.m_pMyGuild != null)
				JCNetworkManager.Instance.SendGetGuildWarMainReq(JCNetworkManager.Instance.m_pMyGuild.m_GuildUID, OnGuildWarMain);
			break;
		case "GuildMazeButton":
			// the maze party leaves out heroes away on voyages, so the ships come first; the lobby
			// reads the floor's state from its first frame on
			JCNetworkManager.Instance.SendExploreStatusReq(delegate(short sError)
			{
				if (sError == 0) JCNetworkManager.Instance.SendGetGuildMazeLobbyInfoReq(OnGuildMazeLobby);
			});
			break;
		case "GuildShopButton":
			AllBGUI pBG = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
			if (pBG != null) pBG.OpenShopUI(EShopType.EShopType_Guild);
			break;
		}
	}

	public void OnGuildWarMain(short sError)
	{
		if (sError != 0) return;
		UIManager.Instance().AddUI("GuildWarLobbyUI", delegate(UIBase pUI, int iSel) { pUI.SetActive(true); SetActive(false); });
	}

	public void OnGuildMazeLobby(short sError)
	{
		if (sError != 0) return;
		UIManager.Instance().AddUI("GuildMazeLobbyUI", delegate(UIBase pUI, int iSel) { SetActive(false); });
	}

	/// <summary>
	/// Back key: the buff panel, then the create panel, then the screen (after a short delay).
	/// </summary>
	public override bool CloseUI()
	{
		if (m_bBuffPanel) return m_pGuildBuffPanel.CloseUI();
		if (m_ePanelIdx == EGuildUIPanel.E_GuildCreatePanel) return m_pGuildCreateUI.CloseUI();
		if (m_iCloseCount > 0) return true;

		m_iCloseCount = 5;
		return true;
	}

	/// <summary>
	/// Leaves the guild screen for the lobby.
	/// </summary>
	public void CloseMainUI()
	{
		GuildWarUIManager.Instance().Init();
		UIManager.Instance().RemoveUI("GuildUI");

		LobbyUI pLobby = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
		if (pLobby != null)
		{
			pLobby.SetActive(true);
			pLobby.CheckNewIcon();
		}
	}

	public override void Release()
	{
		if (m_pInstance == this) m_pInstance = null;
		base.Release();
	}
}
