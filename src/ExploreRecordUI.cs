/*
 * Lists explore battle records in a scrolling DragPanel, fills rows lazily, and asks the server
 * for more pages as the last row is reached. Callback_SendExploreBattleRecordReq appends each
 * reply's records to m_lstRecord and sets the page limit. Update then grows the panel to the list
 * length, fills rows that are clipped in, visible and not yet set, and requests the next page. A
 * PartyButton click asks for that record's detail, and on success opens ArenaPartyUI placed at the
 * row's button. Closing counts down five Update calls before removal.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;

public class ExploreRecordUI : UIBase
{
	private DragPanel m_pDragPanel = null;
	private List<EXPLORE_BATTLERECORD> m_lstRecord = new List<EXPLORE_BATTLERECORD>();
	private int m_nPage = 0;
	/// <summary>
	/// Upper bound for paging. A reply with records raises it to one past the current page, and an
	/// empty reply sets it to the current page, which stops further requests.
	/// </summary>
	private int m_TotalPage = 1;
	private bool m_bReposition = false;
	private int m_nRemoveCount = 0;
	/// <summary>
	/// Slot of the record whose detail was requested. RecvExploreDetail passes it to ArenaPartyUI
	/// as the selection, and OnArenaPartyUI uses it to find the row and the record.
	/// </summary>
	private int m_iSelRecord = 0;

	public ExploreRecordUI()
	{
	}

	public override void Create()
	{
		base.Create();
		
		if(m_pParent==null)
			return;

		UnityEngine.Transform[] pParents = m_pParent.GetComponentsInChildren<UnityEngine.Transform>(true);
		
		foreach(UnityEngine.Transform pParent in pParents)
		{
			switch(pParent.name)
			{
			case "RecordPanel":
				m_pDragPanel = new DragPanel();
				m_pDragPanel.Create(pParent.gameObject);
				
				// Each row gets two buttons and one icon named ItemCard. The panel starts with
				// zero rows and grows in Update.
				m_pDragPanel.SettingButtonCnt(2);
				m_pDragPanel.SettingIconCnt(1, "ItemCard");
				m_pDragPanel.SettingButtonInfo(0, "PartyButton");
				m_pDragPanel.SettingButtonInfo(1, "RevengeButton");
				m_pDragPanel.ResetUICount(0, true);
				m_pDragPanel.SetIconName("unit/icon_");
				break;
			}
		}
		m_bReposition = true;
	}
	
	public void Init()
	{
		// Page 1 with a limit of 2 lets Update ask for page 2 once the last row is filled.
		m_nPage = 1;
		m_TotalPage = 2;
		m_bReposition = true;
	}


	public override void OnClick(GameObject gs)
	{
		if(m_nRemoveCount > 0)
			return;

		if(gs.name == "CloseButton")
		{
			m_nRemoveCount = 5;
		}
		else
		{
			int nSlot, nButton;
			// The slot returned for the clicked object indexes m_lstRecord directly. Only
			// PartyButton acts here.
			if(m_pDragPanel.GetButtonByGO(gs, out nSlot, out nButton))
			{
				if(gs.name == "PartyButton")
				{
					m_iSelRecord = nSlot;
					JCNetworkManager.Instance.SendExploreBattleRecordDetailReq(new JCCallbackFunc(RecvExploreDetail), m_lstRecord[nSlot].m_RecordIndex);
				}
			}
		}
	
		base.OnClick(gs);
	}

	public void RecvExploreDetail(short sError) 
	{ 
		if(sError != (short)0) return;
		// Runs only on error code 0. The detail is read later from
		// m_pExploreMyData.m_RecordDetail.
		UIManager.Instance().AddUI("ArenaPartyUI", new UICallback(OnArenaPartyUI), m_iSelRecord);
		
	}
	
	public void OnArenaPartyUI(UIBase pUI, int iSel)
	{
		if(pUI == null) return;
		ArenaPartyUI pArenaPartyUI = pUI as ArenaPartyUI;
		PanelItemInfo pItem = m_pDragPanel.GetPanel(iSel);
		if(pItem == null || pArenaPartyUI == null) { UIManager.Instance().RemoveUI(pUI.m_strUIPanelName); return; }
		
		Vector3 vButtonPos = GetUIPos(pItem.pButtons[0].gameObject, "RecordPanel");
		// The y of the button position is negated before it goes to SetPanelPosition.
		vButtonPos = new Vector3(vButtonPos.x, -vButtonPos.y, vButtonPos.z);
		pArenaPartyUI.SetPanelPosition(true, JCNetworkManager.Instance.m_pExploreMyData.m_RecordDetail, m_lstRecord[iSel].m_NickName, m_lstRecord[iSel].m_Level, vButtonPos);
	}

	public override bool Update()
	{
		//리포지션
		if(m_pDragPanel.GetPanelCount() < m_lstRecord.Count)
		{
			// Rebuilds only when the list has outgrown the rows, taking the current page from the
			// last reply. m_bReposition is cleared here, so only the first rebuild after Create or
			// Init passes true to Refresh.
			m_nPage = JCNetworkManager.Instance.m_pExploreRecord.m_Page;

			m_pDragPanel.ResetUICount(m_lstRecord.Count, true);
			m_pDragPanel.Refresh(m_bReposition);

			m_bReposition = false;
		}

		bool bNextReq = false;
		PanelItemInfo pItem = null;

		for(int i=0; i<m_lstRecord.Count; i++)
		{
			pItem = m_pDragPanel.GetItem(i);
			
			if(m_pDragPanel.IsClipIn(pItem.pPanelRootObj) && m_pDragPanel.GetPanel(i).pHideObj.gameObject.activeSelf && !pItem.bSettingUI)
			{
				EXPLORE_BATTLERECORD pPilotInfo = m_lstRecord[i];
				
				SettingUserInfo(pItem, pPilotInfo, i);
				
				pItem.bSettingUI = true;
					
				// Filled rows set bSettingUI, so the last row triggers a request only in the frame
				// it is first filled.
				if(i == m_lstRecord.Count-1)
				{
					bNextReq = true;
				}
			}
		}
		
		// Requests stop at page 5. For example, with m_nPage 2 and m_TotalPage 3, filling the last
		// row sends page 3.
		if(m_nPage < m_TotalPage && bNextReq && m_nPage < 5)
		{
			m_nPage++;
			JCNetworkManager.Instance.SendExploreBattleRecordReq(m_nPage, new JCCallbackFunc(Callback_SendExploreBattleRecordReq));
		}
		
		m_pDragPanel.Update();
		
		if(m_nRemoveCount > 0)
		{
			m_nRemoveCount--;

			if(m_nRemoveCount <= 0)
			{
				UIManager.Instance().RemoveUI("ExploreRecordUI");
				return false;
			}
		}

		return base.Update();
	}

	public void Update_Texture()
	{
		if (m_pDragPanel != null)
		{
			m_pDragPanel.UpdateAll(true);
		}
	}

	public void Callback_SendExploreBattleRecordReq(short sError)
	{
		if(sError != (short)0)
			return;

		if(JCNetworkManager.Instance.m_pExploreRecord == null)
			return;
		
		// For example, after page 3 is requested, a reply with 10 records sets the limit to 4,
		// while an empty reply sets it to 3.
		if(JCNetworkManager.Instance.m_pExploreRecord.m_DataCount > 0)
			m_TotalPage = m_nPage+1;
		else
			m_TotalPage = m_nPage;
		
		for(int i=0; i<JCNetworkManager.Instance.m_pExploreRecord.m_DataCount; i++)
		{
			// Each record is appended, so a reply's records keep their order below all older ones.
			m_lstRecord.Add(JCNetworkManager.Instance.m_pExploreRecord.m_BattleRecord[i]);
		}
	}
	
	public void SettingUserInfo(PanelItemInfo pItem, EXPLORE_BATTLERECORD pUserInfo, int idx)
	{
		if(pItem == null)
			return;

		UITexture[] pTextures = pItem.pPanelRootObj.GetComponentsInChildren<UITexture>(true);
		UITextureInfo pTexInfo = null;
		CharacterData pCharData = DataManager.Instance().GetCharacterData(pUserInfo.m_LeaderSlot.m_TID);
		int nEvoStep = 1;
		
		for(int i=0; i<pTextures.Length; i++)
		{
			if(pTextures[i].name == "ItemCard")
			{
				// The icon ID is iIconID times 10 plus an evolution step fixed at 1, in four
				// digits. For example, iIconID 12 gives "unit/icon_0121". A missing texture hides
				// the card.
				pTexInfo = UIManager.Instance().GetUITex(string.Format("unit/icon_{0:0000}", pCharData.iIconID*10+nEvoStep));
				if(pTexInfo != null)
				{
					pTextures[i].SetCustomTexture(pTexInfo);
					
					// Only the first successful load is stored in the row's icon slot 0.
					if(!pItem.bIconLoad[0])
					{
						pItem.bIconLoad[0] = true;
						pItem.iIconID[0] = pCharData.iIconID*10+nEvoStep;
						pItem.pIconTexture[0] = pTextures[i];
					}
				}
				else
				{
					pTextures[i].gameObject.SetActive(false);
				}
			}
		}

		int nBattlePower = pUserInfo.m_BattlePower;
		string value = null;
		UILabel[] pLabels = pItem.pPanelRootObj.GetComponentsInChildren<UILabel>(true);
		
		foreach(UILabel pLabel in pLabels)
		{
			switch (pLabel.name)
			{
			case "UserLabel":
				pLabel.text = DataManager.Instance().GetGameText("Word_LV") + pUserInfo.m_Level + " " + pUserInfo.m_NickName;
				break;
			case "TimeLabel":
				value = DataManager.Instance().GetGameText("ExploreRecordUI_LastAtk");
				// Localised texts that come back empty fall back to built-in format strings. The
				// {0} is filled with the battle time or the plunder amount.
				if(string.IsNullOrEmpty(value))
					value = "LastAtk {0}";
				pLabel.text = string.Format(value, DataManager.Instance().GetLastLoingTime(pUserInfo.m_BattleTime));
				break;
			case "LoseLabel":
				// Result 0 shows the victory sprite and the not-stolen text. Results 1 to 3 show
				// defeat and the plunder, and 2 and 3 also show the revenge success or fail label.
				if(pUserInfo.m_BattleResult == 0)
				{
					value = DataManager.Instance().GetGameText("ExploreRecordUI_NonStolenValue");
					pLabel.text = value;
				}
				else
				{
					value = DataManager.Instance().GetGameText("ExploreRecordUI_StolenValue");
					if(string.IsNullOrEmpty(value))
						value = "{0} [f83535]Stolen";
					pLabel.text = string.Format(value, pUserInfo.m_PlunderQuantity);
				}
				break;
			case "RevengeLabel":
				if(pUserInfo.m_BattleResult == 2)
				{
					pLabel.gameObject.SetActive(true);
					value = DataManager.Instance().GetGameText("ExploreRecordUI_RevengeSuccess");
					if(string.IsNullOrEmpty(value))
						value = "복수 성공";
					pLabel.text = value;
				}
				else if(pUserInfo.m_BattleResult == 3)
				{
					pLabel.gameObject.SetActive(true);
					value = DataManager.Instance().GetGameText("ExploreRecordUI_RevengeFail");
					if(string.IsNullOrEmpty(value))
						value = "복수 실패";
					pLabel.text = value;
				}
				else
				{
					pLabel.gameObject.SetActive(false);
				}
				break;
		    case "PowerLabel":
				pLabel.text = "" + nBattlePower;
				break;
			}
		}
		
		UISprite[] pSprites = pItem.pPanelRootObj.GetComponentsInChildren<UISprite>(true);
		foreach(UISprite pSprite in pSprites)
		{
			switch(pSprite.name)
			{
			case "RewardImg":
				// Plunder type 1 shows the gold icon, and every other value shows the potion icon.
				if(pUserInfo.m_PlunderType ==  1)
				{
					pSprite.spriteName = "GoldIcon";
				}
				else
				{
					pSprite.spriteName = "PotionIcon";
				}
				break;
			case "VictorySprite":
				if(pUserInfo.m_BattleResult == 0)
				{
					pSprite.gameObject.SetActive(true);
				}
				else
				{
					pSprite.gameObject.SetActive(false);
				}
				break;
			case "DefeatSprite":
				if(pUserInfo.m_BattleResult == 1 || pUserInfo.m_BattleResult == 2 || pUserInfo.m_BattleResult == 3)
				{
					pSprite.gameObject.SetActive(true);
				}
				else
				{
					pSprite.gameObject.SetActive(false);
				}
				break;
			}
		}

		pItem.bSettingUI = true;
	}

	public override bool CloseUI()
	{
		if(m_nRemoveCount > 0)
			return true;

		// Same five-frame countdown as the close button, started only once.
		m_nRemoveCount = 5;
		return base.CloseUI();
	}
	
	
}
