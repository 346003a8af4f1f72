/*
 * Lists the arena top-ranking players one page at a time in a DragPanel, with previous and next
 * buttons limited to pages 1 through 10. A page button sends a list request for the adjacent page
 * and records the direction in m_bNextPage. Only when OnRecvTopList gets a successful reply does
 * it move m_iPage, update both buttons and rebuild the rows from the network manager's top-rank
 * data. Clicking a row's visit button requests that player's profile and opens VisitUI on success.
 * SetActive(true) also rebuilds the list from the data already held.
 */
using UnityEngine;

public class ArenaRankingUI : UIBase
{
	protected DragPanel m_pAreaListPanel;
	
	protected UIButton m_PreviosButton;
	protected UIButton m_NextButton;
	
	/// <summary>
	/// Current page, starting at 1; only OnRecvTopList changes it, one step at a time.
	/// </summary>
	protected int m_iPage = 1;
	/// <summary>
	/// Direction of the pending request, read by OnRecvTopList to step m_iPage up or down.
	/// </summary>
	protected bool m_bNextPage = true;
	
	public ArenaRankingUI()
	{
		
	}
	
	public override void Create()
	{
		base.Create();

		UIButton[] allButton = m_pParent.GetComponentsInChildren<UIButton>(true);		
		int i = 0;
		
		for (i = 0 ; i < allButton.Length ; ++i)
		{
			if (allButton[i].name == "PreviousButton" )
			{
				m_PreviosButton = allButton[i];
				// Starts disabled because the list opens on page 1 and nothing comes before it.
				m_PreviosButton.EnableButton(false);
			}
			else if (allButton[i].name == "NextButton" )
			{
				m_NextButton = allButton[i];
			}
		}		
	}
	
	public override void OnClick(GameObject gs)
	{
		if (gs.name == "CloseButton")
		{
			CloseUI();
		}
		else
		if (gs.name == "PreviousButton")
		{
			if (m_iPage <= 1)
			{
				return;
			}
			
			// The page number is not changed here, so a failed reply leaves the page as it was.
			m_bNextPage = false;
			
			// 목록 요청.
			JCNetworkManager.Instance.SendArenaTopRankListReq(new JCCallbackFunc(OnRecvTopList), m_iPage-1);
			return;
		}
		else
		if (gs.name == "NextButton")
		{
			if (m_iPage >= 10)
			{
				return;
			}

			m_bNextPage = true;
			
			// 목록 요청.
			JCNetworkManager.Instance.SendArenaTopRankListReq(new JCCallbackFunc(OnRecvTopList), m_iPage+1);
			return;
		}
		else
		{
			int iIndex;
			int iButtonIndex;
			// Any other clicked object is matched against the row buttons; iIndex is the row,
			// which indexes the top-rank array directly.
			if (m_pAreaListPanel.GetButtonByGO(gs, out iIndex, out iButtonIndex) )
			{	
				string userNickName = JCNetworkManager.Instance.m_pArenaInfo.m_pTopRankListData[iIndex].m_NickName;
				JCNetworkManager.Instance.SendUserVisiteReq(userNickName, new JCCallbackFunc(OnFriendVisit));
			}	
		}
	}
	
	public void OnFriendVisit(short sError)
	{
		if (sError != (short)PACKET_ERROR.PACKET_NO_ERROR)
		{
			return;
		}
		
		UIManager.Instance().AddUI("VisitUI", new UICallback(OnFriendUI), 0);
	}
	
	public void OnFriendUI(UIBase pUI, int iSel)
	{

	}
	
	/// <summary>
	/// Places an ArenaPartyUI popup beside row iSel using its left panel, with the y of the row
	/// position negated. If the row or the popup is missing, the popup is removed at once.
	/// </summary>
	public void OnArenaPartyUI(UIBase pUI, int iSel)
	{
		if (pUI == null)
		{
			return;
		}
		
		ArenaPartyUI pPartyUI = pUI as ArenaPartyUI;		
		PanelItemInfo pPanel = m_pAreaListPanel.GetPanel(iSel);		
		
		if (pPanel == null || pPanel.pPanelRootObj == null || pPartyUI == null)
		{
			UIManager.Instance().RemoveUI(pUI.m_strUIPanelName);		
			return;
		}
		
		Vector3 vPos = GetUIPos(pPanel.pButtons[0].gameObject, "RecordPanel");
		vPos = new Vector3(vPos.x, -vPos.y, vPos.z);
		pPartyUI.SetPanelPosition(true, JCNetworkManager.Instance.m_pArenaInfo.m_pTopRankListData[iSel], vPos);
	}

