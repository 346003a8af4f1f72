using System.Collections.Generic;
using UnityEngine;

public class GuildMaster			// 길드메인
{
	public enum EGuildMaster		// 길드메인 이넘
	{
		E_SortMember,
		E_SortAccept,
		E_SortInvite,
		E_GuildMasterCnt,
	}
	
	private DragPanel m_pMasterMemberDragPanel;		// 길드원관리 드래그패널
	private DragPanel m_pSubMasterMemberDragPanel;	// 부길드마스터관리 드래그패널
	
	private UICheckbox[] m_pPanelCheckbox = new UICheckbox[(int)EGuildMaster.E_GuildMasterCnt];			// 길드원정렬 체크박스
	private DragPanel[] m_pDragPanel = new DragPanel[(int)EGuildMaster.E_GuildMasterCnt];				// 드래그패널
	private bool[] m_bDataLoad = new bool[(int)EGuildMaster.E_GuildMasterCnt];							// 유저에 대한 정보 로딩 판단 
	private bool[] m_bReposition = new bool[(int)EGuildMaster.E_GuildMasterCnt];						// 드래그패널 리셋
	/// <summary>
	/// Indexed by the m_lstGuildUserData slot (0, 1 or 3), not by EGuildMaster, so it needs four
	/// entries even though slot 2 is never used here. DeleteSlot sets an entry and the next Update
	/// consumes it.
	/// </summary>
	private bool[] m_bDelSel = new bool[4];																// 유저 삭제 확인
		
	private EGuildMaster m_eActivateSel = EGuildMaster.E_SortMember;		// 활성화된 길드메인
	private GameObject m_pParent;											// 부모 게임오브젝트
	
	private UILabel m_pMyGuildLevelLabel = null;		// 길드레벨 라벨 
	private UILabel m_pMyGuildMemberLabel = null;		// 길드멤버 라벨
	private UILabel m_pMyGuildNameLabel = null;			// 길드이름 라벨 
	private UILabel m_pMyGuildNoticeLabel = null;		// 길드공지 라벨 
	private UILabel m_pGuildMemberCheckLabel = null;	// 길드 출첵확인 라벨 
		
	private UILabel m_pGuildWarRemainTimeLabel = null;	// 길드전 남은시간 라벨 
	
	private GameObject m_pGuildInfo = null;				// 길드정보 게임오브젝트
	private GameObject m_pMemberSortGroup = null;		// 멤버 정렬 그룹 
	private GameObject m_pGuildMemberviewer = null;		// 길드 멤버뷰어
	
	private UIInput m_pUserSearchButton = null;			// 유저 검색버튼
	
	public string m_pSerchNickName = null;				// 검색할 닉네임
	
	private int m_nSelectSlot;							// 선택한 슬롯
	
	private bool m_pDragPanelReset = false;				// 드래그패널 리셋				
	private bool m_bSubMaster = false;					// 부마스터
	
	private EGUILDMEMBER_ARRAYAL m_eSortType;								// 길드멤버 정렬 타입
	private string m_pGuildName = null;										// 길드이름
	private GameObject m_pGuildNameChangeButton = null;						// 길드이름 변경버튼	
	private UILabel m_pBreakupButtonLabel = null;							// 해체버튼 라벨
		
	public GuildMaster()		// 생성자
	{
	}
	
	public void Create(GameObject pParent)		// 생성한다
	{
		m_pParent = pParent;
		if( null == m_pParent )					// 부모가 널이면
        {
			return;								// 함수 종료
		}

        // Children are matched by exact name, including inactive ones. Any name missing in the
        // hierarchy leaves its field null.
        foreach (Transform pChild in m_pParent.GetComponentsInChildren<Transform>(true))		// 차일드들을 찾아서
        {
            switch (pChild.name)							// 차일드 이름별로
            {
                case "TimmerLabel":							// 타임머 라벨은
                    m_pGuildWarRemainTimeLabel = pChild.GetComponent<UILabel>();	// 길드전 시간 라벨 얻고
                    break;

                case "MemberPanel":							// 멤버 패널은
					m_pMasterMemberDragPanel = new DragPanel();		// 길드멤버 드래그 패널 생성하고
		            m_pMasterMemberDragPanel.Create(pChild.gameObject);	// 생성한다
		            // The button order sets the button indices that OnClick switches on: 0 visit,
		            // 1 member settings, 2 purge.
		            m_pMasterMemberDragPanel.SettingButtonCnt(3);		
		            m_pMasterMemberDragPanel.SettingIconCnt(1, "HeroIcon");
		            m_pMasterMemberDragPanel.SetIconName("unit/icon_");
		            m_pMasterMemberDragPanel.SettingButtonInfo(0, "VisitButton");
		            m_pMasterMemberDragPanel.SettingButtonInfo(1, "MemberSettingButton");
		            m_pMasterMemberDragPanel.SettingButtonInfo(2, "PurgeButton");
		            m_pMasterMemberDragPanel.ResetUICount(0, true);
					break;
					
				case "ManagerMemberPanel":				// 서브 멤버 패널은
					m_pSubMasterMemberDragPanel = new DragPanel();	// 길드멤버 드래그 패널 생성하고
		            m_pSubMasterMemberDragPanel.Create(pChild.gameObject);	// 생성한다
		            // The sub-master panel has no settings button, so here index 1 is purge.
		            m_pSubMasterMemberDragPanel.SettingButtonCnt(2);		
		            m_pSubMasterMemberDragPanel.SettingIconCnt(1, "HeroIcon");
		            m_pSubMasterMemberDragPanel.SetIconName("unit/icon_");
		            m_pSubMasterMemberDragPanel.SettingButtonInfo(0, "VisitButton");			// {조회 버튼 번호 0, 버튼 이름 비짓버튼 } <- UnitIcon오브젝트 포함
		            m_pSubMasterMemberDragPanel.SettingButtonInfo(1, "PurgeButton");			// {정보 버튼 번호 1, 버튼 이름 퍼지버튼 }
		            m_pSubMasterMemberDragPanel.ResetUICount(0, true);
    				break;

                case "AcceptPanel":							// 가입승인 대기멤버창은
                    m_pDragPanel[(int)EGuildMaster.E_SortAccept] = new DragPanel();		// 길드멤버 드래그 패널 생성하고
                    m_pDragPanel[(int)EGuildMaster.E_SortAccept].Create(pChild.gameObject);	// 생성한다
                    m_pDragPanel[(int)EGuildMaster.E_SortAccept].SettingButtonCnt(3);		
                    m_pDragPanel[(int)EGuildMaster.E_SortAccept].SettingIconCnt(1, "HeroIcon");
                    m_pDragPanel[(int)EGuildMaster.E_SortAccept].SetIconName("unit/icon_");
                    m_pDragPanel[(int)EGuildMaster.E_SortAccept].SettingButtonInfo(0, "VisitButton");			// {조회 버튼 번호 0, 버튼 이름 비짓버튼 } <- UnitIcon오브젝트 포함
                    m_pDragPanel[(int)EGuildMaster.E_SortAccept].SettingButtonInfo(1, "AcceptButton");			// {수락 버튼 번호 1, 버튼 이름 어셉버튼 }
                    m_pDragPanel[(int)EGuildMaster.E_SortAccept].SettingButtonInfo(2, "DeleteButton");			// {거절 버튼 번호 2, 버튼 이름 삭제버튼 } 
                    m_pDragPanel[(int)EGuildMaster.E_SortAccept].ResetUICount(0, true);
                    break;

                case "InvitePanel":							// 길드원 초대는
                    m_pDragPanel[(int)EGuildMaster.E_SortInvite] = new DragPanel();		// 길드멤버 드래그 패널 생성하고
                    m_pDragPanel[(int)EGuildMaster.E_SortInvite].Create(pChild.gameObject);	// 생성한다
                    m_pDragPanel[(int)EGuildMaster.E_SortInvite].SettingButtonCnt(2);		
                    m_pDragPanel[(int)EGuildMaster.E_SortInvite].SettingIconCnt(1, "HeroIcon");
                    m_pDragPanel[(int)EGuildMaster.E_SortInvite].SetIconName("unit/icon_");
                    m_pDragPanel[(int)EGuildMaster.E_SortInvite].SettingButtonInfo(0, "VisitButton");			// {조회 버튼 번호 0, 버튼 이름 비짓버튼 } <- UnitIcon오브젝트 포함
                    m_pDragPanel[(int)EGuildMaster.E_SortInvite].SettingButtonInfo(1, "InviteButton");			// {초대 버튼 번호 1, 버튼 이름 인비트버튼 }
                    m_pDragPanel[(int)EGuildMaster.E_SortInvite].ResetUICount(0, true);
                    break;

                case "MyGuildNameLabel":							// 길드이름 라벨은
                    m_pMyGuildNameLabel = pChild.gameObject.GetComponent<UILabel>();	// 길드이름 라벨 변수 얻고
                    break;

                case "MyGuildLevelLabel":							// 길드 레벨 라벨은
                    m_pMyGuildLevelLabel = pChild.gameObject.GetComponent<UILabel>();	// 길드레벨 라벨 변수 얻고
                    break;

                case "MyGuildMemberLabel":							// 길드 멤버 라벨은
                    m_pMyGuildMemberLabel = pChild.gameObject.GetComponent<UILabel>();	// 길드멤버 라벨 변수 얻고
                    break;

                case "MyGuildNoticeLabel":							// 길드 공지 라벨은
                    m_pMyGuildNoticeLabel = pChild.gameObject.GetComponent<UILabel>();	// 길드공지 라벨 변수 얻고
                    break;

                case "UserSearchButton":							// 유저 검색 버튼은
                    m_pUserSearchButton = pChild.gameObject.GetComponent<UIInput>();	// 유저 검색 인풋 컨트롤러 얻고
                    m_pUserSearchButton.onSubmit = UserSearchButton_OnSubmit;
                    m_pUserSearchButton.maxChars = 12;
                    break;

                case "SortMember":							// 길드원 정렬은
                    m_pPanelCheckbox[(int)EGuildMaster.E_SortMember] = pChild.gameObject.GetComponent<UICheckbox>();	// 길드원 정렬 체크박스 컴포넌트 얻고
                    break;

                case "SortAccept":							// 길드원 가입 승인 대기 정렬은
                    m_pPanelCheckbox[(int)EGuildMaster.E_SortAccept] = pChild.gameObject.GetComponent<UICheckbox>();	// 길드원 가입 승인 대기 정렬 체크박스 컴포넌트 얻고
                    break;

                case "SortInvite":							// 길드원 초대 정렬은
                    m_pPanelCheckbox[(int)EGuildMaster.E_SortInvite] = pChild.gameObject.GetComponent<UICheckbox>();	// 길드원 초대 정렬 체크박스 컴포넌트 얻고
                    break;

                case "GuildMemberCheckLabel":								// 출석부 누적 TEXT_INT 라벨은
                    m_pGuildMemberCheckLabel = pChild.gameObject.GetComponent<UILabel>();	// 출석부 누적 TEXT_INT 라벨 변수 얻고
                    break;

                case "GuildInfo":									// 길드 정보는
                    m_pGuildInfo = pChild.gameObject;					// 길드 정보 게임오브젝트 얻는다
                    break;

                case "MemberSortGroup":							// 멤버 정렬 그룹은
                    m_pMemberSortGroup = pChild.gameObject;				// 멤버 정렬 오브젝트 얻는다
                    break;

                case "GuildMemberManager":							// 길드 멤버 관리는
                    m_pGuildMemberviewer = pChild.gameObject;			// 길드멤버 뷰어 게임오브젝트 얻는다
                    break;

                case "GuildNameChangeButton":						// 길드 이름 변경 버튼은
                    m_pGuildNameChangeButton = pChild.gameObject;		// 길드 이름 변경 버튼 게임오브젝트 얻는다
                    break;

                case "Label":										// 라벨은
                    if (pChild.parent != null && pChild.parent.name == "BreakupButton")		// 부모가 널이 아니고 부모이름이 브레이크 업 버튼이면
                    {
                        m_pBreakupButtonLabel = pChild.GetComponent<UILabel>();				// 브레이크 업 버튼 라벨 얻는다
                    }
                    break;
            }
        }
    }

