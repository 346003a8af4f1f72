/*
 * Drives the always-on top bar of the game UI: the currency counters, the chat, guild-chat and
 * notice banners, the mail and chat indicators, and the entry points into purchase and shop
 * screens. Create looks up every widget by GameObject name under m_pParent, and Update then runs
 * each frame: it shows new chat and notice text taken from ChatUI static fields, polls mail state,
 * refreshes the counters, posts idle tips, and finishes opening a shop once both its UI and the
 * server reply are ready. Counter changes go through ChangePoint, which sets up a 0.5-second roll
 * that RefreshPoint advances with GetChangePoint. SetPlayCoinLabel chooses which resource the
 * play-coin slot shows, and this choice also decides where RefreshPoint reads its values and what
 * the coin button buys.
 */
using UnityEngine;

public class AllBGUI : UIBase
{
	// Chat
	protected UILabel m_ChatLabel = null;
	/// <summary>
	/// Each chat channel has its own label, background sprite and show timestamp, so normal and
	/// guild messages time out separately.
	/// </summary>
	protected UILabel m_GuildChatLabel = null;
	protected UISprite m_ChatSprite = null;
	protected UISprite m_GuildChatSprite = null;
	/// <summary>
	/// Time.realtimeSinceStartup at which the current chat line was shown; ChatUpdate hides the
	/// line once ChatUI.m_fMaxChatTime has passed since then.
	/// </summary>
	protected float m_fShowChatTime = 0.0f;
	protected float m_fShowGuildChatTime = 0.0f;
	
	// Notice
	protected UILabel	m_NoticeLabel = null;
	/// <summary>
	/// Real-time timestamp of the current notice, used by Update for the fade-out and for hiding
	/// the notice.
	/// </summary>
	protected float		m_fShowNoticeTime = 0.0f;
	
	// Point
	protected UILabel[] m_PointLabels =new UILabel[(int)ePointType.MAX];	
	/// <summary>
	/// Scale of each counter label as Create found it. RefreshPoint enlarges the label to 1.1 times
	/// this scale while its value rolls and sets it back afterwards.
	/// </summary>
	protected Vector3[] m_fOriginLabelSize = new Vector3[(int)ePointType.MAX];
	protected UISprite[] m_PointSprites = new UISprite[(int)ePointType.MAX];
	protected Vector3[] m_fOriginSpriteSize = new Vector3[(int)ePointType.MAX];
	
	protected GameObject m_TopMenu = null;	
	/// <summary>
	/// While true, the next RefreshPoint stores the current values with no animation and then
	/// clears the flag. SetPlayCoinLabel sets it again because the coin slot changes which resource
	/// it shows.
	/// </summary>
	protected bool m_bSetFirst = true;
	/// <summary>
	/// m_iPoints holds the target value of each counter, m_iBeginPoints the value a roll starts
	/// from, m_iChangePoints the total change to roll through, and m_iDisplayPoints what the labels
	/// show in the current frame.
	/// </summary>
	protected int[] m_iPoints =new int[(int)ePointType.MAX];
	protected int[] m_iBeginPoints =new int[(int)ePointType.MAX];
	protected int[] m_iChangePoints =new int[(int)ePointType.MAX];
	protected int[] m_iDisplayPoints =new int[(int)ePointType.MAX];
	/// <summary>
	/// Remaining roll time for each counter. Exactly 0 means the counter is idle; RefreshPoint
	/// counts it down and GetChangePoint clamps it to 0 when it runs out.
	/// </summary>
	protected float[] m_fChangeTimes = new float[(int)ePointType.MAX];
	/// <summary>
	/// Length of a counter roll in seconds, and the denominator of GetChangePoint's progress rate.
	/// </summary>
	protected float m_fChangeTime = 0.5f;
	
	/// <summary>
	/// Set by OnEnterShop when the shop-enter reply succeeds, and cleared again by OpenShopUI.
	/// OnShopUI reads it to tell whether the reply arrived before the UI loaded.
	/// </summary>
	protected bool m_bRecvShopPacket = false;
	protected EShopType m_eNowShopType;
	
	protected UISprite m_PlusbtnSprite = null;
	protected UISprite m_pExploreCoinSprite = null;
	protected UISprite m_pMineCoinSprite = null;
	protected UISprite m_pSpriteNew = null;
	protected UIButton m_pChatButton = null;
	protected UIButton m_pMailButton = null;
		
	/// <summary>
	/// Chooses the resource shown in the play-coin slot. It affects RefreshPoint's data source,
	/// PurchaseEnergy's target and ChangePoint's effect.
	/// </summary>
	private E_PLAYCOINKIND m_ePlaycoinKind = E_PLAYCOINKIND.E_PLAYCOIN_NORMAL;
	/// <summary>
	/// Zero until SetPlayCoinLabel records a scale in explore mode. Later mode switches restore it
	/// only when its x is non-zero.
	/// </summary>
	protected Vector3 m_vOriginPlayCoinSize = Vector3.zero;
	
	/// <summary>
	/// Counts unscaled seconds since the last tip, chat line or notice. Update_TipChat posts a tip
	/// once it reaches TIPTIMEGAP, which is 180 seconds.
	/// </summary>
	protected float m_fTipTimer = 0.0f;
	protected float TIPTIMEGAP = 3 * 60.0f;

	/// <summary>
	/// Time.time of the last mail check, so MailUpdate scans mail and friends at most once every 2
	/// seconds unless forced.
	/// </summary>
	protected float m_fMailTimer = 0.0f;
	protected GameObject m_pActiveChat = null;
	protected GameObject m_pActiveMail = null;

	/// <summary>
	/// A shop UI waiting to be revealed. Update shows it once its model has loaded, then clears
	/// this field.
	/// </summary>
	protected ShopUI m_pCheckShopUI = null;
	
	/// <summary>
	/// Energy purchase window kept by OnPurchaseUI; the fade-complete callback uses it.
	/// </summary>
	private PurchaseUI pOnPurchaseUI = null;
	
	/// <summary>
	/// Indices into all the per-counter arrays. MAX sets their length.
	/// </summary>
	public enum ePointType
	{
		CASHPOINT = 0,
		GOLDPOINT = 1,
		SOCIALPOINT = 2,
		PLAYCOIN = 3,
		PLAYMINE = 4,
		MAX,
	}
	
	/// <summary>
	/// Returns the skill tip object that Create found; it stays null until Create has run.
	/// </summary>
	public GameObject GetToolTipObject ()
	{
		return m_pButtonTipSkill;
	}
	