	public override bool Update()
	{	
		return true;	
	}
	
	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("ArenaRankingUI");
		return true;
	}
	
	public void MakeUserListPanel()
	{
		// The DragPanel is built once, with one button per row named VisitButton, and reused on
		// later rebuilds.
		if (m_pAreaListPanel == null)
		{
			m_pAreaListPanel = new DragPanel();
			m_pAreaListPanel.Create(m_pParent);
			
			m_pAreaListPanel.SettingButtonCnt(1);
			m_pAreaListPanel.SettingButtonInfo(0, "VisitButton");
		}
		
		int iCount = JCNetworkManager.Instance.m_pArenaInfo.m_TopRankListCount;
		m_pAreaListPanel.ResetUICount(iCount, true);
		PanelItemInfo pInfo = null;
		
		int i = 0;
		for (i = 0 ; i < iCount ; ++i)
		{
			pInfo = m_pAreaListPanel.GetPanel(i);
			if (pInfo == null || pInfo.pPanelRootObj == null) continue;
			// Rows are numbered from 1 here, and SetListInfo turns that number into an absolute
			// rank.
			SetListInfo(pInfo.pPanelRootObj, JCNetworkManager.Instance.m_pArenaInfo.m_pTopRankListData[i], i+1);	 			
		}
		
		m_pAreaListPanel.Refresh(true);
	}
	
	/// <summary>
	/// Fills one row; iCount is the row's position on the page, starting at 1.
	/// </summary>
	public void SetListInfo(GameObject pRootObj, ARENA_USER_DATA pData, int iCount)
	{
		if (pRootObj == null ) return;
		
		// 점수
		UILabel[] pLabels;
		
		pLabels = pRootObj.GetComponentsInChildren<UILabel>(true);
		
		int i = 0;		
		for (i = 0 ; i < pLabels.Length ; ++i)
		{	
			if (pLabels[i].name == "ScoreLabel" )
			{
				pLabels[i].text = pData.m_ArenaScore.ToString() + DataManager.Instance().GetGameText("Point");
			}
			else if (pLabels[i].name == "PowerLabel" )
			{
				int j = 0;
				int iPower = 0;				
				// Power sums CalcPower over the five defence slots, skipping empty ones with TID
				// 0.
				for (j = 0 ; j < 5 ; ++j)
				{
					if (pData.m_DefenseSlot[j].m_TID == 0) continue;					
					iPower += DataManager.Instance().CalcPower(pData.m_DefenseSlot[j]);
				}				
				pLabels[i].text = iPower.ToString();
			}
			else if (pLabels[i].name == "UserLabel" )
			{ 
                pLabels[i].text = DataManager.Instance().GetGameText("Word_LV")+pData.m_UserLevel.ToString()+" "+pData.m_NickName;
			}
			else if (pLabels[i].name == "RecordLabel" )
			{
				pLabels[i].text = pData.m_WinCount + DataManager.Instance().GetGameText("Win") + " " + pData.m_LoseCount+DataManager.Instance().GetGameText("Lose");
			}
			else if (pLabels[i].name == "RankingLabel" )
			{
				// Rank assumes five rows per page: on page 3 the second row shows (3-1)*5 + 2 =
				// 12.
				pLabels[i].text = (((m_iPage-1)*5) + iCount).ToString();
			}
		}   
		
		UITexture[] allTextures = pRootObj.GetComponentsInChildren<UITexture>(true);		
		for (i = 0 ; i < allTextures.Length ; ++i)
		{
			if (allTextures[i].name == "ItemCard" )
			{
				// Hidden first and shown only when the leader's icon loads, so an unknown leader
				// leaves no card.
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
		
		UISprite[] allSprite = pRootObj.GetComponentsInChildren<UISprite>(true);		
		for (i = 0 ; i < allSprite.Length ; ++i)
		{
			if (allSprite[i].name == "TrophyImg")
			{
				// 마지막 등급으로 둔갑..
				int iGrade = pData.m_ArenaGrade;
				
				// Grades outside 1 to 9 map to 9, so 0 or 12 both show GradeIcon9 while 4 shows
				// GradeIcon4.
				if (iGrade <= 0 || iGrade >= 10)
				{
					iGrade = 9;
				}
					
				allSprite[i].spriteName = "GradeIcon" + iGrade;
				allSprite[i].MakePixelPerfect();
			}			
		}  
	}

	public void OnRecvTopList(short sError)
	{
		if (sError != (short)PACKET_ERROR.PACKET_NO_ERROR)
		{
			return;
		}
		
		// The direction stored with the request decides the step; e.g. a successful next request
		// on page 2 gives page 3 and enables both buttons.
		if (m_bNextPage)
		{
			m_iPage += 1;
		}
		else
		{
			m_iPage -= 1;
		}
		
		if (m_iPage <= 1)
		{
			m_PreviosButton.EnableButton(false);	
		}
		else
		{
			m_PreviosButton.EnableButton(true);	
			m_PreviosButton.UpdateColor(true, true);
		}
		
		// Page 10 is the last one, matching the guard in OnClick.
		if (m_iPage >= 10)
		{
			m_NextButton.EnableButton(false);	
		}
		else
		{
			m_NextButton.EnableButton(true);	
			m_NextButton.UpdateColor(true, true);
		}
		
		MakeUserListPanel();
	}
	
	public override void SetActive(bool bActive)
	{
		base.SetActive(bActive);
		
		if (bActive)
		{
			MakeUserListPanel();			
		}
	}
}
