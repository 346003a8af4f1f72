/*
 * Shows the guild war battlefield screen, with each guild's HP and attack counts and a paged grid
 * of ten member slots for whichever team is shown. Create clones one slot template into ten slots
 * and binds each child widget by name. SetGuildWarUI then builds the page buttons and fills the
 * first page from JCNetworkManager's battlefield data. Clicks page through members, switch the
 * shown team (fetching fresh field data unless it is under five seconds old), or request a
 * member's profile and open a popup. The popup and the network reply both pass through
 * m_RecvStartGuildWar, so the popup is shown only after a successful reply.
 */
using UnityEngine;

// 유니티용 UI 헤더파일 추가
using System.IO;

public class GuildWarUI : UIBase
{
	// UI 버튼 처리는 여기서 하세요	
	public static int MY_TEAM = 0;
	public static int ENEMY_TEAM = 1;
	public static int MAX_TEAM = 2;	
	public static int MAX_PLAYER = 10;	
	public static int MAX_NAVICOUNT = 5;	

	/// <summary>
	/// Per-slot widget bindings, indexed by slot 0..9 on the current page, not by member index.
	/// </summary>
	protected GuildWarPlayerInfo[] m_pPlayerInfo = new GuildWarPlayerInfo[MAX_PLAYER];
	protected GuildWarTeamInfo[] m_pTeamInfo = new GuildWarTeamInfo[MAX_TEAM];

	protected GameObject[] m_pPlayerObjs = new GameObject[MAX_PLAYER];
	/// <summary>
	/// Each slot's "Death" child, shown when the member's battle state is 2.
	/// </summary>
	protected GameObject[] m_pPlayerDeath = new GameObject[MAX_PLAYER];
	/// <summary>
	/// Battle effects are packed from index 0 in the order battling slots are found, so index k is
	/// not slot k.
	/// </summary>
	protected UI2DEffect[] m_pBattleEffect = new UI2DEffect[MAX_PLAYER];

	public GameObject[] m_pTeamObjs = new GameObject[MAX_TEAM];
	public Transform[] m_pPlayerPosition = new Transform[MAX_PLAYER];

	public GameObject m_pPrevButton = null;
	public GameObject m_pNextButton = null;
	public GameObject[] m_pNaviButtons = null;
	public UILabel[] m_pNaviLabel = null;
	public UISprite[] m_pNaviDisableSprite = null;
	/// <summary>
	/// Number of member pages for the shown team: member count divided by ten, rounded up, and at
	/// least 1.
	/// </summary>
	protected int m_iNaviCount = 1;
	/// <summary>
	/// Selected page; -1 means none, which lets RefreshPlayer redraw a page it would otherwise skip
	/// as unchanged.
	/// </summary>
	protected int m_iSelNavi = -1;
	public UIBase m_pBeginUI = null;
	private GameObject m_pNavi = null;
	/// <summary>
	/// Local position of the original navigation button, used as the centre when the visible page
	/// buttons are laid out.
	/// </summary>
	private Vector3 m_NaviPos;
	
	private UILabel m_pRemainTimeLabel = null;

	public UIButton[] m_pCampButton = new UIButton[MAX_TEAM];

	/// <summary>
	/// Time each team's field data was last received, compared against the five-second reuse window
	/// in OnClick.
	/// </summary>
	public float[] m_fRecvFiledTime = new float[MAX_TEAM];
	/// <summary>
	/// Team whose members are listed. m_iChangeShow holds the requested team until its field data
	/// arrives.
	/// </summary>
	public int m_iShowTeam = ENEMY_TEAM;
	public int m_iChangeShow = ENEMY_TEAM;

	public UITexture m_BGTex = null;
	
	/// <summary>
	/// Reply state for the profile request: 10 means no reply yet, 0 means success, and any other
	/// value means failure.
	/// </summary>
	private short m_RecvStartGuildWar = 10;

