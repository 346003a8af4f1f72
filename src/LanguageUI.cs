/*
 * Runs a language picker made of checkboxes, one per supported language. Create finds the
 * checkboxes by the name of their parent object, stores one per language and ticks the one for the
 * language DataManager currently holds. OnActivate writes the picked language into DataManager.
 * When the language changes, it turns off UI interaction, starts re-reading game text, reloads
 * language effects and the font, and sets two flags. Update checks those flags on each call and,
 * once CheckReadGameText reports true, relocalizes the UI and the lobby and sends a chat channel
 * request. OnClick ignores every click until that request has gone out.
 */
using UnityEngine;

public class LanguageUI : UIBase
{
	/// <summary>
	/// One checkbox per language, filled by Create from the name of each checkbox's parent object.
	/// A field stays null when no matching child exists.
	/// </summary>
	protected UICheckbox m_pEngCheck = null;
	protected UICheckbox m_pKorCheck = null;
	protected UICheckbox m_pFraCheck = null;
	protected UICheckbox m_pDeuCheck = null;
	protected UICheckbox m_pItaCheck = null;
	protected UICheckbox m_pEspCheck = null;
	protected UICheckbox m_pPrtCheck = null;
	protected UICheckbox m_pRusCheck = null;
	protected UICheckbox m_pJpnCheck = null;
	protected UICheckbox m_pChiCheck = null;
	protected UICheckbox m_pTaiCheck = null;
    protected UICheckbox m_pThaiCheck = null;
    protected UICheckbox m_pIdnCheck = null;

	/// <summary>
	/// Set by OnActivate when the language actually changes. Update acts on it only after
	/// CheckReadGameText returns true, then clears it, so relocalization runs once per change.
	/// </summary>
	protected bool m_bReLocalizeString = false;
    /// <summary>
    /// Set together with m_bReLocalizeString. While it is true, OnClick returns at once, so the
    /// close button does nothing until Update has sent the chat channel request and cleared it.
    /// </summary>
    protected bool m_bChangeChannel    = false;