	public bool GetSubMaster()				// 부마스터 얻는다
	{
		return m_bSubMaster;				// 부마스터이면 트루, 아니면 폴스
	}
	
	/// <summary>
	/// Decides which member panel the member tab uses, by finding the local player in list 0 by
	/// nickname. A member type of 4 selects the sub-master layout: a 2-button panel, no rename
	/// button and a leave label on the breakup button. Any other type, or a player not found in the
	/// list, gets the 3-button layout and the breakup label.
	/// </summary>
	public void SettingSubMaster()			// 부마스터 설정
	{
		m_bSubMaster = false;												// 부마스터 폴스
		GuildMemberData pMemberData = null;									// 길드멤버데이터
		List<GuildMemberData> pList = JCNetworkManager.Instance.m_lstGuildUserData[0];		// 멤버 리스트에
		for(int i = 0; i < pList.Count; ++i)								// 카운트만큼 돌면서
		{	
			pMemberData = pList[i];											// 멤버 데이터 넣고
			if( pMemberData.m_NickName == JCNetworkManager.Instance.GetNickName() )		// 멤버 데이터의 닉네임이랑 같으면
			{
				if( pMemberData.m_MemberType == 4)		// 멤버 타입이 캡틴이면
				{
					m_bSubMaster = true;				// 캡틴
				}
				// Nicknames are treated as unique; the first match decides.
				break;										
			}
		}
		
		if( !m_bSubMaster )							// 부마스터가 아니면
		{										
			m_pDragPanel[(int)EGuildMaster.E_SortMember] = m_pMasterMemberDragPanel;			// 드래그 패널에 일반 멤버 패널 넣고
			if( null != m_pSubMasterMemberDragPanel && null != m_pSubMasterMemberDragPanel.GetParent() )		// 부마스터 드래그패널과 부마스터 드래그패널의 부모가 널이 아니면
			{
				m_pSubMasterMemberDragPanel.GetParent().gameObject.SetActive(false);		// 부마스터 드래그 패널 부모의 게임오브젝트 비활성화
			}
			if( null != m_pGuildNameChangeButton )								// 길드이름 변경버튼이 널이 아니면
			{
				m_pGuildNameChangeButton.SetActive(true);						// 길드이름 변경버튼 활성화
			}
			// m_pBreakupButtonLabel is only set when a child named "Label" sits under
			// "BreakupButton", so that object must exist in the hierarchy.
			m_pBreakupButtonLabel.text = DataManager.Instance().GetGameText("Breakup");		// 해체버튼 라벨에 해체 텍스트 넣는다
		}
		else
		{
			m_pDragPanel[(int)EGuildMaster.E_SortMember] = m_pSubMasterMemberDragPanel;		// 드래그 패널에 부마스터 멤버 패널 넣는다
			if( null != m_pMasterMemberDragPanel && null != m_pMasterMemberDragPanel.GetParent() )			// 길드멤버 드래그패널과 부마스터 드래그패널의 부모가 널이 아니면
			{
				m_pMasterMemberDragPanel.GetParent().gameObject.SetActive(false);			// 길드멤버 드래그 패널 부모의 게임오브젝트 비활성화
			}
			if( null != m_pGuildNameChangeButton )								// 길드이름 변경버튼이 널이 아니면
			{
				m_pGuildNameChangeButton.SetActive(false);						// 길드이름 변경버튼 비활성화
			}
			m_pBreakupButtonLabel.text = DataManager.Instance().GetGameText("WithrawGuild");	// 해체버튼 라벨에 탈퇴 텍스트 넣는다
		}
		
		// Whichever panel was chosen is re-enabled last, because an earlier call with the opposite
		// role may have hidden it.
		if(  null != m_pDragPanel[(int)EGuildMaster.E_SortMember] && null != m_pDragPanel[(int)EGuildMaster.E_SortMember].GetParent() )		// 드래그 패널에 멤버가 있고 드래그 패널의 부모가 널이 아니면
		{
			m_pDragPanel[(int)EGuildMaster.E_SortMember].GetParent().gameObject.SetActive(true);	// 드래그 패널의 부모에 게임오브젝트 활성화
		}
	}
	
	/// <summary>
	/// With bInit true the member tab reloads from the server. With false it reuses the cached
	/// list. The sub-master check must run first, because MenuChange uses the member panel it
	/// assigns.
	/// </summary>
	public void Init(bool bInit)			// 초기화
	{
		SettingSubMaster();					// 부마스터 설정
		m_bDataLoad[(int)EGuildMaster.E_SortMember] = !bInit;	// 인잇이 폴스면 멤버 리스트는 트루
        MenuChange((int)EGuildMaster.E_SortMember);				// 멤버리스트 메뉴 이동
        SettingGuildInfo();										// 길드 정보 셋팅
		
		// Setting an unchecked checkbox raises OnActivate through the checkbox. If it is already
		// checked, OnActivate is called by hand so the sort group and guild info are still shown.
		if(!m_pPanelCheckbox[(int)EGuildMaster.E_SortMember].isChecked)	// 길드원 정렬이 폴스면
		{
			m_pPanelCheckbox[(int)EGuildMaster.E_SortMember].Set(true);	// 길드원 정렬 트루
		}
		else											// 아니면
		{
			OnActivate( m_pPanelCheckbox[(int)EGuildMaster.E_SortMember].gameObject );	// 길드원 정렬 활성화
		}
	}
	
	/// <summary>
	/// Fills the guild header from the cached guild. With no guild, the labels keep their previous
	/// text.
	/// </summary>
	public void SettingGuildInfo()			// 길드 정보 셋팅
	{
		GuildData pGuildData = JCNetworkManager.Instance.m_pMyGuild;		// 길드 데이터에 내 길드정보 넣는다
		if (null == pGuildData)												// 길드 데이터가 널이면
			return;															// 함수 종료
		
		m_pGuildName = pGuildData.m_GuildName;														// 길드이름 넣고
		m_pMyGuildNameLabel.text = pGuildData.m_GuildName;											// 길드이름 라벨에 길드이름 넣고
		m_pMyGuildNoticeLabel.text = DataManager.Instance().FilteringChattingMessage(pGuildData.m_GuildNotice);	// 길드공지 라벨에 길드 공지 넣고
		m_pMyGuildLevelLabel.text = DataManager.Instance().GetGameText("Guild_level01") + pGuildData.m_GuildLevel.ToString();	// 길드레벨 라벨에 "길드 레벨" + 길드 레벨 넣고
		// The member count is shown as current over maximum, e.g. "12/30".
		m_pMyGuildMemberLabel.text = string.Format("{0}/{1}", pGuildData.m_CurrentMemberCount, pGuildData.m_MaxMemberCount);	// 길드멤버 명수/길드 최대멤버수 넣고
		m_pGuildMemberCheckLabel.text = pGuildData.m_AttendanceCount.ToString();		// 출석부 누적을 길드 정보의 출석부 카운트로 만든다
	}
	
