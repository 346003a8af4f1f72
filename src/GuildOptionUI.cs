#region SDK
#if UNITY_MOBILE || UNITY_EDITOR
using GooglePlayGames;
using GooglePlayGames.BasicApi;
#endif
#endregion

using UnityEngine;

using System.IO;
using System.Xml.Serialization;

public class GuildOptionUI : UIBase 
{
	private UIPanel		 m_pDeactive;
	GuildData m_pGuildInfo = null;
	UIInput m_pGuildNoticeButton = null;
	UIInput m_pGuildIntroduceButton = null;
	EGuildJoinType m_eGuildJoinType = EGuildJoinType.EGuildJoinType_Free;
	bool m_bInitCheckBox = false;
	bool m_bChange = false;
	bool m_bNoticeInputLabelSetting = false;
	bool m_bIntroduceInputLabelSetting = false;

	private enum EUICheckboxKind
	{
		EActiveButton,
		EDeactiveButton,
		EAutoButton,
		EManualButton,
		EMaxCnt
	}

	UICheckbox[] m_pCheckbox = new UICheckbox[(int)EUICheckboxKind.EMaxCnt];

	int m_nRemoveCount = 0;

	public GuildOptionUI() : base() 
	{ 
	} 

	public override void Create()
	{
		base.Create();
		
		if( null == m_pParent )
		{
			return;
		}
		
		Transform[] transformArray = m_pParent.GetComponentsInChildren<Transform>(true);

        foreach (Transform transform in transformArray)
        {
            switch (transform.name)
            {
                case "GuildNoticeButton":
                    m_pGuildNoticeButton = transform.gameObject.GetComponent<UIInput>();
                    m_pGuildNoticeButton.onSubmit = onSubmit_GuildNoticeButton;
                    m_pGuildNoticeButton.maxChars = 20;
                    break;

                case "GuildIntroduceButton":
                    m_pGuildIntroduceButton = transform.gameObject.GetComponent<UIInput>();
                    m_pGuildIntroduceButton.onSubmit = onSubmit_GuildIntroduceButton;
                    m_pGuildIntroduceButton.maxChars = 40;
                    break;

                case "ActiveButton":
                    m_pCheckbox[(int)EUICheckboxKind.EActiveButton] = transform.gameObject.GetComponent<UICheckbox>();
                    break;

                case "DeactiveButton":
                    m_pCheckbox[(int)EUICheckboxKind.EDeactiveButton] = transform.gameObject.GetComponent<UICheckbox>();
                    break;

                case "AutoButton":
                    m_pCheckbox[(int)EUICheckboxKind.EAutoButton] = transform.gameObject.GetComponent<UICheckbox>();
                    break;

                case "ManualButton":
                    m_pCheckbox[(int)EUICheckboxKind.EManualButton] = transform.gameObject.GetComponent<UICheckbox>();
                    break;

                case "Deactive":
                    m_pDeactive = transform.gameObject.GetComponent<UIPanel>();
                    break;

            }
        }  

		m_bInitCheckBox = false;
		m_bChange = false;
	}

    public void onSubmit_GuildNoticeButton(string inputString)
    {
        PopUpGuilNoticeOver(inputString);
    }

    public void onSubmit_GuildIntroduceButton(string inputString)
    {
        PopUpGuildIntroduceButton(inputString);
    }

	bool PopUpGuilNoticeOver( string inputString )
	{
		if(inputString != null)
		{
			if(inputString.Length > 20)
			{
				string szInfoMsg = DataManager.Instance().GetGameText( "GuildUI_GuildNoticeLengthOver" );
				if( string.IsNullOrEmpty( szInfoMsg ) == true )
				{
					szInfoMsg = "공지사항은 {0}자를 넘을 수 없습니다.(n)";
				}
				UIManager.Instance().OpenPopup( null, null, string.Format( szInfoMsg, 20 ), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, "" );

                return true;
            }
        }

        return false;
	}

    bool PopUpGuildIntroduceButton( string inputString )
	{
        if (inputString != null)
        {
            if (inputString.Length > 40)
            {
                string szInfoMsg = DataManager.Instance().GetGameText("GuildUI_GuildIntroduceLengthOver");
                if (string.IsNullOrEmpty(szInfoMsg) == true)
                {
                    szInfoMsg = "소개 메시지은 {0}자를 넘을 수 없습니다.(n)";
                }
                UIManager.Instance().OpenPopup(null, null, string.Format(szInfoMsg, 40), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, "");

                return true;
            }
        }

        return false;
    }
    

