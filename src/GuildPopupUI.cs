/*
 * Shows a guild popup with four scrolling lists: invited users, pending join requests, the war
 * ranking and the war record. Each list is drawn by a DragPanel whose rows follow a list held in
 * JCNetworkManager. GuildPopupUI.Create finds the four UIPanels by name and builds a panel object
 * for each. Init(ePanelIdx) shows one of them, and Update, OnClick and SetActive are forwarded
 * only to that one. Each panel's Update grows its rows when the shared list gets longer, then
 * fills only visible, unfilled rows. Refresh clicks and network callbacks reset rows or change
 * shared lists so that a later Update rebuilds them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Lists war records from the E_RECORD slot of m_lstGuildInfo, with no paging and only a refresh
/// button.
/// </summary>
public class GuildRecordPanel
{
	private GameObject m_pParent = null;
	private DragPanel  m_pDragPanel = null;

	/// <summary>
	/// Set by Init and by a refresh click, handed to the next Refresh after the row count grows,
	/// then cleared, so only the first growth after opening or refreshing uses it.
	/// </summary>
	bool m_bReposition = false;

	public GuildRecordPanel()
	{
	}

	/// <summary>
	/// Searches every descendant, inactive ones included, for "GuildRecordPanel" and sets its
	/// DragPanel up with one button, one icon slot under "GuildIcon", zero rows and the guild
	/// banner icon prefix.
	/// </summary>
	public void Create(GameObject pParent)
	{
		m_pParent = pParent;
		// With no parent the method returns early and m_pDragPanel stays null.
		if(m_pParent == null)
			return;

		Transform[] pChild = m_pParent.GetComponentsInChildren<Transform>(true);
		foreach(Transform tr in pChild)
		{
			switch(tr.name)
			{
				case "GuildRecordPanel":
				{
					m_pDragPanel = new DragPanel();
					m_pDragPanel.Create(tr.gameObject);
					m_pDragPanel.SettingButtonCnt(1);
					m_pDragPanel.SettingIconCnt(1, "GuildIcon");

					m_pDragPanel.ResetUICount(0, true);

					m_pDragPanel.SetIconName("guildbanner/icon_");
				}	break;
			}
		}
	}

	public void Init()
	{
		m_bReposition = true;
	}

	/// <summary>
	/// Returns true only for RefreshButton, so any other click, CloseButton included, falls through
	/// to GuildPopupUI.
	/// </summary>
	public bool OnClick(GameObject gs)
	{
		if(gs.name == "RefreshButton")
		{
			// Dropping to zero rows before the reload makes the next Update see the list as longer
			// than the panel, so it rebuilds every row and repositions.
			m_pDragPanel.ResetUICount(0, true);
			m_bReposition = true;
			if(GuildUI.Instance() != null)
			{
				GuildUI.Instance().RefreshGuildInfo(EGUILDSUMMARY.E_RECORD);
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Rows only grow here, because the count is compared with "&lt;", so a shorter list does not
	/// shrink the panel. Growth runs before the fill loop, so GetItem(i) is asked only for indexes
	/// below the row count.
	/// </summary>
	public bool Update()
	{
		int nListIdx = (int)(EGUILDSUMMARY.E_RECORD);
		List<GuildData> pList = JCNetworkManager.Instance.m_lstGuildInfo[nListIdx];

		if(m_pDragPanel.GetPanelCount() < pList.Count)
		{
			m_pDragPanel.ResetUICount(pList.Count, true);
			m_pDragPanel.Refresh(m_bReposition);	
			m_bReposition = false;
		}

		PanelItemInfo pItem = null;

		// Rows are filled lazily: only rows that are clipped in, whose hide object is active and
		// that are not yet marked get filled. With 30 records and 6 rows in view, 6 are filled now
		// and the rest as they scroll into view on later updates.
		for(int i = 0; i < pList.Count; ++i)
		{
			pItem = m_pDragPanel.GetItem(i);
			
			if(m_pDragPanel.IsClipIn(pItem.pPanelRootObj) && m_pDragPanel.GetPanel(i).pHideObj.gameObject.activeSelf && pItem.bSettingUI == false)
			{
				GuildData pGuildRecordInfo = pList[i];
				SettingGuildRecordInfo(pItem, pGuildRecordInfo, i);
				pItem.bSettingUI = true;
			}
		}

		m_pDragPanel.Update();

		return true;
	}

	/// <summary>
	/// Called from GuildPopupUI.SetActive(true) and skipped when Create never built a DragPanel.
	/// </summary>
	public void Update_Texture()
	{
		if(m_pDragPanel != null)
		{
			m_pDragPanel.UpdateAll(true);
		}
	}

	/// <summary>
	/// Walks the row's sprites, textures and labels and sets each by its object name. Objects with
	/// other names are left as they are.
	/// </summary>
	public void SettingGuildRecordInfo(PanelItemInfo pItem, GuildData pGuildRecordInfo, int idx)
	{
		UISprite[] pSpriteList = pItem.pPanelRootObj.GetComponentsInChildren<UISprite>(true);
		UISprite pSprite = null;
		for(int i = 0; i < pSpriteList.Length; ++i)
		{
			pSprite = pSpriteList[i];
			switch(pSprite.name)
			{
				case "VictorySprite":
				{
					// VictorySprite and DefeatSprite are driven by the same m_bWin flag, so
					// exactly one of the two is active.
					if(pGuildRecordInfo.m_bWin == true)
					{
						pSprite.gameObject.SetActive(true);
					}
					else
					{
						pSprite.gameObject.SetActive(false);
					}
				}	break;
				case "DefeatSprite":
				{
					if(pGuildRecordInfo.m_bWin == true)
					{
						pSprite.gameObject.SetActive(false);
					}
					else
					{
						pSprite.gameObject.SetActive(true);
					}
				}	break;
				case "BoxSprite":
				{
					// Only the BoxSprite under the GuildIcon object gets the frame, and other
					// BoxSprites in the row keep their sprite.
					if(pSprite.transform.parent.name == "GuildIcon")
					{
						pSprite.spriteName = "GuildLeagueFrame4";
					}
				}	break;
			}
		}

		UITexture[] pTextureList = pItem.pPanelRootObj.GetComponentsInChildren<UITexture>(true);
		UITextureInfo pTexInfo = null;
		for(int i = 0; i < pTextureList.Length; ++i)
		{
			if(pTextureList[i].name == "ItemCard")
			{
				int nID = pGuildRecordInfo.m_GuildMark;
				
				// The "0000" format pads the guild mark to at least four digits: mark 7 gives
				// "guildbanner/icon_0007", 123 gives "guildbanner/icon_0123", and 12345 keeps all
				// five digits.
				pTexInfo = UIManager.Instance().GetUITex(string.Format("guildbanner/icon_{0:0000}", nID));
				if(pTexInfo != null)
				{
					pTextureList[i].SetCustomTexture(pTexInfo);

					// The row's icon slot 0 records the mark and texture only while bIconLoad[0]
					// is false, so a later fill of the same row leaves the stored ID as it was.
					if(pItem.bIconLoad[0] == false)
					{
						pItem.bIconLoad[0] = true;
						pItem.iIconID[0] = pGuildRecordInfo.m_GuildMark;
						pItem.pIconTexture[0] = pTextureList[i];
					}
				}
				else
				{
					// When no texture is found for the mark, the ItemCard object is hidden.
					pTextureList[i].gameObject.SetActive(false);
				}
			}	
		}

		UILabel[] pLableList = pItem.pPanelRootObj.GetComponentsInChildren<UILabel>(true);
		
		string temp = null;

		foreach(UILabel pLable in pLableList)
		{
			switch(pLable.name)
			{
				case "GuildNameLabel":
					pLable.text = pGuildRecordInfo.m_GuildName;
					break;
				case "WinLosePoint":
					// The localized "guild_warrank04" format gets the total counts. The fallback
					// "{0}Win {1}Lose" uses m_WinCount and m_LoseCount, so 3 and 1 give "3Win
					// 1Lose".
					temp = DataManager.Instance().GetGameText("guild_warrank04");
					if(!string.IsNullOrEmpty(temp))
					{
						pLable.text = string.Format(temp, pGuildRecordInfo.m_TotalWinCount, pGuildRecordInfo.m_TotalLoseCount);
					}
					else
					{
						pLable.text = string.Format("{0}Win {1}Lose", pGuildRecordInfo.m_WinCount, pGuildRecordInfo.m_LoseCount);
					}					
					break;
				case "GuildWarPointLabel":
					pLable.text = pGuildRecordInfo.m_WarPoint.ToString();
					break;
				case "RankingMoveLabel":
					// Ranking movement is always hidden in record rows.
					pLable.gameObject.SetActive(false);
					break;
			}
		}
		pItem.bSettingUI = true;
	}
}

/// <summary>
/// Lists the war ranking from the E_RANK slot of m_lstGuildInfo, with each row's rank shown as a
/// grade icon.
/// </summary>
public class GuildWarRankingPanel
{
	private GameObject m_pParent = null;
	private DragPanel  m_pDragPanel = null;
	/// <summary>
	/// Copied from the network manager's page for E_RANK in Init and whenever rows grow, and set to
	/// 0 by a refresh click.
	/// </summary>
	private int m_nPage = 0;

	bool m_bReposition = false;

	public GuildWarRankingPanel()
	{
	}

	public void Create(GameObject pParent)
	{
		m_pParent = pParent;
		if(m_pParent == null)
			return;

		Transform[] pChild = m_pParent.GetComponentsInChildren<Transform>(true);
		foreach(Transform tr in pChild)
		{
			switch(tr.name)
			{
				case "GuildRankingPanel":
				{
					m_pDragPanel = new DragPanel();
					m_pDragPanel.Create(tr.gameObject);
					m_pDragPanel.SettingButtonCnt(1);
					m_pDragPanel.SettingIconCnt(1, "GuildIcon");
					// Button 0 of each row is bound to the row's "InfoButton" object.
					m_pDragPanel.SettingButtonInfo(0, "InfoButton");

					m_pDragPanel.ResetUICount(0, true);

					m_pDragPanel.SetIconName("guildbanner/icon_");
				}	break;
			}
		}
	}

	public void Init()
	{
		int nListIdx = (int)(EGUILDSUMMARY.E_RANK);
		// Starts from the page the network manager has already loaded for the ranking list.
		m_nPage = JCNetworkManager.Instance.m_nGuildInfoPage[nListIdx];
		m_bReposition = true;
	}

	public bool OnClick(GameObject gs)
	{
		if(gs.name == "RefreshButton")
		{
			m_nPage = 0;
			m_pDragPanel.ResetUICount(0, true);
			m_bReposition = true;
			if(GuildUI.Instance() != null)
			{
				GuildUI.Instance().RefreshGuildInfo(EGUILDSUMMARY.E_RANK);
			}
			return true;
		}
		return false;
	}

	public bool Update()
	{
		int nListIdx = (int)(EGUILDSUMMARY.E_RANK);
		List<GuildData> pList = JCNetworkManager.Instance.m_lstGuildInfo[nListIdx];
		if(m_pDragPanel.GetPanelCount() < pList.Count)
		{
			m_nPage = JCNetworkManager.Instance.m_nGuildInfoPage[nListIdx];

			m_pDragPanel.ResetUICount(pList.Count, true);
			m_pDragPanel.Refresh(m_bReposition);	
			m_bReposition = false;
		}

		PanelItemInfo pItem = null;

		for(int i = 0; i < pList.Count; ++i)
		{
			pItem = m_pDragPanel.GetItem(i);
			
			if(m_pDragPanel.IsClipIn(pItem.pPanelRootObj) && m_pDragPanel.GetPanel(i).pHideObj.gameObject.activeSelf && pItem.bSettingUI == false)
			{
				GuildData pGuildInfo = pList[i];
				SettingGuildWarRankingInfo(pItem, pGuildInfo, i);
				pItem.bSettingUI = true;
			}
		}

		m_pDragPanel.Update();

		return true;
	}

	public void Update_Texture()
	{
		if(m_pDragPanel != null)
		{
			m_pDragPanel.UpdateAll(true);
		}
	}

	public void SettingGuildWarRankingInfo(PanelItemInfo pItem, GuildData pGuildInfo, int idx)
	{
		UISprite[] pSpriteList = pItem.pPanelRootObj.GetComponentsInChildren<UISprite>(true);
		UISprite pSprite = null;
		for(int i = 0; i < pSpriteList.Length; ++i)
		{
			pSprite = pSpriteList[i];
			switch(pSprite.name)
			{
				// The ranges are disjoint and together cover every integer, so exactly one icon is
				// set. Rank 1 or below gives GradeIcon1, 3 gives GradeIcon2, 6 gives GradeIcon4,
				// 20 gives GradeIcon5, 30 gives GradeIcon7 and 60 gives GradeIcon8.
				case "RankingSimbolSprite":
					{
						// 순위
						if(pGuildInfo.m_GuildRank <= 1) // 1위
						{
							pSprite.spriteName = "GradeIcon1";
						}
						if(pGuildInfo.m_GuildRank >= 2 && pGuildInfo.m_GuildRank <= 4)	// 2 ~ 4
						{
							pSprite.spriteName = "GradeIcon2";
						}
						if(pGuildInfo.m_GuildRank >= 5 && pGuildInfo.m_GuildRank <= 8)	// 5 ~ 8
						{
							pSprite.spriteName = "GradeIcon4";
						}
						if(pGuildInfo.m_GuildRank >= 9 && pGuildInfo.m_GuildRank <= 24)	// 9 ~ 24
						{
							pSprite.spriteName = "GradeIcon5";
						}
						if(pGuildInfo.m_GuildRank >= 25 && pGuildInfo.m_GuildRank <= 48)	// 25 ~ 48
						{
							pSprite.spriteName = "GradeIcon7";
						}
						if(pGuildInfo.m_GuildRank >= 49)	// 49 ~
						{
							pSprite.spriteName = "GradeIcon8";
						}
					}	break;
				case "BoxSprite":
				{
					if(pSprite.transform.parent.name == "GuildIcon")
					{
						pSprite.spriteName = "GuildLeagueFrame4";
					}
				}	break;
			}
		}

		UITexture[] pTextureList = pItem.pPanelRootObj.GetComponentsInChildren<UITexture>(true);
		UITextureInfo pTexInfo = null;
		for(int i = 0; i < pTextureList.Length; ++i)
		{
			if(pTextureList[i].name == "ItemCard")
			{
				int nID = pGuildInfo.m_GuildMark;
				
				pTexInfo = UIManager.Instance().GetUITex(string.Format("guildbanner/icon_{0:0000}", nID));
				if(pTexInfo != null)
				{
					pTextureList[i].SetCustomTexture(pTexInfo);

					if(pItem.bIconLoad[0] == false)
					{
						pItem.bIconLoad[0] = true;
						pItem.iIconID[0] = pGuildInfo.m_GuildMark;
						pItem.pIconTexture[0] = pTextureList[i];
					}
				}
				else
				{
					pTextureList[i].gameObject.SetActive(false);
				}
			}	
		}

		UILabel[] pLableList = pItem.pPanelRootObj.GetComponentsInChildren<UILabel>(true);
		
		string temp;
		
		foreach(UILabel pLable in pLableList)
		{
			switch(pLable.name)
			{
				case "GuildRankLabel":
					// When the "guild_highguildrank" text is missing, the break leaves the label's
					// existing text untouched.
					temp = DataManager.Instance().GetGameText("guild_highguildrank");
					if(string.IsNullOrEmpty(temp) == true)
						break;

					pLable.text = string.Format(temp, pGuildInfo.m_GuildRank);
					break;
				case "GuildNameLabel":
					pLable.text = pGuildInfo.m_GuildName;
					break;
				case "WinLosePoint":
					temp = DataManager.Instance().GetGameText("guild_warrank04");
					if(string.IsNullOrEmpty(temp))
					{
						pLable.text = string.Format("{0}Win {1}Lose", pGuildInfo.m_TotalWinCount, pGuildInfo.m_TotalLoseCount);
					}
					else
					{
						pLable.text = string.Format(temp, pGuildInfo.m_TotalWinCount, pGuildInfo.m_TotalLoseCount);
					}					
					break;
				case "GuildWarPointLabel":
					// Without the "guild_warscore" text, a war point of 1500 shows as "1500Point".
					temp = DataManager.Instance().GetGameText("guild_warscore");
					if(string.IsNullOrEmpty(temp))
					{
						pLable.text = string.Format("{0}Point", pGuildInfo.m_WarPoint);
					}
					else
					{
						pLable.text = string.Format(temp, pGuildInfo.m_WarPoint);
					}
					break;
			}
		}
		pItem.bSettingUI = true;
	}
}

/// <summary>
/// Lists the guilds the player has asked to join (E_JOIN), loads more pages while scrolling, and
/// offers an info button and a cancel button per row.
/// </summary>
public class GuildJoinListPanel
{
	private GameObject m_pParent = null;
	private DragPanel  m_pDragPanel = null;
	/// <summary>
	/// Row index of the last clicked button, read later by the cancel callback to remove that
	/// entry.
	/// </summary>
	private int m_nSelectSlot = 0;
	/// <summary>
	/// First guild of the E_SEARCH result, handed to GuildInfoUI.
	/// </summary>
	private GuildData m_pGuildInfoUI_Info = null;
	private int m_nPage = 0;

	bool m_bReposition = false;
	/// <summary>
	/// Set by the cancel callback. The next Update resets the rows to the list length and clears
	/// every row's filled mark, because removing an entry moves each later entry up one index.
	/// </summary>
	bool m_bDelSel = false;

	public GuildJoinListPanel()
	{
	}

	public void Create(GameObject pParent)
	{
		m_pParent = pParent;
		if(m_pParent == null)
			return;

		Transform[] pChild = m_pParent.GetComponentsInChildren<Transform>(true);
		foreach(Transform tr in pChild)
		{
			switch(tr.name)
			{
				case "GuildJoinListPanel":
				{
					m_pDragPanel = new DragPanel();
					m_pDragPanel.Create(tr.gameObject);
					m_pDragPanel.SettingButtonCnt(2);
					m_pDragPanel.SettingIconCnt(1, "GuildIcon");
					m_pDragPanel.SettingButtonInfo(0, "InfoButton");
					m_pDragPanel.SettingButtonInfo(1, "CancelButton");
					m_pDragPanel.SetIconName("guildbanner/icon_");

					m_pDragPanel.ResetUICount(0, true);
				}	break;
			}
		}
	}

	public void Init()
	{
		m_bReposition = true;
	}

	public bool Update()
	{
		int nListIdx = (int)(EGUILDSUMMARY.E_JOIN);
		List<GuildData> pList = JCNetworkManager.Instance.m_lstGuildInfo[nListIdx];


		// The rebuild runs before the growth check. Afterwards the rows equal the list length, so
		// the growth step does not run again in the same call.
		if(m_bDelSel == true)
		{
			m_pDragPanel.ResetUICount(pList.Count, true);
			
			for(int i = 0; i < m_pDragPanel.GetPanelCount(); ++i)
			{
				m_pDragPanel.GetItem(i).bSettingUI = false;
			}
			m_bDelSel = false;
		}
		
		if(m_pDragPanel.GetPanelCount() < pList.Count)
		{
			m_nPage = JCNetworkManager.Instance.m_nGuildInfoPage[nListIdx];

			m_pDragPanel.ResetUICount(pList.Count, true);
			m_pDragPanel.Refresh(m_bReposition);	
			m_bReposition = false;
		}

		bool isLastScroll = false;
		PanelItemInfo pItem = null;

		for(int i = 0; i < pList.Count; ++i)
		{
			pItem = m_pDragPanel.GetItem(i);
			
			
			if(m_pDragPanel.IsClipIn(pItem.pPanelRootObj) && m_pDragPanel.GetPanel(i).pHideObj.gameObject.activeSelf && pItem.bSettingUI == false)
			{
				GuildData pUserInfo = pList[i];
				if(GuildUI.Instance() != null)
				{
					GuildUI.Instance().SettingGuildInfo(pItem, pUserInfo, i);
				}
				pItem.bSettingUI = true;

				// isLastScroll is true only when the last row is filled in this call, which means
				// it has just scrolled into view.
				if(i == pList.Count - 1)
				{
					isLastScroll = true;
				}
			}
		}

		// Last Scroll
		if(m_nPage < JCNetworkManager.Instance.m_nGuildInfoMaxPage[nListIdx] && isLastScroll == true)
		{
			// A new page is asked for only while the current page is below both the server's max
			// page and 5. Page 2 with max 10 asks for page 3, and at page 5 nothing more is asked
			// for. The new last row triggers this again once the appended data makes it visible.
			if(m_nPage < 5 && isLastScroll == true)
			{
				m_nPage++;

				if(GuildUI.Instance() != null)
				{
					GuildUI.Instance().AddDataGuildInfo((EGUILDSUMMARY)nListIdx, m_nPage);
				}
			}
		}

		m_pDragPanel.Update();

		return true;
	}

	public void Update_Texture()
	{
		if(m_pDragPanel != null)
		{
			m_pDragPanel.UpdateAll(true);
		}
	}

	public bool OnClick(GameObject gs)
	{
		if(gs.name == "RefreshButton")
		{
			m_nPage = 0;
			m_pDragPanel.ResetUICount(0, true);
			m_bReposition = true;
			if(GuildUI.Instance() != null)
			{
				GuildUI.Instance().RefreshGuildInfo(EGUILDSUMMARY.E_JOIN);
			}
			return true;
		}

		// GetButtonByGO maps the clicked object to a row slot and a button index. Btn stays below
		// 0 for anything that is not a row button, and the method then returns false.
		int Slot = -1, Btn = -1;
		string strName = string.Empty;
		m_pDragPanel.GetButtonByGO(gs, out Slot, out Btn);
		m_nSelectSlot = Slot;

		if(Btn >= 0)
		{
			List<GuildData> pList = JCNetworkManager.Instance.m_lstGuildInfo[(int)EGUILDSUMMARY.E_JOIN];
			// Slot is used directly as the list index, so row order must match the order of the
			// E_JOIN list.
			strName = pList[m_nSelectSlot].m_GuildName;
			switch(Btn)
			{
				case 0:	// 자세한 정보
				{
					// The search and the GuildInfoUI open run at once, and both callbacks read the
					// E_SEARCH result. The UI callback hides the window while data is missing, and
					// a successful search response shows it and initializes it again.
					JCNetworkManager.Instance.SendSearchGuildReq(EGUILDSUMMARY.E_SEARCH, strName, JCCallbackFunc_SendSearchGuildReq);
					UIManager.Instance().AddUI("GuildInfoUI", UICallback_GuildInfoUI);
				}	break;
				case 1:	// 가입 취소
				{
					JCNetworkManager.Instance.SendCancelJoinGuildReq(strName, JCRecvFunc_SendCancelJoinGuildReq);
				}	break;
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Hides the new GuildInfoUI when there is no searched guild or no searched member data yet.
	/// Otherwise it initializes the window with both.
	/// </summary>
	public void UICallback_GuildInfoUI(UIBase pUi, int nSel)
	{
		if(JCNetworkManager.Instance.m_lstGuildInfo[(int)EGUILDSUMMARY.E_SEARCH].Count > 0)
		{
			m_pGuildInfoUI_Info = JCNetworkManager.Instance.m_lstGuildInfo[(int)EGUILDSUMMARY.E_SEARCH][0];
		}
		else
		{
			m_pGuildInfoUI_Info = null;
		}
		if(m_pGuildInfoUI_Info == null || JCNetworkManager.Instance.m_lstGuildUserData[(int)EGUILDMEMBER.E_SERCHUSER].Count <= 0)
		{
			pUi.SetActive(false);
			return;
		}
		((GuildInfoUI)pUi).Init(EGuildNone.E_GuildNoneCnt, m_pGuildInfoUI_Info, JCNetworkManager.Instance.m_lstGuildUserData[(int)EGUILDMEMBER.E_SERCHUSER]);
	}
	/// <summary>
	/// On a failed search it removes GuildInfoUI if present. On success it shows and initializes
	/// the window only when a search result exists.
	/// </summary>
	public void JCCallbackFunc_SendSearchGuildReq(short sError)
	{
		GuildInfoUI pUi = (GuildInfoUI)UIManager.Instance().GetUI("GuildInfoUI");

		if(sError != (short)(ENetError.NO_ERROR))
		{
			if(pUi != null)
			{
				UIManager.Instance().RemoveUI("GuildInfoUI");
			}
			return;
		}
		
		if(JCNetworkManager.Instance.m_lstGuildInfo[(int)EGUILDSUMMARY.E_SEARCH].Count > 0)
		{
			m_pGuildInfoUI_Info = JCNetworkManager.Instance.m_lstGuildInfo[(int)EGUILDSUMMARY.E_SEARCH][0];
		}
		else
		{
			m_pGuildInfoUI_Info = null;
		}
		
		if(pUi != null)
		{
			if(m_pGuildInfoUI_Info != null)
			{
				pUi.SetActive(true);
				pUi.Init(EGuildNone.E_GuildNoneCnt, m_pGuildInfoUI_Info, JCNetworkManager.Instance.m_lstGuildUserData[(int)EGUILDMEMBER.E_SERCHUSER]);
			}
		}
	}

	/// <summary>
	/// On success it removes the selected entry from the shared E_JOIN list, checking the bounds
	/// first, and flags a full row rebuild for the next Update.
	/// </summary>
	public void JCRecvFunc_SendCancelJoinGuildReq(short sError)
	{
		if(sError != (short)(ENetError.NO_ERROR))
		{
			return;
		}
		
		List<GuildData> pList = JCNetworkManager.Instance.m_lstGuildInfo[(int)EGUILDSUMMARY.E_JOIN];

		if(m_nSelectSlot >= 0 && m_nSelectSlot < pList.Count)
		{
			pList.RemoveAt(m_nSelectSlot);
		}
		m_bDelSel = true;
	}
}

/// <summary>
/// Lists users invited to the guild from the E_INVITEUSER slot of m_lstGuildUserData, with hero
/// icons from "unit/icon_" and a visit button and a cancel button per row.
/// </summary>
public class GuildInvitePanel
{
	private GameObject m_pParent = null;
	private DragPanel  m_pDragPanel = null;
	private int m_nSelectSlot = 0;

	bool m_bReposition = false;
	bool m_bDelSel = false;

	public GuildInvitePanel()
	{
	}

	public void Create(GameObject pParent)
	{
		m_pParent = pParent;
		if(m_pParent == null)
			return;

		Transform[] pChild = m_pParent.GetComponentsInChildren<Transform>(true);
		foreach(Transform tr in pChild)
		{
			switch(tr.name)
			{
				case "GuildInvitePanel":
				{
					m_pDragPanel = new DragPanel();
					m_pDragPanel.Create(tr.gameObject);
					m_pDragPanel.SettingButtonCnt(2);
					m_pDragPanel.SettingIconCnt(1, "HeroIcon");
					m_pDragPanel.SetIconName("unit/icon_");
					m_pDragPanel.SettingButtonInfo(0, "VisitButton");
					m_pDragPanel.SettingButtonInfo(1, "CancelButton");

					m_pDragPanel.ResetUICount(0, true);
				}	break;
			}
		}
	}

	public void Init()
	{
		m_bReposition = true;
	}

	public bool Update()
	{
		DragPanel drag = m_pDragPanel;

		List<GuildMemberData> listUser = JCNetworkManager.Instance.m_lstGuildUserData[(int)EGUILDMEMBER.E_INVITEUSER];
		// A null list skips everything, drag.Update included.
		if(listUser == null)
		{
			return true;
		}

		if(m_bDelSel == true)
		{
			drag.ResetUICount(listUser.Count, true);
			
			for(int i = 0; i < drag.GetPanelCount(); ++i)
			{
				drag.GetItem(i).bSettingUI = false;
			}
			m_bDelSel = false;
		}

		if(drag.GetPanelCount() < listUser.Count)
		{
			drag.ResetUICount(listUser.Count, true);
			drag.Refresh(m_bReposition);	
			m_bReposition = false;
		}

		PanelItemInfo pItem = null;

		for(int i = 0; i < listUser.Count; ++i)
		{
			pItem = drag.GetItem(i);

			
			// This panel checks the item's own pHideObj, while the other panels check the one from
			// GetPanel(i).
			if(m_pDragPanel.IsClipIn(pItem.pPanelRootObj) && pItem.pHideObj.gameObject.activeSelf && pItem.bSettingUI == false)
			{
				GuildMemberData pUserInfo = listUser[i];
				if(GuildUI.Instance() != null)
				{
					// Row content is filled by GuildUI.SettingMemberInfo using the ELEVEL
					// arrangement, and only when a GuildUI instance exists.
					GuildUI.Instance().SettingMemberInfo(pItem, pUserInfo, EGUILDMEMBER_ARRAYAL.ELEVEL);
				}
				pItem.bSettingUI = true;
			}
		}

		drag.Update();

		return true;
	}

	public void Update_Texture()
	{
		if(m_pDragPanel != null)
		{
			m_pDragPanel.UpdateAll(true);
		}
	}

	/// <summary>
	/// Row buttons store the clicked member in GuildUI.m_pSelectMember before sending a request.
	/// The method still returns false afterwards, and GuildPopupUI then compares the name with
	/// CloseButton.
	/// </summary>
	public bool OnClick(GameObject gs)
	{
		if(gs.name == "RefreshButton")
		{
			m_pDragPanel.ResetUICount(0, true);
			m_bReposition = true;
			if(GuildUI.Instance() != null)
			{
				GuildUI.Instance().RefreshUserInfo(EGUILDMEMBER.E_INVITEUSER);
			}
			return true;
		}
		
		DragPanel drag = m_pDragPanel;
		int Slot = -1, Btn = -1;
		string strName = string.Empty;
		drag.GetButtonByGO(gs, out Slot, out Btn);
		
		if(Btn >= 0)
		{
			m_nSelectSlot = Slot;
			List<GuildMemberData> pList = JCNetworkManager.Instance.m_lstGuildUserData[(int)EGUILDMEMBER.E_INVITEUSER];
			if(GuildUI.Instance() != null)
			{
				GuildUI.Instance().m_pSelectMember = pList[Slot];
			}
			strName = pList[Slot].m_NickName;
			switch(Btn)
			{
				case 0:	// 정보 보기
				{
					JCNetworkManager.Instance.SendUserVisiteReq(strName, JCRecvFunc_SendUserVisiteReq);
				}	break;
				case 1:	// 초대 취소
				{
					// Sends a manage-member request with code 3 for the nickname, and
					// JCRecvFunc_CancelInvite handles the reply.
					JCNetworkManager.Instance.SendManageGuildMemberReq(3, strName, JCRecvFunc_CancelInvite);
				}	break;
			}
		}
		return false;
	}

	/// <summary>
	/// Opens VisitUI only when the visit request succeeds.
	/// </summary>
	public void JCRecvFunc_SendUserVisiteReq(short sError)
	{
		if(sError != (short)(ENetError.NO_ERROR))
		{
			return;
		}
		UIManager.Instance().AddUI("VisitUI");
	}

	/// <summary>
	/// Finds the entry by the nickname of GuildUI.m_pSelectMember rather than by the stored slot,
	/// and removes only the first match. With no match nothing is removed, but the rebuild flag is
	/// still set.
	/// </summary>
	public void JCRecvFunc_CancelInvite(short sError)
	{
		if(sError != (short)(ENetError.NO_ERROR))
		{
			return;
		}

		List<GuildMemberData> pList = JCNetworkManager.Instance.m_lstGuildUserData[(int)EGUILDMEMBER.E_INVITEUSER];

		int indx= -1;
		for(int i = 0; i < pList.Count; i++)
		{
			if(GuildUI.Instance() != null)
			{
				if(pList[i].m_NickName == GuildUI.Instance().m_pSelectMember.m_NickName)
				{
					indx = i;
					break;
				}
			}
		}

		if(indx >= 0)
			pList.RemoveAt(indx);

		m_bDelSel = true;
	}
}

/// <summary>
/// The popup that owns the four panels, shows one at a time and removes itself a few updates after
/// being closed.
/// </summary>
public class GuildPopupUI : UIBase 
{
	public GuildInvitePanel 		m_pGuildInvitePanel = null;
	public GuildJoinListPanel		m_pGuildJoinListPanel = null;
	public GuildWarRankingPanel		m_pGuildWarRankingPanel = null;
	public GuildRecordPanel			m_pGuildRecordPanel = null;

	/// <summary>
	/// Slots 0 to 3 hold the invite, join, ranking and record panels. Init compares each slot with
	/// (int)m_ePanelIdx, so the enum's values for these panels must follow this order.
	/// </summary>
	GameObject[] m_pPanel = new GameObject[4];

	EGuildPopupUI m_ePanelIdx = EGuildPopupUI.ENONE;

	/// <summary>
	/// 0 while open. CloseUI or CloseButton sets it to 5, and Update counts it down.
	/// </summary>
	int m_nRemoveCount = 0;

	public GuildPopupUI()
	{
	}

	/// <summary>
	/// After base.Create, it builds each panel object from the UIPanel of the matching name. Panels
	/// whose UIPanel is not found stay null.
	/// </summary>
	public override void Create ()
	{
		base.Create ();

		if(m_pParent == null)
			return;

		UIPanel[] pChild = m_pParent.GetComponentsInChildren<UIPanel>(true);
		foreach(UIPanel pPanel in pChild)
		{
			switch(pPanel.name)
			{
				case "GuildInvitePanel":
				{
					m_pPanel[0] = pPanel.transform.gameObject;
					m_pGuildInvitePanel = new GuildInvitePanel();
					m_pGuildInvitePanel.Create(m_pPanel[0]);
				}	break;
				case "GuildJoinListPanel":
				{
					m_pPanel[1] = pPanel.transform.gameObject;
					m_pGuildJoinListPanel = new GuildJoinListPanel();
					m_pGuildJoinListPanel.Create(m_pPanel[1]);
				}	break;
				case "GuildRankingPanel":
				{
					m_pPanel[2] = pPanel.transform.gameObject;
					m_pGuildWarRankingPanel = new GuildWarRankingPanel();
					m_pGuildWarRankingPanel.Create(m_pPanel[2]);
				}	break;
				case "GuildRecordPanel":
				{
					m_pPanel[3] = pPanel.transform.gameObject;
					m_pGuildRecordPanel = new GuildRecordPanel();
					m_pGuildRecordPanel.Create(m_pPanel[3]);
				}	break;
			}
		}
	}

	/// <summary>
	/// Calls SetActive on all four slots, so Create must have found every panel. Only the chosen
	/// panel's Init runs.
	/// </summary>
	public void Init(EGuildPopupUI ePanelIdx)
	{
		m_ePanelIdx = ePanelIdx;
		for(int i = 0; i < 4; i++)
		{
			if(i == (int)(m_ePanelIdx))
			{
				m_pPanel[i].SetActive(true);
			}
			else
			{
				m_pPanel[i].SetActive(false);
			}
		}

		switch(m_ePanelIdx)
		{
			case EGuildPopupUI.E_GuildInvitePanel:
			{
				m_pGuildInvitePanel.Init();
			}	break;
			case EGuildPopupUI.E_GuildJoinListPanel:
			{
				m_pGuildJoinListPanel.Init();
			}	break;
			case EGuildPopupUI.E_GuildWarRankingPanel:
			{
				m_pGuildWarRankingPanel.Init();
			}	break;
			case EGuildPopupUI.E_GuildRecordPanel:
			{
				m_pGuildRecordPanel.Init();
			}	break;
		}
	}

	/// <summary>
	/// Showing the popup again reruns the texture update of the current panel.
	/// </summary>
	public override void SetActive(bool bActive)
	{
		base.SetActive(bActive);
		if(bActive)
		{
			switch(m_ePanelIdx)
			{
				case EGuildPopupUI.E_GuildInvitePanel:
				{
					m_pGuildInvitePanel.Update_Texture();
				}	break;
				case EGuildPopupUI.E_GuildJoinListPanel:
				{
					m_pGuildJoinListPanel.Update_Texture();
				}	break;
				case EGuildPopupUI.E_GuildWarRankingPanel:
				{
					m_pGuildWarRankingPanel.Update_Texture();
				}	break;
				case EGuildPopupUI.E_GuildRecordPanel:
				{
					m_pGuildRecordPanel.Update_Texture();
				}	break;
			}
		}
	}

	/// <summary>
	/// From 5, calls one to four only count down, and the fifth call removes the popup and returns
	/// false. Otherwise it returns the current panel's result, which those shown here always return
	/// as true.
	/// </summary>
	public override bool Update()
	{
		if(m_nRemoveCount > 0)
		{
			m_nRemoveCount--;
			if(m_nRemoveCount <= 0)
			{
				UIManager.Instance().RemoveUI("GuildPopupUI");
				return false;
			}
		}
		switch(m_ePanelIdx)
		{
			case EGuildPopupUI.E_GuildInvitePanel:
			{
				return m_pGuildInvitePanel.Update();
			}
			case EGuildPopupUI.E_GuildJoinListPanel:
			{
				return m_pGuildJoinListPanel.Update();
			}
			case EGuildPopupUI.E_GuildWarRankingPanel:
			{
				return m_pGuildWarRankingPanel.Update();
			}
			case EGuildPopupUI.E_GuildRecordPanel:
			{
				return m_pGuildRecordPanel.Update();
			}
		}
		return true;
	}
	/// <summary>
	/// A second close during the countdown returns true without restarting it or calling
	/// base.CloseUI again.
	/// </summary>
	public override bool CloseUI()
	{
		if(m_nRemoveCount > 0)
		{
			return true;
		}
		m_nRemoveCount = 5;
		return base.CloseUI();
	}

	/// <summary>
	/// Clicks are ignored while closing. The current panel handles the click first, and CloseButton
	/// is checked only when that panel returns false.
	/// </summary>
	public override void OnClick(GameObject gs)
	{
		if(m_nRemoveCount > 0)
		{
			return;
		}
		switch(m_ePanelIdx)
		{
			case EGuildPopupUI.E_GuildInvitePanel:
			{
				if(m_pGuildInvitePanel.OnClick(gs) == true)
				{
					return;
				}
			}	break;
			case EGuildPopupUI.E_GuildJoinListPanel:
			{
				if(m_pGuildJoinListPanel.OnClick(gs) == true)
				{
					return;
				}
			}	break;
			case EGuildPopupUI.E_GuildWarRankingPanel:
			{
				if(m_pGuildWarRankingPanel.OnClick(gs) == true)
				{
					return;
				}
			}	break;
			case EGuildPopupUI.E_GuildRecordPanel:
			{
				if(m_pGuildRecordPanel.OnClick(gs) == true)
				{
					return;
				}
			}	break;
		}

		if(gs.name == "CloseButton")
		{
			// Starts the same countdown as CloseUI but does not call base.CloseUI.
			m_nRemoveCount = 5;
			return;
		}
	}
}