	public void UserSearchButton_OnSubmit(string inputString)		// 유저 검색 버튼 on submit
	{
		m_pSerchNickName = inputString;		// 유저가 입력한 닉네임으로 만들고
		
		// An empty or null submission does nothing, which keeps the current results. Input is
		// capped at 12 characters by maxChars in Create.
		if( m_pSerchNickName != null && m_pSerchNickName.Length > 0 )	// 닉네임이 들어있으면
		{
			// The panel is cleared before the search request so that the result list can grow it
			// again in Update.
			m_pDragPanel[(int)m_eActivateSel].ResetUICount(0, true);	// 드래그패널 초기화
			m_bReposition[(int)m_eActivateSel] = true;					// 리포지션 곱해서 버튼 업데이트 할건지
			
			if (GuildUI.Instance() != null)
			{
				GuildUI.Instance().SeachUserInfo(m_pSerchNickName);		// 길드마스터에 유저 정보 찾는다
			}
		}
	}
	
	/// <summary>
	/// Per-frame driver for the active tab. It always returns true. The three tabs read
	/// m_lstGuildUserData slots 0, 1 and 3 respectively; slot 2 is never used by this screen.
	/// </summary>
	public bool Update()	// 업데이트
	{
		int nCashID = 0;						// 캐시 ID
		DragPanel pDragPanel = null;			// 드래그 패널
		List<GuildMemberData> pList = null;			// 길드멤버 데이터
		PanelItemInfo pPanelItem = null;		// 패널 아이템 정보
		switch (m_eActivateSel)					// 활성화된 길드마스터 UI별로
		{
		case GuildMaster.EGuildMaster.E_SortMember:		// 길드원 정렬이면
			pDragPanel = m_pDragPanel[(int)EGuildMaster.E_SortMember];		// 드래그패널에 멤버 드래그패널 넣는다
			pList = JCNetworkManager.Instance.m_lstGuildUserData[0];		// 리스트에는 인길드 길드 유저 넣고
			nCashID = 0;												// 캐시 ID는 인길드
			break;

		case GuildMaster.EGuildMaster.E_SortAccept:			// 길드원 가입 승인이면
			pDragPanel = m_pDragPanel[(int)EGuildMaster.E_SortAccept];		// 드래그패널에 승인 드래그패널 넣고
			pList = JCNetworkManager.Instance.m_lstGuildUserData[1];		// 리스트에는 리시그 대기 길드 유저 넣는다
			nCashID = 1;													// 캐시 ID에는 리시그 대기
			break;

		case GuildMaster.EGuildMaster.E_SortInvite:			// 길드원 초대이면
			pDragPanel = m_pDragPanel[(int)EGuildMaster.E_SortInvite];		// 드래그 패널에 초대 드래그패널 넣고
			pList = JCNetworkManager.Instance.m_lstGuildUserData[3];		// 리스트에 인비테이션 길드유저 넣고
			nCashID = 3;													// 캐시 ID에 인비테이션 넣고
			break;

		default:							//
			return true;					// 디폴트면 트루 리턴
		}
		// The guild war countdown is refreshed every frame while a tab is active.
		if (null != m_pGuildWarRemainTimeLabel)		// 길드워 남은시간이 널이 아니면
		{
			m_pGuildWarRemainTimeLabel.text = DataManager.Instance().GetRemainTimeString(JCNetworkManager.Instance.m_RemainGuildWarTime);		// 길드워 남은시간에 넣고
		}
		
		if (null == pList)					// 리스트가 널이면
			return true;					// 트루 리턴
		
		//-------------------------------------------------------
		if(m_bDelSel[nCashID])				// 멤버 승낙확인이 강제 정리해준 상태라면
		{
			pDragPanel.ResetUICount(pList.Count, true); 		// 멤버 카운트 리셋하고
			for(int i = 0 ; i < pDragPanel.GetPanelCount(); i++ )	// 길드 멤버 카운트만큼 돌면서
			{
				if( pDragPanel.GetItem(i) != null) 				// 만약 길드유저들이 널이 아니라면
				{
					pDragPanel.GetItem(i).bSettingUI = false;		// 길드유저들에 UI 셋팅 폴스 넣는다
				}
			}
			m_bDelSel[nCashID] = false;							// 멤버 승낙확인 폴스로 설정
		}
		//-------------------------------------------------------
		
		if( pList != null && pDragPanel != null && pDragPanel.GetPanelCount() < pList.Count ) 
		{		// 유저데이터 리스트가 널이 아니고 드래그 패널이 널이 아니고 유저데이터 리스트 안의 명수보다 패널 아이템 카운트보다 작으면
				if( GuildUI.Instance() != null && pDragPanel.GetPanelCount() <= 0 ) 		// 길드 UI 코드가 널이 아니고 패널 아이템 정보가 0보다 작으면
				{
					GuildUI.Instance().MemberSort(m_eSortType, pList, pDragPanel);			// 멤버 정렬
				}
				
				pDragPanel.ResetUICount(pList.Count, true);		// 패널 아이템 카운트는 유저데이터 리스트 안의 카운트 하고 진행
				// The reposition flag is consumed here, so only the first growth after a Reflesh
				// or search scrolls back to the top.
				pDragPanel.Refresh((m_bReposition[(int)m_eActivateSel])); 	// 드래그 패널 리프레시하고 리포지션 설정
				m_bReposition[(int)m_eActivateSel] = false;		// 리포지션 폴스로 정리
		}
		else if(m_pDragPanelReset)							// 드래그 패널 리셋이면
		{
			pDragPanel.ResetUICount(pList.Count, true);		// 패널 아이템 카운트는 유저데이터 리스트 안의 카운트 하고 진행
			for(int i = 0 ; i < pDragPanel.GetPanelCount(); i++ ) 	// 패널 아이템 카운트만큼 돌면서
			{
				pPanelItem = pDragPanel.GetItem(i);			// 패널 아이템 정보 넣고
				pPanelItem.bSettingUI = false;				// 패널 아이템의 UI 셋팅 정보는 폴스다
			}
			m_pDragPanelReset = false;		// 드래그패널 리셋은 폴스
		}
		
		// An empty list ends the frame here, so pDragPanel.Update is not called while there are no
		// rows.
		if (pList.Count <= 0)				// 유저 데이터리스트 명수가 0보다 작으면
		{
			return true;					// 트루 리턴
		}
		bool bLimit = false;			// 제한
		GuildMemberData pMemberData;	// 길드멤버 데이터
		// Rows map one-to-one to list entries by index, so the panel must hold at least
		// pList.Count items at this point. Only rows inside the clip area that are not yet drawn
		// get filled, which keeps the per-frame cost to the visible rows.
		for(int i = 0 ; i < pList.Count; ++i)	// 유저 데이터 리스트 카운트만큼 돌면서
		{	
			pPanelItem = pDragPanel.GetItem(i);				// 패널 아이템에 드래그패널 아이템 넣고
			if( pDragPanel.IsClipIn(pPanelItem.pPanelRootObj) )	// 드래그패널 아이템이 클립인 상태면
			{
				pMemberData = pList[i];							// 멤버 데이터에 유저 데이터 리스트 순으로 넣고
				if( pPanelItem.pHideObj.gameObject.activeSelf  == true && !pPanelItem.bSettingUI ) 	// 패널 아이템의 히든 오브젝트가 활성화 상태이고 패널 아이템의 UI 셋팅 상태가 폴스면
				{
					if( GuildUI.Instance() != null ) 		// 길드 UI 코드가 널이 아니면
					{
						GuildUI.Instance().SettingMemberInfo(pPanelItem, pMemberData, m_eSortType); 	// 멤버 정보 셋팅
					}
						
					pPanelItem.bSettingUI = true;				// 패널 아이템 UI 셋팅을 트루로 만들고
					
					// Only the member tab toggles per-row buttons. These depend on the row's
					// member type, on the delegation state and on whether the row is the local
					// player.
					if( m_eActivateSel == EGuildMaster.E_SortMember ) 	// 길드멤버 정렬하면
					{
						if( null == pPanelItem.pPanelRootObj )		// 패널 아이템의 루트 게임오브젝트가 널이면
							continue;								// 계속
							
						//-------------------------------------------------------
						
						foreach(Transform pChild in pPanelItem.pPanelRootObj.GetComponentsInChildren<Transform>(true)) 	// 패널 아이템의 차일드 트랜스폼 찾으면서
						{
							switch(pChild.name)						// 차일드 이름별로
							{
							case "PurgeButton":						// 퍼지버튼이면
								// A row of member type 3, or the local player's own row, gets no
								// purge or settings button.
								if ((pMemberData.m_MemberType == 3) || (pMemberData.m_NickName == JCNetworkManager.Instance.GetNickName()) ) // 멤버데이터의 멤버타입이 마스터이거나 닉네임이 넷매니저의 닉네임이랑 같으면
									pChild.gameObject.SetActive(false);		// 차일드 게임오브젝트 비활성화
								else								// 아니면
									pChild.gameObject.SetActive(true);		// 차일드 게임오브젝트 활성화
								break;

							case "MemberSettingButton":				// 멤버 세팅버튼
								if ((pMemberData.m_MemberType == 3) || (pMemberData.m_NickName == JCNetworkManager.Instance.GetNickName()) ) // 멤버데이터의 멤버타입이 마스터이거나 닉네임이 넷매니저의 닉네임이랑 같으면
									pChild.gameObject.SetActive(false);		// 차일드 게임오브젝트 비활성화
								else								// 아니면
									pChild.gameObject.SetActive(true);		// 차일드 게임오브젝트 활성화
								break;
								
							case "VisitButton":						// 비짓버튼이면
								if (pMemberData.m_NickName == JCNetworkManager.Instance.GetNickName()) // 멤버데이터의 닉네임이 넷매니저의 닉네임이랑 같으면
                                {
									pChild.gameObject.SetActive(false);		// 차일드 게임오브젝트 비활성화
								}
								else								// 아니면
								{
									pChild.gameObject.SetActive(true);		// 차일드 게임오브젝트 활성화
								}
								break;
								
							case "GuildMaster":						// 길드 마스터이면
								if (pMemberData.m_MemberType == 3) // 멤버데이터의 멤버타입이 마스터면
								{
									pChild.gameObject.SetActive(true);		// 차일드 게임오브젝트 활성화
								}
								else
								{
									pChild.gameObject.SetActive(false);		// 차일드 게임오브젝트 비활성화
								}
								break;

							case "GuildManager":					// 길드 매니저 면
								if (pMemberData.m_MemberType == 4) // 멤버데이터의 멤버타입이 캡틴타입이면
								{
									pChild.gameObject.SetActive(true);		// 차일드 게임오브젝트 활성화
								}
								else
								{
									pChild.gameObject.SetActive(false);		// 차일드 게임오브젝트 비활성화
								}
								break;
							// DisableMandate and AbleMandate are mutually exclusive. For types 3
							// and 4 and for the local player both stay hidden. Otherwise a
							// delegation state of 0 shows DisableMandate and any other value shows
							// AbleMandate.
							case "DisableMandate" :					// 멤버 위임하기 비활성화 면
                                if ((pMemberData.m_MemberType == 3) || (pMemberData.m_MemberType == 4) 
												|| (pMemberData.m_NickName == JCNetworkManager.Instance.GetNickName()))	// 멤버데이터의 멤버타입이 마스타나 캡틴타입이거나 닉네임이 넷매니저의 닉네임이면
								{
									pChild.gameObject.SetActive(false);		// 차일드 게임오브젝트 비활성화
								}
								else if (pMemberData.m_DelegationState == 0) // 멤버데이터의 위임상태가 0이면
								{
									pChild.gameObject.SetActive(true);		// 차일드 게임오브젝트 활성화
								}
								else
								{
									pChild.gameObject.SetActive(false);		// 차일드 게임오브젝트 비활성화
								}
								break;
							case "AbleMandate" :					// 위임하기 활성화면
								if ((pMemberData.m_MemberType == 3) || (pMemberData.m_MemberType == 4) || (pMemberData.m_NickName == JCNetworkManager.Instance.GetNickName()))
								{
									pChild.gameObject.SetActive(false);		// 차일드 게임오브젝트 비활성화
								}
								else if (pMemberData.m_DelegationState != 0) // 멤버데이터의 위임상태가 0 이 아니면
                                {
									pChild.gameObject.SetActive(true);		// 차일드 게임오브젝트 활성화
								}
								else													// 아니면
								{
									pChild.gameObject.SetActive(false);		// 차일드 게임오브젝트 비활성화
								}
								break;
							}
						}
					//-------------------------------------------------------
					
					}	
				}	
			}
		}
		
		pDragPanel.Update();	// 드래그 패널 업데이트
		
		if (bLimit)
		{
			GuildUI.Instance().RefreshUIPanels();
		}
		
		return true;				// 트루 리턴
	}
	
