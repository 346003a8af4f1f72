/*
 * Builds the member-management popup for the member selected in GuildUI and routes its buttons to
 * confirmation popups. Create sets the button states, labels and the manager-button sprite from
 * that member's nickname, type and delegation state. OnClick opens an OK/Cancel popup for each
 * action, and the popup's callback lives on the GuildMaster set through SetMasterUI. That setter
 * must run before clicks, or clicks only reach the base handler. The window closes by removing
 * itself from UIManager by name.
 */
using UnityEngine;

class GuildMemberSettingUI : UIBase 
{
	private GuildMaster m_pMasterUI;

	public GuildMemberSettingUI() : base() 
	{ 
	} 

	public override void Create()
	{
		// Without a parent the method returns before base.Create, so the base setup is skipped
		// too.
		if( null == m_pParent )
		{
			return;
		}

		// Calls without the true argument only find active children, so hidden buttons and labels
		// are not updated.
		UIButton[] buttonArray = m_pParent.GetComponentsInChildren<UIButton>();
		for( int i=0; i<buttonArray.Length; ++i )
		{
			switch( buttonArray[i].name )
			{
				case "GuildMasterButton":
					// Handing over the master role is disabled when the selected member is the
					// local player (matched by nickname), has type 3, or has delegation state 0.
					if ( GuildUI.Instance().m_pSelectMember.m_NickName == JCNetworkManager.Instance.GetNickName() ||
						3 == GuildUI.Instance().m_pSelectMember.m_MemberType ||
						GuildUI.Instance().m_pSelectMember.m_DelegationState == 0 )
					{
						base.SetEnabled( buttonArray[i], false, true );
					}
				break;

				case "GuildManagerButton":
					// Manager appointment uses the same three conditions as the master button.
					if ( GuildUI.Instance().m_pSelectMember.m_NickName == JCNetworkManager.Instance.GetNickName() ||
						3 == GuildUI.Instance().m_pSelectMember.m_MemberType ||
						GuildUI.Instance().m_pSelectMember.m_DelegationState == 0 )
					{
						base.SetEnabled( buttonArray[i], false, true );
					}
				break;
			}
		}

		UILabel[] labelArray = m_pParent.GetComponentsInChildren<UILabel>();
		for( int i=0; i<labelArray.Length; ++i )
		{
			switch( labelArray[i].name )
			{
				case "ManagerLabel":
					// Type 4 is treated as a current manager, so the label offers dismissal
					// instead of appointment.
					if( GuildUI.Instance().m_pSelectMember.m_MemberType == 4 )
					{
						labelArray[i].text = DataManager.Instance().GetGameText( "GuildEntrust_Manager_Dismiss_Text" );
					}
					else
					{
						labelArray[i].text = DataManager.Instance().GetGameText( "GuildEntrust_Manager_Appoint_Text" );
					}
				break;

				case "UserNameLabel":
					labelArray[i].text = GuildUI.Instance().m_pSelectMember.m_NickName;
				break;
			}
		}

		UISprite[] SpriteArray = m_pParent.GetComponentsInChildren<UISprite>();

		for( int i=0; i<SpriteArray.Length; ++i )
		{
			switch( SpriteArray[i].name )
			{
				case "Background":
					// Only the Background sprite under the manager button is swapped, so it
					// matches the appoint or dismiss label.
					if( SpriteArray[i].transform.parent != null && SpriteArray[i].transform.parent.name == "GuildManagerButton" )
					{
						if( GuildUI.Instance().m_pSelectMember.m_MemberType == 4 )
						{
							SpriteArray[i].spriteName = "BtnManagerDismiss";
						}
						else
						{
							SpriteArray[i].spriteName = "BtnManager";
						}
					}
				break;
			}
		}

		// The base setup runs after the widgets are configured here.
		base.Create();
	}

	public void SetMasterUI( GuildMaster pMasterUI )
	{
		m_pMasterUI = pMasterUI;
	}

	public override void OnClick( GameObject gs )
	{
		// With no master UI attached, no confirmation popup can be wired, so clicks only go to the
		// base handler.
		if( null == m_pMasterUI )
		{
			base.OnClick(gs);
			return;
		}

		string szInfoMsg;
		// If the text lookup returns null, the popup opens with null text.
		string szPopupText = null;

		switch( gs.name )
		{
			case "GuildMasterButton":
				szInfoMsg = DataManager.Instance().GetGameText( "GuildUI_PopupDoMasterMove" );
				if( null != szInfoMsg )
				{
					szPopupText = string.Format( szInfoMsg, GuildUI.Instance().m_pSelectMember.m_NickName );
				}

				UIManager.Instance().OpenPopup( new PopupCallBack( m_pMasterUI.MandateButton_PopupCallBack ), null, szPopupText, ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0, "" );
			break;

			case "GuildManagerButton":
				// The same member-type test as in Create decides whether confirming calls appoint
				// or dismiss.
				if( GuildUI.Instance().m_pSelectMember.m_MemberType != 4 )
				{
					szInfoMsg = DataManager.Instance().GetGameText( "GuildEntrust_Check_Text" );
					if( null != szInfoMsg )
					{
						szPopupText = string.Format( szInfoMsg, GuildUI.Instance().m_pSelectMember.m_NickName );
					}

					UIManager.Instance().OpenPopup( new PopupCallBack( m_pMasterUI.AppointSubMaster_PopupCallBack ), null, szPopupText, ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0, "" );
				}
				else
				{
					szInfoMsg = DataManager.Instance().GetGameText( "GuildEntrust_Dismiss_Check_Text" );
					if( null != szInfoMsg )
					{
						szPopupText = string.Format( szInfoMsg, GuildUI.Instance().m_pSelectMember.m_NickName );
					}
					
					UIManager.Instance().OpenPopup( new PopupCallBack( m_pMasterUI.DismissSubMaster_PopupCallBack ), null, szPopupText, ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0, "" );
				}				
			break;

			case "PurgeButton":
				szInfoMsg = DataManager.Instance().GetGameText( "GuildUI_PopupDoKick" );
				if( null != szInfoMsg )
				{
					szPopupText = string.Format( szInfoMsg, GuildUI.Instance().m_pSelectMember.m_NickName );
				}

				UIManager.Instance().OpenPopup( new PopupCallBack( m_pMasterUI.PurgeButton_PopupCallBack ), null, szPopupText, ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0, "" );
			break;

			case "CloseButton":
				UIManager.Instance().RemoveUI( "GuildMemberSettingUI" );
			break;
			
		}

		// The base handler also runs after each action, including after CloseButton has removed
		// the window.
		base.OnClick( gs );
	}

	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI( "GuildMemberSettingUI" );
		// Returns false after removing the window by name, the same removal CloseButton does.
		return false;
	}
} 