    /// <summary>
    /// Registers with GuildWarUIManager, then binds widgets by their names in the prefab hierarchy.
    /// </summary>
    public override void Create()
    {        
		GuildWarUIManager.Instance().AddGuildSubUI(this);

		base.Create();

        // UI가 생성후에 로직을 넣어주는곳
		Transform[] temp = m_pParent.GetComponentsInChildren<Transform>(true);
		GameObject posParent = null;
		int i = 0;
		int j = 0;
		int k = 0;
		for(i = 0; i < temp.Length; ++i)
		{
			if(temp[i].name == "Slot0")
			{
				for(k = 0; k < MAX_PLAYER; ++k)
				{
					// Each of the ten slots is a copy of the Slot0 template placed under the
					// template's parent. The template is then deactivated, so only the copies are
					// shown.
					m_pPlayerObjs[k] = GameObject.Instantiate(temp[i].gameObject) as GameObject;
					m_pPlayerObjs[k].transform.parent = temp[i].parent;
					m_pPlayerObjs[k].transform.localScale = Vector3.one;
					m_pPlayerObjs[k].name = "Slot" + (k + 1);

					Transform[] pChild = m_pPlayerObjs[k].GetComponentsInChildren<Transform>(true);
					for(j = 0; j < pChild.Length; ++j)
						if(pChild[j].name == "Death") {
							m_pPlayerDeath[k] = pChild[j].gameObject;
						}
				}
				temp[i].gameObject.SetActive(false);
 			}
			else if(temp[i].name == "Enemy")
			{
				m_pTeamObjs[ENEMY_TEAM] = temp[i].gameObject;
			}
			else if(temp[i].name == "Friend")
			{
				m_pTeamObjs[MY_TEAM] = temp[i].gameObject;
			}
			else if(temp[i].name == "PrevButton")
			{
				m_pPrevButton = temp[i].gameObject;
			}
			else if(temp[i].name == "NextButton")
			{
				m_pNextButton = temp[i].gameObject;
			}
			else if(temp[i].name == "NavigationButton")
			{
				m_pNavi = temp[i].gameObject;
				// Renamed so the original counts as page button 1 of those MakeNaviButton clones
				// from it.
				m_pNavi.name = "Navi1";
			}
			else if(temp[i].name == "Position")
			{
				posParent = temp[i].gameObject;
			}
		}

		for(i = 0; i < MAX_PLAYER; ++i)
		{
			if(m_pPlayerInfo[i] == null)
			{
				m_pPlayerInfo[i] = new GuildWarPlayerInfo();
			}
	
			// Binding works before the slots are moved under their anchors because SetPlayerInfo
			// matches only child names.
			SetPlayerInfo(m_pPlayerInfo[i], m_pPlayerObjs[i]);
		}

		for(i = 0; i < MAX_TEAM; ++i)
		{
			if(m_pTeamInfo[i] == null)
			{
				m_pTeamInfo[i] = new GuildWarTeamInfo();
			}

			SetTeamInfo(m_pTeamInfo[i], m_pTeamObjs[i]);
		}

		j = 0;
		if(posParent != null)
		{
			// Attaches slot k to the anchor named Position(k+1), e.g. slot 0 to Position1, and
			// zeroes its local position. An anchor already found is not overwritten.
			Transform[] pTemp = posParent.gameObject.GetComponentsInChildren<Transform>(true);
			for(i = 0; i < pTemp.Length; ++i)
			{
				j = 0;
				for (j = 0; j < MAX_PLAYER; ++j)
				{
					if(m_pPlayerPosition[j] != null)
						continue;

					if(pTemp[i].name == "Position" + (j + 1))
					{
						m_pPlayerPosition[j] = pTemp[i];
						if(m_pPlayerObjs[j] != null)
						{
							m_pPlayerObjs[j].transform.parent = m_pPlayerPosition[j];
							m_pPlayerObjs[j].transform.localPosition = Vector3.zero;
						}
					}
				}
			}
		}

		UIButton[] pButton = m_pParent.GetComponentsInChildren<UIButton>(true);
		for(i = 0; i < pButton.Length; ++i)
		{
			if(pButton[i].name == "CampButton")
			{
				m_pCampButton[MY_TEAM] = pButton[i] as UIButton;
				// Only the button for the team not on screen is visible. The enemy is shown first,
				// so the friendly camp button starts active.
				m_pCampButton[MY_TEAM].gameObject.SetActive(true);
			}
			else if(pButton[i].name == "EnemyCampButton")
			{
				m_pCampButton[ENEMY_TEAM] = pButton[i] as UIButton;
				m_pCampButton[ENEMY_TEAM].gameObject.SetActive(false);
			}
		}
		
		UILabel[] pLabel = m_pParent.GetComponentsInChildren<UILabel>(true);
		for(i = 0; i < pLabel.Length; ++i)
			if(pLabel[i].name == "TimeCountLabel")
				m_pRemainTimeLabel = pLabel[i];

		UITexture[] pTex = m_pParent.GetComponentsInChildren<UITexture>(true);
		for(i = 0; i < pTex.Length; ++i)
		{
			if(pTex[i].name == "bg_0")
			{
				m_BGTex = pTex[i] as UITexture;
				// The background starts hidden; Update assigns the map texture once it has loaded.
				m_BGTex.gameObject.SetActive(false);
			}
		}

		// Hides the shared top menu while this screen is open; CloseUI and SetActive(false)/true
		// toggle it back.
		AllBGUI pAllBG = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if(pAllBG != null)
			pAllBG.SetActiveTopMenu(false);
    }

    public override void Release()
    {
		GuildWarUIManager.Instance().RemoveGuildSubUI(this);

		base.Release();
    }

	public void SetGuildWarUI()
	{
		// Stamps the enemy field data as just received, so switching back to the enemy within five
		// seconds reuses it without a request.
		m_fRecvFiledTime[ENEMY_TEAM] = Time.realtimeSinceStartup;
		MakeNaviButton();
		RefreshNaviUI();
		RefreshUI();
	}