	public void Update_Texture()	// 텍스쳐 업데이트
	{
		if( m_pDragPanel[(int)m_eActivateSel] != null )	// 만약 드래그 패널이 널이 아니면
		{
			m_pDragPanel[(int)m_eActivateSel].UpdateAll(true);	// 모두 텍스쳐 업데이트
		}
	}
	
	public void SetActive(bool bActive)		// 활성화 변수 설정
	{
		m_pParent.SetActive(bActive);		// 부모 게임오브젝트의 활성화를 활성화 변수로 설정
	}
	
	public void ShowMemberPanel(bool bActive)		// 멤버 패널 보여준다
	{
		if (null != m_pGuildMemberviewer)			// 멤버 뷰어 게임오브젝트가 널이 아니면
		{
			m_pGuildMemberviewer.SetActive(bActive);	// 멤버 뷰어 게임오브젝트 활성화 변수로 셋팅
			if (bActive)								// 만약 트루면
			{
				MenuChange((int)m_eActivateSel);		// 메뉴 바꾼다
			}
		}
	}
	
	// -------------------------------------------------------------------------------------
	public void UICallback_GuildOptionUI(UIBase pUi, int nSel)	// 길드 관리 UICallback_GuildOptionUI
	{
		if(null == pUi)							// UI 코드가 널이면
			return;								// 함수 종료
		if( null == JCNetworkManager.Instance.m_pMyGuild )		// 넷매니저의 길드정보가 널이면
			return;								// 함수 종료
		((GuildOptionUI)pUi).Init(JCNetworkManager.Instance.m_pMyGuild);					// 길드 Ui 코드에 Ui와 파라미터를 캐스팅하고 넷매니저의 길드 정보를 셋팅후 Init 호출
	}
	
	// -------------------------------------------------------------------------------------
	public bool CloseUI()						// UI 닫는다
	{
		return false;
	}
	