	public void Init( GuildData pGuildInfo )
	{
		m_pGuildInfo = pGuildInfo;
		m_eGuildJoinType = (EGuildJoinType)m_pGuildInfo.m_GuildJoinType;

		m_pGuildNoticeButton.text = m_pGuildInfo.m_GuildNotice;

		m_pGuildIntroduceButton.text = m_pGuildInfo.m_GuildGreeting;

		// 가입방법 버튼
		RefleshCheckBox();
	}

	public override bool Update()
	{
		if( m_bNoticeInputLabelSetting == false )
		{
			// 처음 한번만 호출
			if( m_pGuildNoticeButton.label != null )
			{
				string szInfoMsg = DataManager.Instance().GetGameText("InputGuildNotice");
				if(string.IsNullOrEmpty(szInfoMsg) == true)
				{
					szInfoMsg = "길드 공지사항을 입력하세요.";
				}
				m_pGuildNoticeButton.defaultText = szInfoMsg;
				m_bNoticeInputLabelSetting = true;
			}
		}

		if( m_bIntroduceInputLabelSetting == false )
		{
			// 처음 한번만 호출
			if( m_pGuildIntroduceButton.label != null )
			{
				string szInfoMsg = DataManager.Instance().GetGameText("GuildIntroduce_Input_Text2");
				m_pGuildIntroduceButton.defaultText = szInfoMsg;
				m_bIntroduceInputLabelSetting = true;
			}
		}

		if( m_nRemoveCount > 0 )
		{
			m_nRemoveCount--;
			if( m_nRemoveCount <= 0 )
			{
				UIManager.Instance().RemoveUI( "GuildOptionUI" );
				return false;
			}
		}

		return true;
	}

	public override bool CloseUI()
	{
		if( m_nRemoveCount > 0 )
		{
			return true;
		}

		m_nRemoveCount = 5;

		return base.CloseUI();
	}

	public override void OnClick( GameObject gs )
	{
		if( m_nRemoveCount > 0 )
			return;

		
		if( gs.name == "CloseButton" )
		{
			m_nRemoveCount = 5;
		}
		else if( gs.name == "CancelButton" )
		{
			UIManager.Instance().RemoveUI( "GuildOptionUI" );
		}
		else if( gs.name == "OKButton" )
		{
			// 공지사항 저장
			if(m_pGuildNoticeButton.text != m_pGuildInfo.m_GuildNotice)
			{
                if( !PopUpGuilNoticeOver(m_pGuildNoticeButton.text))
				{
					m_bChange = true;
					JCNetworkManager.Instance.SendManageGuildReq( ( int )EGuildManageType.EGuildManageType_UpdateNotice, m_pGuildNoticeButton.text, new JCCallbackFunc( JCRecvFunc_GuildNoticeChange ) );
				}
			}
			// 문구 저장
			else if( m_pGuildIntroduceButton.text != m_pGuildInfo.m_GuildGreeting )
			{
                if( !PopUpGuildIntroduceButton( m_pGuildIntroduceButton.text ))
                {
                    m_bChange = true;
				    JCNetworkManager.Instance.SendManageGuildReq( ( int )EGuildManageType.EGuildManageType_UpdateGreetings, m_pGuildIntroduceButton.text, new JCCallbackFunc( JCRecvFunc_GuildNoticeChange ) );
				}
			}			
			else
			{
				SendGuildJoinType();
			}
		}
	}

	public void JCRecvFunc_GuildNoticeChange( short sError )
	{
		if( sError != MsgText_Result.ERROR_OK )
		{
			return;
		}

		if( m_pGuildIntroduceButton.text != m_pGuildInfo.m_GuildGreeting )
		{
            if (!PopUpGuildIntroduceButton(m_pGuildIntroduceButton.text))
            {
                m_bChange = true;
			    JCNetworkManager.Instance.SendManageGuildReq( ( int )EGuildManageType.EGuildManageType_UpdateGreetings, m_pGuildIntroduceButton.text, new JCCallbackFunc( JCRecvFunc_GuildIntroduceChange ) );
			}
		}
		else
		{
			SendGuildJoinType();
		}
	}

	public void JCRecvFunc_GuildIntroduceChange( short sError )
	{
		if( sError != MsgText_Result.ERROR_OK )
		{
			return;
		}

		SendGuildJoinType();
	}

