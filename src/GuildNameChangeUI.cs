#region SDK
#if UNITY_MOBILE || UNITY_EDITOR
using GooglePlayGames;
using GooglePlayGames.BasicApi;
#endif
#endregion

using UnityEngine;

using System.IO;
using System.Xml.Serialization;

public class GuildNameChangeUI : GuildCreatePopupUI
{	
	private bool m_bChangeGuildGame;
	PriceData m_pPrice;
	
	public GuildNameChangeUI() : base()
	{
	}
	
	public override void Create()
	{
		base.Create();
		
		m_pPrice = DataManager.Instance().GetUserActionPrice( EUserActionType.EUserActionType_GuildNameChange, 0 );
		
		// 가격 출력
		Transform []childArray = m_pParent.GetComponentsInChildren<Transform>(true);
		
		for(int i=0;i<childArray.Length;++i)
		{
			if( childArray[i].name == "PriceLabel" )
			{
				childArray[i].GetComponent<UILabel>().text = m_pPrice.GetAmount().ToString();
			}
			else if( childArray[i].name == "TitleLabel" )
			{
				if(m_pPrice.m_Type == 20164)
				{
					childArray[i].GetComponent<UILabel>().text = DataManager.Instance().GetGameText("GuildName_Change_Text1");
				}
			}
			else if( childArray[i].name == "InfoLabel" )
			{
				if(m_pPrice.m_Type == 20164)
				{
					childArray[i].GetComponent<UILabel>().text = DataManager.Instance().GetGameText("GuildName_Change_Text2");
				}
			}
			else if(childArray[i].name== "Caution")
			{
				if(m_pPrice.m_Type == 20164)
				{
					childArray[i].gameObject.SetActive(true);
				}
			}
			else if( childArray[i].name == "PaymentImg" )
			{
				SetPaySprite( childArray[i].GetComponent<UISprite>(), m_pPrice.GetType() );
			}	
		}
	}
	
	public override bool Update()
	{
		if(m_bChangeGuildGame)
		{
			UIManager.Instance().OpenPopup( new PopupCallBack( PopupCallBack_ChageGuildNameButton ), null, DataManager.Instance().GetWarringText("GuildName_Change_fin_Text"), ePopupType.ePopup_Basic, ePopupButtonType.eOK,0, 0, "" );
			
			if(GuildUI.Instance() != null)
			{
				GuildUI.Instance().RefreshGuildInfo();
			}
			
			m_bChangeGuildGame = false;
		}
		
		if(m_bClose)
		{
			UIManager.Instance().RemoveUI("GuildNameChangeUI");
			
			m_bClose = false;
			
			return false;
		}
		
		return base.Update();
	}
	
	public void PopupCallBack_ChageGuildNameButton(bool bOK)
	{
		m_bClose = true;
	}
	
	public override void OnClick(GameObject gs)
	{
		if(m_bClose)
		{
			return;
		}
		
		switch(gs.name)
		{
		case"PopupOKButton":
			//  재화 검사
			if(UIManager.Instance().IsBuyCheck( EUserActionType.EUserActionType_GuildNameChange, 0 ) == true)
			{
				JCNetworkManager.Instance.SendGuildNameChangeReq( m_pGuildNameButton.text, new JCCallbackFunc( JCCallbackFunc_GuildNameChange ) );
			}
			break;
			
		case"PopupCancelButton":
			m_bClose = true;
			break;
			
		case"CloseButton":
			m_bClose = true;
			break;
		}
	}
	
	public void JCCallbackFunc_GuildNameChange( short sError )
	{
		if(sError != MsgText_Result.ERROR_OK)
		{
			return;
		}
		
		m_bChangeGuildGame = true;
	}
}
