/*
 * Runs a ranking popup with four tabs: ranks near the player, top ranks, grade statistics and
 * rewards. Create caches the tab roots, check boxes and ranking list, and hides the lobby's top
 * menu, chat and mail, which CloseUI restores. Selecting a tab calls RequestList, which sends a
 * network request whose reply arrives in ReceiveList. ReceiveList branches on m_SortType to fill
 * the ranking list or open the grade list, while the reward tab is drawn locally. Clicking a
 * ranking row requests that player's detail; OnArenaDetail then opens CombineArenaPartyUI, which
 * OnArenaPartyUI positions next to the clicked row.
 */
using UnityEngine;

public class CombineArenaPopupUI : UIBase
{
	/// <summary>
	/// Tab ids. The first four values double as indexes into m_pMenuObject and as the tab argument
	/// of RequestList and OpenMenu; MAX means no tab has been requested yet.
	/// </summary>
	public enum ERANKVIEW
	{
		EMYRANK,
		ETOPRANK,
		EGRADERANK,
		EREWARD,
		MAX
	}

	private UICheckbox m_pMyRankCheckBox;
	private UICheckbox m_pTopRankCheckBox;
	private UICheckbox m_pGradeCheckBox;
	private UICheckbox m_pRewardCheckBox;

	private UIPanel m_pPanelRank;
	private UIPanel m_pPanelStats;
	private UIPanel m_pPanelReward;

	/// <summary>
	/// Row button last clicked, kept so OnArenaPartyUI can place the party popup next to it.
	/// </summary>
	private GameObject m_pClickButton;
	private UILabel m_pLabelRankingNone;

	private CombineArenaPopupUI_RewardList m_pRewardList = new CombineArenaPopupUI_RewardList();
	private CombineArenaPopupUI_GradeList m_pGradeList = new CombineArenaPopupUI_GradeList();

	private ListPanelArenaRanking m_pRanking = new ListPanelArenaRanking();

	/// <summary>
	/// Tab roots indexed by ERANKVIEW; indexes 0 and 1 both hold RankList, because the near-rank
	/// and top-rank views share one list.
	/// </summary>
	private GameObject[] m_pMenuObject = new GameObject[4];

	/// <summary>
	/// Starts at MAX so that the first RequestList(0) is not stopped by its same-tab guard.
	/// </summary>
	private global::CombineArenaPopupUI.ERANKVIEW m_SortType = global::CombineArenaPopupUI.ERANKVIEW.MAX;

