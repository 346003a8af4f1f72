using UnityEngine;

/// <summary>
/// Chat window with two tabs, the world channel (ECHARTUI.ENORMAL) and the guild (EGUiLD). The
/// lines are kept statically, so messages arriving while the window is closed are there when it
/// opens; the newest line of each tab also goes to the ticker of the top bar and the battle
/// screen (m_strNewChat, m_strNewGuildChat, m_strNewNotice). The send button posts the typed
/// text unless chat is blocked for the player (SetSanctionTime).
/// </summary>
public class ChatUI : UIBase
{
	public static int m_nChannel = 1;
	public static string m_strNewChat = string.Empty;
	public static string m_strNewGuildChat = string.Empty;
	public static string m_strNewNotice = string.Empty;
	public static float m_fMaxChatTime = 5.0f;
	public static float m_fMaxNoticeTime = 10.0f;

	static ChatUIPanel[] m_pChatPanels = { new ChatUIPanel(), new ChatUIPanel() };
	static readonly string[] PANELNAMES = { "NormalPanel", "GuildPanel" };
	static readonly string[] TABNAMES = { "NormalTab", "GuildTab" };
	static long m_lSanctionTime = 0;
	static ChatUI m_pChatUI = null;

	ECHARTUI m_eNowChat = ECHARTUI.ENORMAL;
	UIInput[] m_pChatInputs = new UIInput[2];
	UILabel m_pChannelLabel = null;

	/// <summary>
	/// A line for tab eChatUI: the sender's name in front of talk, blocked senders left out.
	/// </summary>
	public static void AddChatInfo(int iLeaderID, string strName, string strChat, EChatType eType, ECHARTUI eChatUI)
	{
		if (string.IsNullOrEmpty(strName) == false && DataManager.Instance().m_BlockUserList.Contains(strName)) return;

		ChatInfo pInfo = new ChatInfo();
		pInfo.leaderID = iLeaderID;
		pInfo.strName = strName;
		pInfo.eType = eType;
		pInfo.strChat = string.IsNullOrEmpty(strName) ? strChat : "[ffd800]" + strName + "[-] : " + strChat;

		m_pChatPanels[(int)eChatUI].AddChatInfo(pInfo);

		if (eType == EChatType.EChatType_Notice)
			m_strNewNotice = strChat;
		else if (eChatUI == ECHARTUI.EGUiLD)
			m_strNewGuildChat = pInfo.strChat;
		else
			m_strNewChat = pInfo.strChat;
	}

	public static void ClearChatList(ECHARTUI eChatUI)
	{
		m_pChatPanels[(int)eChatUI].Clear();
	}

	/// <summary>
	/// Chat is blocked until lEndTime (server time).
	/// </summary>
	public static void SetSanctionTime(long lEndTime, SANCTION_TYPE eType)
	{
		m_lSanctionTime = eType == SANCTION_TYPE.NONE ? 0 : lEndTime;
	}

	public static void SetChannelChange(int nChannel)
	{
		m_nChannel = nChannel;
		if (m_pChatUI != null) m_pChatUI.RefreshChannel();
	}

	static bool IsSanction()
	{
		return m_lSanctionTime > 0 && DataManager.Instance().GetRemainTime(m_lSanctionTime) > 0;
	}

	public ECHARTUI GetCHARTUI()
	{
		return m_eNowChat;
	}

	/// <summary>
	/// ChatUIPanel finds its widgets by component: the input ("ChatInput"), the scroll view
	/// ("ChatScroll"), its line grid ("ChatGrid") and in it the line template "Item1" with its
	/// label. They are looked up here by name first, so that they are at hand.
	/// </summary>
	static void PreparePanel(GameObject pPanel)
	{
		FindChild<UIInput>(pPanel, "ChatInput");
		UIDraggablePanel pScroll = FindChild<UIDraggablePanel>(pPanel, "ChatScroll");
		ChatUIGrid pGrid = FindChild<ChatUIGrid>(pScroll != null ? pScroll.gameObject : pPanel, "ChatGrid");
		if (pGrid != null && FindExistingChild(pPanel, "Item1") == null)
			FindChild<UILabel>(FindChild(pGrid.gameObject, "Item1"), "ChatLabel");
	}