	/// <summary>
	/// Returns true when the click was consumed. Named buttons are only matched when they sit under
	/// this screen's parent. RefreshButton is matched by name alone, from anywhere.
	/// </summary>
	public bool OnClick(GameObject gs)			// 클릭했을때
	{
		
		// -------------------------------------------------------------------------------------
		if (GuildUI.Instance().IsParentGameObject(gs, m_pParent) && gs.name == "BreakupButton")			// 길드 파괴를 했으면
		{
			string szText;
			if(m_bSubMaster == false)
			{
				szText = DataManager.Instance().GetGameText("GuildUI_PopupDoBreakUpGuild");				// 텍스트에 유아이의 게임 텍스트 넣고
				if (null != szText && null != JCNetworkManager.Instance.m_pMyGuild)						// 텍스트와 넷매니저의 길드정보가 널이 아니면
				{
					string szMessage = string.Format(szText, JCNetworkManager.Instance.m_pMyGuild.m_GuildName);	// 메시지에 텍스트와 넷매니저의 길드정보.길드 이름을 배열에 넣고
					UIManager.Instance().OpenPopup(PopupCallBack_BreakupButton, null, szMessage,			// 팝업 콜백_브레이크업 버튼을 팝업창 코드에 넣고 팝업 오픈들어간다
						ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel,		// 팝업은 기본 타입, 버튼은 예 아니오
						0, 0, string.Empty);										// 버튼 변수 0, 머지 스트링은 아무것도 안함
				}
			}
			else
			{
				szText = DataManager.Instance().GetGameText("GuildUI_PopupDoLeaveGuild");				// 텍스트에 유아이의 게임 텍스트 넣고
				if (null != szText && null != JCNetworkManager.Instance.m_pMyGuild)						// 텍스트와 넷매니저의 길드정보가 널이 아니면
				{
					string szMessage = string.Format(szText, JCNetworkManager.Instance.m_pMyGuild.m_GuildName);	// 메시지에 텍스트와 넷매니저의 길드정보.길드 이름을 배열에 넣고
					UIManager.Instance().OpenPopup(PopupCallBack_WithdrawButton, null, szMessage,			// 팝업 콜백_탈퇴 버튼을 팝업창 코드에 넣고 팝업 오픈들어간다
						ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel,		// 팝업은 기본 타입, 버튼은 예 아니오
						0, 0, string.Empty);										// 버튼 변수 0, 머지 스트링은 아무것도 안함
				}
			}
			return true;															// 트루라 반환하고 클릭 종료
		}
		else if (GuildUI.Instance().IsParentGameObject(gs, m_pParent) && gs.name == "OptionButton")		// 길드 옵션 버튼을 눌렀으면
		{
			UIManager.Instance().AddUI("GuildOptionUI", UICallback_GuildOptionUI, 0);	// UI 매니저에 유아이 추가하고 UI 콜백에 길드옵션 UI 넣는다
			// The option button returns false, unlike the other named buttons, so the caller sees
			// this click as unhandled.
			return false;
		}
		else if (GuildUI.Instance().IsParentGameObject(gs, m_pParent) && gs.name == "RankingButton")		// 랭킹 버튼을 눌렀으면 (길드랭킹 버튼)
		{
			// ENONE is written before AddUI so that UICallback_GuildPopupUI sees the state set by
			// this click and not one left from an earlier popup.
			GuildUI.Instance().m_eGuildPopupUI = EGuildPopupUI.ENONE; 									// 길드 팝업 UI 폴스로 설정
			UIManager.Instance().AddUI("GuildPopupUI", UICallback_GuildPopupUI, 2);				// UI 매니저에 유아이 추가하고 UI 콜백에 길드팝업 UI 넣고 랭킹 넣는다
			if (GuildUI.Instance() != null)								// 유아이 인스턴스가 널이 아니면
			{
				GuildUI.Instance().RefreshGuildInfo(EGUILDSUMMARY.E_RANK);			// 인스턴스에 연결된 길드 순위 정보를 갱신해준다
			}
			return true;
		}
		else if (GuildUI.Instance().IsParentGameObject(gs, m_pParent) && gs.name == "InviteListButton")	// 초대 리스트 버튼을 눌렀으면
		{
			GuildUI.Instance().m_eGuildPopupUI = EGuildPopupUI.ENONE; 									// 길드 팝업 UI 폴스로 설정
			UIManager.Instance().AddUI("GuildPopupUI", UICallback_GuildPopupUI, 0);		// UI 매니저에 유아이 추가하고 UI 콜백에 길드팝업 UI 넣고 init 인비테이션
			if (GuildUI.Instance() != null)								// 유아이 인스턴스가 널이 아니면
			{						
				GuildUI.Instance().RefreshUserInfo(EGUILDMEMBER.E_INVITEUSER);		// 인스턴스에 연결된 초대 유저 정보를 갱신해준다
			}
			return true;
		}
		else if (GuildUI.Instance().IsParentGameObject(gs, m_pParent) && gs.name == "GuildNameChangeButton")	// 길드 네임 체인지 버튼을 눌렀으면
		{
			UIManager.Instance().AddUI("GuildNameChangeUI", UICallback_GuildNameChangeUI, 0);	// UI 매니저에 유아이 추가하고 UI 콜백에 길드이름 체인지 UI 넣는다
			return true;
		}
		else if (gs.name == "RefreshButton")						// 새로고침 버튼이면
		{
			if (GuildUI.Instance() != null && m_eActivateSel == EGuildMaster.E_SortMember)	// 유아이 인스턴스가 널이 아니고 액티브 섹이 멤버이면
			{
				GuildUI.Instance().ResetMyGuildinfo();			// 길드UI에 연결된 마스터 길드 정보를 갱신해준다
			}
			if(m_eActivateSel == EGuildMaster.E_SortInvite)		// 액티브 섹이 초대면
			{
				m_pUserSearchButton.text = string.Empty;		// 유저 검색버튼 텍스트는 아무것도 못함
			}
			
			Reflesh();				// 리프레시
			
			return true;			// 트루 리턴
		}
		// -------------------------------------------------------------------------------------
		DragPanel pDragPanel = m_pDragPanel[(int)m_eActivateSel];			// 드래그패널에 길드원 매니저의 액티브 섹 넣고
		int nIndex = -1;													// 인덱스는 무조건 -1로 설정
		int nButtonIndex = -1;												// 버튼 인덱스는 무조건 -1로 설정
		string szNickName = string.Empty;									// 닉네임에는 아무것도 못 넣어요
		if(null != pDragPanel)												// 드래그패널이 널이 아니면
		{
			pDragPanel.GetButtonByGO(gs, out nIndex, out nButtonIndex);		// 드래그패널.겟 버튼 바이 고에
			m_nSelectSlot = nIndex;											// 넷슬롯은 인덱스이다
			string szId = string.Empty;											// 아이디에는 아무것도 못 넣어요
			// The slot indexes the same list that Update drew from, so the row order must still
			// match the list order.
			if(m_nSelectSlot >= 0 )												// 넷슬롯이 0보다 크면
			{
				List<GuildMemberData> pList = null;								// 유저데이터 리스트는 널^^
				if (m_eActivateSel == EGuildMaster.E_SortMember)
				{
					pList = JCNetworkManager.Instance.m_lstGuildUserData[0];		// 유저데이터 리스트에 인길드 길드유저를 넣고
				}
				else if (m_eActivateSel == EGuildMaster.E_SortAccept)
				{
					pList = JCNetworkManager.Instance.m_lstGuildUserData[1];		// 유저데이터 리스트에 리시그 대기 길드유저를 넣고
				}
				else if (m_eActivateSel == EGuildMaster.E_SortInvite)
				{
					pList = JCNetworkManager.Instance.m_lstGuildUserData[3];		// 유저데이터 리스트에 인비테이션 길드유저를 넣고
				}
				else
				{
					return true;									// 안넣으면 트루 리턴
				}
				
				GuildMemberData pMemberData = pList[m_nSelectSlot];		// 멤버 데이터에 유저데이터 리스트에 따라 넣고
				szNickName = pMemberData.m_NickName;					// 닉네임에 멤버 데이터의 닉네임을 넣고
				if (null != GuildUI.Instance())							// 길드UI 인스턴스가 널이 아니면
				{
					// m_pSelectMember is stored before any request is sent. The later network
					// callbacks read the nickname from it, not from this local variable.
					GuildUI.Instance().m_pSelectMember = pMemberData;	// 선택한 멤버에 멤버데이터를 넣는다
				}
				if(nButtonIndex == 0)				// 버튼 인덱스가 0이면
				{
					JCNetworkManager.Instance.SendUserVisiteReq(szNickName, JCRecvFunc_SendUserVisiteReq);	// 유저 비짓 레퀘하고 닉네임과 센드 되돌아오는 함수 넣는다
				}
				else
				{
					switch(m_eActivateSel)		// 활성화된 섹에 따라
					{
					case EGuildMaster.E_SortMember:		// 멤버 섹이면
						if(nButtonIndex == 1 || nButtonIndex == 2)		// 버튼 인덱스가 1, 2이면
						{
							// In the sub-master layout, button 1 is PurgeButton and goes straight
							// to a kick confirmation. In the master layout it is
							// MemberSettingButton and opens the settings UI, and button 2 is PurgeButton.
							if(m_bSubMaster == true || nButtonIndex == 2)
							{
								string szText = DataManager.Instance().GetGameText("GuildUI_PopupDoKick");					// 길드UI 팝업 도 킥팅 텍스트 넣고
								if(szText != null)																			// 텍스트가 널이 아니면
								{
									szId = string.Format(szText, GuildUI.Instance().m_pSelectMember.m_NickName);			// ID 에는 텍스트와 길드UI에 있는 닉네임을 배열로 넣고
								}						
								UIManager.Instance().OpenPopup( PurgeButton_PopupCallBack, null, szId,						// 팝업 퍼지버튼_팝업 콜백 넣고 아이디는 szId 스트링으로 표시한다
									ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel,									// 팝업은 기본창 버튼은 예 아니오
									0, 0, string.Empty);																	// 버튼 변수 0, 머지 스트링은 아무것도 안함
							
							}
							else
							{
								UIManager.Instance().AddUI("GuildMemberSettingUI", UICallback_GuildMemberSettingUI, 0);		// UI 매니저에 유아이 추가하고UI 콜백에 길드멤버 셋팅 UI 넣고 UI 변수 0 넣는다
							}
						}
						break;
					case EGuildMaster.E_SortAccept:		// 리시그 섹이면
						if(nButtonIndex == 1)			// 버튼 인덱스가 1이면
						{
							// 1 and 2 are the manage-type codes this screen sends for accept and
							// deny. The kick callback uses 5, delegation 4, appoint 17 and dismiss
							// 18.
							JCNetworkManager.Instance.SendManageGuildMemberReq(1, szNickName, JCRecvFunc_SendAcceptUser);		// 길드 멤버 매니지 레퀘하고 멤버관리타입에 참여 확인 넣고 유저의 닉네임과 센드 되돌아오는 함수 넣는다
						}
						else if(nButtonIndex == 2)		// 버튼 인덱스가 2이면
						{
							JCNetworkManager.Instance.SendManageGuildMemberReq(2, szNickName, JCRecvFunc_SendDenytUser);		// 길드 멤버 매니지 레퀘하고 멤버관리타입에 참여 거부 넣고 유저의 닉네임과 센드 되돌아오는 함수 넣는다
						}
						break;
					case EGuildMaster.E_SortInvite:		// 초대 섹이면
						if(nButtonIndex == 1)			// 버튼 인덱스가 1이면
						{
							// The full-guild check is local and uses cached counts, e.g. 30/30
							// blocks the invite. The fallback text is used when the game text is
							// missing or empty.
							if (JCNetworkManager.Instance.m_pMyGuild != null && JCNetworkManager.Instance.m_pMyGuild.m_CurrentMemberCount >= JCNetworkManager.Instance.m_pMyGuild.m_MaxMemberCount)	// 인비테이션 문구가 나오게 하기
							{
								string szText = DataManager.Instance().GetGameText("EErrorType_GuildMemberFull");		// 텍스트는 게임내 텍스트에 있는 길드멤버가 꽉 찬 상태의 오브젝트이다
								if (string.IsNullOrEmpty(szText))														// 앞에서 가져온 길드멤버가 꽉 찬 스트링이 없거나 비어 있으면
								{
									szText = "길드원 수가 최대 입니다.";														// 길드원 수가 최대라는 메시지를
								}
								UIManager.Instance().OpenPopup(null, null, szText, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);					// 텍스트에 길드멤버가 꽉 찬 메시지를 넣어서 팝업창으로 띄운다
							}
							else
							{
								JCNetworkManager.Instance.SendInviteGuildReq(szNickName, JCRecvFunc_SendInviteGuildReq);	// 인비테이션 길드 레퀘하고 넷매니저에서 하려는 유저의 닉네임을 모아서 보내고 센드 되돌아오는 함수 넣는다
							}
						}
						break;
					}
				}
				return true;		// 클릭했으면 트루
			}
		}
		return false;				// 아무것도 안했으면 폴스
	}
		
	private void RemoveGuildMemberSettingUI()		// 길드원 세팅 콜백
	{
		GuildMemberSettingUI pGuildMemberSettingUI = UIManager.Instance().GetUI("GuildMemberSettingUI") as GuildMemberSettingUI;	// 길드멤버 셋팅 유아이에 유아이 매니저 인스턴스.겟유아이("길드멤버셋팅 유아이") 코드 넣고
		if (null != pGuildMemberSettingUI)		// 길드멤버 셋팅 유아이 코드가 널이 아니면
		{
			UIManager.Instance().RemoveUI("GuildMemberSettingUI");		// UI 매니저에서 길드 멤버 셋팅 유아이를 제거한다.
		}
	}
	