	public override void Create()
	{
		int i = 0;
		
		base.Create ();
		if( m_pParent == null )
			return;
		
		// Passing true includes inactive children, so the tip objects are found even when they are
		// hidden.
		Transform[] aTransform = m_pParent.GetComponentsInChildren<Transform>(true);
		
		for( i = 0; i < aTransform.Length; i++ )
		{
			if( aTransform[i].name == "ButtonTip" )
				m_pTipNormal = aTransform[i].gameObject;
			else if( aTransform[i].name == "ButtonTipLarge" )
				m_pTipLarge = aTransform[i].gameObject;
			else if( aTransform[i].name == "ButtonTipSkill" )
				m_pButtonTipSkill = aTransform[i].gameObject;
		}
		
		SetActive( m_pTipNormal, false );
		SetActive( m_pTipLarge, false );	
		SetActive( m_pButtonTipSkill, false );	
		
		#region Label
		// This active-only list is used only for the null check. The real search below runs on the
		// list that includes inactive labels.
		UILabel[] aLabelList = m_pParent.GetComponentsInChildren<UILabel>();
		
		if( aLabelList == null )
			return;
		
		
		UILabel[] aLabelList2 = m_pParent.GetComponentsInChildren<UILabel>(true);
		
		for( i = 0; i < aLabelList2.Length; i++ )
		{
			if( aLabelList2[i].name == "GemPoint" )
			{
				m_PointLabels[(int)ePointType.CASHPOINT] = aLabelList2[i];
				m_fOriginLabelSize[(int)ePointType.CASHPOINT] = aLabelList2[i].gameObject.transform.localScale;
			}
			else if( aLabelList2[i].name == "GoldPoint" )
			{
				m_PointLabels[(int)ePointType.GOLDPOINT] = aLabelList2[i];
				m_fOriginLabelSize[(int)ePointType.GOLDPOINT] = aLabelList2[i].gameObject.transform.localScale;
			}
			else if( aLabelList2[i].name == "FriendPoint" )
			{
				m_PointLabels[(int)ePointType.SOCIALPOINT] = aLabelList2[i];
				m_fOriginLabelSize[(int)ePointType.SOCIALPOINT] = aLabelList2[i].gameObject.transform.localScale;
			}
			else if( aLabelList2[i].name == "CoinPoint" )
			{
				m_PointLabels[(int)ePointType.PLAYCOIN] = aLabelList2[i];
				m_fOriginLabelSize[(int)ePointType.PLAYCOIN] = aLabelList2[i].gameObject.transform.localScale;
				
				m_PointLabels[(int)ePointType.PLAYMINE] = aLabelList2[i];
				m_fOriginLabelSize[(int)ePointType.PLAYMINE] = aLabelList2[i].gameObject.transform.localScale;
			}
			else if( aLabelList2[i].name == "ChatLabel" )
			{
				m_ChatLabel = aLabelList2[i];
				// lineWidth 0 turns off wrapping. ChatUpdate sets a width only for long lines and
				// resets it to 0 when the line hides.
				m_ChatLabel.lineWidth = 0;
				m_ChatLabel.gameObject.SetActive(false);
			}	
			else if( aLabelList2[i].name == "GuildChatLabel" )
			{
				m_GuildChatLabel = aLabelList2[i];
				m_GuildChatLabel.lineWidth = 0;
				m_GuildChatLabel.gameObject.SetActive(false);
			}				
			else if( aLabelList2[i].name == "NoticeLabel" )
			{
				m_NoticeLabel = aLabelList2[i];
				m_NoticeLabel.gameObject.SetActive(false);
			}
		}
		
		#endregion
		
		#region Spite		
		UISprite[] aSpriteList2 = m_pParent.GetComponentsInChildren<UISprite>(true);
		
		for( i = 0; i < aSpriteList2.Length; i++ )
		{
			if(aSpriteList2[i].name == "GemIcon")
			{
				m_PointSprites[(int)ePointType.CASHPOINT] = aSpriteList2[i];
			}
			else if(aSpriteList2[i].name == "GoldIcon")
			{
				m_PointSprites[(int)ePointType.GOLDPOINT] = aSpriteList2[i];
			}
			else if(aSpriteList2[i].name == "FriendIcon")
			{
				m_PointSprites[(int)ePointType.SOCIALPOINT] = aSpriteList2[i];
			}
			else if(aSpriteList2[i].name == "PlayCoinIcon")
			{
				m_PointSprites[(int)ePointType.PLAYCOIN] = aSpriteList2[i];
				
				m_PointSprites[(int)ePointType.PLAYMINE] = aSpriteList2[i];
			}
			else if(aSpriteList2[i].name == "ChatSprite")
			{
				m_ChatSprite = aSpriteList2[i];
				m_ChatSprite.gameObject.SetActive(false);
			}
			else if(aSpriteList2[i].name == "GuildChatSprite")
			{
				m_GuildChatSprite = aSpriteList2[i];
				m_GuildChatSprite.gameObject.SetActive(false);
			}				
			else if(aSpriteList2[i].name == "ExploreCoinSprite")
			{
				m_pExploreCoinSprite = aSpriteList2[i];
			}
			else if(aSpriteList2[i].name == "GoldDungeonCoinSprite")
			{
				m_pMineCoinSprite = aSpriteList2[i];
			}
			else if(aSpriteList2[i].transform.parent != null && aSpriteList2[i].transform.parent.name == "CoinButton" && aSpriteList2[i].name == "Plusbtn")
			{
				m_PlusbtnSprite = aSpriteList2[i];
			}
			else if(aSpriteList2[i].name == "MailNew")
			{
				m_pSpriteNew = aSpriteList2[i];
			}
		}
		#endregion
		
		//Button
		#region Button		
		UIButton[] aButtonList2 = m_pParent.GetComponentsInChildren<UIButton>(true);
		
		for( i = 0; i < aButtonList2.Length; i++ )
		{
			if( aButtonList2[i].name == "ChatBtn" )
			{
				m_pChatButton = aButtonList2[i];	
			}
			else if( aButtonList2[i].name == "Mail" )
			{
				m_pMailButton = aButtonList2[i];	
			}
		}
		#endregion
		
		// Because m_bSetFirst is still true here, this first refresh only stores the current
		// values, with no roll and no effect.
		RefreshPoint();
		
		// Transforms are gathered again so TopMenu and the chat and mail indicators are found
		// among inactive objects as well.
		aTransform = m_pParent.GetComponentsInChildren<Transform>(true);
		
		if( aTransform != null )
		{
			for( i = 0; i < aTransform.Length; i++ )
			{
				if( aTransform[i].name == "TopMenu" )
				{
					m_TopMenu = aTransform[i].gameObject;
				}
				else if( aTransform[i].name == "ActiveChat" )
				{
					m_pActiveChat = aTransform[i].gameObject;
				}
				else if( aTransform[i].name == "ActiveMail" )
				{
					m_pActiveMail = aTransform[i].gameObject;
				}
			}
		}
		
		TipSetting(false);
		m_fTipTimer = 0.0f;
		
		// Forced, so the mail indicator matches the current mail state at once and does not wait
		// for the 2-second throttle.
		MailUpdate(true);
	}
	
	/// <summary>
	/// Sets the tooltip title and text for each top-bar button from game text keys. Only the coin
	/// button's text depends on mine mode.
	/// </summary>
	public void TipSetting(bool bMineMode)
	{
		if(bMineMode == true)
		{	//mine mode
			SetTip( "CoinButton",DataManager.Instance().GetGameText("MineCoin"),DataManager.Instance().GetGameText("MineCoinTip"),0f, 0f, 0.5f);
		}
		else
		{	//normal mode
			SetTip( "CoinButton",DataManager.Instance().GetGameText("PlayCoin"),DataManager.Instance().GetGameText("PlayCoinTip"),0f, 0f, 0.5f);
		}
		SetTip( "GoldButton",DataManager.Instance().GetGameText("Gold"),DataManager.Instance().GetGameText("GoldTip"),0f, 0f, 0.5f);
		SetTip( "GemButton",DataManager.Instance().GetGameText("Cash"),DataManager.Instance().GetGameText("CashTip"),0f, 0f, 0.5f);
		SetTip( "FriendButton",DataManager.Instance().GetGameText("Frind"),DataManager.Instance().GetGameText("FrindTip"),0f, 0f, 0.5f);
		
		SetTip( "ChatBtn",DataManager.Instance().GetGameText("Chatting"),DataManager.Instance().GetGameText("ChattingTip"),0f, 0f, 0.5f);
		SetTip( "Mail",DataManager.Instance().GetGameText("Mail"),DataManager.Instance().GetGameText("TipMail"),0f, 0f, 0.5f);
	}
	