	public override void Create()
	{
		base.Create();
		m_pChatUI = this;

		for (int i = 0; i < m_pChatPanels.Length; i++)
		{
			GameObject pPanel = FindChild(PANELNAMES[i]);
			if (pPanel == null) continue;

			PreparePanel(pPanel);

			// A new window binds new panels to the lines kept so far.
			ChatUIPanel pChat = new ChatUIPanel();
			pChat.m_ChatInfo = m_pChatPanels[i].m_ChatInfo;
			m_pChatPanels[i] = pChat;
			pChat.Create(pPanel, (ECHARTUI)i, out m_pChatInputs[i]);
			if (m_pChatInputs[i] != null) m_pChatInputs[i].onSubmit = OnSubmit;
		}

		m_pChannelLabel = FindChild<UILabel>("ChannelLabel");
		RefreshChannel();
		SetChat(ECHARTUI.ENORMAL);
	}

	void RefreshChannel()
	{
		if (m_pChannelLabel != null) m_pChannelLabel.text = DataManager.Instance().GetGameText("Chatting_Channel") + " " + m_nChannel;
	}

	void SetChat(ECHARTUI eChat)
	{
		m_eNowChat = eChat;
		for (int i = 0; i < m_pChatPanels.Length; i++)
		{
			if (m_pChatPanels[i].m_pPanel != null) m_pChatPanels[i].m_pPanel.SetActive(i == (int)eChat);
		}
		m_pChatPanels[(int)eChat].m_iRefresh = 2;
	}

	public override void SetActive(bool bActive)
	{
		base.SetActive(bActive);
		if (bActive) SetChat(m_eNowChat);
	}

	public override bool Update()
	{
		m_pChatPanels[(int)m_eNowChat].Update();
		return true;
	}

	public override void OnClick(GameObject gs)
	{
		switch (gs.name)
		{
		case "CloseButton":
			CloseUI();
			return;
		case "SendButton":
			UIInput pInput = m_pChatInputs[(int)m_eNowChat];
			if (pInput != null) OnSubmit(pInput.text);
			return;
		}

		for (int i = 0; i < TABNAMES.Length; i++)
		{
			if (gs.name == TABNAMES[i])
			{
				// The guild tab needs a guild.
				if ((ECHARTUI)i == ECHARTUI.EGUiLD && JCNetworkManager.Instance.m_pMyGuild == null) return;
				SetChat((ECHARTUI)i);
				return;
			}
		}

		if (gs.name == "NameButton")
		{
			m_pChatPanels[(int)m_eNowChat].ButtonCheck(gs);
		}
	}

	/// <summary>
	/// Sends the typed line on the open tab (guild talk is wire type 4).
	/// </summary>
	public override void OnSubmit(string inputString)
	{
		UIInput pInput = m_pChatInputs[(int)m_eNowChat];
		if (pInput != null) pInput.text = string.Empty;

		if (string.IsNullOrEmpty(inputString)) return;

		if (IsSanction())
		{
			AddChatInfo(0, string.Empty, "[999999]" + DataManager.Instance().GetGameText("Chatting_Block"), EChatType.EChatType_System, m_eNowChat);
			return;
		}

		string strChat = inputString.Replace("\r", " ").Replace("\n", " ");
		EChatType eType = m_eNowChat == ECHARTUI.EGUiLD ? (EChatType)4 : EChatType.EChatType_Talk;
		JCNetworkManager.Instance.SendChatReq(null, eType, strChat);
	}

	/// <summary>
	/// The window is only hidden; it stays across scenes with its lines.
	/// </summary>
	public override bool CloseUI()
	{
		SetActive(false);
		return true;
	}

	public override void Release()
	{
		if (m_pChatUI == this) m_pChatUI = null;
		base.Release();
	}
}