	public override void Create()
	{
		// Passing true includes inactive children, so checkboxes under hidden language rows are
		// still found.
		UICheckbox[] pChecks = m_pParent.GetComponentsInChildren<UICheckbox>(true);
		if( pChecks != null )
		{
			for( int i = 0 ; i < pChecks.Length ; ++i )
			{
				if( pChecks[i] == null )
					continue;

				// Only objects still named "CheckBox" are matched. The matched object is then
				// renamed after its parent, so a later scan of the same hierarchy no longer
				// matches it.
				if( pChecks[i].name == "CheckBox" )
				{
					if( pChecks[i].transform.parent == null )
						continue;

					// The parent name picks the field. "Twn" fills m_pTaiCheck and "Tha" fills
					// m_pThaiCheck. A checkbox under any other parent name is neither stored nor
					// renamed.
					if( pChecks[i].transform.parent.name == "Eng" )
					{
						pChecks[i].name = pChecks[i].transform.parent.name;
						m_pEngCheck = pChecks[i];
					}
					else if( pChecks[i].transform.parent.name == "Kor" )
					{
						pChecks[i].name = pChecks[i].transform.parent.name;
						m_pKorCheck = pChecks[i];
					}
					else if( pChecks[i].transform.parent.name == "Fra" )
					{
						pChecks[i].name = pChecks[i].transform.parent.name;
						m_pFraCheck = pChecks[i];
					}
					else if( pChecks[i].transform.parent.name == "Deu" )
					{
						pChecks[i].name = pChecks[i].transform.parent.name;
						m_pDeuCheck = pChecks[i];
					}
					else if(  pChecks[i].transform.parent.name == "Ita" )
					{
						pChecks[i].name = pChecks[i].transform.parent.name;
						m_pItaCheck = pChecks[i];
					}
					else if( pChecks[i].transform.parent.name == "Esp" )
					{
						pChecks[i].name = pChecks[i].transform.parent.name;
						m_pEspCheck = pChecks[i];
					}
					else if( pChecks[i].transform.parent.name == "Prt" )
					{
						pChecks[i].name = pChecks[i].transform.parent.name;
						m_pPrtCheck = pChecks[i];
					}
					else if( pChecks[i].transform.parent.name == "Rus" )
					{
						pChecks[i].name = pChecks[i].transform.parent.name;
						m_pRusCheck = pChecks[i];
					}
					else if( pChecks[i].transform.parent.name == "Jpn" )
					{
						pChecks[i].name = pChecks[i].transform.parent.name;
						m_pJpnCheck = pChecks[i];
					}
					else if( pChecks[i].transform.parent.name == "Chi" )
					{
						pChecks[i].name = pChecks[i].transform.parent.name;
						m_pChiCheck = pChecks[i];
					}
					else if( pChecks[i].transform.parent.name == "Twn" )
					{
						pChecks[i].name = pChecks[i].transform.parent.name;
						m_pTaiCheck = pChecks[i];
					}
					else if( pChecks[i].transform.parent.name == "Tha" )
					{
						pChecks[i].name = pChecks[i].transform.parent.name;
						m_pThaiCheck = pChecks[i];
					}
					else if( pChecks[i].transform.parent.name == "Idn" )
					{
						pChecks[i].name = pChecks[i].transform.parent.name;
						m_pIdnCheck = pChecks[i];
					}
				}
			}
		}

		UICheckbox pSelectCheck = null;

		// Maps the stored language to its checkbox. pSelectCheck stays null if the language has no
		// case here or its checkbox was not found.
		switch( DataManager.Instance().m_eLanguageType )
		{
			case ELanguageType.ELanguageType_Korea :		pSelectCheck = m_pKorCheck;		break;
			case ELanguageType.ELanguageType_English :		pSelectCheck = m_pEngCheck;		break;
			case ELanguageType.ELanguageType_France :		pSelectCheck = m_pFraCheck;		break;	
			case ELanguageType.ELanguageType_Germany :		pSelectCheck = m_pDeuCheck;		break;	
			case ELanguageType.ELanguageType_Italy :		pSelectCheck = m_pItaCheck;		break;	
			case ELanguageType.ELanguageType_Spain :		pSelectCheck = m_pEspCheck;		break;	
			case ELanguageType.ELanguageType_Portugal :		pSelectCheck = m_pPrtCheck;		break;
			case ELanguageType.ELanguageType_Russia :		pSelectCheck = m_pRusCheck;		break;				
			case ELanguageType.ELanguageType_Japan :		pSelectCheck = m_pJpnCheck;		break;
			case ELanguageType.ELanguageType_China :		pSelectCheck = m_pChiCheck;		break;
			case ELanguageType.ELanguageType_Taiwan :		pSelectCheck = m_pTaiCheck;		break;
            case ELanguageType.ELanguageType_Thailand:		pSelectCheck = m_pThaiCheck;	break;
            case ELanguageType.ELanguageType_Indonesia:		pSelectCheck = m_pIdnCheck;		break;
        }

		// When there is no checkbox for the current language, the English checkbox is ticked, or
		// the Korean one if no English checkbox exists.
		if( pSelectCheck == null )
		{
			if( m_pEngCheck != null )
			{
				m_pEngCheck.Set(true);
			}
			else
			{
				m_pKorCheck.Set(true);
			}
		}
		else
		{
			pSelectCheck.Set(true);
		}

		base.Create();
	}

	public override bool Update()
	{
		// Until both conditions hold, each call only falls through to base.Update. This is how the
		// relocalization work waits for the text re-read.
		if( m_bReLocalizeString == true && DataManager.Instance().CheckReadGameText() == true )
		{
			DataManager.Instance().ReLocalizeString();
			UIManager.Instance().ReLocalizeUI();
			m_bReLocalizeString = false;

			// The lobby is relocalized by its own call, and only when a UI registered as "LobbyUI"
			// is currently present.
			LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
			if( pLobbyUI != null )
			{
				pLobbyUI.ReLocalizeUI();
			}

            if( m_bChangeChannel == true )
            {
                // Sends the new language as its int value together with ChatUI.m_nChannel.
                // Clearing the flag afterwards lets OnClick handle clicks again.
                JCNetworkManager.Instance.SendEnterChatChannelReq(null, (int)DataManager.Instance().m_eLanguageType, ChatUI.m_nChannel);
                m_bChangeChannel = false;
            }
        }

		return base.Update();
	}

	public override void Release ()
	{
		// Only on Android and iPhone players. The login UI is looked up as "LoginUI" first, then
		// as "LoginSmallSizeUI".
		if( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer )
		{
			LoginUI pLoginUI = UIManager.Instance().GetUI("LoginUI") as LoginUI;
			if( pLoginUI == null )
			{
				pLoginUI = UIManager.Instance().GetUI("LoginSmallSizeUI") as LoginUI;
			}

			if( pLoginUI != null )
			{			
				pLoginUI.SDKInitialize();
			}
		}

		base.Release ();
	}