	public void UICallback_GuildMemberSettingUI(UIBase pUi, int iSel)		// 길드멤버 셋팅 유아이
	{
		GuildMemberSettingUI pGuildMemberSettingUI = pUi as GuildMemberSettingUI;		// 길드멤버 셋팅 유아이 코드에 인자로 받은 Ui 길드원 설정 UI로 캐스팅하고 넣는다
		if (null == pGuildMemberSettingUI)		// 길드멤버 셋팅 유아이 코드가 널이면
		{
			return;								// 함수 종료
		}
		pGuildMemberSettingUI.SetMasterUI(this);	// 인자로 받은 Ui 길드원 설정 UI에서 Ui 길드 마스터에 길드마스터를 넣고 호출
	}
		
	public void JCCallbackFunc_SendDeleteGuildReq(short sError)		// 길드 제거 요구 콜백 함수
	{
		if (sError != (int)SCErrorType.E_Success)						// 에러 타입이 성공이 아니면
		{
			return;														// 함수 종료
		}
		
		// After breaking up, the recommended guild list is fetched before the result popup and the
		// switch to the no-guild panel.
		JCNetworkManager.Instance.SendRecommendGuildReq(JCRecvFunc_RefreshRecommendGuild);	// 넷 매니저.센드 추천 길드 레퀘에 추천 길드 새로고침 함수를 넣는다
	}
	
	public void PopupCallBack_BreakupButton(bool bOK)					// 파괴버튼 콜백
	{
		if (true == bOK && null != JCNetworkManager.Instance.m_pMyGuild)	// 폴스가 아니고 넷매니저의 길드정보가 널이 아니면
		{
			// Breakup and withdraw send the same leave request; only the callbacks differ. Both
			// lead to JCRecvFunc_RefreshRecommendGuild.
			JCNetworkManager.Instance.SendLeaveGuildReq(JCNetworkManager.Instance.m_pMyGuild.m_GuildName, JCCallbackFunc_SendDeleteGuildReq);		// 넷매니저에서 길드 떠나기 레퀘 하고 길드 이름을 보내면서 콜백함수 보낸다
		}
	}
	
	public void PopupCallBack_WithdrawButton(bool bOK)					// 하직버튼 콜백
	{
		if (true == bOK && null != JCNetworkManager.Instance.m_pMyGuild)	// 폴스가 아니고 넷매니저의 길드정보가 널이 아니면
		{
			JCNetworkManager.Instance.SendLeaveGuildReq(JCNetworkManager.Instance.m_pMyGuild.m_GuildName, JCCallbackFunc_SendLeaveGuildReq);		// 넷매니저에서 길드 떠나기 레퀘 하고 길드 이름을 보내면서 콜백함수 보낸다
		}
	}
	
	// -----------------------------------------------------------
	// 넷매니저, SendLeaveGuildReq 함수 호출 후 콜백
	public void JCCallbackFunc_SendLeaveGuildReq(short sError)			// 길드 떠나기 요구 콜백 함수
	{
		if (sError != (int)SCErrorType.E_Success)						// 하직한 결과가 성공이 아니면
		{
			return;														// 함수 종료
		}
		
		JCNetworkManager.Instance.SendRecommendGuildReq(JCRecvFunc_RefreshRecommendGuild);	// 넷 매니저.센드 추천 길드 레퀘에 추천 길드 새로고침 함수를 넣는다
	}

	// -----------------------------------------------------------
	public void JCRecvFunc_RefreshRecommendGuild(short sError)			// 추천 길드 새로고침 함수를 이곳에
	{
		if (sError != (int)SCErrorType.E_Success)						// 이게 성공이 아니면
		{
			return;														// 함수 종료
		}
		
		// The popup text follows the role found by the last SettingSubMaster call. It is formatted
		// with the name cached in SettingGuildInfo, because the live guild data may already be
		// cleared by now.
		string szText;											// 텍스트가 뭐가 있어요
		if(m_bSubMaster == true)
		{
			szText = DataManager.Instance().GetGameText("GuildUI_PopupLeaveGuild"); // 텍스트는 게임내 텍스트의 길드원 관련에서 길드 나가기 텍스트를 뽑아오고
		}
		else
		{
			szText = DataManager.Instance().GetGameText("GuildUI_PopupBreakUpGuild"); // 텍스트는 게임내 텍스트의 길드원 관련에서 길드 해체 텍스트를 뽑아오고

		}
		string szMessage = string.Empty;							// 메시지에는 아무것도 못 넣어요

		// With no text or no cached name, no popup is shown, but the panel still switches.
		if (null != szText && null != m_pGuildName)					// 텍스트도 널이 아니고 길드이름도 널이 아니면
		{
			szMessage = string.Format(szText, m_pGuildName);		// 메시지에 텍스트를 하나하나 배열의 정해진 곳에 넣고
			UIManager.Instance().OpenPopup(null, null, szMessage, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);	// 텍스트에 길드관련 문장과 길드 이름을 넣어서 팝업창으로 띄운다
		}
		
		if (null != GuildUI.Instance())							// 유아이 인스턴스가 널이 아니면
		{
			GuildUI.Instance().SetGuild(EGuildUIPanel.E_GuildNonePanel);	// 인스턴스에 길드유아이 패널 정보에 E_GuildNonePanel를 넘긴다
		}
	}
	
	// -----------------------------------------------------------
	// 길드 마스터 위임 하기 요청 했을때
	public void MandateButton_PopupCallBack(bool bOK)			// 위임 버튼 팝업을 푸쉬했을때 콜백 함수
	{
		if (true == bOK && null != GuildUI.Instance().m_pSelectMember)	// 폴스가 아니고 유아이 인스턴스에서 선택한 멤버가 널이 아니면
		{
			JCNetworkManager.Instance.SendManageGuildMemberReq(4, GuildUI.Instance().m_pSelectMember.m_NickName,  JCRecvFunc_EGuildManageType_DelegateMaster);	// 넷매니저에서 길드멤버매니지 레퀘를 하고 길드멤버매니지타입은 길드마스터 위임을 넣고 길드유아이 인스턴스의 선택한 멤버에 닉네임을 넣고 함수호출 
		}
	}
	
	// 길드 마스터 위임 하기 관한 패킷 받아 처리
	public void JCRecvFunc_EGuildManageType_DelegateMaster(short sError)	// 넷매니저에서 보낸 길드마스터 델리게이트를 처리한 리시브 펑션 JC리시브펑션
	{
		if (sError != (int)SCErrorType.E_Success)							// 넷매니저에서 에러 타입으로 온걸 받았는데 성공이 아니면
		{
			return;															// 종료
		}
	
			// After delegation the member list is reloaded and the settings window is closed. No
			// popup is shown in this callback.
			Reflesh_MemberInfo();									// 멤버 정렬초기화 해주고							
			RemoveGuildMemberSettingUI();							// 길드 멤버 셋팅 UI 제거
	}

	// 길드 마스터 위임 하기 관한 패킷 받아 처리 후
	// 먼저 정보 GET
	public void JCRecvFunc_DelegateMaster_SendGetMyGuildReq(short sError)		// 넷매니저에서 보낸 디리게이트에서 길드마스터 난나는 걸 리시브 펑션 JC리시브펑션
	{
		if (sError != (int)SCErrorType.E_Success)								// 넷매니저에서 보낸 걸 에러 타입에 넣고 성공이 아니면
		{
			return;																// 종료
		}
		
		string szText = DataManager.Instance().GetGameText("GuildUI_PopupMasterMove");		// 텍스트는 게임내 텍스트에서 길드 마스터 무브 함수를 가져온다
		string szMessage = string.Empty;													// 메시지에는 아무것도 못 넣어요

		if (null != szText)																	// 텍스트가 널이 아니면
		{
			szMessage = string.Format(szText, GuildUI.Instance().m_pSelectMember.m_NickName);		// 메시지에 텍스트에 유아이 인스턴스에 선택한 멤버안의 닉네임을 배열로 넣는다
		}
		UIManager.Instance().RemoveUI("GuildOptionUI");										// 유아이 매니저에서 길드 옵션 UI 창을 닫는다
		UIManager.Instance().OpenPopup(null, null, szMessage, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);	// 메시지를 팝업으로 창한다
		if (null != GuildUI.Instance())											// 유아이 인스턴스가 널이 아니면
		{
			GuildUI.Instance().SetPanel(EGuildUIPanel.E_GuildMemberPanel);		// 인스턴스에 길드유아이 패널에 멤버 패널을 넣고 활성화 후 정보를 셋팅한다.
		}
	}
	
	// -----------------------------------------------------------
	// 길드 부마스터 임명 하기 요청 했을 때
	public void AppointSubMaster_PopupCallBack(bool bOK)
	{
		if (true == bOK && null != GuildUI.Instance().m_pSelectMember)
		{
			JCNetworkManager.Instance.SendManageGuildMemberReq(17, GuildUI.Instance().m_pSelectMember.m_NickName,  JCRecvFunc_EGuildManageType_AppointSubMaster);
		}
	}
	
	// 길드 부마스터 임명 하기 관한 패킷 받아 처리	
	public void JCRecvFunc_EGuildManageType_AppointSubMaster(short sError)
	{
		if (sError != (int)SCErrorType.E_Success)
		{
			return;
		}
		
		string szText = DataManager.Instance().GetGameText("GuildEntrust_Fin_Text");				// 텍스트에 유아이의 게임 텍스트 넣고
		UIManager.Instance().OpenPopup(null, null, szText, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty); // 텍스트에 부마스터 임명 메시지 넣고 팝업창으로 띄워준다
		
		Reflesh();
		RemoveGuildMemberSettingUI();
	}
	
	// -----------------------------------------------------------
	// 길드 부마스터 해임 하기 요청 했을 때
	public void DismissSubMaster_PopupCallBack(bool bOK)
	{
		if (true == bOK && null != GuildUI.Instance().m_pSelectMember)
		{
			JCNetworkManager.Instance.SendManageGuildMemberReq(18, GuildUI.Instance().m_pSelectMember.m_NickName,  JCRecvFunc_EGuildManageType_DismissSubMaster);
		}
	}
	
