/*
 * Shows the popup that appears after a server connection problem and turns the user's choice into
 * a reconnect or an app quit. Create stops any ContinueUI, and SetCurNetworkManager must then be
 * called to store one network manager and read its error message. That message and the device's
 * reachability decide between quit only, retry only, or both, and the button layout follows from
 * that. OnClick records the choice in m_bOk and closes the popup. When Release runs, it calls
 * Reconnect or AppQuit on the stored manager.
 */
using UnityEngine;

public class ServerReconnectUI : UIBase {
	/// <summary>
	/// True when the single-button layout ("OneButton") is shown, false when "TwoButtons" is shown;
	/// Release and OnClick branch on it.
	/// </summary>
	public bool m_IsOneButton;
	public bool m_IsReconnect;
	public bool m_IsForceQuit;
	public bool m_bOk;
	
	protected JCNetworkManager m_pNetworkUI;
	protected JCLoginNetworkManager m_pLoginNetworkUI;
	
	/// <summary>
	/// Returns before touching ContinueUI when the base class left m_pParent null.
	/// </summary>
	public override void Create(){
		base.Create();
		if(m_pParent == null)
			return;
		
		
		ContinueUI pContinue = UIManager.Instance().GetUI("ContinueUI") as ContinueUI;
		if(pContinue != null)
			pContinue.Stop(false, EContinueAttribute.NONE, null);
	}
	
	/// <summary>
	/// Each call assigns only the manager picked by bLoginNetwork, but the game manager is read
	/// first if both are set. Needs m_pParent, because it walks the popup's children to set the
	/// button labels.
	/// </summary>
	public void SetCurNetworkManager(bool bLoginNetwork)
	{
		if(bLoginNetwork)
			m_pLoginNetworkUI = JCLoginNetworkManager.Instance;
		else
			m_pNetworkUI = JCNetworkManager.Instance;
		
		string strReason = string.Empty;
		
		if(m_pNetworkUI != null)
			strReason = m_pNetworkUI.GetErrorMessage();
		else if(m_pLoginNetworkUI != null)
			strReason = m_pLoginNetworkUI.GetErrorMessage();
		
		// A login duplication or account block error leaves only quitting: m_IsForceQuit is true
		// and m_IsReconnect is false.
		if(strReason == EErrorType.EErrorType_LoginDuplication.ToString()
			|| strReason == EErrorType.EErrorType_LoginDuplication.ToString()
			|| strReason == EErrorType.EErrorType_AccountBlock.ToString())
		{
			m_IsForceQuit = true;
			m_IsReconnect = false;
		}
		else if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			strReason = DataManager.Instance().GetGameText("Inspection_Retry");
			if(string.IsNullOrEmpty(strReason))
				strReason = "Inspection_Retry";
			
			m_IsReconnect = true;
			m_IsForceQuit = true;
		}
		else
		{
			m_IsReconnect = true;
			m_IsForceQuit = false;
		}
		
		
		Transform[] pTransform = m_pParent.gameObject.GetComponentsInChildren<Transform>(true);
		for(int i = 0 ; i < pTransform.Length ; ++i)
		{
			// Both flags true means the two-button layout: Cancel is labelled App_Quit and OK is
			// labelled Connect_Retry.
			if(m_IsReconnect && m_IsForceQuit)
			{
				if(pTransform[i].name == "OneButton")
					pTransform[i].gameObject.SetActive(false);
				else if(pTransform[i].name == "TwoButtons")
				{
					pTransform[i].gameObject.SetActive(true);
					
					Transform[] pChildTransform = pTransform[i].gameObject.GetComponentsInChildren<Transform>(true);
					for(int j = 0 ; j < pChildTransform.Length ; ++j)
					{
						if(pChildTransform[j].name == "PopupCancelButton")
						{
							string strOk = DataManager.Instance().GetGameText("App_Quit");
							if(string.IsNullOrEmpty(strOk))
								strOk = "App_Quit";
							
							pChildTransform[j].GetComponentInChildren<UILabel>().text = strOk;
						}
						else if(pChildTransform[j].name == "PopupOKButton")
						{
							string strOk = DataManager.Instance().GetGameText("Connect_Retry");
							if(string.IsNullOrEmpty(strOk))
								strOk = "Connect_Retry";
							
							pChildTransform[j].GetComponentInChildren<UILabel>().text = strOk;
						}
					}
				}
				
				m_IsOneButton = false;
			}
			else
			{
				if(pTransform[i].name == "OneButton")
				{
					// The single button's label follows the mode; reconnect takes precedence over
					// quit.
					if(m_IsReconnect)
					{
						string strOk = DataManager.Instance().GetGameText("Connect_Retry");
						if(string.IsNullOrEmpty(strOk))
							strOk = "Connect_Retry";
						
						pTransform[i].GetComponentInChildren<UILabel>().text = strOk;
					}
					else if(m_IsForceQuit)
					{
						string strOk = DataManager.Instance().GetGameText("App_Quit");
						if(string.IsNullOrEmpty(strOk))
							strOk = "App_Quit";
						
						pTransform[i].GetComponentInChildren<UILabel>().text = strOk;
					}
					
					pTransform[i].gameObject.SetActive(true);
				}
				else if(pTransform[i].name == "TwoButtons")
					pTransform[i].gameObject.SetActive(false);
				
				m_IsOneButton = true;
			}
		}
		
		
		// An empty reason leaves the "Text" label unchanged.
		if(string.IsNullOrEmpty(strReason))
			return;
		