	public override void Create()
	{
		base.Create();
		this.SetActive(this.m_pParent, true);
		AllBGUI allBGUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if (allBGUI != null)
		{
			allBGUI.SetActiveTopMenu(false);
			allBGUI.SetChatButtonActive(false);
			allBGUI.SetEnableMail(false);
		}
		Transform[] componentsInChildren = this.m_pParent.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (componentsInChildren[i].name == "RankList")
			{
				this.m_pMenuObject[0] = componentsInChildren[i].gameObject;
				this.m_pMenuObject[1] = componentsInChildren[i].gameObject;
			}
			else if (componentsInChildren[i].name == "StatsList")
			{
				this.m_pMenuObject[2] = componentsInChildren[i].gameObject;
			}
			else if (componentsInChildren[i].name == "RewartdInfoList")
			{
				this.m_pMenuObject[3] = componentsInChildren[i].gameObject;
			}
		}
		UIPanel[] componentsInChildren2 = this.m_pParent.GetComponentsInChildren<UIPanel>(true);
		for (int j = 0; j < componentsInChildren2.Length; j++)
		{
			if (componentsInChildren2[j].name == "Panel(Clipped View)" && componentsInChildren2[j].transform.parent.name == "RankList")
			{
				this.m_pPanelRank = componentsInChildren2[j];
				// The ranking list is built with one icon per row named ItemCard and one button
				// named ViewButton, and starts with no rows until a reply arrives.
				this.m_pRanking.Create(componentsInChildren2[j].gameObject);
				this.m_pRanking.SettingIconCnt(1, "ItemCard");
				this.m_pRanking.SettingButtonCnt(1);
				this.m_pRanking.SettingButtonInfo(0, "ViewButton");
				this.m_pRanking.SetIconName("unit/icon_");
				this.m_pRanking.ResetUICount(0, true);
			}
			else if (componentsInChildren2[j].name == "Panel(Clipped View)" && componentsInChildren2[j].transform.parent.name == "RewartdInfoList")
			{
				this.m_pPanelReward = componentsInChildren2[j];
			}
		}
		UICheckbox[] componentsInChildren3 = this.m_pParent.GetComponentsInChildren<UICheckbox>(true);
		for (int k = 0; k < componentsInChildren3.Length; k++)
		{
			if (componentsInChildren3[k].name == "SortMyRank")
			{
				this.m_pMyRankCheckBox = componentsInChildren3[k];
			}
			else if (componentsInChildren3[k].name == "SortTopRanker")
			{
				this.m_pTopRankCheckBox = componentsInChildren3[k];
			}
			else if (componentsInChildren3[k].name == "SortStats")
			{
				this.m_pGradeCheckBox = componentsInChildren3[k];
			}
			else if (componentsInChildren3[k].name == "SortReward")
			{
				this.m_pRewardCheckBox = componentsInChildren3[k];
			}
		}
		UILabel[] componentsInChildren4 = this.m_pParent.GetComponentsInChildren<UILabel>(true);
		for (int l = 0; l < componentsInChildren4.Length; l++)
		{
			if (componentsInChildren4[l].name == "NoneLabel")
			{
				this.m_pLabelRankingNone = componentsInChildren4[l];
			}
		}
		this.SetActive(this.m_pLabelRankingNone, false);
		// Slots 0 and 1 hold the same RankList object, so OpenMenu(0) first passes true and then,
		// at i = 1, passes false for it; every other tab root gets false.
		this.OpenMenu(0);
	}

	public override void InitUI()
	{
		base.InitUI();
		// RequestList compares the tab against the old m_SortType, so the new value is assigned
		// only after the call; swapping the two lines would let the guard skip the request.
		this.RequestList(0);
		this.m_SortType = global::CombineArenaPopupUI.ERANKVIEW.EMYRANK;
	}

	public override void Release()
	{
		base.Release();
	}

	public override bool CloseUI()
	{
		AllBGUI allBGUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if (allBGUI != null)
		{
			allBGUI.SetActiveTopMenu(true);
			allBGUI.SetChatButtonActive(true);
			allBGUI.SetEnableMail(true);
		}
		UIManager.Instance().RemoveUI("CombineArenaPopupUI");
		return base.CloseUI();
	}

	public override void SetActive(bool bActive)
	{
		base.SetActive(bActive);
	}

	public override void OnActivate(GameObject gs)
	{
		this.SetActive(this.m_pLabelRankingNone, false);
		if (this.m_pMyRankCheckBox != null && this.m_pMyRankCheckBox.gameObject == gs)
		{
			// As in InitUI, the request goes out before m_SortType changes. Clicking the tab
			// already shown sends nothing.
			this.RequestList(0);
			this.m_SortType = global::CombineArenaPopupUI.ERANKVIEW.EMYRANK;
		}
		else if (this.m_pTopRankCheckBox != null && this.m_pTopRankCheckBox.gameObject == gs)
		{
			this.RequestList(1);
			this.m_SortType = global::CombineArenaPopupUI.ERANKVIEW.ETOPRANK;
		}
		else if (this.m_pGradeCheckBox != null && this.m_pGradeCheckBox.gameObject == gs)
		{
			this.RequestList(2);
			this.m_SortType = global::CombineArenaPopupUI.ERANKVIEW.EGRADERANK;
		}
		else if (this.m_pRewardCheckBox != null && this.m_pRewardCheckBox.gameObject == gs)
		{
			// The reward tab needs no request, because its rows come from DataManager; it never
			// passes through RequestList.
			this.OpenMenu(3);
			this.m_pRewardList.Open(this.m_pPanelReward.gameObject);
			this.TextureRefresh();
			this.m_SortType = global::CombineArenaPopupUI.ERANKVIEW.EREWARD;
		}
		// Clears bSettingUI on every ranking row, the same flag the reward list uses to skip rows
		// it has already drawn.
		for (int i = 0; i < this.m_pRanking.GetPanelCount(); i++)
		{
			PanelItemInfo item = this.m_pRanking.GetItem(i);
			item.bSettingUI = false;
		}
	}

	public override void OnClick(GameObject gs)
	{
		if (gs.name == "CloseButton")
		{
			this.CloseUI();
		}
		else
		{
			int iIndex;
			int iButton;
			// GetButtonByGO reports the row index when gs is a row button, and that index selects
			// the player from the current tab's list.
			if (this.m_pRanking.GetButtonByGO(gs, out iIndex, out iButton))
			{
				CWorldArenaPlayerData cWorldArenaPlayerData = null;
				if (this.m_SortType == global::CombineArenaPopupUI.ERANKVIEW.EMYRANK)
				{
					cWorldArenaPlayerData = JCNetworkManager.Instance.m_pWorldArenaInfo.m_pNearRankListData[iIndex];
				}
				else if (this.m_SortType == global::CombineArenaPopupUI.ERANKVIEW.ETOPRANK)
				{
					cWorldArenaPlayerData = JCNetworkManager.Instance.m_pWorldArenaInfo.m_pTopRankListData[iIndex];
				}
				// The grade and reward tabs leave the player null, so the click ends here without
				// reaching base.OnClick.
				if (cWorldArenaPlayerData == null)
				{
					return;
				}
				JCNetworkManager.Instance.SendWorldArenaDetailReq(new JCCallbackFunc(this.OnArenaDetail), cWorldArenaPlayerData.m_WorldCode, cWorldArenaPlayerData.m_AccountUID);
				this.m_pClickButton = gs;
				return;
			}
		}
		base.OnClick(gs);
	}

	public override bool Update()
	{
		// Updata returns at once unless the reward panel exists and is active, so it draws only
		// while the reward tab is shown.
		this.m_pRewardList.Updata();
		this.m_pRanking.Update(false);
		return base.Update();
	}

	/// <summary>
	/// Tabs 0 to 2 send a request whose reply is handled by ReceiveList; any other value, including
	/// reward tab 3, sends nothing.
	/// </summary>
	public void RequestList(int iTab)
	{
		if ((int)this.m_SortType == iTab)
		{
			return;
		}
		switch ((global::CombineArenaPopupUI.ERANKVIEW)iTab)
		{
		case global::CombineArenaPopupUI.ERANKVIEW.EMYRANK:
			JCNetworkManager.Instance.SendWorldArenaMyRankReq(new JCCallbackFunc(this.ReceiveList));
			break;
		case global::CombineArenaPopupUI.ERANKVIEW.ETOPRANK:
			JCNetworkManager.Instance.SendWorldArenaTopRankReq(new JCCallbackFunc(this.ReceiveList));
			break;
		case global::CombineArenaPopupUI.ERANKVIEW.EGRADERANK:
			JCNetworkManager.Instance.SendWorldArenaGradeReq(new JCCallbackFunc(this.ReceiveList));
			break;
		}
	}

	/// <summary>
	/// Chooses the view from m_SortType, which the callers of RequestList set after sending.
	/// </summary>
	public void ReceiveList(short errType)
	{
		if (this.m_SortType == global::CombineArenaPopupUI.ERANKVIEW.EMYRANK)
		{
			this.OpenMenu(1);
			// A rank of zero or less empties the list and shows NoneLabel instead of any rows.
			if (JCNetworkManager.Instance.m_pWorldArenaInfo.m_MyData.m_Rank <= 0)
			{
				this.m_pRanking.ResetUICount(0, true);
				this.m_pRanking.Refresh(true);
				this.m_pRanking.Update(true);
				this.SetActive(this.m_pLabelRankingNone, true);
			}
			else
			{
				CWorldArenaPlayerData[] nearRanks = JCNetworkManager.Instance.m_pWorldArenaInfo.m_pNearRankListData.ToArray();
				int iCount = (nearRanks == null) ? 0 : nearRanks.Length;
				this.m_pRanking.ResetUICount(iCount, true);
				this.m_pRanking.Refresh(true);
				int iServerCode = int.Parse(DataManager.Instance().GetMyInfo().strServerCode);
				int iTop = 0;
				for (int i = 0; i < iCount; i++)
				{
					bool bMine = false;
					// A row counts as the player's own only when both the nickname and the world
					// code match the local server code; iTop keeps the last such row, or 0 when
					// none matches.
					if (nearRanks[i].m_NickName == JCNetworkManager.Instance.GetNickName() && nearRanks[i].m_WorldCode == iServerCode)
					{
						bMine = true;
						iTop = i;
					}
					this.m_pRanking.SetInfo(0, i, nearRanks[i], DataManager.Instance().FindServerByCode(nearRanks[i].m_WorldCode.ToString()), bMine);
				}
				this.m_pRanking.Update(true);
				// Centers the list on the player's row, e.g. seven near ranks with the player at
				// index 3 pass 3.
				this.m_pRanking.SettingCenterPositionY(iTop);
			}
		}
		else if (this.m_SortType == global::CombineArenaPopupUI.ERANKVIEW.ETOPRANK)
		{
			this.OpenMenu(1);
			CWorldArenaPlayerData[] topRanks = JCNetworkManager.Instance.m_pWorldArenaInfo.m_pTopRankListData.ToArray();
			int iTopCount = (topRanks == null) ? 0 : topRanks.Length;
			this.m_pRanking.ResetUICount(iTopCount, true);
			this.m_pRanking.Refresh(true);
			int iMyServerCode = int.Parse(DataManager.Instance().GetMyInfo().strServerCode);
			for (int j = 0; j < iTopCount; j++)
			{
				bool bIsMine = false;
				if (topRanks[j].m_NickName == JCNetworkManager.Instance.GetNickName() && topRanks[j].m_WorldCode == iMyServerCode)
				{
					bIsMine = true;
				}
				this.m_pRanking.SetInfo(0, j, topRanks[j], DataManager.Instance().FindServerByCode(topRanks[j].m_WorldCode.ToString()), bIsMine);
			}
			this.m_pRanking.Update(true);
			// Top ranks are not centered on the player; the list position is reset instead.
			this.m_pRanking.OwnerPanelPositionReset();
		}
		else if (this.m_SortType == global::CombineArenaPopupUI.ERANKVIEW.EGRADERANK)
		{
			this.OpenMenu(2);
			// Grade statistics are drawn by the grade list inside the StatsList root.
			this.m_pGradeList.Open(this.m_pMenuObject[2]);
		}
	}

	/// <summary>
	/// Shows only the root for iTab. Passing 1 leaves RankList shown, because its later slot
	/// receives true.
	/// </summary>
	public void OpenMenu(int iTab)
	{
		for (int i = 0; i < 4; i++)
		{
			this.SetActive(this.m_pMenuObject[i], i == iTab);
		}
	}

	public void OnArenaPartyUI(UIBase pUI, int iSel)
	{
		CombineArenaPartyUI combineArenaPartyUI = pUI as CombineArenaPartyUI;
		if (combineArenaPartyUI == null)
		{
			return;
		}
		// Position of the clicked row relative to the item list anchor, with y negated, e.g. (120,
		// 80, 0) becomes (120, -80, 0). The party panel here always uses its left variant.
		Vector3 uIPos = base.GetUIPos(this.m_pClickButton, "Anchor - ItemList");
		uIPos = new Vector3(uIPos.x, -uIPos.y, uIPos.z);
		CWorldArenaPlayerData selectUser = JCNetworkManager.Instance.m_pWorldArenaInfo.m_SelectUser;
		if (selectUser != null)
		{
			combineArenaPartyUI.SetPanelPosition(true, selectUser, uIPos);
		}
	}

	/// <summary>
	/// Opens the party popup only when the detail request succeeded and a selected user is set;
	/// OnArenaPartyUI then fills the popup from that user.
	/// </summary>
	public void OnArenaDetail(short errType)
	{
		if (errType != 0)
		{
			return;
		}
		CWorldArenaPlayerData selectUser = JCNetworkManager.Instance.m_pWorldArenaInfo.m_SelectUser;
		if (selectUser == null)
		{
			return;
		}
		UIManager.Instance().AddUI("CombineArenaPartyUI", new UICallback(this.OnArenaPartyUI), 0);
	}
}
