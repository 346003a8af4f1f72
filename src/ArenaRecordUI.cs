/*
 * Shows the player's arena battle history in a DragPanel, one row per record held in the network
 * manager's arena info, with opponent, power, elapsed time and rank change. Pressing a row's party
 * button stores the row index and requests that battle's detail. On success an ArenaPartyUI is
 * added with the index as its selection, and OnArenaPartyUI places the popup beside the row. Each
 * frame Update rewrites the time labels saved by SetRecordInfo, so MakeUserRecordPanel must run
 * before Update to size m_pTimeLabels to the record count.
 */
using UnityEngine;

public class ArenaRecordUI : UIBase
{
	protected DragPanel m_pAreaRecordPanel;
	
	/// <summary>
	/// Row whose detail was last requested; passed through AddUI back into OnArenaPartyUI as iSel.
	/// </summary>
	protected int m_iSelRecord = 0;
	
	/// <summary>
	/// One slot per record row, filled by SetRecordInfo and read by Update; rebuilt on every
	/// MakeUserRecordPanel.
	/// </summary>
	protected UILabel[] m_pTimeLabels;
		
	public ArenaRecordUI()
	{
		
	}
	
	public override void Create()
	{
		base.Create();
	}
	
	public override void OnClick(GameObject gs)
	{
		if (gs.name == "CloseButton")
		{
			CloseUI();
		}
		else
		{
			int iIndex;
			int iButtonIndex;
			if (m_pAreaRecordPanel.GetButtonByGO(gs, out iIndex, out iButtonIndex) )
			{	
				// Button 0 is PartyButton; button 1 is given no name and does nothing here.
				switch(iButtonIndex)
				{
					case 0:
						{
							m_iSelRecord = iIndex;
							JCNetworkManager.Instance.SendArenaRecordDetailReq(new JCCallbackFunc(RecvArenaRecodDetail), 
							JCNetworkManager.Instance.m_pArenaInfo.m_pRecordData[m_iSelRecord].m_ArenaIndex);
						}
						break;
					case 1:
						{
						}
						break;
		
				}
			}	
		}
	}
	
	public void RecvArenaRecodDetail(short sError)
	{
		if (sError != (short)PACKET_ERROR.PACKET_NO_ERROR)
		{
			return;
		}

		// Passing m_iSelRecord to the callback places the popup next to the row that was clicked.
		UIManager.Instance().AddUI("ArenaPartyUI", new UICallback(OnArenaPartyUI), m_iSelRecord);		
	}
	public void OnArenaPartyUI(UIBase pUI, int iSel)
	{
		if (pUI == null)
		{
			return;
		}
		ArenaPartyUI pPartyUI = pUI as ArenaPartyUI;		
		
		PanelItemInfo pPanel = m_pAreaRecordPanel.GetPanel(iSel);		
	
		if (pPanel == null || pPartyUI == null)
		{
			UIManager.Instance().RemoveUI(pUI.m_strUIPanelName);		
			return;
		}
		
		// The popup's left panel moves to the row's RecordPanel position with y negated; its hero
		// icons come from the received arena detail.
		Vector3 vPos = GetUIPos(pPanel.pButtons[0].gameObject, "RecordPanel");
		vPos = new Vector3(vPos.x, -vPos.y, vPos.z);
		pPartyUI.SetPanelPosition(true, JCNetworkManager.Instance.m_pArenaInfo.m_pRecordData[iSel], vPos);
	}
	
