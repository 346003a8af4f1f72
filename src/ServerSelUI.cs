/*
 * Builds the server-selection list and the "last login" shortcut, then hands the chosen server to
 * JCNetworkManager. Create collects servers from DataManager for three groups and drops any with
 * an empty IP or status "0". On Android or iOS it also drops servers whose strOS is set to
 * something other than "A". It then sizes a DragPanel to match, binds one ConnectServerUIInfo per
 * panel item, and fills the rows in server-number order. Last, it picks one server for
 * LastLoginButton. A click on a row or on that button goes through SelServer, which selects the
 * server, refreshes the login screen's server label and closes this UI.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds one server entry's widgets and the server shown in them; a null pServer means the entry is
/// hidden.
/// </summary>
public class ConnectServerUIInfo{ 
	public ConnectServerInfo pServer;
	public UIButton pEnterButton;
	public UILabel pServerName;
	public UILabel pServerStatus;
	public UISprite pNewImg;
	public UISprite pRecommendImg;
	public UILabel pServerLvLabel;
	public UISprite pEmblemImg;
}

public class ServerSelUI : UIBase {
	#region Member
	private static bool m_bKorServerWarning = false;

	protected ConnectServerUIInfo m_pSelectUI = null;
	
	/// <summary>
	/// While true, OnClick ignores every click.
	/// </summary>
	protected bool m_bServerWait = false;

	private DragPanel m_pDragPanel = new DragPanel();

	/// <summary>
	/// Row entries in DragPanel item order; row i shows the i-th server after sorting.
	/// </summary>
	protected List<ConnectServerUIInfo> m_plstServer = new List<ConnectServerUIInfo>();

	protected ConnectServerUIInfo m_pBeforeConnetUI = new ConnectServerUIInfo();
	
	/// <summary>
	/// Lists of selectable servers, indexed by (int)eServerGroup, so group values must stay within
	/// 0–2.
	/// </summary>
	protected List<ConnectServerInfo>[] m_pPossibleServerList = new List<ConnectServerInfo>[3];
	#endregion

	#region Inherited
	public override void Create(){
		base.Create();
		if(m_pParent == null)
			return;
		
		int i = 0;
		int j = 0;
		UIManager pUIManager = UIManager.Instance();
		
		i = 0;
		while(i < 3)
		{
			m_pPossibleServerList[i] = new List<ConnectServerInfo>();
			++i;
		}
		
		int iCount = 0;
		
		
		int iSrvListCount = 0;
		i = 0;
		while(i < 3)
		{
			iSrvListCount = DataManager.Instance().GetServerListCount((ServerGroupType)i);
			
			j = 0;
			while(j < iSrvListCount)
			{
				ConnectServerInfo pInfo = DataManager.Instance().GetServerList((ServerGroupType)i,j);
				if(pInfo == null)
				{
					++j;
					continue;
				}
				
				bool bPossible = true;
				
				if(pInfo.strServerStat == "0")
					bPossible = false;
				
				if(string.IsNullOrEmpty(pInfo.strIP))
				{
					++j;
					continue;
				}
				
				if(Application.platform == RuntimePlatform.Android
					|| Application.platform == RuntimePlatform.IPhonePlayer)
				{
					if(pInfo.strOS != ("A") && !string.IsNullOrEmpty(pInfo.strOS))
						bPossible = false;
				}
				
				if(bPossible)
				{
					m_pPossibleServerList[(int)pInfo.eServerGroup].Add(pInfo);
					++iCount;
				}
				++j;
			}
			++i;
		}
		
		Transform[] pTransform = m_pParent.GetComponentsInChildren<Transform>(true);
		foreach(Transform pTrm in pTransform)
		{
			switch(pTrm.name)
			{
			case "ListPanel":
				m_pDragPanel = new DragPanel();
				m_pDragPanel.Create(pTrm.gameObject);
				m_pDragPanel.SettingButtonCnt(1);
				m_pDragPanel.SettingButtonInfo(0,"Element");
				// Creates one panel item per selectable server counted above.
				m_pDragPanel.ResetUICount(iCount,true);
				break;
			}
		}
		
		m_plstServer.Clear();
		PanelItemInfo pItem = null;
		for(i = 0 ; i < m_pDragPanel.GetPanelCount() ; ++i)
		{
			pItem = m_pDragPanel.GetItem(i);
			// Items without any UIButton get no entry, so m_plstServer can be shorter than the
			// panel count.
			UIButton[] pButtons = pItem.pPanelRootObj.GetComponentsInChildren<UIButton>(true);
			if(pButtons != null && pButtons.Length > 0)
			{
				ConnectServerUIInfo pUI = new ConnectServerUIInfo();
				m_plstServer.Add(pUI);
				
				for(j = 0 ; j < pButtons.Length ; ++j)
				{
					if(pButtons[j].name == "Element")
					{
						pUI.pEnterButton = pButtons[j];
						break;
					}
				}
				
				SetServerUIInfo(pUI);
			}
		}
		
		
		
		
		ConnectServerInfo pMyInfo = null;
		ConnectServerInfo pNewServer = null;
		ConnectServerInfo pDefaultServer = null;
		List<ConnectServerInfo> plstServer = new List<ConnectServerInfo>();
		
		for(i = 0 ; i < m_pPossibleServerList.Length ; ++i)
			for(j = 0 ; j < m_pPossibleServerList[i].Count ; ++j)
				plstServer.Add(m_pPossibleServerList[i][j]);
		
		// Sorts by iServerNO ascending, so rows appear in server-number order whatever group a
		// server is in.
		plstServer.Sort(this.SortConnectServerInfo);
		
		for(i = 0 ; i < plstServer.Count ; ++i)
		{
			// Servers beyond the number of bound rows are neither displayed nor considered for the
			// last-login pick.
			if(m_plstServer.Count <= i)
				break;
			
			// The last "new" server becomes pNewServer, and the last flagged default becomes
			// pDefaultServer. A new server never counts as a default candidate here. Until a
			// flagged default is seen, the plain server with the highest numeric status is kept,
			// with ties going to the later one. Example: A(stat 2), B(stat 3), C(new) gives
			// pDefaultServer B and pNewServer C.
			if(plstServer[i].strServerNew == "1")
			{
				pNewServer = plstServer[i];
			}
			else if(plstServer[i].strServerDefault == "1")
			{
				pDefaultServer = plstServer[i];
			}
			else if(pDefaultServer == null || pDefaultServer.strServerDefault != "1")
			{
				int iServerStat = 2;
				if(int.TryParse(plstServer[i].strServerStat,out iServerStat))
				{
					if(pDefaultServer == null)
					{
						pDefaultServer = plstServer[i];
					}
					else
					{
						int iLowServerStat = 2;
						if(int.TryParse(pDefaultServer.strServerStat,out iLowServerStat))
						{
							if(iServerStat >= iLowServerStat)
							{
								pDefaultServer = plstServer[i];
							}
						}
					}
				}
			}
			
			// Takes the first server whose code matches the player's saved strServerCode.
			if(pMyInfo == null
				&& DataManager.Instance().GetMyInfo() != null
				&& !string.IsNullOrEmpty(DataManager.Instance().GetMyInfo().strServerCode)
				&& plstServer[i].strServerCode == DataManager.Instance().GetMyInfo().strServerCode)
			{
				pMyInfo = plstServer[i];
			}
			
			SetServerUIInfo(m_plstServer[i],plstServer[i]);
		}
		
	
		
		
		
		
		UIButton[] pLastButtons = m_pParent.GetComponentsInChildren<UIButton>(true);
		for(i = 0 ; i < pLastButtons.Length ; ++i)
		{
			if(pLastButtons[i].name == "LastLoginButton")
			{
				m_pBeforeConnetUI.pEnterButton = pLastButtons[i];
				SetServerUIInfo(m_pBeforeConnetUI);
			}
		}
		
		
		// The player's own server wins, then a flagged default, then a new server, then the
		// best-status fallback. In the example above, B is not flagged and C exists, so the
		// last-login button shows C.
		if(pMyInfo != null)
		{
			SetServerUIInfo(m_pBeforeConnetUI,pMyInfo);
		}
		else if(pDefaultServer == null && pNewServer != null)
		{
			SetServerUIInfo(m_pBeforeConnetUI,pNewServer);
		}
		else if(pDefaultServer != null)
		{
			if(pDefaultServer.strServerDefault == "1")
				SetServerUIInfo(m_pBeforeConnetUI,pDefaultServer);
			else if(pNewServer != null)
				SetServerUIInfo(m_pBeforeConnetUI,pNewServer);
			else
				SetServerUIInfo(m_pBeforeConnetUI,pDefaultServer);
		}
	}
  
	public override void InitUI(){
		base.InitUI();
	}
	#endregion
	
	#region Member
	/// <summary>
	/// True only when strServerStat is exactly "1".
	/// </summary>
	private bool ServerStateInspection(ConnectServerInfo pServerInfo)
	{
		if(pServerInfo.strServerStat == "1")
			return true;
		
		
		return false;
	}
	/// <summary>
	/// Scores a server: 4 when its group matches the current language, +2 for default, +1 for new.
	/// EGroup_World counts as matching for any language other than Korean or English. Example: an
	/// English-group server, shown in English and flagged both default and new, scores 4+2+1 = 7.
	/// </summary>
	private float ServerStatePoint(ConnectServerInfo pServerInfo)
	{
		float fPoint = 0.0f;
		ServerGroupType eGroup = pServerInfo.eServerGroup;
		
		if(eGroup == ServerGroupType.EGroup_English && DataManager.Instance().m_eLanguageType == ELanguageType.ELanguageType_English
			|| eGroup == ServerGroupType.EGroup_Korea && DataManager.Instance().m_eLanguageType == ELanguageType.ELanguageType_Korea
			|| eGroup == ServerGroupType.EGroup_World && DataManager.Instance().m_eLanguageType != ELanguageType.ELanguageType_Korea && DataManager.Instance().m_eLanguageType != ELanguageType.ELanguageType_English)
		{
			fPoint += 4.0f;
		}
		
		if(pServerInfo.strServerDefault == "1")
			fPoint += 2;
		if(pServerInfo.strServerNew == "1")
			fPoint += 1;
		
		return fPoint;
	}
	/// <summary>
	/// Equal server codes compare as equal; otherwise servers are ordered by iServerNO ascending.
	/// </summary>
	private int SortConnectServerInfo(ConnectServerInfo pDest, ConnectServerInfo pSour)
	{
		int iResult = 0;
		if(pDest.strServerCode == pSour.strServerCode)
			return 0;
		
		if((iResult = pDest.iServerNO.CompareTo(pSour.iServerNO)) != 0)
		{
		}
		
		return iResult;
		
	}
	
	/// <summary>
	/// Caches the button's child labels and sprites by object name. It must run before the
	/// two-argument overload, which writes only to widgets cached here.
	/// </summary>
	public void SetServerUIInfo(ConnectServerUIInfo pInfo)
	{
		if(pInfo == null || pInfo.pEnterButton == null)
			return;
		
		UILabel[] pLabels = pInfo.pEnterButton.GetComponentsInChildren<UILabel>(true);
		
		int i = 0;
		for(i = 0 ; i < pLabels.Length ; ++i)
		{
			if(pLabels[i].name == "ServerNameLabel")
				pInfo.pServerName = pLabels[i];
			else if(pLabels[i].name == "ServerStateLabel")
				pInfo.pServerStatus = pLabels[i];
			else if(pLabels[i].name == "LevelLabel")
				pInfo.pServerLvLabel = pLabels[i];
		}
		
		UISprite[] pSprites = pInfo.pEnterButton.GetComponentsInChildren<UISprite>(true);
		
		for(i = 0 ; i < pSprites.Length ; ++i)
		{
			if(pSprites[i].name == "NewImg")
				pInfo.pNewImg = pSprites[i];
			else if(pSprites[i].name == "RecommendImg")
				pInfo.pRecommendImg = pSprites[i];
			else if(pSprites[i].name == "ServerEmblem")
				pInfo.pEmblemImg = pSprites[i];
		}
	}
	/// <summary>
	/// A null pInfo hides the button; otherwise the button is shown and each cached widget is
	/// filled.
	/// </summary>
	public void SetServerUIInfo(ConnectServerUIInfo pUI, ConnectServerInfo pInfo)
	{
		if(pUI == null)
			return;
		
		pUI.pServer = pInfo;
		if(pUI.pServer == null)
		{
			if(pUI.pEnterButton != null && pUI.pEnterButton.gameObject.activeSelf)
				pUI.pEnterButton.gameObject.SetActive(false);
		}
		else
		{
			if(pUI.pEnterButton != null && !pUI.pEnterButton.gameObject.activeSelf)
				pUI.pEnterButton.gameObject.SetActive(true);
			
			if(pUI.pServerName != null)
			{
				pUI.pServerName.text = pInfo.strName;
			}
			if(pUI.pServerStatus != null)
			{
				// An empty status or "3" and the statuses "2" and "1" each get their own text key
				// and colour. Any other value, such as "0", leaves the label as it was.
				if(string.IsNullOrEmpty(pInfo.strServerStat) || pInfo.strServerStat == "3")
				{
					pUI.pServerStatus.text = DataManager.Instance().GetGameText("SERVER_ChooseUI_State_2");
					pUI.pServerStatus.color = new Color(136/255.0f,245/255.0f,19/255.0f);
				}
				
				if(pInfo.strServerStat == "2")
				{
					pUI.pServerStatus.text = DataManager.Instance().GetGameText("SERVER_ChooseUI_State_1");
					pUI.pServerStatus.color = new Color(1.0f,189/255.0f,41/255.0f);
				}
				
				if(pInfo.strServerStat == "1")
				{
					pUI.pServerStatus.text = DataManager.Instance().GetGameText("SERVER_ChooseUI_State_0");
					pUI.pServerStatus.color = new Color(248/255.0f,53/255.0f,53/255.0f);
				}
			}

			if(pUI.pNewImg != null)
			{
				if(pInfo.strServerNew == "1")
					pUI.pNewImg.gameObject.SetActive(true);
				else
					pUI.pNewImg.gameObject.SetActive(false);
			}
			if(pUI.pRecommendImg != null)
			{
				if(pInfo.strServerDefault == "1")
					pUI.pRecommendImg.gameObject.SetActive(true);
				else
					pUI.pRecommendImg.gameObject.SetActive(false);
			}
			if(pUI.pServerLvLabel != null)
			{
				bool bVisibleAccountLV = false;
				// The level label is shown only when strServerCharLV parses to more than 0.
				// Example: "15" shows the Word_LV text followed by "15".
				if(!string.IsNullOrEmpty(pInfo.strServerCharLV))
				{
					int iLV = int.Parse(pInfo.strServerCharLV);
					if(iLV > 0)
						bVisibleAccountLV = true;
				}
				
				if(!bVisibleAccountLV)
					pUI.pServerLvLabel.text = string.Empty;
				else
					pUI.pServerLvLabel.text = DataManager.Instance().GetGameText("Word_LV") + pInfo.strServerCharLV;
			}
			if(pUI.pEmblemImg != null)
			{
				// Icon index 0 hides the emblem; other values give a two-digit sprite name, so 7
				// becomes "ServerEmblem07".
				if(pInfo.iIconIdx == 0)
					pUI.pEmblemImg.gameObject.SetActive(false);
				else
				{
					pUI.pEmblemImg.gameObject.SetActive(true);
					pUI.pEmblemImg.spriteName = string.Format("ServerEmblem{0:00}",pInfo.iIconIdx);
				}
			}
		}
	}
	#endregion

	public override void Release(){
		base.Release();
	}

	public override void OnClick(GameObject gs){
		if(gs == null)
			return;
		
		if(m_bServerWait == true)
			return;
		
		if(gs.name == "CloseButton")
		{
			CloseUI();
			return;
		}
		
		// Matches the clicked object against each row's button; a hidden row has a null pServer,
		// so SelServer ignores it.
		for(int i = 0; i < m_plstServer.Count; i++){
			if(m_plstServer[i].pEnterButton.gameObject == gs){
				SelServer(m_plstServer[i]);
			}
		}
		
		if(m_pBeforeConnetUI != null && m_pBeforeConnetUI.pServer != null && m_pBeforeConnetUI.pEnterButton != null && m_pBeforeConnetUI.pEnterButton.gameObject == gs){
			SelServer(m_pBeforeConnetUI);
			return;
		}
	}

	/// <summary>
	/// Selects the server on JCNetworkManager and refreshes the label on LoginUI, or on
	/// LoginSmallSizeUI when LoginUI is absent. It does the same whatever the platform.
	/// </summary>
	public void SelServer(ConnectServerUIInfo pUI){
		if(pUI == null || pUI.pServer == null)
			return;

		m_pSelectUI = pUI;

		if(Application.platform == RuntimePlatform.Android
			|| Application.platform == RuntimePlatform.IPhonePlayer)
		{
			JCNetworkManager.Instance.SelectServer(m_pSelectUI.pServer);

			LoginUI pLogin = UIManager.Instance().GetUI("LoginUI") as LoginUI;
			if(pLogin == null)
				pLogin = UIManager.Instance().GetUI("LoginSmallSizeUI") as LoginUI;
			if(pLogin != null)
				pLogin.ChangeServerLabel();

			CloseUI();
		}
		else
		{
			JCNetworkManager.Instance.SelectServer(m_pSelectUI.pServer);

			LoginUI pLogin = UIManager.Instance().GetUI("LoginUI") as LoginUI;
			if(pLogin == null)
				pLogin = UIManager.Instance().GetUI("LoginSmallSizeUI") as LoginUI;
			if(pLogin != null)
				pLogin.ChangeServerLabel();

			CloseUI();
		}
	}
	
	public override bool Update(){
		return true;
	}
	/// <summary>
	/// Removes this UI from UIManager under the name "ServerSelUI".
	/// </summary>
	public override bool CloseUI(){
		UIManager.Instance().RemoveUI("ServerSelUI");
		return true;
	}
}