	// 길드 부마스터 해임 하기 관한 패킷 받아 처리
	public void JCRecvFunc_EGuildManageType_DismissSubMaster(short sError)
	{
		if (sError != (int)SCErrorType.E_Success)
		{
			return;
		}
			
		Reflesh_MemberInfo();
		RemoveGuildMemberSettingUI();
	}	
	
	// -----------------------------------------------------------
	public void PurgeButton_PopupCallBack(bool bOK)				// 퍼지버튼 팝업 콜백, 확인하면 선택한 멤버를 방출 요청한다
	{
		if (true == bOK && null != GuildUI.Instance().m_pSelectMember)	// 만약 폴스가 아니고 유아이 인스턴스의 선택한 멤버가 널이 아니면
		{
			JCNetworkManager.Instance.SendManageGuildMemberReq(5, GuildUI.Instance().m_pSelectMember.m_NickName, JCRecvFunc_EGuildManageType_KickOut);	// 넷매니저.센드 길드멤버 매니지 레퀘에 길드멤버매니지타입의 방출과 길드유아이 인스턴스안에 선택한멤버안에 닉네임을 넣고 JC리시브펑션의 방출을 주면서 실행한다
		}
	}
		
	// 길드원 방출/추방 관한 패킷 받아 처리
	public void JCRecvFunc_EGuildManageType_KickOut(short sError)	// 켁쉿!
	{
		if (sError != (int)SCErrorType.E_Success)					// 뭐라고? 에러 타입이 성공이 아니라고?? 
		{
			return;													// 꿈속에..
		}
		DeleteSlot();												// 슬롯!
		if( GuildUI.Instance() != null )							// 길드UI 인스턴스가 널이 아니라고?
		{
			GuildUI.Instance().ResetMyGuildinfo();					// 인스턴스와 관련된 유저 정보 갱신!
		}
		string szText = DataManager.Instance().GetGameText("GuildUI_PopupKick");		// 텍스트는 게임내 텍스트에 있는 길드관련 팝업킥 오브젝트이다
		string szMessage = string.Empty;												// 메시지는 아무것도 없는 널이다..

		if (null != szText)															// 텍스트가 널이 아니면
		{
			szMessage = string.Format(szText, GuildUI.Instance().m_pSelectMember.m_NickName);	// 메시지에 텍스트를 한글자 한글자 배열어서 길드UI에 선택된 유저의 닉네임과 합쳐준다
		}
		UIManager.Instance().OpenPopup(null, null, szMessage, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);	// 팝업창을 오픈한다
		
		RemoveGuildMemberSettingUI();					// 제 임무는 여기까지.. 지령은 길드멤버세팅UI를 제거하는 것!
	}

	// -----------------------------------------------------------
	public void JCRecvFunc_SendDenytUser(short sError)	// 자 이제 사람들은 즐이에 거부함
	{
		if (sError != (int)SCErrorType.E_Success)		// 이게 성공이 아니면
		{
			return;										// 함수 종료
		}
		
		DeleteSlot();									// 그대는 슬롯 파괴의 임무를 받으세요
	}
	
	public void JCRecvFunc_SendAcceptUser(short sError)			// 사람들은 즐이에 승낙함!
	{
		if( sError != (int)SCErrorType.E_Success )				// 만약 에러 타입의 넘어온게 성공이 아니라면....
		{
			return; 											// 함수 종료
		}
		if( GuildUI.Instance() == null ) 						// 길드 UI 인스턴스가 널이라면...
		{
			return; 											// 함수 종료(왜 이런게 있지? 아..보수적인 코딩...)
		}

        // Clearing the member tab's load flag makes the next visit to that tab fetch the list
        // again, so the accepted player shows up there.
        m_bDataLoad[0] = false;                                 // 길드원 목록 로딩 상태를 false로 설정

        DeleteSlot();											// 슬롯!? 제발!
		GuildUI.Instance().ResetMyGuildinfo();					// 유저 아이디를 찾아서 유저정보만 갱신한다.
		string szText = DataManager.Instance().GetGameText("GuildUI_PopupMemberEnter");		// 텍스트는 게임내 텍스트에 있는 길드관련 멤버 입장 팝업이다
		string szMessage = string.Empty;													// 메시지는 아무것도 없는 널이다..

		if (null != szText)																	// 텍스트가 널이 아니면
		{
			szMessage = string.Format(szText, GuildUI.Instance().m_pSelectMember.m_NickName);	// 메시지에 텍스트를 한글자 한글자 배열어서 길드UI에 선택된 유저의 닉네임과 합쳐준다
		}
		UIManager.Instance().OpenPopup(null, null, szMessage, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);	// 팝업창을 오픈한다
	}
	
	public void JCRecvFunc_SendInviteGuildReq(short sError)			// 사람들은 즐이에 프로폴즈함!
	{
		if( sError != (int)SCErrorType.E_Success )					// 만약 에러 타입의 넘어온게 성공이 아니라면....
		{
			return; 												// 함수 종료
		}
		if( GuildUI.Instance() == null )							// 길드 UI 인스턴스가 널이라면...
		{
			return; 												// 함수 종료(왜 이런게 있지? 아..보수적인 코딩...)
		}
		DeleteSlot();												// 슬롯!? 제발!

		string szText = DataManager.Instance().GetGameText("GuildUI_PopupMemberInvite");		// 텍스트는 게임내 텍스트에 있는 길드관련 멤버 초대 팝업이다
		string szMessage = string.Empty;														// 메시지는 아무것도 없는 널이다..
		
		if (null != szText)																	// 텍스트가 널이 아니면
		{
			szMessage = string.Format(szText, GuildUI.Instance().m_pSelectMember.m_NickName);	// 메시지에 텍스트를 한글자 한글자 배열어서 길드UI에 선택된 유저의 닉네임과 합쳐준다
		}
		UIManager.Instance().OpenPopup(null, null, szMessage, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);	// 팝업창을 오픈한다
	}
	
	// 직접 처리 하는 추방/방출, 승인, 거부
	private void DeleteSlot()									// 슬롯을 지워주는 함수
	{
		List<GuildMemberData> pList = null;						// 유저데이터 리스트는 무지무지무지 널이다
		switch (m_eActivateSel)									// 여러 섹을 선별 시작
		{
		case GuildMaster.EGuildMaster.E_SortMember:				// 길드멤버 호출이면
			pList = JCNetworkManager.Instance.m_lstGuildUserData[0];		// 유저데이터 리스트는 인길드 길드유저 리스트에서 자신의 길드원 정보를 가져오고
            m_bDelSel[0] = true;			// 길드원 확인을 트루로 켜준다
            break;

		case GuildMaster.EGuildMaster.E_SortAccept:				// 승인이면
			pList = JCNetworkManager.Instance.m_lstGuildUserData[1];	// 유저데이터 리스트는 리시그대기 길드유저 리스트에서 자신의 길드원 정보를 가져오고
            m_bDelSel[1] = true;		// 길드원 리시그대기를 트루로 켜준다
            break;
            
		case GuildMaster.EGuildMaster.E_SortInvite:				// 초대이면
			pList = JCNetworkManager.Instance.m_lstGuildUserData[3];	// 유저데이터 리스트는 인비테이션 길드유저 리스트에서 자신의 길드원 정보를 가져오고
            m_bDelSel[3] = true;		// 길드원 인비테이션을 트루로 켜준다
            break;
		}
		// 길드멤버 활성화 섹별로 리스트를 제거할 때 Loop을 돌아서 찾아 제거하도록 한다
		if(null != GuildUI.Instance() && null != pList && string.IsNullOrEmpty(GuildUI.Instance().m_pSelectMember.m_NickName) == false)		// 길드 UI 코드가 널이 아니고 유저 데이터 리스트도 널이 아니고 유아이 코드안에 선택한 멤버의 닉네임이 널이나 공백이 아니면
		{
			int nIndex = -1;				// 인덱스가 머지
			for(int i = 0; i < pList.Count; i++)		// 길드원 리스트 최대 카운트한 만큼 돌면서
			{
				if(pList[i].m_NickName == GuildUI.Instance().m_pSelectMember.m_NickName)		// 유저 길드원 리스트에 닉네임이랑 유아이 코드의 선택한멤버랑 닉네임을 비교할때 그 값이 일치하면
				{
					nIndex = i;								// 그 값을 인덱스에 넣는다.
					break;									// 중단하고
				}
			}
			if(nIndex >= 0)									// 인덱스가 0이상이면
			{
				pList.RemoveAt(nIndex);						// 유저 길드원 리스트에서 인덱스만큼 제거하기
			}
		}
	}
	
	// -----------------------------------------------------------
	
	// -----------------------------------------------------------
	// 넷매니저, 센드 유저 비짓 레퀘 함수 호출 후 콜백
	public void JCRecvFunc_SendUserVisiteReq(short sError)			// 들어오지 마세요
	{
		if (sError != (int)SCErrorType.E_Success)					// 넷매니저의 보낸 유저 비짓 레퀘 함수에서 받은 에러 타입이 성공이 아니면
		{
			return;													// 함수 실행 종료
		}
		
		UIManager.Instance().AddUI("VisitUI", (UICallback)null, 0);				// 유아이 매니저에 비짓유아이를 추가하고 유아이 변수 0를 넣는다
	}
	
	// -----------------------------------------------------------