	/// <summary>
	/// Changes only the coin button's tooltip, and only for the minigame and thanksgiving kinds;
	/// any other kind leaves the current text as it is.
	/// </summary>
	public void TipSetting(E_PLAYCOINKIND _type)
	{
		if(_type == E_PLAYCOINKIND.E_PLAYCOIN_MINIGAME)
		{
			SetTip( "CoinButton",DataManager.Instance().GetGameText("Event_Yut"),DataManager.Instance().GetGameText("Event_Yut_Text"),0f, 0f, 0.5f);
		}
		else if(_type == E_PLAYCOINKIND.E_PLAYCOIN_THANKSGIVING)
		{
			SetTip( "CoinButton",DataManager.Instance().GetGameText("Event_Thanksgiving"),DataManager.Instance().GetGameText("Event_Thanksgiving_Text"),0f, 0f, 0.5f);
		}
	}
	
	/// <summary>
	/// Desired visibility of the top menu. Update applies it again every frame whenever the
	/// GameObject's state has drifted from it.
	/// </summary>
	private bool m_TopMenuActive = true;
	public void SetActiveTopMenu(bool bActive)
	{		
		m_TopMenuActive = bActive;
		m_TopMenu.SetActive(bActive);
		
		MailUpdate(true);
	}
	
	/// <summary>
	/// Activates every UIMover under the parent, including inactive ones, and snaps each one to its
	/// forced position.
	/// </summary>
	public void SetEnableTopMenuForce()
	{
		UIMover[] aUIMover = null;
		
		aUIMover = m_pParent.GetComponentsInChildren<UIMover>(true);
		
		int i = 0;
		if( aUIMover != null && aUIMover.Length > 0 )
		{
			for( i = 0; i < aUIMover.Length; i++ )
			{
				if( aUIMover[i].gameObject.activeSelf == false )
				{
					aUIMover[i].gameObject.SetActive( true );
				}
				
				aUIMover[i].SetMoveUIForcePos();
			}
		}
	}
	
	//구매창 열기
	private void ShowLimitedUICallbackFunc_OnPurchaseUI_ENERGY(bool bShow) 
	{
		// When the window appears, every UIFade under the energy purchase window stored by
		// OnPurchaseUI is set to completed. This relies on OnPurchaseUI having stored that window
		// first.
		if (bShow == true)
		{
			UIFade[] aUIFade = pOnPurchaseUI.GetParentUI().GetComponentsInChildren<UIFade>(true);
			for (int i = 0; i < aUIFade.Length; i++)
				aUIFade[i].SetCompleted();
		}
	}
	
	/// <summary>
	/// UI-manager callback. It switches the purchase window to the requested type and keeps a
	/// reference to the window only when it opens on the energy type.
	/// </summary>
	public void OnPurchaseUI(UIBase pUI, int iSel) 
	{
		PurchaseUI pShopPurchaseUI = pUI as PurchaseUI;
		if (pShopPurchaseUI == null) return;
		
		pShopPurchaseUI.RefreshPurchase((PurchaseUIType)iSel);
		
		if (iSel == (int)PurchaseUIType.EUT_POINT_ENERGEY)
		{
			pOnPurchaseUI = pShopPurchaseUI;
		}
	}
	
	public void OnPurchaseUI_NonLimiedUI(UIBase pUI, int iSel) 
	{
		PurchaseUI pShopPurchaseUI = pUI as PurchaseUI; 
		if(pShopPurchaseUI == null) return;
		
		pShopPurchaseUI.RefreshPurchase((PurchaseUIType)iSel);
	}
	
	/// <summary>
	/// Callback for opening PurchaseGemUI; iSel carries the EPurchasePanel to show.
	/// </summary>
	void OnPurchaseGemUI(UIBase pUI, int iSel) 
	{
		PurchaseGemUI pPurchaseGemUI = pUI as PurchaseGemUI; 
		if(pPurchaseGemUI == null) return;
		
		pPurchaseGemUI.SetPurchasePanel((EPurchasePanel)iSel);
	}
	