	public override void OnClick (GameObject gs)
	{
        if( m_bChangeChannel == true )
            return;

        // Options are saved before the UI is removed, so the chosen language is stored when the
        // picker closes.
        if ( gs.name == "CloseButton" )
		{
			DataManager.Instance().SaveMyGameOption();
			UIManager.Instance().RemoveUI("LanguageUI");
		}

		base.OnClick (gs);
	}

	public override void OnActivate (GameObject gs)
	{
        // Saved before the branches below so a real change can be told apart from picking the
        // language already in use.
        ELanguageType language = DataManager.Instance().m_eLanguageType;

        // Compares the activated object with each checkbox's GameObject in turn, and the first
        // match sets the language. Picking the current language leaves the value unchanged, so the
        // block below is skipped.
        if ( m_pKorCheck != null && gs == m_pKorCheck.gameObject )
		{
			DataManager.Instance().m_eLanguageType = ELanguageType.ELanguageType_Korea;
		}
		else if( m_pEngCheck != null && gs == m_pEngCheck.gameObject)
		{
			DataManager.Instance().m_eLanguageType = ELanguageType.ELanguageType_English;
		}
		else if( m_pFraCheck != null && gs == m_pFraCheck.gameObject )  
		{
			DataManager.Instance().m_eLanguageType = ELanguageType.ELanguageType_France;
		}
		else if( m_pDeuCheck != null && gs == m_pDeuCheck.gameObject )  
		{
			DataManager.Instance().m_eLanguageType = ELanguageType.ELanguageType_Germany;
		}
		else if( m_pItaCheck != null && gs == m_pItaCheck.gameObject )  
		{
			DataManager.Instance().m_eLanguageType = ELanguageType.ELanguageType_Italy;
		}
		else if( m_pEspCheck != null && gs == m_pEspCheck.gameObject )  
		{
			DataManager.Instance().m_eLanguageType = ELanguageType.ELanguageType_Spain;
		}
		else if( m_pPrtCheck != null && gs == m_pPrtCheck.gameObject )  
		{
			DataManager.Instance().m_eLanguageType = ELanguageType.ELanguageType_Portugal;
		}
		else if( m_pRusCheck != null && gs == m_pRusCheck.gameObject )  
		{
			DataManager.Instance().m_eLanguageType = ELanguageType.ELanguageType_Russia;
		}
		else if( m_pJpnCheck != null && gs == m_pJpnCheck.gameObject )  
		{
			DataManager.Instance().m_eLanguageType = ELanguageType.ELanguageType_Japan;
		}
		else if( m_pChiCheck != null && gs == m_pChiCheck.gameObject )  
		{
			DataManager.Instance().m_eLanguageType = ELanguageType.ELanguageType_China;
		}
		else if( m_pTaiCheck != null && gs == m_pTaiCheck.gameObject )  
		{
			DataManager.Instance().m_eLanguageType = ELanguageType.ELanguageType_Taiwan;
		}
        else if (m_pThaiCheck != null && gs == m_pThaiCheck.gameObject)
        {
            DataManager.Instance().m_eLanguageType = ELanguageType.ELanguageType_Thailand;
        }
        else if( gs == m_pIdnCheck.gameObject )
        {
            DataManager.Instance().m_eLanguageType = ELanguageType.ELanguageType_Indonesia;
        }

        // Runs only on an actual change. Interaction is turned off, then text, effects, language
        // code and font are reloaded in that order.
        if (language != DataManager.Instance().m_eLanguageType)
        {
            UIManager.Instance().SetUIInteractiveEnable(false, false);
            DataManager.Instance().ReReadGameText();
            EffectManager.Instance().ReLoadLanguageEffect();
            UIManager.Instance().ReLoadLanguageEffect();

            // Strings are not relocalized here. The flag hands that work to Update, which waits
            // for CheckReadGameText first.
            m_bReLocalizeString = true;

            DataManager.Instance().SetLanguageCode();
            UIManager.Instance().ChangeFont();

            // Also blocks OnClick until Update has sent the chat channel request for the new
            // language.
            m_bChangeChannel = true;
        }
    }

	public override bool CloseUI()
	{
		return base.CloseUI();
	}


}