	public override bool Update()
	{
		int iCount = JCNetworkManager.Instance.m_pArenaInfo.m_RecordCount;
		long lNowTicks = JCNetworkManager.Instance.GetNowTicks();
		
		int i = 0;
		for (i = 0 ; i < iCount ; ++i)
		{
			if (m_pTimeLabels[i] != null)
			{
				// Elapsed time is now minus the moment the records were received, plus the
				// record's stored battle time, so the text keeps advancing without another
				// request; e.g. now 500, received at 470 and battle time 100 gives 130 ticks.
				long lTimeData = lNowTicks - JCNetworkManager.Instance.m_pArenaInfo.m_iRecordRecvTime + 
									JCNetworkManager.Instance.m_pArenaInfo.m_pRecordData[i].m_BattleTime;
					 							
				m_pTimeLabels[i].text = DataManager.Instance().GetTimeText(lTimeData);
			}
		}
		
		return true;
	}
	
	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("ArenaRecordUI");
		return true;
	}
	
	public void MakeUserRecordPanel()
	{		
		if (m_pAreaRecordPanel == null)
		{
			m_pAreaRecordPanel = new DragPanel();
			m_pAreaRecordPanel.Create(m_pParent);			
			// Two buttons per row; only the first is given a name, PartyButton.
			m_pAreaRecordPanel.SettingButtonCnt(2);
			m_pAreaRecordPanel.SettingButtonInfo(0, "PartyButton");
		}
		
		int iCount = JCNetworkManager.Instance.m_pArenaInfo.m_RecordCount;


		m_pAreaRecordPanel.ResetUICount(iCount, true);
		PanelItemInfo pInfo = null;
	
		// Reallocated on each build so its length matches the record count.
		m_pTimeLabels = new UILabel[iCount];
		
		int i = 0;
		for (i = 0 ; i < iCount ; ++i)
		{
			pInfo = m_pAreaRecordPanel.GetPanel(i);
			if (pInfo == null) continue;
			// Rows are indexed from 0, and the same index selects the time-label slot.
			SetRecordInfo(pInfo.pPanelRootObj, JCNetworkManager.Instance.m_pArenaInfo.m_pRecordData[i], i);	 			
		}
		
		m_pAreaRecordPanel.Refresh(true);
	}
	
	public void SetRecordInfo(GameObject pRootObj, ARENA_RECORD_DATA pData, int iCount)
	{
		if (pRootObj == null ) return;
		
		// 점수
		UILabel[] pLabels;
		
		pLabels = pRootObj.GetComponentsInChildren<UILabel>(true);
		
		int i = 0;
		for (i = 0 ; i < pLabels.Length ; ++i)
		{	
			if (pLabels[i].name == "PowerLabel" )
			{
				pLabels[i].text = pData.m_BattlePower.ToString();
			}
			else if (pLabels[i].name == "UserLabel" )
			{ 
				pLabels[i].text = DataManager.Instance().GetGameText("Word_LV") + pData.m_UserLevel + " " + pData.m_NickName;
			}
			else if (pLabels[i].name == "TimeLabel" )
			{
				long lNowTicks = JCNetworkManager.Instance.GetNowTicks();
				long lTimeData = lNowTicks + (lNowTicks - JCNetworkManager.Instance.m_pArenaInfo.m_iRecordRecvTime) + 
									pData.m_BattleTime;
				
				pLabels[i].text = DataManager.Instance().GetRemainTimeString(lTimeData);
				m_pTimeLabels[iCount] = pLabels[i];
			}
			else if (pLabels[i].name == "VictoryLabel" )
			{
				// A rank change of 0 shows the stay text whatever the result; otherwise m_Win of 1
				// shows a green up arrow and any other value a red down arrow, each followed by
				// the change amount.
				if (pData.m_ModifyRank == 0)
				{
					//3. 랭킹유지
					pLabels[i].text = "[ffffff]"+DataManager.Instance().GetGameText("ArenaRankingStay");
				}
				else if (pData.m_Win == 1)
				{
					// 1. 랭킹상승
					pLabels[i].text = "[88f513]▲" + pData.m_ModifyRank.ToString();
				}
				else
				{
					// 1. 랭킹하락
					pLabels[i].text = "[f83535]▼" + pData.m_ModifyRank.ToString();
				}
			}
		}   
		
		UITexture[] allTextures = pRootObj.GetComponentsInChildren<UITexture>(true);		
		for (i = 0 ; i < allTextures.Length ; ++i)
		{
			if (allTextures[i].name == "ItemCard" )
			{
				// Hidden first so a missing leader or icon leaves the card off.
				allTextures[i].gameObject.SetActive(false);	
				CharacterData pHeroData = DataManager.Instance().GetCharacterData(pData.m_LeaderSlot.m_TID);
				
				if (pHeroData == null) continue;
				
				UITextureInfo uiTex = UIManager.Instance().GetUITex(GetIconPath(pHeroData.iIconID));
				if (uiTex != null)
				{
		            allTextures[i].SetCustomTexture(uiTex);
		            allTextures[i].gameObject.SetActive(true);
				}
	 		}
	 	}
	 	
	 	UISprite[] allSprites = pRootObj.GetComponentsInChildren<UISprite>(true);
	 	for (i = 0 ; i < allSprites.Length ; ++i)
	 	{
	 		if (allSprites[i].name == "DefeatSprite")
	 		{
	 			// Each sprite is shown only for its own value, so any m_Win other than 1 or 2
	 			// hides both.
	 			if (pData.m_Win == 2) // 2 - 패배 / 1 - 승리
	 			{
	 				allSprites[i].gameObject.SetActive(true);
	 			}
	 			else 
	 			{
	 				allSprites[i].gameObject.SetActive(false);
	 			}	 			
	 		}
	 		else if (allSprites[i].name == "VictorySprite")
	 		{
	 			if (pData.m_Win == 1) // 2 - 패배 / 1 - 승리
	 			{
	 				allSprites[i].gameObject.SetActive(true);
	 			}
	 			else 
	 			{
	 				allSprites[i].gameObject.SetActive(false);
	 			}	 			
	 		}
	 	}
	}
}