	/// <summary>
	/// In normal mode the gem shop opens on its energy panel. In any other mode, nothing happens
	/// while a PurchaseUI is open; otherwise the mode chooses the target. Explore mode follows the
	/// price currency of its point, mine mode and world-arena mode open recharge popups, and the
	/// minigame and thanksgiving kinds match no branch.
	/// </summary>
	public void PurchaseEnergy()
	{
		if(m_ePlaycoinKind == E_PLAYCOINKIND.E_PLAYCOIN_NORMAL)
		{
			UIManager.Instance().AddUI( "PurchaseGemUI", new UICallback(OnPurchaseGemUI), (int)EPurchasePanel.E_Energy);
		}
		else
		{
			PurchaseUI pPurchaseUI = UIManager.Instance().GetUI("PurchaseUI") as PurchaseUI;
			if( pPurchaseUI == null )
			{
				if ( m_ePlaycoinKind == E_PLAYCOINKIND.E_PLAYCOIN_EXPLORE )
				{
					PriceData pPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_ExplorePoint, 0);
					if( pPriceData != null )
					{
						// A price type other than cash or gem matches no case, and nothing opens.
						switch( pPriceData.m_Type )
						{
						case ItemPurchaseUI.UNITED_CASH://유료 현금
							UIManager.Instance().OpenBuyPopup("PurchasePopupUI", EUserActionType.EUserActionType_RechargeExplorePoint, 0);
							break;
						case ItemPurchaseUI.UNITED_GEM://무료 보석
							UIManager.Instance().AddUI( "PurchaseGemUI", new UICallback(OnPurchaseGemUI), (int)EPurchasePanel.E_Energy);
							break;
						}
					}
				}
				else if(m_ePlaycoinKind == E_PLAYCOINKIND.E_PLAYCOIN_MINE)
				{
					PurchaseMine();
				}
				else if( m_ePlaycoinKind == E_PLAYCOINKIND.E_PLAYCOIN_WORLDARENA )
				{
					UIManager.Instance().OpenBuyPopup("PurchasePopupUI", EUserActionType.EUserActionType_WorldArenaCoinRecharge, 0);
				}
			}
		}
	}
	
	public void PurchaseMine()
	{
		UIManager.Instance().OpenBuyPopup("PurchasePopupUI", EUserActionType.EUserActionType_MineRecharge, 0);
	}
	
	/// <summary>
	/// An open gem shop is reused by switching its panel. Otherwise one is opened, and
	/// OnPurchaseGemUI selects the panel once it is created.
	/// </summary>
	public void PurchaseGold()
	{
		PurchaseGemUI pPurchaseGemUI = UIManager.Instance().GetUI("PurchaseGemUI") as PurchaseGemUI;
		if( pPurchaseGemUI == null )
		{
			UIManager.Instance().AddUI( "PurchaseGemUI", new UICallback(OnPurchaseGemUI), (int)EPurchasePanel.E_GamePoint);
		}
		else
		{
			pPurchaseGemUI.SetPurchasePanel(EPurchasePanel.E_GamePoint);
		}
	}
	
	public void PurchaseCash()
	{
		PurchaseGemUI pPurchaseGemUI = UIManager.Instance().GetUI("PurchaseGemUI") as PurchaseGemUI;
		if( pPurchaseGemUI == null )
		{
			UIManager.Instance().AddUI( "PurchaseGemUI", new UICallback(OnPurchaseGemUI), (int)EPurchasePanel.E_Cash);
		}
		else
		{
			pPurchaseGemUI.SetPurchasePanel(EPurchasePanel.E_Cash);
		}
	}
	
	public void SetEnableMail(bool bEnabled)
	{
		m_pMailButton.gameObject.SetActive(bEnabled);
	}
	
	/// <summary>
	/// Does nothing while MailUI is open. When the lobby is active, it opens mail through the
	/// lobby's own handler; otherwise it adds MailUI directly.
	/// </summary>
	public void OpenMail()
	{
		if (UIManager.Instance().GetUI("MailUI") != null)
			return;
		
		LobbyUI pLobbyUI = (LobbyUI)UIManager.Instance().GetUI("LobbyUI");
		if( pLobbyUI != null && pLobbyUI.GetActive() == true)
		{
			pLobbyUI.OnClickMail();
		}
		else
		{
			UIManager.Instance().AddUI("MailUI", null, 0);
		}
	}
	
	public override void OnClick( GameObject gs )
	{
		// Clicks are ignored while a tooltip is showing.
		if( true == IsTip())
			return;

		if( gs.name == "ChatBtn" )
		{
			UIManager pUIManager = UIManager.Instance();
			if( pUIManager == null )
				return;
			
			pUIManager.AddUI( "ChatUI", Callback_ChatUI,0);
			// Close ActiveChat menu
			if( m_pActiveChat != null )
				m_pActiveChat.SetActive(false);			
			
		}
		else if( gs.name == "CoinButton" )
		{
			// The coin button opens no purchase in mine map mode.
			if(JCNetworkManager.Instance.m_bMineMapMode)
			{
				return;
			}
			
			PurchaseEnergy();
		}
		else if( gs.name == "GoldButton" )
		{
			PurchaseGold();
		}
		else if( gs.name == "GemButton" )
		{
			PurchaseCash();
		}
		else if( gs.name == "Mail" )
		{
			OpenMail();
		}
	}
	
	public void Callback_ChatUI( UIBase pUi, int nSel )
	{
		if( pUi != null )
		{
			pUi.SetActive( false );
			pUi.SetActive( true );
		}
	}
	
	/// <summary>
	/// Shared by the normal and guild chat channels. pText is a ref to a ChatUI static field and is
	/// cleared after it is shown, so each message shows once. With no new text, an active line
	/// hides after ChatUI.m_fMaxChatTime seconds of real time.
	/// </summary>
	public void ChatUpdate(
		UILabel pLabel, 		
		UISprite pSprite,
		ref string pText,
		ref float fShowTime)
	{
		if(pLabel != null)
		{
			if( !string.IsNullOrEmpty( pText ) )
			{	
				fShowTime = Time.realtimeSinceStartup;
				
				pLabel.text = pText;				
				pLabel.gameObject.SetActive(true);
				// pSprite is dereferenced without a null check, so a label must always come with
				// its sprite.
				pSprite.gameObject.SetActive(true);	
				// A new chat line restarts the idle-tip countdown.
				m_fTipTimer = 0.0f;
				
				if( pLabel.font != null )
				{
					Vector2 oTextSize = pLabel.relativeSize;
					
					//Length Max = 1280, Min=650
					float fSpriteLength = oTextSize.x * pLabel.transform.localScale.x;
					if(fSpriteLength > 1280.0f)
					{
						fSpriteLength = 1152.0f;
						pLabel.lineWidth = (int)(fSpriteLength);
					}
					if(fSpriteLength < 650.0f)
						fSpriteLength = 650.0f;

					fSpriteLength += 34.0f;
					
					Vector3 pos = pSprite.transform.localScale;
					
					if(fSpriteLength == 0.0f)
					{
						pSprite.gameObject.SetActive(false);
					}
					else
					{
						pSprite.gameObject.SetActive(true);
						
						// Only the x scale is set; the sprite's height and depth scales stay as
						// they were.
						pSprite.transform.localScale =  new Vector3( fSpriteLength, pos.y, pos.z);
					}
					
					// The message is consumed only inside the font check, so a label with no font
					// keeps the text and shows it again on the next call.
					pText = string.Empty;
				}
				
				// Open ActiveChat
				if( m_pActiveChat != null )
				{
					// The ActiveChat indicator appears only while ChatUI is closed; OnClick hides
					// it again when chat opens.
					ChatUI pChatUI = UIManager.Instance().GetUI("ChatUI") as ChatUI;
					if( pChatUI == null &&  m_pActiveChat.activeSelf == false )
						m_pActiveChat.SetActive(true);				
				}				
			}		
			else if( pLabel.gameObject.activeSelf == true )
			{
				if( (Time.realtimeSinceStartup - fShowTime) > ChatUI.m_fMaxChatTime )
				{
					pLabel.gameObject.SetActive(false);
					pLabel.lineWidth = 0;
					pSprite.gameObject.SetActive(false);																										
				}	
			}
		}
	}
	
	/// <summary>
	/// The mail indicator is on when any normal or paid mail is waiting, or when any friend has a
	/// received give or help point. It is checked at most every 2 seconds of Time.time unless
	/// bForce is set. Without forcing, the indicator is toggled only when its state differs from
	/// the result.
	/// </summary>
	public void MailUpdate( bool bForce )
	{
		bool bNewMail = false;
		
		if( (Time.time - m_fMailTimer) > 2.0f || bForce == true )
		{
			m_fMailTimer = Time.time;
			
			if( JCNetworkManager.Instance.m_NormalMailList.Count > 0 || JCNetworkManager.Instance.m_PayMailList.Count > 0 )
				bNewMail = true;
			else if( JCNetworkManager.Instance.m_FriendManager.m_MyFriends.Count > 0 )
			{
				foreach( JCFriend _friend in JCNetworkManager.Instance.m_FriendManager.m_MyFriends.Values )
				{
					if( _friend.m_RecvGivePoint > 0 || _friend.m_RecvHelpPoint > 0 )
					{
						bNewMail = true;
						break;
					}				
				}
			}
			
			if( m_pActiveMail != null )
			{
				if( m_pActiveMail.activeSelf != bNewMail || bForce == true )
				{
					m_pActiveMail.SetActive( bNewMail );		
					if( m_pSpriteNew != null ) m_pSpriteNew.gameObject.SetActive( bNewMail );
				}				
			}
		}
	}
	
	/// <summary>
	/// Runs each frame. The order is: chat, mail, notice, counters, idle tip, pending shop,
	/// top-menu visibility, package popup. It always returns true.
	/// </summary>
	public override bool Update()
	{
		bool bOk = true;
		
		// ChatUpdate 체팅
		ChatUpdate( m_ChatLabel, m_ChatSprite, ref ChatUI.m_strNewChat, ref m_fShowChatTime);
		ChatUpdate( m_GuildChatLabel, m_GuildChatSprite, ref ChatUI.m_strNewGuildChat, ref m_fShowGuildChatTime);
		
		//확인
		MailUpdate(false);
		
		#region Notice
		// Notice
		if(m_NoticeLabel != null )
		{
			// Like chat, a new notice is taken from a ChatUI static field and cleared, so each
			// notice shows once.
			if( !string.IsNullOrEmpty( ChatUI.m_strNewNotice ) )
			{	
				m_fShowNoticeTime = Time.realtimeSinceStartup;
				
				m_NoticeLabel.text = ChatUI.m_strNewNotice;
				ChatUI.m_strNewNotice = string.Empty;				
				m_NoticeLabel.gameObject.SetActive(true);
				m_fTipTimer = 0.0f;
			}
			else if( m_NoticeLabel.gameObject.activeSelf == true )
			{
				// Fades the notice out over the last 0.2 seconds of ChatUI.m_fMaxNoticeTime.
				// Example with a 5-second time: at 4.9 seconds alpha is 1 - (4.9 - 4.8) / 0.2 =
				// 0.5. After that, alpha is held at 0.
				if( (Time.realtimeSinceStartup - m_fShowNoticeTime ) > (ChatUI.m_fMaxNoticeTime - 0.2f) )
				{
					float fAlpha = 1.0f - ( (Time.realtimeSinceStartup - m_fShowNoticeTime - (ChatUI.m_fMaxNoticeTime - 0.2f) ) ) / 0.2f;
					
					Color oColor = m_NoticeLabel.color;
					if( fAlpha >= 0.0f )
					{
						oColor.a = fAlpha;
					}
					else
					{
						oColor.a = 0.0f;
					}
					
					m_NoticeLabel.color = oColor;
					
				}
				
				if( (Time.realtimeSinceStartup - m_fShowNoticeTime ) > ChatUI.m_fMaxNoticeTime )
				{
					// Alpha is set back to 1 before hiding, so the next notice starts fully
					// opaque.
					Color oColor = m_NoticeLabel.color;
					oColor.a = 1.0f; 
					m_NoticeLabel.color = oColor;
					m_NoticeLabel.gameObject.SetActive(false);																										
				}			
			}						
		}
		#endregion	
		
		RefreshPoint();

		Update_TipChat();

		// check shopui.
		if( m_pCheckShopUI != null && m_pCheckShopUI.IsLoadCheckModel() == true )
		{
			m_pCheckShopUI.SetActive( true );
			m_pCheckShopUI.RefreshShop( m_eNowShopType, null );
			m_pCheckShopUI = null;
			if(m_eNowShopType == EShopType.EShopType_Normal)
			{
				LobbyUI pUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
				if(pUI != null){
					pUI.SetActive(false);
				}
			}
		}
		
		if(m_TopMenuActive != m_TopMenu.active)
		{
			m_TopMenu.SetActive(m_TopMenuActive);
		}
		
		// The package popup is advanced only while it exists and is inactive, and no gem shop,
		// package shop or bless screen is open.
		PackagePopupUI pPackagePopupUI = UIManager.Instance().GetUI("PackagePopupUI") as PackagePopupUI;
		if( pPackagePopupUI != null )
		{
			// 팝업이 없는 경우에만 보여준다.
			if(pPackagePopupUI.GetActive() == false)
			{
				bool bTopUI = false;
				UIBase pTopUI = UIManager.Instance().GetUI("PurchaseGemUI");
				if( pTopUI != null ) bTopUI = true;
				pTopUI = UIManager.Instance().GetUI("PackageShopUI");
				if( pTopUI != null ) bTopUI = true;

				pTopUI = UIManager.Instance().GetUI("HaienBlessUI");
				if( pTopUI != null ) bTopUI = true;

				if( bTopUI == false )
				{
					pPackagePopupUI.Update();
				}
			}
		}
		else
		{
			// 이전값이 1이라면 다시 한번 계산한다.(구매창이 닫혔을때만 돌리기)
			if(PackagePopupUI.m_PrevShowState == true)
			{
				bool bTopUI = false;
				UIBase pTopUI = UIManager.Instance().GetUI("PurchaseGemUI");
				if( pTopUI != null ) bTopUI = true;
				pTopUI = UIManager.Instance().GetUI("PackageShopUI");
				if( pTopUI != null ) bTopUI = true;
				pTopUI = UIManager.Instance().GetUI("HaienBlessUI");
				if( pTopUI != null ) bTopUI = true;
				
				if( bTopUI == false )
				{
					PackagePopupUI.ShowUI( Utility.PackageShowType.ALL_BG_TIMMING );
				}
			}
		}
		return bOk;
	}
	
	/// <summary>
	/// Passes the move type to every UIMover under the parent, including inactive ones.
	/// </summary>
	public void SetTopMenuMove(eNowMoveUIType eType)
	{
		UIMover[] aUIMover = null;
		
		aUIMover = m_pParent.GetComponentsInChildren<UIMover>(true);
		
		int i = 0;
		if( aUIMover != null && aUIMover.Length > 0 )
		{
			for( i = 0; i < aUIMover.Length; i++ )
			{
				aUIMover[i].SetMoveUI(eType);
			}
		}
	}
	
	/// <summary>
	/// Once m_fTipTimer reaches TIPTIMEGAP, posts one random loading tip as a system chat line. The
	/// timer is then reset, whether or not the text existed.
	/// </summary>
	public void Update_TipChat()
	{
		m_fTipTimer += Time.unscaledDeltaTime;
		if( m_fTipTimer < TIPTIMEGAP )
			return;
		
		// Random.Range with ints excludes the upper bound, so the +1 lets MAXCOUNT be picked. The
		// number is zero-padded to four digits: 7 gives "LoadingTip0007".
		string strKey = "LoadingTip"+string.Format("{0:0000}", UnityEngine.Random.Range(1, LoadingUI.MAXCOUNT+1 ) );
		
		string strText = DataManager.Instance().GetGameText(strKey);			
		
		if( false == string.IsNullOrEmpty( strText ) )
		{
			// Line breaks become spaces so the tip fits one chat line. One pass then replaces each
			// pair of spaces with a single space.
			strText = strText.Replace("\n", " ");			
			strText = strText.Replace("\r", " ");
			strText = strText.Replace("  ", " ");			
			
			ChatUI.AddChatInfo(0,string.Empty, strText, EChatType.EChatType_System, ECHARTUI.ENORMAL);
		}
		
		m_fTipTimer = 0.0f;
	}
	
	public override void Release()
	{
		base.Release ();
	}
	// 상점 맵 보여주기
	public void OpenShopUI( EShopType eShopType )
	{
		m_eNowShopType =  eShopType;
		CharacterData pCharacterData = null;
		int shopUnitModelId = DataManager.SHOPUNITMODEL;
		if( eShopType == EShopType.EShopType_Conquest)
		{
			shopUnitModelId = DataManager.CONQUESTSHOPUNITMODEL;
		}
		else if( eShopType == EShopType.EShopType_Arena)
		{
			shopUnitModelId = DataManager.ARENASHOPUNITMODEL;
		}
		else if( eShopType == EShopType.EShopType_Raid)
		{
			shopUnitModelId = DataManager.RAIDSHOPUNITMODEL;
		}
		else if( eShopType == EShopType.EShopType_Guild)
		{
			shopUnitModelId = DataManager.GUILDSHOPUNITMODEL;
		}
		
		pCharacterData = DataManager.Instance().GetCharacterData(shopUnitModelId);
		if( pCharacterData == null )
		{
			return;
		}
		
		ModelInfo pShopInfo = ModelManager.Instance().GetModel(pCharacterData.pResoureceFileName);
		if( pShopInfo != null )
		{
			// Layer index 1 is passed to both data-preparation calls.
			int iDefaultLayer = 1;
			pShopInfo.PrepareLoadAniData(false);
			pShopInfo.PrepareLoadData(iDefaultLayer);
			pShopInfo.PrepareDataDefAni(iDefaultLayer);
		}
		// OnEnterShop handles the reply, and OnShopUI handles the loaded UI. Either order ends
		// with the shop stored in m_pCheckShopUI for Update to reveal.
		JCNetworkManager.Instance.SendShopEnterReq(new JCCallbackFunc(OnEnterShop), eShopType);
		
		
		if( eShopType == EShopType.EShopType_Conquest)
		{
			UIManager.Instance().AddUI( "ConquestShopUI", new UICallback(OnShopUI), 0);			
		}
		else if( eShopType == EShopType.EShopType_Arena)
		{
			UIManager.Instance().AddUI( "ArenaShopUI", new UICallback(OnShopUI), 0);
		}
		else if( eShopType == EShopType.EShopType_Raid)
		{
			UIManager.Instance().AddUI( "RaidShopUI", new UICallback(OnShopUI), 0);			
		}
		else if( eShopType == EShopType.EShopType_Guild )
		{
			UIManager.Instance().AddUI( "GuildShopUI", new UICallback(OnShopUI), 0);
		}
		else
		{
			UIManager.Instance().AddUI( "ShopUI", new UICallback(OnShopUI), 0);			
		}
		// Cleared after the request and AddUI calls have been made.
		m_bRecvShopPacket = false;
		return;
	}

	/// <summary>
	/// Switches the play-coin slot between explore, normal, mine, event and world-arena display. It
	/// swaps icons, the plus button and the tooltip state, and sets m_bSetFirst so the next refresh
	/// stores the new resource's value without rolling. It needs Create to have found the explore,
	/// mine and plus sprites, and it reads the tooltip from the explore sprite's parent.
	/// </summary>
	public void SetPlayCoinLabel(E_PLAYCOINKIND ePlaycoinKind)
	{
		m_ePlaycoinKind = ePlaycoinKind;
		m_bSetFirst = true;
		UITip pTip = m_pExploreCoinSprite.transform.parent.GetComponent<UITip>();
		if( m_ePlaycoinKind == E_PLAYCOINKIND.E_PLAYCOIN_EXPLORE )
		{
			PriceData pPriceData = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_ExplorePoint, 0);
			// In explore mode the normal coin size is recorded only when the explore point is not
			// priced in gems. Other modes restore the recorded size later.
			if( pPriceData.m_Type != ItemPurchaseUI.UNITED_GEM )
			{
				m_vOriginPlayCoinSize = m_fOriginSpriteSize[(int)ePointType.PLAYCOIN];
			}
			m_pExploreCoinSprite.gameObject.SetActive(false);
			m_PointSprites[(int)ePointType.PLAYCOIN].gameObject.SetActive(true);
			SetActive( m_PlusbtnSprite, true );
			if( pTip != null )
				pTip.enabled = false;
			switch( pPriceData.m_Type )
			{
			// A cash-priced explore point shows the separate explore sprite in place of the coin
			// icon.
			case ItemPurchaseUI.UNITED_CASH://유료 현금
				m_pExploreCoinSprite.gameObject.SetActive(true);
				m_pExploreCoinSprite.MakePixelPerfect();
				m_PointSprites[(int)ePointType.PLAYCOIN].gameObject.SetActive(false);
				break;
			case ItemPurchaseUI.UNITED_GEM://무료 보석
				m_PointSprites[(int)ePointType.PLAYCOIN].spriteName = "PlayCoinIcon";
				m_PointSprites[(int)ePointType.PLAYCOIN].transform.localScale = m_fOriginSpriteSize[3];
				break;
			}
			// The icon is resized to pixel-perfect in both price cases.
			m_PointSprites[(int)ePointType.PLAYCOIN].bMakePixelPerfect = true;
			m_PointSprites[(int)ePointType.PLAYCOIN].MakePixelPerfect();
		}
		else if( m_ePlaycoinKind == E_PLAYCOINKIND.E_PLAYCOIN_NORMAL )
		{
			m_pExploreCoinSprite.gameObject.SetActive(false);
			m_PointSprites[(int)ePointType.PLAYCOIN].gameObject.SetActive(true);
			m_pMineCoinSprite.gameObject.SetActive(false);
			SetActive( m_PlusbtnSprite, true );
			if( pTip != null )
				pTip.enabled = true;
			m_PointSprites[(int)ePointType.PLAYCOIN].spriteName = "PlayCoinIcon";
			m_PointSprites[(int)ePointType.PLAYCOIN].MakePixelPerfect();
			// Skipped while the recorded size is still zero, so the pixel-perfect size stays.
			if( m_vOriginPlayCoinSize.x != 0.0f )
			{
				m_PointSprites[(int)ePointType.PLAYCOIN].transform.localScale = m_vOriginPlayCoinSize;
			}
		}
		else if( m_ePlaycoinKind == E_PLAYCOINKIND.E_PLAYCOIN_MINE )
		{
			m_pExploreCoinSprite.gameObject.SetActive(false);
			m_PointSprites[(int)ePointType.PLAYCOIN].gameObject.SetActive(false);
			m_pMineCoinSprite.gameObject.SetActive(true);
			SetActive( m_PlusbtnSprite, true );
			if( pTip != null )
				pTip.enabled = true;
			m_PointSprites[(int)ePointType.PLAYCOIN].spriteName = "PlayCoinIcon";
			if( m_vOriginPlayCoinSize.x != 0.0f )
			{
				m_PointSprites[(int)ePointType.PLAYCOIN].transform.localScale = m_vOriginPlayCoinSize;
			}
		}
		else if( m_ePlaycoinKind == E_PLAYCOINKIND.E_PLAYCOIN_MINIGAME || m_ePlaycoinKind == E_PLAYCOINKIND.E_PLAYCOIN_THANKSGIVING )
		{
			m_pExploreCoinSprite.gameObject.SetActive(false);
			m_PointSprites[(int)ePointType.PLAYCOIN].gameObject.SetActive(true);
			m_pMineCoinSprite.gameObject.SetActive(false);
			if( m_ePlaycoinKind == E_PLAYCOINKIND.E_PLAYCOIN_MINIGAME )
				m_PointSprites[(int)ePointType.PLAYCOIN].spriteName = "PlayEventIcon";
			else
				m_PointSprites[(int)ePointType.PLAYCOIN].spriteName = "EventDiceIcon";
			m_PointSprites[(int)ePointType.PLAYCOIN].MakePixelPerfect();
			if( m_vOriginPlayCoinSize.x != 0.0f )
			{
				m_PointSprites[(int)ePointType.PLAYCOIN].transform.localScale = m_vOriginPlayCoinSize;
			}
			
			// The event coins hide the plus button. The coin button's purchase path has no branch
			// for these kinds.
			SetActive( m_PlusbtnSprite, false );
			
			if( pTip != null )
				pTip.enabled = true;
		}
		else if( m_ePlaycoinKind == E_PLAYCOINKIND.E_PLAYCOIN_WORLDARENA )
		{
			m_pExploreCoinSprite.gameObject.SetActive(false);
			m_PointSprites[(int)ePointType.PLAYCOIN].gameObject.SetActive(true);
			m_PointSprites[(int)ePointType.PLAYCOIN].spriteName = "HonorArenaIcon";
			m_PointSprites[(int)ePointType.PLAYCOIN].MakePixelPerfect();
			if( m_vOriginPlayCoinSize.x != 0.0f )
			{
				m_PointSprites[(int)ePointType.PLAYCOIN].transform.localScale = m_vOriginPlayCoinSize;
			}
			
			SetActive( m_PlusbtnSprite, true );
			
			if( pTip != null )
				pTip.enabled = false;
		}
	}
	
	/// <summary>
	/// Gathers wallet, social and play-coin values for the current coin kind, then starts a roll
	/// for any value that changed. It advances the rolls and writes the labels. bEffect is passed
	/// to ChangePoint as bNow, so true applies a change at once with no roll or effect, and false
	/// rolls it and plays the effect.
	/// </summary>
	public void RefreshPoint( bool bEffect = true )
	{
		int iPlayMaxPoint = 0;
		int iPlayPoint = 0;
		long iPlayRemainTime = 0;
		
		
		int iGamePoint = GameMoney.Instance().GamePoint;
		int iCashPoint = GameMoney.Instance().CashPoint;
		int iSocialPoint = JCNetworkManager.Instance.m_SocialPoint;
		if( m_ePlaycoinKind == E_PLAYCOINKIND.E_PLAYCOIN_WORLDARENA)
		{
			iPlayPoint = JCNetworkManager.Instance.m_pWorldArenaInfo.m_WorldArenaCoin;
			// World-arena coins are shown against a fixed maximum of 5, with their own recovery
			// time.
			iPlayMaxPoint = 5;
			iPlayRemainTime = JCNetworkManager.Instance.m_pWorldArenaInfo.m_WorldArenaCoinRecoveryTime;
		}
		else if( m_ePlaycoinKind == E_PLAYCOINKIND.E_PLAYCOIN_NORMAL )
		{
			UIBase pConquestBaseUI = UIManager.Instance().GetUI("NewconquestUI");
			// While the conquest screen is active, gold, gems, social points and energy all come
			// from the conquest data instead of the wallet.
			if( pConquestBaseUI != null && pConquestBaseUI.GetActive() == true )
			{
				JCConquestData pConquestData = null;
				pConquestData = JCNetworkManager.Instance.m_ConquestData;
				iGamePoint = pConquestData.iGamePoint;
				iCashPoint = pConquestData.iCashPoint;
				iSocialPoint = pConquestData.iSocialPoint;
				iPlayPoint = pConquestData.iEnergyPoint;
			}
			else
				iPlayPoint = JCNetworkManager.Instance.GetEnergy();
			iPlayMaxPoint =	JCNetworkManager.Instance.GetEnergyMax();
			iPlayRemainTime = JCNetworkManager.Instance.GetEnergyTime();
		}
		else if( m_ePlaycoinKind == E_PLAYCOINKIND.E_PLAYCOIN_MINIGAME || m_ePlaycoinKind == E_PLAYCOINKIND.E_PLAYCOIN_THANKSGIVING )
		{
			// The event kinds read from whichever event UI is open. They write the labels
			// directly, consume that UI's update flags and return early, so there are no rolls, no
			// scaling and no first-time seeding.
			EventNewyearUI pUI = UIManager.Instance().GetUI("EventNewYearUI") as EventNewyearUI;
			if( pUI == null )
				pUI = UIManager.Instance().GetUI("EventThanksGivingUI") as EventThanksGivingUI;
			if( pUI == null )
				pUI = UIManager.Instance().GetUI("EventNewYearDiceUI") as EventNewYearDiceUI;
			if( pUI != null )
			{
				if(m_PointLabels[(int)ePointType.PLAYCOIN] != null)
					m_PointLabels[(int)ePointType.PLAYCOIN].text = pUI.m_iYutCount.ToString();
				if( pUI.m_bGamePointFullUpdate == true )
				{
					if(m_PointLabels[(int)ePointType.CASHPOINT] != null)
						m_PointLabels[(int)ePointType.CASHPOINT].text = (string.Empty + GameMoney.Instance().CashPoint);					
					if(m_PointLabels[(int)ePointType.GOLDPOINT] != null)
					{
						ItemEtcData pData = DataManager.Instance().GetItemData(2004) as ItemEtcData;
						if( pData != null && m_iPoints[(int)ePointType.GOLDPOINT] >= pData.iItemMaxCount )
							m_PointLabels[(int)ePointType.GOLDPOINT].text = ("[1FFFFC]"+GameMoney.Instance().GamePoint);
						else
							m_PointLabels[(int)ePointType.GOLDPOINT].text = (string.Empty + GameMoney.Instance().GamePoint);	
					}
					if( m_PointLabels[(int)ePointType.SOCIALPOINT] != null )
						m_PointLabels[(int)ePointType.SOCIALPOINT].text = JCNetworkManager.Instance.m_SocialPoint.ToString();
					pUI.m_bGamePointFullUpdate = false;
				}
				if( pUI.m_bGamePointUpdate == true )
				{
					
					if(m_PointLabels[(int)ePointType.CASHPOINT] != null)
						m_PointLabels[(int)ePointType.CASHPOINT].text = (string.Empty + pUI.iCashPoint.ToString());	
					if(m_PointLabels[(int)ePointType.GOLDPOINT] != null)
					{
						ItemEtcData pData = DataManager.Instance().GetItemData(2004) as ItemEtcData;
						if( pData != null && m_iPoints[(int)ePointType.GOLDPOINT] >= pData.iItemMaxCount )
							m_PointLabels[(int)ePointType.GOLDPOINT].text = ("[1FFFFC]"+pUI.iGamePoint.ToString());
						else
							m_PointLabels[(int)ePointType.GOLDPOINT].text = (string.Empty + pUI.iGamePoint.ToString());
					}
					if( m_PointLabels[(int)ePointType.SOCIALPOINT] != null )
						m_PointLabels[(int)ePointType.SOCIALPOINT].text = JCNetworkManager.Instance.m_SocialPoint.ToString();
					pUI.m_bGamePointUpdate = false;
				}
			}				
			return;
		}
		else
		{
			// Explore is the remaining case. With no explore data, the value and time stay 0
			// against a maximum of 30.
			if( JCNetworkManager.Instance.m_pExploreMyData != null )
			{
				iPlayPoint = JCNetworkManager.Instance.m_pExploreMyData.m_ExploreCurPoint;
				iPlayRemainTime = JCNetworkManager.Instance.m_pExploreMyData.m_ExplorePointRecoveryTime;
			}
			iPlayMaxPoint = 30;
		}
		
		#region Set
		
		// The first refresh after Create or SetPlayCoinLabel only stores values. In mine map mode
		// it stores the mine item count in PLAYMINE; otherwise it stores the play value in
		// PLAYCOIN.
		if( m_bSetFirst == true )
		{
			m_iPoints[(int)ePointType.CASHPOINT] = iCashPoint;
			m_iPoints[(int)ePointType.GOLDPOINT] = iGamePoint;
			m_iPoints[(int)ePointType.SOCIALPOINT] = iSocialPoint;
			if(JCNetworkManager.Instance.m_bMineMapMode)
			{
				m_iPoints[(int)ePointType.PLAYMINE] = DataManager.Instance().GetHaveNum( 3799 );
			}
			else
			{
				m_iPoints[(int)ePointType.PLAYCOIN] = iPlayPoint;
			}
			

			m_bSetFirst = false;
		}
		else
		{
			if ( m_iPoints[(int)ePointType.CASHPOINT] != iCashPoint )
				ChangePoint( (int)ePointType.CASHPOINT ,iCashPoint, bEffect);

			if ( m_iPoints[(int)ePointType.GOLDPOINT] !=iGamePoint )
				ChangePoint((int)ePointType.GOLDPOINT,iGamePoint, bEffect);

			if ( m_iPoints[(int)ePointType.SOCIALPOINT] !=iSocialPoint )
				ChangePoint((int)ePointType.SOCIALPOINT,iSocialPoint, bEffect);
			
			if(JCNetworkManager.Instance.m_bMineMapMode)
			{
				if ( m_iPoints[(int)ePointType.PLAYMINE] != DataManager.Instance().GetHaveNum( 3799 ) )
					ChangePoint((int)ePointType.PLAYMINE, DataManager.Instance().GetHaveNum( 3799 ), bEffect);
			}
			else
			{
				if ( m_iPoints[(int)ePointType.PLAYCOIN] != iPlayPoint )
					ChangePoint((int)ePointType.PLAYCOIN,iPlayPoint, bEffect);
			}
		}
		 
		 // Advances each counter. Idle counters show their target value. A rolling counter loses
		 // this frame's Time.deltaTime and shows the interpolated value; its label is scaled to
		 // 1.1 times until GetChangePoint clamps the timer to exactly 0.
		 for( int i = 0; i <(int)ePointType.MAX; ++i )
		 {	
		 	if( 0.0f == m_fChangeTimes[i] )
		 	{
	 			m_iDisplayPoints[i] = m_iPoints[i];	
		 	}
		 	else
		 	{
		 		m_fChangeTimes[i] -= Time.deltaTime;
	 			m_iDisplayPoints[i] = GetChangePoint(i);	
		 	}
		 	
			if( 0.0f == m_fChangeTimes[i] )
			{
				if(m_PointLabels[i] != null)
					m_PointLabels[i].gameObject.transform.localScale = m_fOriginLabelSize[i];
			}
			else
			{
				if(m_PointLabels[i] != null)
					m_PointLabels[i].gameObject.transform.localScale = m_fOriginLabelSize[i]*1.1f;
			}
		 }
		
		#endregion

		if(m_PointLabels[(int)ePointType.CASHPOINT] != null)
			m_PointLabels[(int)ePointType.CASHPOINT].text = (string.Empty + m_iDisplayPoints[(int)ePointType.CASHPOINT]);

		if(m_PointLabels[(int)ePointType.GOLDPOINT] != null)
		{
			ItemEtcData pData = DataManager.Instance().GetItemData(2004) as ItemEtcData;
			// Gold is drawn with a markup prefix when the target value reaches the max count of
			// that item.
			if( pData != null && m_iPoints[(int)ePointType.GOLDPOINT] >= pData.iItemMaxCount )
				m_PointLabels[(int)ePointType.GOLDPOINT].text = ("[1FFFFC]"+m_iDisplayPoints[(int)ePointType.GOLDPOINT]);
			else
				m_PointLabels[(int)ePointType.GOLDPOINT].text = (string.Empty + m_iDisplayPoints[(int)ePointType.GOLDPOINT]);	
		}
		
		if( m_PointLabels[(int)ePointType.SOCIALPOINT] != null )
			m_PointLabels[(int)ePointType.SOCIALPOINT].text = (m_iDisplayPoints[(int)ePointType.SOCIALPOINT]).ToString();

		// Both modes write to the same shared label. Mine mode shows the count against a fixed 5.
		if(JCNetworkManager.Instance.m_bMineMapMode)
		{
			if(m_PointLabels[(int)ePointType.PLAYMINE] != null)
				m_PointLabels[(int)ePointType.PLAYMINE].text = "[1FFFFC]" +(m_iDisplayPoints[(int)ePointType.PLAYMINE]).ToString() + "[FFFFFF]/" + 5;
		}
		else
		{
			if(m_PointLabels[(int)ePointType.PLAYCOIN] != null)
			{
				// At or above the maximum the coin shows a plain current/max with markup. Below
				// it, the remaining recovery time is added, e.g. 3/30 (time).
				if(m_iPoints[(int)ePointType.PLAYCOIN] >= iPlayMaxPoint)
					m_PointLabels[(int)ePointType.PLAYCOIN].text = "[1FFFFC]" + (m_iDisplayPoints[(int)ePointType.PLAYCOIN]).ToString() + "[FFFFFF]/" + iPlayMaxPoint;
				else
					m_PointLabels[(int)ePointType.PLAYCOIN].text = (m_iDisplayPoints[(int)ePointType.PLAYCOIN]).ToString() + "/" + iPlayMaxPoint + " (" + DataManager.Instance().GetRemainTimeString(iPlayRemainTime) + ")";			
			}
		}
	}
	
	/// <summary>
	/// Starts a roll of counter iType toward iChangeValue over m_fChangeTime. The delta is measured
	/// from the shown value when a roll is running and from the target when idle; begin is the
	/// previous target. Example: idle at 100 and set to 150 gives begin 100, change 50, target 150.
	/// bNow makes the value apply at once and skips the effect.
	/// </summary>
	public void ChangePoint( int iType , int iChangeValue, bool bNow = false )
	{
		int iNewValue = 0;
		if( 0.0f == m_fChangeTimes[iType] )
		{
			iNewValue = m_iPoints[iType];
		}
		else
		{
			iNewValue = GetChangePoint(iType);
		}
		
		m_iChangePoints[iType] =  iChangeValue - iNewValue;
		m_fChangeTimes[iType] = m_fChangeTime;
		m_iBeginPoints[iType] = m_iPoints[iType];
		m_iPoints[iType] = iChangeValue;
		
		if( bNow == true )
		{
			m_iChangePoints[iType] = 0;
			m_fChangeTimes[iType] = 0.0f;
			m_iBeginPoints[iType] = iChangeValue;
			m_iPoints[iType] = iChangeValue;
		}
		
		// The values above are stored before this check, so a hidden icon still gets its new value
		// but no effect.
		if( m_PointSprites[iType].gameObject.activeInHierarchy == false )
			return;

		// Explore play coin changes play no effect.
		if( iType == (int)ePointType.PLAYCOIN && m_ePlaycoinKind == E_PLAYCOINKIND.E_PLAYCOIN_EXPLORE )
			return;
		
		string fxName = string.Empty;
		if( bNow == false )
		{
			//load effect
			switch( (ePointType)iType )
			{
				case ePointType.GOLDPOINT:
					fxName = "FxTopGold";
					break;
				case ePointType.CASHPOINT:
					fxName = "FxTopGem";
					break;
				case ePointType.SOCIALPOINT:
					fxName = "FxTopFriend";
					break;
				// PLAYMINE has no case here, so mine count changes never show an effect.
				case ePointType.PLAYCOIN:
					fxName = "FxTopPlayCoin";
					break;
			}
			
			if( string.IsNullOrEmpty( fxName ) == false)
			{
				UI2DEffect ui2DEffect = UIManager.Instance().Create2DEffect(fxName,false);
				if(ui2DEffect != null)
				{
					// The effect is placed at the counter icon's position relative to TopMenu,
					// converted through UIManager helpers and offset by the parent's local
					// position, one unit forward in z.
					Vector3 uiPos = GetUIPos(m_PointSprites[iType].gameObject,"TopMenu");
					UIManager.Instance().SetUI2DEffectPos(ui2DEffect, new Vector3(m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX((int)uiPos.x-640), m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY((int)uiPos.y-360), m_pParent.transform.localPosition.z+1));
				}
			}
		}
	}
	
	/// <summary>
	/// Interpolates linearly from begin by the elapsed share of the roll. Example: begin 100,
	/// change 50, 0.3 of 0.5 s left gives a rate of 0.4 and returns 120. When the time is used up,
	/// it sets the timer to exactly 0 and returns the target.
	/// </summary>
	public int GetChangePoint(int iType)
	{
		if( m_fChangeTimes[iType] <= 0.0f )
		{
			m_fChangeTimes[iType] = 0.0f;
			return m_iPoints[iType];
		}
		float fRate = (m_fChangeTime - m_fChangeTimes[iType]) / m_fChangeTime;				
		return m_iBeginPoints[iType] + (int)(m_iChangePoints[iType] * fRate);
		
	}
	
	/// <summary>
	/// Reply handler for the shop-enter request. On failure the flag stays false and nothing
	/// happens. On success, a shop UI that already exists is hidden and queued for Update to reveal
	/// once its model loads.
	/// </summary>
	public void OnEnterShop(short sError)
	{
		if(sError != (short)ENetResult.Success)
			return;
		
		m_bRecvShopPacket = true;
		
		ShopUI pShopUI = null;
		if( m_eNowShopType == EShopType.EShopType_Conquest)
		{
			pShopUI = UIManager.Instance().GetUI("ConquestShopUI") as ShopUI;
		}
		else if( m_eNowShopType == EShopType.EShopType_Arena)
		{
			pShopUI = UIManager.Instance().GetUI("ArenaShopUI") as ShopUI;
		}
		else if( m_eNowShopType == EShopType.EShopType_Raid)
		{
			pShopUI = UIManager.Instance().GetUI("RaidShopUI") as ShopUI;
		}
		else if( m_eNowShopType == EShopType.EShopType_Guild )
		{
			pShopUI = UIManager.Instance().GetUI("GuildShopUI") as ShopUI;
		}
		else
		{
			pShopUI = UIManager.Instance().GetUI("ShopUI") as ShopUI;
		}
		
		if(  pShopUI != null )
		{
			pShopUI.SetActive( false );
			m_pCheckShopUI = pShopUI;
		}
	}
	
	/// <summary>
	/// Callback for the loaded shop UI. It is always hidden at first, and queued for Update only
	/// when the server reply has already arrived; otherwise OnEnterShop queues it later.
	/// </summary>
	public void OnShopUI(UIBase pUI, int iSel)
    {
        ShopUI pShopUI = pUI as ShopUI; 
        if(pShopUI == null) return;
        
        if( m_bRecvShopPacket == true )
        {
        	m_pCheckShopUI = pShopUI;
        }
        pShopUI.SetActive( false );
        return;
    }
	
	public void SetShopStartUIEnable(ShopUI pShop) 
	{
		if (pShop == null)  return;
	}
	
	public void SetChatButtonActive( bool State)
	{
		m_pChatButton.gameObject.SetActive(State);
	}
}