	public void SendGuildJoinType()
	{
		EGuildJoinType eJoinType    = EGuildJoinType.EGuildJoinType_Free;
		EGuildManageType eManageType = EGuildManageType.EGuildManageType_ChangeFree;
		
		//활성화 + 자동
		if( m_pCheckbox[(int)EUICheckboxKind.EActiveButton].isChecked == true )
		{
			if( m_pCheckbox[(int)EUICheckboxKind.EAutoButton].isChecked == true )
			{
				eJoinType = EGuildJoinType.EGuildJoinType_Free;
				eManageType = EGuildManageType.EGuildManageType_ChangeFree;
			}
			else
			{
				eJoinType = EGuildJoinType.EGuildJoinType_Permit;
				eManageType = EGuildManageType.EGuildManageType_ChangePermit;
			}
		}
		else
		{
			if( m_pCheckbox[(int)EUICheckboxKind.EAutoButton].isChecked == true )
			{
				eJoinType = EGuildJoinType.EGuildJoinType_PrivateFree;
				eManageType = EGuildManageType.EGuildManageType_ChangePrivateFree;
			}
			else
			{
				eJoinType = EGuildJoinType.EGuildJoinType_PrivatePermit;
				eManageType = EGuildManageType.EGuildManageType_ChangePrivatePermit;
			}
		}

		if(m_eGuildJoinType != eJoinType)
		{
			m_bChange = true;
			JCNetworkManager.Instance.SendManageGuildReq( ( int )eManageType, "", new JCCallbackFunc( JCRecvFunc_GuildJoinType ) );
		}
		else
		{
			if( m_bChange == true )
			{
				JCNetworkManager.Instance.SendGetMyGuildReq( new JCCallbackFunc( JCRecvFunc_SendGetMyGuildReq ) );
			}
			else
			{
				UIManager.Instance().RemoveUI( "GuildOptionUI" );
			}
		}
	}

	public void JCRecvFunc_GuildJoinType( short sError )
	{
		if( sError != MsgText_Result.ERROR_OK )
		{
			return;
		}

		JCNetworkManager.Instance.SendGetMyGuildReq( new JCCallbackFunc( JCRecvFunc_SendGetMyGuildReq ) );
	}

	public void JCRecvFunc_SendGetMyGuildReq( short sError )
	{
		if( sError != MsgText_Result.ERROR_OK )
		{
			return;
		}

		UIManager.Instance().RemoveUI( "GuildOptionUI" );

		string szInfoMsg = DataManager.Instance().GetGameText( "GuildOptionUI_PopMsg_GuildOptionChang" );
		if( string.IsNullOrEmpty( szInfoMsg ) == true )
		{
			szInfoMsg = "길드 설정이 변경되었습니다.";
		}
		UIManager.Instance().OpenPopup( null, null, szInfoMsg, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, "" );


		if(GuildUI.Instance() != null)
		{
			GuildUI.Instance().SetGuild( EGuildUIPanel.E_GuildMasterPanel);
		}		
	}



	private void RefleshCheckBox()
	{
		switch( m_eGuildJoinType )
		{
		case EGuildJoinType.EGuildJoinType_Free:
			{
				if(false == m_bInitCheckBox)
				{
					m_pCheckbox[(int)EUICheckboxKind.EActiveButton].Set( true );
					m_pCheckbox[(int)EUICheckboxKind.EDeactiveButton].Set( false );
					m_pCheckbox[(int)EUICheckboxKind.EAutoButton].Set( true );
					m_pCheckbox[(int)EUICheckboxKind.EManualButton].Set( false );
				}
			}
			break;
		case EGuildJoinType.EGuildJoinType_Permit:
			{
				if(false == m_bInitCheckBox)
				{
					m_pCheckbox[(int)EUICheckboxKind.EActiveButton].Set( true );
					m_pCheckbox[(int)EUICheckboxKind.EDeactiveButton].Set( false );
					m_pCheckbox[(int)EUICheckboxKind.EAutoButton].Set( false );
					m_pCheckbox[(int)EUICheckboxKind.EManualButton].Set( true );
				}
			}
			break;
		case EGuildJoinType.EGuildJoinType_PrivateFree:
			{
				if(false == m_bInitCheckBox)
				{
					m_pCheckbox[(int)EUICheckboxKind.EActiveButton].Set( false );
					m_pCheckbox[(int)EUICheckboxKind.EDeactiveButton].Set( true );
					m_pCheckbox[(int)EUICheckboxKind.EAutoButton].Set( true );
					m_pCheckbox[(int)EUICheckboxKind.EManualButton].Set( false );
				}
			}
			break;
		case EGuildJoinType.EGuildJoinType_PrivatePermit:
			{
				if(false == m_bInitCheckBox)
				{
					m_pCheckbox[(int)EUICheckboxKind.EActiveButton].Set( false );
					m_pCheckbox[(int)EUICheckboxKind.EDeactiveButton].Set( true );
					m_pCheckbox[(int)EUICheckboxKind.EAutoButton].Set( false );
					m_pCheckbox[(int)EUICheckboxKind.EManualButton].Set( true );
				}
			}
			break;
		}

		m_bInitCheckBox = true;
	}
	public override void OnActivate( GameObject gs )
	{
	}
}