	// -----------------------------------------------------------
	public void UICallback_GuildPopupUI(UIBase pUi, int nSel)		// 길드 팝업 유아이 콜백
	{
		// The popup is shown only when GuildUI has set a popup state since this screen reset it to
		// ENONE. Otherwise the window is created but hidden.
		if( GuildUI.Instance().m_eGuildPopupUI != EGuildPopupUI.ENONE )// 길드 팝업 유아이가 설정되어 있으면
		{
			pUi.SetActive(true);									// 유아이 코드 활성화 시킨다
			
			((GuildPopupUI)pUi).Init((EGuildPopupUI)nSel);				// 유아이 코드를 길드팝업 유아이로 캐스팅하고 인자로 받은 값으로 Init 호출
		}
		else
		{
			pUi.SetActive(false);									// 아닐 경우 비활성화 시켜준다
		}
	}
	
	public void UICallback_GuildNameChangeUI(UIBase pUi, int nSel)							// 길드이름 체인지 Ui 콜백함수
	{
		if (pUi == null)																		// Ui 코드가 널이면
		{
			return;																				// 함수 종료
		}
	}
	
    //-----------------------------------------------------------------------------

    public void OnActivate(GameObject gs)		// 액티베이트
	{
		switch(gs.name)							// 인자로 받는 게임오브젝트별로
		{
		case "SortMember":						// 길드원 정렬은
			m_pMemberSortGroup.SetActive(true);		// 멤버 정렬 그룹 게임오브젝트 활성화
			m_pGuildInfo.SetActive(true);			// 길드 정보 게임오브젝트 활성화
			MenuChange((int)EGuildMaster.E_SortMember);					// 길드원 정렬 메뉴 변경
			return;									// return;
		case "SortAccept":						// 길드원 가입 승인은
			m_pMemberSortGroup.SetActive(false);	// 멤버 정렬 그룹 게임오브젝트 비활성화
			m_pGuildInfo.SetActive(false);			// 길드 정보 게임오브젝트 비활성화	
			MenuChange((int)EGuildMaster.E_SortAccept);					// 길드원 가입 승인 메뉴 변경
			return;									// return;	
		case "SortInvite":						// 길드원 초대 정렬은
			m_pMemberSortGroup.SetActive(false);	// 멤버 정렬 그룹 게임오브젝트 비활성화
			m_pGuildInfo.SetActive(false);			// 길드 정보 게임오브젝트 비활성화
			MenuChange((int)EGuildMaster.E_SortInvite);					// 길드원 초대 메뉴 변경
			return;									// return;
		}
		
		List<GuildMemberData> pList = null;		// 길드멤버데이터 리스트 만들어 머지
		DragPanel pDragPanel = null;			// 드래그패널 만들어 널
		switch(m_eActivateSel)					// 액티브 섹
		{
			case GuildMaster.EGuildMaster.E_SortMember:		// 길드원 정렬이면
			pDragPanel = m_pDragPanel[(int)EGuildMaster.E_SortMember];		// 드래그패널에 길드원 정렬 드래그패널 넣고
			pList = JCNetworkManager.Instance.m_lstGuildUserData[0];	// 리스트에 인길드 길드유저 데이터를 넣고
			break;

		case GuildMaster.EGuildMaster.E_SortAccept:		// 승인이형이면
			pDragPanel = m_pDragPanel[(int)EGuildMaster.E_SortAccept];		// 드래그패널에 승인형님 드래그패널 넣고
			pList = JCNetworkManager.Instance.m_lstGuildUserData[1];	// 리스트에 리시그대기 길드유저 데이터를 넣고
			break;
				
		case GuildMaster.EGuildMaster.E_SortInvite:		// 초대형이면
			pDragPanel = m_pDragPanel[(int)EGuildMaster.E_SortInvite];		// 드래그패널에 초대형 드래그패널 넣고
			pList = JCNetworkManager.Instance.m_lstGuildUserData[3];	// 리스트에 인비테이션 길드유저 데이터를 넣고
			break;
		}
		
		switch(gs.name)							// 인자로 받는 게임오브젝트별로
		{
		case "SortGame":						// 게임별로 순차적으로
			m_eSortType = EGUILDMEMBER_ARRAYAL.ELEVEL;		// 정렬타입에 길드멤버어레이얼타입에 레벨 맞춰서 순차적으로 넣고
			if (null != GuildUI.Instance())					// 유아이 인스턴스가 널이 아니면
			{
				GuildUI.Instance().MemberSort(m_eSortType, pList, pDragPanel);	// 길드UI에서 멤버 정렬
			}
			return;											// 리턴하고 액티브 해줘
		case "SortNotify":									// 통지/활동에 따라 순차적으로
			m_eSortType = EGUILDMEMBER_ARRAYAL.EGUILDPOINT;	// 정렬타입에 길드멤버어레이얼타입에 통지/활동 맞춰서 순차적으로 넣고
			if (null != GuildUI.Instance())					// 유아이 인스턴스가 널이 아니면
			{
				GuildUI.Instance().MemberSort(m_eSortType, pList, pDragPanel);	// 길드UI에서 멤버 정렬
			}
			return;											// 리턴하고 액티브 해줘
		}
	}

	/// <summary>
	/// Same as the refresh button: the member tab also reloads the guild info, and the invite tab
	/// also clears the search text.
	/// </summary>
	public void Reflesh_MemberInfo() // 유저의 멤버정보를 리프레시해주는 함수.
	{
		if (GuildUI.Instance() != null && m_eActivateSel == EGuildMaster.E_SortMember)		//길드UI 인스턴스가 널이 아니고 멤버정렬이 액티브 섹이라면
		{
			GuildUI.Instance().ResetMyGuildinfo();				// 인스턴스 안에 유저 아이디를 찾고 유저정보 리스트를 다시 갱신해준다.
		}
		if(m_eActivateSel == EGuildMaster.E_SortInvite)			// 인비테이션이 액티브 섹이라면
		{
			m_pUserSearchButton.text = string.Empty;			// 캐싱해 두었던 검색창에 있는 글들을 지워준다.
		}		
		Reflesh();												// 리프레시
	}

	/// <summary>
	/// Clears the active panel and asks for a fresh list of the matching kind. The invite tab
	/// refreshes search results, not the invitation list. Nothing happens without a GuildUI
	/// instance, not even the reset.
	/// </summary>
	private void Reflesh()									// 리프레시!
	{
		if (null == GuildUI.Instance())							// 길드UI 코드가 널이면
		{	
			return;												// 그럼 return!
		}
		m_pDragPanel[(int)m_eActivateSel].ResetUICount(0, true);// 드래그 패널에 액티브 섹에 초기화된 0으로 설정
		m_bReposition[(int)m_eActivateSel] = true;				// 드래그패널의 바뀐 경우에 액티브 섹에 초기화된 정보를 트루로 재조정
		switch (m_eActivateSel)									// 액티브 섹
		{
		case GuildMaster.EGuildMaster.E_SortMember:				// 멤버 정렬이면
			GuildUI.Instance().RefreshUserInfo(EGUILDMEMBER.E_MYGUILDMEMBER);	// 길드UI에 길드 팝업 UI에 자신의 길드원 정보를 갱신해준다
			break;

		case GuildMaster.EGuildMaster.E_SortAccept:				// 승인이면
			GuildUI.Instance().RefreshUserInfo(EGUILDMEMBER.E_ACCEPTUISER);		// 길드UI에 길드 팝업 UI에 승인된 길드원 정보를 갱신해준다
			break;

		case GuildMaster.EGuildMaster.E_SortInvite:				// 초대면
			GuildUI.Instance().RefreshUserInfo(EGUILDMEMBER.E_SERCHUSER);		// 길드UI에 길드 팝업 UI에 검색된 길드원 정보를 갱신해준다
			break;
		}
	}

	/// <summary>
	/// Makes nSel the active tab and shows only its drag panel. A tab's first visit (when its
	/// m_bDataLoad flag is false) asks for fresh data through Reflesh. Later visits only set
	/// m_pDragPanelReset, so Update rebuilds the rows from the list already cached.
	/// </summary>
	public void MenuChange(int nSel)								// 메뉴 체인지
	{
		m_eActivateSel = (EGuildMaster)nSel;						// 활성화된 섹을 설정한다
		for( int i = 0; i < (int)EGuildMaster.E_GuildMasterCnt; i++ )
		{
			// A tab whose panel was never found under the parent is skipped here. That tab can
			// still become m_eActivateSel, though.
			if (null == m_pDragPanel[i])											// 드래그 패널이 널이면
				continue;															// 다른 경우로
			if( i == (int)m_eActivateSel)											// 체크한 숫자가 액티브 섹과 같으면
			{		
				// Reflesh must run before the flag is set. It is the call that clears the panel
				// and requests the list, so setting the flag first would leave the tab empty until
				// the next manual refresh.
				if( m_bDataLoad[i] == false )										// 유저데이터 릴리스 상태가 폴스면
				{
					Reflesh();														// 리프레시!!			
					m_bDataLoad[i] = true;											// 유저데이터 로드를 트루로 돌린다
				}
				else
				{
					m_pDragPanelReset = true;										// 드래그패널 리셋을 열어준다.
				}
				// The parent of every panel that exists is toggled, so exactly one tab's list is
				// visible after this loop.
				m_pDragPanel[i].GetParent().SetActive(true);						// 드래그 패널 G오브젝트를 활성화 시켜준다
				m_pDragPanel[i].Refresh(true);										// 드래그 패널은 리프레시에 넣어서 내보낸다
			}
			else																	// 아니면
			{
				m_pDragPanel[i].GetParent().SetActive(false);						// 드래그 패널 G오브젝트도 비활성화 시켜준다
			}
		}
	}
}