	/// <summary>
	/// Runs once: after the first call m_pNaviButtons is non-null and later calls return at once.
	/// It clones the template four times for five buttons and labels every label in button i with
	/// i+1.
	/// </summary>
	public void MakeNaviButton()
	{
		if(m_pNavi == null || m_pNaviButtons != null)
			return;
		
		int i = 0;
		int j = 0;

		m_NaviPos = m_pNavi.transform.localPosition;
		m_pNaviButtons = new GameObject[MAX_NAVICOUNT];
		m_pNaviLabel = new UILabel[MAX_NAVICOUNT];
		m_pNaviDisableSprite = new UISprite[MAX_NAVICOUNT];

		m_pNaviButtons[0] = m_pNavi;

		for(i = 1; i < MAX_NAVICOUNT; ++i)
		{	
			m_pNaviButtons[i] = GameObject.Instantiate(m_pNavi) as GameObject;
			m_pNaviButtons[i].transform.parent = m_pNavi.transform.parent;
			m_pNaviButtons[i].transform.localScale = Vector3.one;
		}

		for(i = 0; i < MAX_NAVICOUNT; ++i)
		{
			UISprite[] pSprite = m_pNaviButtons[i].GetComponentsInChildren<UISprite>(true);

			for(j = 0; j < pSprite.Length; ++j)
			{
				if(pSprite[j].name == "DisableSprite")
				{
					m_pNaviDisableSprite[i] = pSprite[j];
					m_pNaviDisableSprite[i].gameObject.SetActive(false);
					break;
				}
			}

			UILabel[] pLabel = m_pNaviButtons[i].GetComponentsInChildren<UILabel>(true);
			for(j = 0; j < pLabel.Length; ++j)
			{
				// Every label in the button gets the number; the array keeps the last one found.
				m_pNaviLabel[i] = pLabel[j];
				m_pNaviLabel[i].text = (i + 1).ToString();
			}
		}
	}

	/// <summary>
	/// Recomputes the page count for the shown team and centres that many buttons 74 units apart
	/// around m_NaviPos.
	/// </summary>
	public void RefreshNaviUI()
	{
		if(m_pNaviButtons == null)
			return;

		int membercount = 0;
		if(m_iShowTeam == ENEMY_TEAM)
			membercount = JCNetworkManager.Instance.m_pGuildWarField.m_EnemyMemberCount;
		else
			membercount = JCNetworkManager.Instance.m_pGuildWarField.m_MyMemberCount;

		// Example: 23 members gives 23/10 = 2 with a remainder of 3, so 3 pages. Zero members
		// still gives 1 page.
		m_iNaviCount = membercount / MAX_PLAYER;
		if((membercount % MAX_PLAYER) > 0)
			m_iNaviCount++;

		if(m_iNaviCount <= 0)
			m_iNaviCount = 1;

		Vector3 pos = m_NaviPos;
		if(m_iNaviCount > 1)
		{
			// Even counts start half a step (37) off centre. For 4 pages the start is base-111,
			// giving -111, -37, +37, +111. For 3 pages the start is base-74, giving -74, 0, +74.
			if(m_iNaviCount % 2 == 0)
				pos = new Vector3(pos.x - (74 * ((m_iNaviCount / 2) - 1)) - 37.0f, pos.y, pos.z);
			else
				pos = new Vector3(pos.x - (74 * (m_iNaviCount / 2)), pos.y, pos.z);
		}

		int i = 0;
		for(i = 0; i < m_iNaviCount; ++i)
		{
			m_pNaviButtons[i].transform.localPosition = new Vector3(pos.x + 74*i, pos.y, pos.z);
			if(m_pNaviButtons[i] != null)
			{
				if(!m_pNaviButtons[i].gameObject.activeSelf)
					m_pNaviButtons[i].gameObject.SetActive(true);
			}
		}

		for(i = m_iNaviCount; i < MAX_NAVICOUNT; ++i)
		{
			if(m_pNaviButtons[i] != null)
				m_pNaviButtons[i].gameObject.SetActive(false);
		}
	}
	