		// The reason is looked up as a game-text key and falls back to the raw string. The already
		// translated no-internet text usually just falls back to itself.
		string strText = DataManager.Instance().GetGameText(strReason);
		if(string.IsNullOrEmpty(strText))
			strText = strReason;
		
		UILabel[] pLabel = m_pParent.GetComponentsInChildren<UILabel>(true);
		for(int j = 0 ; j < pLabel.Length ; ++j)
		{
			if(pLabel[j].name == "Text")
				pLabel[j].text = strText;
		}
	}
	
	/// <summary>
	/// Acts on the choice made in OnClick. For one button, OK with retry reconnects and a quit-mode
	/// close quits. For two buttons, Cancel quits and OK reconnects. After a reconnect,
	/// m_bWaitServer is cleared on every registered UI.
	/// </summary>
	public override void Release(){
		if(m_IsOneButton)
		{
			if(m_IsReconnect && m_bOk)
			{
				if(m_pNetworkUI != null)
					m_pNetworkUI.Reconnect(m_bOk);
				else if(m_pLoginNetworkUI != null)
					m_pLoginNetworkUI.Reconnect(m_bOk);
				
				foreach(UIBase pUI in UIManager.Instance().GetUIDic().Values)
				{
					if(pUI == null)
						continue;
					
					pUI.m_bWaitServer = false;
				}
			}
			else if(m_IsForceQuit && !m_bOk)
			{
				if(m_pNetworkUI != null)
					m_pNetworkUI.AppQuit(m_bOk);
				else if(m_pLoginNetworkUI != null)
					m_pLoginNetworkUI.AppQuit(m_bOk);
			}
		}
		else
		{
			if(m_IsForceQuit && !m_bOk)
			{
				if(m_pNetworkUI != null)
					m_pNetworkUI.AppQuit(m_bOk);
				else if(m_pLoginNetworkUI != null)
					m_pLoginNetworkUI.AppQuit(m_bOk);
			}
			else if(m_IsReconnect && m_bOk)
			{
				if(m_pNetworkUI != null)
					m_pNetworkUI.Reconnect(m_bOk);
				else if(m_pLoginNetworkUI != null)
					m_pLoginNetworkUI.Reconnect(m_bOk);
				
				foreach(UIBase pUI in UIManager.Instance().GetUIDic().Values)
				{
					if(pUI == null)
						continue;
					
					pUI.m_bWaitServer = false;
				}
			}
		}
		
		base.Release();
	}
	
	/// <summary>
	/// On one button, OK closes only when a retry passes CheckForInternetConnection or when
	/// quitting is the only mode. Otherwise the popup stays open. On two buttons, Cancel always
	/// closes with m_bOk false, and OK closes only if the connection check passes.
	/// </summary>
	public override void OnClick(GameObject gs){
		if(gs ==null)
			return;
		
		if(m_IsOneButton)
		{
			if(gs.name == "PopupOKButton")
			{
				if(m_IsReconnect && JCNetworkSocket.CheckForInternetConnection())
				{
					m_bOk = true;
					CloseUI();
				}
				else if(m_IsForceQuit)
				{
					m_bOk = false;
					CloseUI();
				}
			}
		}
		else
		{
			if(gs.name == "PopupCancelButton")
			{
				m_bOk = false;
				CloseUI();
			}
			else if(gs.name == "PopupOKButton")
			{
				if(JCNetworkSocket.CheckForInternetConnection())
				{
					m_bOk = true;
					CloseUI();
				}
			}
		}
	}
	
	/// <summary>
	/// Re-enables UI interaction through UIManager whenever the "NoInput" UI is active, and always
	/// returns true.
	/// </summary>
	public override bool Update(){
		UIBase pNoInput = UIManager.Instance().GetUI("NoInput");
		if(pNoInput.GetActive())
			UIManager.Instance().SetUIInteractiveEnable(true, true);
		
		return true;
	}
	public override bool CloseUI(){
		UIManager.Instance().RemoveUI("ServerReconnectUI");
		return true;
	}
}