    public override void OnClick(GameObject gs)
    {
        if (gs.name == "CloseButton")
        {
			CloseUI();
        }
		else if(gs == m_pNextButton)
		{
			RefreshPlayer(m_iSelNavi + 1);
		}
		else if(gs == m_pPrevButton)
		{
			RefreshPlayer(m_iSelNavi - 1);
		}
		else
		{
			int i = 0;
			for(i = 0; i < m_pNaviButtons.Length; ++i)
			{
				if(m_pNaviButtons[i] == gs)
				{
					RefreshPlayer(i);
					return;
				}
			}

			for(i = 0; i < MAX_TEAM; ++i)
			{
				// Clicking a camp button asks to show that team; i is both the button index and
				// the team index.
				if(m_pCampButton[i] != null && m_pCampButton[i].gameObject == gs)
				{
					bool isMyTeam = true;

					m_iChangeShow = MY_TEAM;

					if(i == ENEMY_TEAM)
					{
						isMyTeam = false;
						m_iChangeShow = ENEMY_TEAM;
					}

					// Field data received under five seconds ago is reused by calling the reply
					// handler directly with success (0).
					if((Time.realtimeSinceStartup - m_fRecvFiledTime[m_iChangeShow]) < 5.0f)	//5초 이전 갱신
					{
						OnRecvGuilWarField(0);
					}
					else
					{
						JCNetworkManager.Instance.SendGetGuildWarBattleFieldReq(new JCCallbackFunc(OnRecvGuilWarField), isMyTeam);
					}
					return;
				}
			}

			for(i = 0; i < MAX_PLAYER; ++i)
			{
				if(m_pPlayerObjs[i] == gs)
				{
					// Member index across pages. Example: slot 3 on page 1 is member 13.
					int iCount = i + m_iSelNavi*MAX_PLAYER;
					
					int memberCount = 0;
					if(m_iShowTeam == ENEMY_TEAM)
						memberCount = JCNetworkManager.Instance.m_pGuildWarField.m_EnemyMemberCount;
					else
						memberCount = JCNetworkManager.Instance.m_pGuildWarField.m_MyMemberCount;
					if((i + m_iSelNavi*MAX_PLAYER) >= memberCount)
						return;

					// Marks the reply as pending before the request, so the popup callback hides
					// the popup until the reply arrives.
					m_RecvStartGuildWar = 10;

					if(m_iShowTeam == ENEMY_TEAM)
					{
						// State 1 and state 2 members can't be challenged; a popup shows the
						// matching game-text message.
						if(JCNetworkManager.Instance.m_pGuildWarField.m_EnemyMembers[iCount].m_BattleState == 1 
								|| JCNetworkManager.Instance.m_pGuildWarField.m_EnemyMembers[iCount].m_BattleState == 2)
						{
							//해당유저에 대한 정보조회중이거나 사망시.
							string Text = string.Empty;
							if(JCNetworkManager.Instance.m_pGuildWarField.m_EnemyMembers[iCount].m_BattleState == 1)
								Text = DataManager.Instance().GetGameText("EErrorType_AlreadyFightTearget");
							else if(JCNetworkManager.Instance.m_pGuildWarField.m_EnemyMembers[iCount].m_BattleState == 2)
								Text = DataManager.Instance().GetGameText("EErrorType_AlreadyDiedTeargetField");

							UIManager.Instance().OpenPopup(null, null, Text,
								ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
							return;
						}

						JCNetworkManager.Instance.SendGetGuildWarBattleProfileReq(new JCCallbackFunc(OnRecvGuildWarStart), false, JCNetworkManager.Instance.m_pGuildWarField.m_EnemyMembers[iCount].m_FieldIndex);
						// The request and the popup creation run side by side. OnGuildWarUI is
						// reached from both the popup callback and OnRecvGuildWarStart, and acts
						// on whatever m_RecvStartGuildWar holds at that moment.
						UIManager.Instance().AddUI("GuildWarStartUI", new UICallback(OnGuildWarUI), 0);
					}
					else
					{
						// Friendly members only show an info popup, handled in the same way
						// through OnGuildFriendInfoUI.
						JCNetworkManager.Instance.SendGetGuildWarBattleProfileReq(new JCCallbackFunc(OnRecvGuildFriendInfo), true, JCNetworkManager.Instance.m_pGuildWarField.m_MyMembers[iCount].m_FieldIndex);
						UIManager.Instance().AddUI("GuildWarFriendInfoPopupUI", new UICallback(OnGuildFriendInfoUI), 0);
					}

					return;
				}
			}
		}
    }

	/// <summary>
	/// On success, swaps which camp button is visible, switches the shown team and stamps its
	/// receive time. It then resets the page to -1 so RefreshUI redraws page 0.
	/// </summary>
	public void OnRecvGuilWarField(short sError)
	{
		if(sError != 0)
			return;

		if(m_iChangeShow < 0 || m_iChangeShow >= MAX_TEAM)
			return;

		// The button leading to the new team is hidden and the one leading back to the old team is
		// shown.
		m_pCampButton[m_iChangeShow].gameObject.SetActive(false);
		m_pCampButton[m_iShowTeam].gameObject.SetActive(true);
		m_iShowTeam = m_iChangeShow;
		m_fRecvFiledTime[m_iChangeShow] = Time.realtimeSinceStartup;

		m_iSelNavi = -1;
		RefreshNaviUI();
		RefreshUI();
	}

	/// <summary>
	/// Stores the reply code and applies it to the friend popup if it already exists.
	/// </summary>
	public void OnRecvGuildFriendInfo(short sError)
	{
		m_RecvStartGuildWar = sError;
		OnGuildFriendInfoUI(UIManager.Instance().GetUI("GuildWarFriendInfoPopupUI"), 0);
	}
	
	/// <summary>
	/// With 0 the popup is shown and refreshed; with the pending value 10 it stays hidden; any
	/// other code removes it.
	/// </summary>
	public void OnGuildFriendInfoUI(UIBase pBase, int iSel)
	{
		if(m_RecvStartGuildWar == 0)
		{
			GuildWarFriendInfoPopupui pUI = pBase as GuildWarFriendInfoPopupui;
			if(pUI != null)
			{
				pUI.SetActive(true);
				pUI.Refresh();
			}
		}
		else if(m_RecvStartGuildWar == 10)
		{
			if(pBase != null)
			{
				pBase.SetActive(false);
			}
		}
		else
		{
			UIManager.Instance().RemoveUI("GuildWarFriendInfoPopupUI");
		}
	}

	public void OnRecvGuildWarStart(short sError)
	{
		m_RecvStartGuildWar = sError;
		OnGuildWarUI(UIManager.Instance().GetUI("GuildWarStartUI"), 0);
	}

	/// <summary>
	/// Same three-way rule as OnGuildFriendInfoUI. On success this screen hides itself behind the
	/// start popup.
	/// </summary>
	public void OnGuildWarUI(UIBase pBase, int iSel)
	{
		if(m_RecvStartGuildWar == 0)
		{
			GuildWarStartUI pStartUI = pBase as GuildWarStartUI;
			if(pStartUI != null)
			{
				pStartUI.SetActive(true);
				pStartUI.Refresh();
				// The battle effects are created through UIManager rather than as children of this
				// screen, so they are destroyed here by hand. SetActive(true) later rebuilds them
				// through RefreshPlayer.
				for(int i = 0; i < MAX_PLAYER; ++i)
				{
					if(m_pBattleEffect[i] != null)
					{
						UIManager.Instance().Destroy2DEffect(m_pBattleEffect[i]);
						m_pBattleEffect[i] = null;
					}
				}
				SetActive(false);
			}
		}
		else if(m_RecvStartGuildWar == 10)
		{
			if(pBase != null)
			{
				pBase.SetActive(false);
			}
		}
		else
		{
			UIManager.Instance().RemoveUI("GuildWarStartUI");
		}
	}

	/// <summary>
	/// Binds a team panel's widgets by child name. The HP bar's x scale is kept as its full width
	/// for the zero-HP check in RefreshTeam.
	/// </summary>
	public void SetTeamInfo(GuildWarTeamInfo pTeamInfo, GameObject pGameObj)
	{
		if(pGameObj == null || pTeamInfo == null)
			return;

		int i = 0;

		UISprite[] pSpriteTemp = pGameObj.GetComponentsInChildren<UISprite>(true);
		for(i = 0; i < pSpriteTemp.Length; ++i)
		{
			if(pSpriteTemp[i].name == "HPBar")
			{
				pTeamInfo.m_pHPBar = pSpriteTemp[i];
				pTeamInfo.m_fHPBarWidth = pSpriteTemp[i].transform.localScale.x;
			}
		}

		UITexture[] pTexTemp = pGameObj.GetComponentsInChildren<UITexture>(true);
		for(i = 0; i < pTexTemp.Length; ++i)
		{
			if(pTexTemp[i].name == "GuildIcon")
			{
				pTeamInfo.m_pGuildIcon = pTexTemp[i];
			}
		}
		
		UILabel[] pLabelTemp = pGameObj.GetComponentsInChildren<UILabel>(true);
		for(i = 0; i < pLabelTemp.Length; ++i)
		{
			if(pLabelTemp[i].name == "AttackCount")
			{
				pTeamInfo.m_pAttackCount = pLabelTemp[i];
			}
			else if(pLabelTemp[i].name == "HPPercent")
			{
				pTeamInfo.m_pHPPercent = pLabelTemp[i];
			}
			else if(pLabelTemp[i].name == "GuildName")
			{
				pTeamInfo.m_pName = pLabelTemp[i];
			}
			else if(pLabelTemp[i].name == "MyAttackCount")
			{
				pTeamInfo.m_pMyAttackCount = pLabelTemp[i];
			}
		}
	}

	/// <summary>
	/// Binds one slot's widgets by child name. HpBar1 and HpBar2 go to index 0 and 1. m_pParent is
	/// set last; RefreshPlayer skips slots where it is null.
	/// </summary>
	public void SetPlayerInfo(GuildWarPlayerInfo pPlayerInfo, GameObject pGameObj)
	{
		if(pPlayerInfo == null || pGameObj == null)
			return;

		int i = 0;
		
		UISprite[] pSpriteTemp = pGameObj.GetComponentsInChildren<UISprite>(true);
		for(i = 0; i < pSpriteTemp.Length; ++i)
		{
			if(pSpriteTemp[i].name == "HpBar1")
			{
				pPlayerInfo.m_pHPBar[0] = pSpriteTemp[i];
				pPlayerInfo.m_pHPBarWidth[0] = pSpriteTemp[i].transform.localScale.x;
			}
			else if(pSpriteTemp[i].name == "HpBar2")
			{
				pPlayerInfo.m_pHPBar[1] = pSpriteTemp[i];
				pPlayerInfo.m_pHPBarWidth[1] = pSpriteTemp[i].transform.localScale.x;
			}
		}

		UITexture[] pTexTemp = pGameObj.GetComponentsInChildren<UITexture>(true);
		for(i = 0; i < pTexTemp.Length; ++i)
		{
			if(pTexTemp[i].name == "ProfTexture")
			{
				pPlayerInfo.m_pIcon = pTexTemp[i];
			}
		}
		
		UILabel[] pLabelTemp = pGameObj.GetComponentsInChildren<UILabel>(true);
		for(i = 0; i < pLabelTemp.Length; ++i)
		{
			if(pLabelTemp[i].name == "NickName")
			{
				pPlayerInfo.m_pNickName = pLabelTemp[i];
			}
			else if(pLabelTemp[i].name == "Number")
			{
				pPlayerInfo.m_pNumber = pLabelTemp[i];
			}
		}

		pPlayerInfo.m_pParent = pGameObj;
	}

	/// <summary>
	/// Index 0 of the team arrays is always the player's own guild, 1 the enemy guild.
	/// </summary>
	public void RefreshUI()
	{
		RefreshTeam(JCNetworkManager.Instance.m_pMyGuild.Get(), MY_TEAM);
		RefreshTeam(JCNetworkManager.Instance.m_pGuildWarField.m_EnermyGuildInfo, ENEMY_TEAM);
		RefreshPlayer(0);
	}

	/// <summary>
	/// Redraws page iSlot of the shown team. Slots past the member count are hidden, battling
	/// members get an effect and dead members get the death overlay.
	/// </summary>
	public void RefreshPlayer(int iSlot)
	{
		if(iSlot < 0 || iSlot >= m_iNaviCount)
			return;

		// Reselecting the current page does nothing; callers that must force a redraw set
		// m_iSelNavi to -1 first.
		if(m_iSelNavi == iSlot)
			return;

		m_iSelNavi = iSlot;
		int refreshIndex = (iSlot * MAX_PLAYER);
		int i;
		int j;

		// 네비게이션 버튼 재설정
		for(i = 0; i < m_iNaviCount; ++i)
		{
			// The disable sprite covers every page button except the selected one.
			if(m_pNaviDisableSprite[i] == null)
				continue;

			if(i == m_iSelNavi)
				m_pNaviDisableSprite[i].gameObject.SetActive(false);
			else
				m_pNaviDisableSprite[i].gameObject.SetActive(true);
		}
		
		GuildWarBattleFieldInfo info = JCNetworkManager.Instance.m_pGuildWarField;

		int memberCount = 0;
		if(m_iShowTeam == ENEMY_TEAM)
			memberCount = info.m_EnemyMemberCount;
		else
			memberCount = info.m_MyMemberCount;

		int nEffectCount = 0;
		for(i = 0; i < MAX_PLAYER; ++i)
		{
			if(m_pPlayerInfo[i] == null || m_pPlayerInfo[i].m_pParent == null)
				continue;

			// Example: 23 members on page 2 fill slots 0-2 (members 20-22) and hide slots 3-9.
			if(refreshIndex >= memberCount)
			{
				m_pPlayerInfo[i].m_pParent.SetActive(false);
			}
			else
			{
				if(!m_pPlayerInfo[i].m_pParent.activeSelf)
					m_pPlayerInfo[i].m_pParent.SetActive(true);

				if(m_pPlayerInfo[i].m_pNickName != null)
				{
					if(m_iShowTeam == ENEMY_TEAM)
						m_pPlayerInfo[i].m_pNickName.text = DataManager.Instance().GetGameText("Word_LV") + info.m_EnemyMembers[refreshIndex].m_Level + " " + info.m_EnemyMembers[refreshIndex].m_NickName;
					else
						m_pPlayerInfo[i].m_pNickName.text = DataManager.Instance().GetGameText("Word_LV") + info.m_MyMembers[refreshIndex].m_Level + " " + info.m_MyMembers[refreshIndex].m_NickName;
				}
				
				if(m_pPlayerInfo[i].m_pNumber != null)
				{
					m_pPlayerInfo[i].m_pNumber.text = (refreshIndex + 1).ToString();
				}

				for(j = 0; j < 2; ++j)
				{
					if(m_pPlayerInfo[i].m_pHPBar[j] == null)
						continue;

					// Remaining HP per slot is a percentage, so 45 gives a fill of 0.45; values
					// above 100 or below 0 are clamped.
					float fAmount = 0.0f;
					if(m_iShowTeam == ENEMY_TEAM)
						fAmount = info.m_EnemyMembers[refreshIndex].m_RemainHPSlot[j] * 0.01f;
					else
						fAmount = info.m_MyMembers[refreshIndex].m_RemainHPSlot[j] * 0.01f;
						
					if(fAmount > 1.0f)
						fAmount = 1.0f;
					else if(fAmount <= 0.0f)
						fAmount = 0.0f;

					// A bar with no fill is hidden instead of drawn at zero width.
					if(m_pPlayerInfo[i].m_pHPBarWidth[j] * fAmount <= 0.0f)
					{
						m_pPlayerInfo[i].m_pHPBar[j].gameObject.SetActive(false);
					}
					else
					{
						m_pPlayerInfo[i].m_pHPBar[j].gameObject.SetActive(true);
						m_pPlayerInfo[i].m_pHPBar[j].fillAmount = fAmount;
					}
				}

				// 프로필아이콘은 고정 아니고, 유저정보에 리더클래스에 대한 내용을 따른다.
				if(m_pPlayerInfo[i].m_pIcon != null)
				{
					CharacterData pCharData = null;
					if(m_iShowTeam == ENEMY_TEAM)
						pCharData = DataManager.Instance ().GetCharacterData(info.m_EnemyMembers[refreshIndex].m_LeaderTID);
					else
						pCharData = DataManager.Instance ().GetCharacterData(info.m_MyMembers[refreshIndex].m_LeaderTID);

					UITextureInfo pTex = null;
					if(pCharData != null)
					{
						int iNewProfile = 1;
						// The icon follows the member's leader character. When no texture is found
						// the icon object is hidden.
						pTex = UIManager.Instance().GetUITex(pCharData.GetIconFileName(false, false, iNewProfile));
					}

					if(pTex != null)
					{
						m_pPlayerInfo[i].m_pIcon.SetCustomTexture(pTex);
					}
					else
					{
						m_pPlayerInfo[i].m_pIcon.gameObject.SetActive(false);
					}
				}

				//현재 전투중일경우 연기효과 추가.
				if(m_pPlayerObjs[i] != null)
				{
					bool isBattle = false;
					if(m_iShowTeam == ENEMY_TEAM)
					{
						if(info.m_EnemyMembers[refreshIndex].m_BattleState == 1)
							isBattle = true;
					}
					else
					{
						if(info.m_MyMembers[refreshIndex].m_BattleState == 1)
							isBattle = true;
					}

					bool isDeath = false;
					// State 2 marks a dead member, state 1 a member in battle.
					if(m_iShowTeam == ENEMY_TEAM && info.m_EnemyMembers[refreshIndex].m_BattleState == 2)
						isDeath = true;
					else if(m_iShowTeam != ENEMY_TEAM && info.m_MyMembers[refreshIndex].m_BattleState == 2)
						isDeath = true;

					if(m_pPlayerDeath[i] != null)
					{
						if(isDeath)
						{
							if(!m_pPlayerDeath[i].gameObject.activeSelf)
								m_pPlayerDeath[i].gameObject.SetActive(true);
						}
						else
						{
							if(m_pPlayerDeath[i].gameObject.activeSelf)
								m_pPlayerDeath[i].gameObject.SetActive(false);
						}
					}

					if(isBattle)
					{
						// The effect index grows only for battling slots. Example: with slots 2
						// and 7 in battle, effects 0 and 1 sit over them.
						MakeBattleEffect(i, nEffectCount);
						nEffectCount++;
					}
				}
			}

			++refreshIndex;
		}

		// Effects beyond the ones used on this page are destroyed so none are left from an earlier
		// page.
		for(i = nEffectCount; i < MAX_PLAYER; ++i)
		{
			if(m_pBattleEffect[i] == null)
				continue;

			UIManager.Instance().Destroy2DEffect(m_pBattleEffect[i]);
			m_pBattleEffect[i] = null;
		}
	}

	/// <summary>
	/// Reuses or creates the effect at iEffectCount and positions it at the slot's "Front" point.
	/// That point is offset by 640 and 360, mapped through Get2DEffectPosX/Y, and added to the
	/// parent's local position.
	/// </summary>
	public void MakeBattleEffect(int iCount, int iEffectCount)
	{
		if(iCount < 0 || iCount >= MAX_PLAYER || iEffectCount < 0 || iEffectCount >= MAX_PLAYER || m_pPlayerObjs[iCount] == null)
			return;

		Vector3 pos = GetUIPos(m_pPlayerObjs[iCount], "Front");

		if(m_pBattleEffect[iEffectCount] == null)
			m_pBattleEffect[iEffectCount] = UIManager.Instance().Create2DEffect("FxGuildWarSword", true);

		if(m_pBattleEffect[iEffectCount] != null)
		{
		 	UIManager.Instance().SetUI2DEffectPos(m_pBattleEffect[iEffectCount], new Vector3(m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX((int)pos.x - 640),
														m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY((int)pos.y - 360),
														m_pParent.transform.localPosition.z));
		}
	}

	/// <summary>
	/// Fills one team panel. iCount 0 uses the player's own team counters and iCount 1 the enemy's.
	/// The "my attack" label shows the player's own count on both panels.
	/// </summary>
	public void RefreshTeam(GUILDWARGUILD pGuildData, int iCount)
	{
		if(m_pTeamInfo[iCount].m_pName != null)
		{
			m_pTeamInfo[iCount].m_pName.text = pGuildData.m_GuildName;
		}

		if(m_pTeamInfo[iCount].m_pAttackCount != null)
		{
			if(iCount == 0)
				m_pTeamInfo[iCount].m_pAttackCount.text = (JCNetworkManager.Instance.m_pGuildWarField.m_MyTeamFinishAttackCount)
															+ "/" + JCNetworkManager.Instance.m_pGuildWarField.m_MyTeamTotalCount;
			else
				m_pTeamInfo[iCount].m_pAttackCount.text = (JCNetworkManager.Instance.m_pGuildWarField.m_EnermyFinishAttackCount)
															+ "/" + JCNetworkManager.Instance.m_pGuildWarField.m_EnermyTotalCount;
		}

		if(m_pTeamInfo[iCount].m_pMyAttackCount != null)
		{
			m_pTeamInfo[iCount].m_pMyAttackCount.text = (JCNetworkManager.Instance.m_pGuildWarField.m_MyAttackCount)
															+ "/" + JCNetworkManager.Instance.m_pGuildWarField.m_MaxAttackCount;
		}

		float fAmount = 1.0f;
		int TeamTotalHp = 0;
		if(iCount == 0)
			TeamTotalHp = JCNetworkManager.Instance.m_pGuildWarField.m_MyTeamTotalHp;
		else
			TeamTotalHp = JCNetworkManager.Instance.m_pGuildWarField.m_EnermyTotalHp;
			
		// Team HP is kept in tenths of a percent. Example: 875 gives a fill of 0.875 and "87.5%",
		// and 1000 gives "100%". Unlike the player bars, this fill is not clamped.
		fAmount = TeamTotalHp * 0.001f;

		if(m_pTeamInfo[iCount].m_pHPBar != null)
		{
			if(m_pTeamInfo[iCount].m_fHPBarWidth * fAmount <= 0.0f)
			{
				m_pTeamInfo[iCount].m_pHPBar.gameObject.SetActive(false);
			}
			else
			{
				m_pTeamInfo[iCount].m_pHPBar.gameObject.SetActive(true);
				m_pTeamInfo[iCount].m_pHPBar.fillAmount = fAmount;
			}
		}

		if(m_pTeamInfo[iCount].m_pHPPercent != null)
		{
			//.을 표현하기 위해 10으로 나누고 나머지
			if(TeamTotalHp % 10 == 0)	//정수일경우
			{
				m_pTeamInfo[iCount].m_pHPPercent.text = (TeamTotalHp / 10) + "%";
			}
			else						//소수점일경우
			{
				m_pTeamInfo[iCount].m_pHPPercent.text = (TeamTotalHp / 10) + "." + (TeamTotalHp % 10) + "%";
			}
		}

		if(m_pTeamInfo[iCount].m_pGuildIcon != null)
		{
			// The guild mark is zero-padded to four digits, e.g. 7 becomes icon_0007.
			UITextureInfo pTex = UIManager.Instance().GetUITex(string.Format("guildbanner/icon_{0:0000}", pGuildData.m_GuildMark));
			if(pTex == null)
			{
				m_pTeamInfo[iCount].m_pGuildIcon.gameObject.SetActive(false);
			}
			else
			{
				m_pTeamInfo[iCount].m_pGuildIcon.SetCustomTexture(pTex);
			}
		}
	}

    /// <summary>
    /// Reactivates the lobby, removes this screen by name, destroys any battle effects and restores
    /// the top menu.
    /// </summary>
    public override bool CloseUI()
    {
		//메인으로 이동 동작을 넣어줌..
		GuildWarLobbyUI pStartUI = UIManager.Instance().GetUI("GuildWarLobbyUI") as GuildWarLobbyUI;
		if(pStartUI != null)
		{
			pStartUI.SetActive(true);
		}

		UIManager.Instance().RemoveUI("GuildWarUI");

		int i = 0;
		for(i = 0; i < MAX_PLAYER; ++i)
		{
			if(m_pBattleEffect[i] != null)
			{
				UIManager.Instance().Destroy2DEffect(m_pBattleEffect[i]);
				m_pBattleEffect[i] = null;
			}
		}

		AllBGUI pAllBG = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if(pAllBG != null)
			pAllBG.SetActiveTopMenu(true);

		return true;
    }

    /// <summary>
    /// Updates the remaining-time label every frame. While the background is inactive, it also
    /// checks each frame whether the map texture has loaded and assigns it.
    /// </summary>
    public override bool Update()
    {
		if(m_pRemainTimeLabel != null)
			m_pRemainTimeLabel.text = DataManager.Instance().GetRemainTimeString(JCNetworkManager.Instance.m_RemainGuildWarTime);

		if(m_BGTex != null && !m_BGTex.gameObject.activeSelf)
		{
			UITextureInfo pTex = UIManager.Instance().GetUITex("guildwar/guildwarmap1");
			if(pTex != null && pTex.IsLoad())
			{
				m_BGTex.SetCustomTexture(pTex);
			}
		}

		return true;
    }

    /// <summary>
    /// On reactivation, redraws the last selected page by clearing m_iSelNavi first, then refreshes
    /// both team panels. If no page was ever selected, RefreshPlayer(-1) returns without drawing.
    /// </summary>
    public override void SetActive(bool bActive)
    {
		base.SetActive(bActive);

		AllBGUI pAllBG = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if(bActive)
		{
			if(pAllBG != null)
				pAllBG.SetActiveTopMenu(false);
			int iTemp = m_iSelNavi;
			m_iSelNavi = -1;
			RefreshPlayer(iTemp);

			RefreshTeam(JCNetworkManager.Instance.m_pMyGuild.Get(), MY_TEAM);
			RefreshTeam(JCNetworkManager.Instance.m_pGuildWarField.m_EnermyGuildInfo, ENEMY_TEAM);
		}
    }

	/// <summary>
	/// Widget bindings for one member slot; the widths are the bars' original x scales.
	/// </summary>
	public class GuildWarPlayerInfo
	{
		public UISprite[] m_pHPBar = new UISprite[2];
		public float[] m_pHPBarWidth = new float[2];
		public UITexture m_pIcon;
		public UILabel m_pNumber;
		public UILabel m_pNickName;

		public GameObject m_pParent;
	}

	/// <summary>
	/// Widget bindings for one guild's summary panel.
	/// </summary>
	public class GuildWarTeamInfo
	{
		public UISprite m_pHPBar;
		public float m_fHPBarWidth = 0;
		public UILabel m_pHPPercent;
		public UILabel m_pName;
		public UILabel m_pAttackCount;
		public UILabel m_pMyAttackCount;
		public UITexture m_pGuildIcon;
	}
}
