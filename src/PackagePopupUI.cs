/*
 * Popup that shows one purchasable package at a time, chosen from a side menu in a
 * PackagePopupMenuDragGrid. Create finds the menu panel, hides the UI and calls Init, which fills
 * the menu and closes the popup if no package qualifies. A menu selection calls SetSelectMenu, and
 * Refresh then swaps the package texture and updates labels and buttons. Update shows the UI once
 * the texture state reads Complete and repositions the menu on the third such frame. Link buttons
 * open other screens and set m_PrevShowState before closing.
 */
using UnityEngine;

public class PackagePopupUI : UIBase
{
	/// <summary>
	/// Static flag. Create resets it, and a link sets it to true when it opens another screen and
	/// closes this popup.
	/// </summary>
	public static bool m_PrevShowState = false;

	UITextureInfo m_Packageimg = null;
	/// <summary>
	/// Holds the CheckBox's active state. When true, the close button records a popup cutout in
	/// DataManager.
	/// </summary>
	bool m_Cutout = false;
	PackagePopupMenuDragGrid m_MenuDragGrid = new PackagePopupMenuDragGrid();
	/// <summary>
	/// Defaults to true, which hides the CheckBox on each Refresh; SetCutoutDisabled changes it.
	/// </summary>
	bool m_CutoutDisabled = true;
	/// <summary>
	/// Frames left to wait after the texture completes before repositioning the menu; Init sets it
	/// to 3.
	/// </summary>
	int m_MenuDragGridReposition = -1;
	/// <summary>
	/// Path of the texture last assigned. It is used to skip reloading the same file and to free
	/// the old one.
	/// </summary>
	private string m_PrevTexFileName = string.Empty;
	
	public override void Create()
	{
		m_PrevShowState = false;

		base.Create();
		
		if( m_pParent == null )
		{
			return;
		}
		Transform[] trans = m_pParent.GetComponentsInChildren<Transform>( true );
		for( int i = 0; i < trans.Length; ++i )
		{
			switch( trans[i].name )
			{
				case "MenuPanel":
					m_MenuDragGrid.Create( trans[i].gameObject );
				break;
				case "RefundRegulationBtn ":
					// The refund button is hidden in this popup; its name ends with a space that
					// must match exactly.
					SetActive( trans[i].gameObject, false );
				break;
			}
		}
		
		SetActive( false );
		
		Init();

		// Wait makes the next Update call TextureRefresh.
		m_TextureLoadState = TextureLoadState.Wait;
	}
	
	/// <summary>
	/// A Select of -1 leaves no row selected. Refresh then finds no item and leaves the texture and
	/// item labels as they were.
	/// </summary>
	public void Init( int Select = -1 )
	{
		m_MenuDragGrid.SetInfo();
		m_MenuDragGrid.SelectState( Select );
		m_MenuDragGridReposition = 3;
		
		// An empty menu removes the popup from UIManager straight away.
		if( m_MenuDragGrid.GetCount() == 0 )
		{
			CloseUI();
			return;
		}
		
		Refresh();
	}
	
	public override void OnClick( GameObject gs )
	{
		if( gs == null )
		{
			return;
		}
		
		switch( gs.name )
		{
			case "CloseButton":
			{
				if( m_Cutout == true )
				{
					DataManager.Instance().AddBillingPopupCutout();
				}
				CloseUI();
			}
			break;
			
			case "RefundRegulationBtn ":
			{
				UIManager.Instance().AddUI( "RuleUI", delegate( UIBase pUi, int nSel )
				{
					if( pUi == null )
					{
						return;
					}
					((RuleUI)pUi).SettingMainUI( this );
				}, 0 );
			}
			break;
			
			case "InfoButton":
			{
				LimitItemInfo Info = GetLimitItemInfo();
				if( Info == null )
				{
					break;
				}
				DataManager.Instance().GetCharacterData( Info.m_pBillingInfo.m_ContainItem[0].m_ItemTID );
			}
			break;

			case "VipBuyButton":
			{
				LimitItemInfo Info = GetLimitItemInfo();
				if( Info == null )
				{
					break;
				}
				if( Info.m_eLinkUI != EUIName.EUIName_None )
				{
					LinkUI();
				}
			}
			break;
		}
		
		// Every click, whether handled above or not, is also passed to the menu grid.
		m_MenuDragGrid.OnClick( gs );
	}
	
	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI( "PackagePopupUI" );
		return true;
	}
	
	private void Refresh()
	{
		LimitItemInfo Info = GetLimitItemInfo();
		
		UITexture[] Texture = m_pParent.GetComponentsInChildren<UITexture>( true );
		for( int i = 0; i < Texture.Length; ++i )
		{
			switch( Texture[i].name )
			{
				case "packageimg":
					if( Info == null )
					{
						break;
					}

					// Example: language "EN" and texture ID "pkg01" give limited_en/pkg01/pkg01,
					// so the ID serves as both folder and file name.
					string FileName = string.Format( "limited_{0}/{1}/{1}", DataManager.Instance().m_Language.ToLower(), Info.m_pBillingInfo.m_pBackTextureID );
					if( FileName == m_PrevTexFileName )
					{
						break;
					}
					// The old texture is removed and unused assets are unloaded only when a
					// previous path exists and the path has changed.
					if( m_PrevTexFileName != string.Empty )
					{
						UIManager.Instance().RemoveTextureAsset( m_PrevTexFileName );
						Resources.UnloadUnusedAssets();
					}
					m_PrevTexFileName = FileName;
					Texture[i].SetCustomTexture( UIManager.Instance().GetUITex( FileName ) );
				break;
			}
		}
		
		UICheckbox[] Checkbox = m_pParent.GetComponentsInChildren<UICheckbox>( true );
		for( int i = 0; i < Checkbox.Length; ++i )
		{
			switch( Checkbox[i].name )
			{
				case "CheckBox":
					Checkbox[i].gameObject.SetActive( !m_CutoutDisabled );
					// The checkbox is reset to unchecked on every Refresh.
					Checkbox[i].Set( false );
				break;
			}
		}
		
		UILabel[] Label = m_pParent.GetComponentsInChildren<UILabel>( true );
		for( int i = 0; i < Label.Length; ++i )
		{
			switch( Label[i].name )
			{
				case "PriceLabel2":
				{
					if( Info != null )
					{
						Label[i].text = DataManager.Instance().GetGameText( "LimitededtionLabel_NextUI" );
					}
				}
				break;
				case "DiscountLabel":
				{
					if( Info != null )
					{
						Label[i].text = Info.m_pBillingInfo.m_iPer.ToString();
					}
				}
				break;
			}
		}

		Transform[] trans = m_pParent.GetComponentsInChildren<Transform>( true );
		for( int i = 0; i < trans.Length; ++i )
		{
			switch( trans[i].name )
			{
				case "DiscountInfo":
				{
					if( Info == null )
					{
						break;
					}
					
					// A discount percentage of 0 hides the discount block.
					if( Info.m_pBillingInfo.m_iPer == 0 )
					{
						trans[i].gameObject.SetActive( false );
					}
					else
					{
						trans[i].gameObject.SetActive( true );
					}
				}
				break;
			}
		}

		UIButton[] Button = m_pParent.GetComponentsInChildren<UIButton>( true );
		for( int i = 0; i < Button.Length; ++i )
		{
			switch( Button[i].name )
			{
				case "InfoButton":
				{
					if( Info == null )
					{
						break;
					}

					// The info button is shown only for CharacterPopUp items.
					if( Info.m_pBillingInfo.m_eActionType == EUserActionType.EUserActionType_CharacterPopUp )
					{
						Button[i].gameObject.SetActive( true );
					}
					else
					{
						Button[i].gameObject.SetActive( false );
					}
				}
				break;
			}
		}
	}
	
	private LimitItemInfo GetLimitItemInfo()
	{
		return m_MenuDragGrid.GetLimitItemInfo( GetMenuIndex() );
	}
	
	private int GetMenuIndex()
	{
		return m_MenuDragGrid.GetSelectIndex();
	}
	
	public void SetSelectMenu()
	{
		Refresh();
	}

	public override void OnActivate(GameObject gs)
	{
		if( gs.name == "CheckBox" )
		{
			// Takes the CheckBox object's activeSelf value.
			m_Cutout = gs.activeSelf;
		}

		base.OnActivate(gs);
	}

	public void SetCutoutDisabled( bool State )
	{
		m_CutoutDisabled = State;
	}
	
	/// <summary>
	/// Opens the screen named by the selected item's m_eLinkUI. For the cash and energy cases, an
	/// already open PurchaseGemUI just switches panel. Otherwise the screen is added with 0 or 2 as
	/// the AddUI argument, set up in the callback, m_PrevShowState is set and this popup closes.
	/// The package shop opens only while the lobby UI exists, and it focuses the TID of
	/// m_pCheckBillingItem.
	/// </summary>
	public void LinkUI()
	{
		LimitItemInfo Info = GetLimitItemInfo();

		if( Info == null )
		{
			return;
		}
		
		switch( Info.m_eLinkUI )
		{
			case EUIName.EUIName_None:
			break;
			
			case EUIName.EUIName_PurchaseGemUI_Cash:
			{
				PurchaseGemUI pPurchaseGemUI = UIManager.Instance().GetUI( "PurchaseGemUI" ) as PurchaseGemUI;
				if( pPurchaseGemUI == null )
				{
					UIManager.Instance().AddUI( "PurchaseGemUI", delegate( UIBase pUi, int iSel )
					{
						pPurchaseGemUI = pUi as PurchaseGemUI;
						pPurchaseGemUI.SetPurchasePanel( EPurchasePanel.E_Cash );
						
						PackagePopupUI.m_PrevShowState = true;
						CloseUI();
					}, 0 );
				}
				else
				{
					pPurchaseGemUI.SetPurchasePanel( EPurchasePanel.E_Cash );
				}
			}
			break;
			
			case EUIName.EUIName_PurchaseGemUI_Energy:
			{
				PurchaseGemUI pPurchaseGemUI = UIManager.Instance().GetUI( "PurchaseGemUI" ) as PurchaseGemUI;
				if( pPurchaseGemUI == null )
				{
					UIManager.Instance().AddUI( "PurchaseGemUI", delegate( UIBase pUi, int iSel )
					{
						pPurchaseGemUI = pUi as PurchaseGemUI;
						pPurchaseGemUI.SetPurchasePanel( EPurchasePanel.E_Energy );

						PackagePopupUI.m_PrevShowState = true;
						CloseUI();
					}, 2 );
				}
				else
				{
					pPurchaseGemUI.SetPurchasePanel( EPurchasePanel.E_Energy );
				}
			}
			break;

			case EUIName.EUIName_HaienBlessUI:
			case EUIName.EUIName_HaienBlessUI_Bless:
			case EUIName.EUIName_HaienBlessUI_Grow:
			case EUIName.EUIName_HaienBlessUI_Transcend:
			{
				LinkUI_HaienBlessUI( Info.m_eLinkUI );
			}
			break;

			case EUIName.EUIName_PackageShopUI:
			{
				LobbyUI pLobbyUI = UIManager.Instance().GetUI( "LobbyUI" ) as LobbyUI;
				if( pLobbyUI != null )
				{
					UIManager.Instance().AddUI( "PackageShopUI", delegate( UIBase pUi, int iSel )
					{
						PackageShopUI PackageShop = pUi as PackageShopUI;
						PackageShop.FocusItem( Info.m_pCheckBillingItem.m_TID );

						PackagePopupUI.m_PrevShowState = true;
						CloseUI();
					}, 0 );
				}
			}
			break;
		}
	}

	/// <summary>
	/// Maps each variant to a fixed selection value for AddUI, with 0 for the plain screen. The
	/// callback passes any nonzero value to SelectPackage. An unknown value returns before anything
	/// changes, and this popup is hidden rather than closed.
	/// </summary>
	private void LinkUI_HaienBlessUI( EUIName eLinkUI )
	{
		int iSelUI = 0;

		switch( eLinkUI )
		{
			case EUIName.EUIName_HaienBlessUI:
			break;

			case EUIName.EUIName_HaienBlessUI_Bless:
			{
				iSelUI = 20155;
			}
			break;

			case EUIName.EUIName_HaienBlessUI_Grow:
			{
				iSelUI = 20156;
			}
			break;

			case EUIName.EUIName_HaienBlessUI_Transcend:
			{
				iSelUI = 20157;
			}
			break;

			default:
			return;
		}

		this.SetActive( false );

		UIManager.Instance().AddUI( "HaienBlessUI", delegate( UIBase pUi, int iSel )
		{
			HaienBlessUI pHaienBlessUI = pUi as HaienBlessUI;
			if( pHaienBlessUI != null )
			{
				if( iSel != 0 )
				{
					pHaienBlessUI.SelectPackage( iSel );
				}

				this.SetActive( false );
			}
		}, iSelUI );
	}
	
	public override bool Update()
	{
		LoadCheckTextureInfo();
		
		// Counts down only on frames where the texture state is Complete; the menu is repositioned
		// when the count reaches zero.
		if( m_MenuDragGridReposition > 0 && m_TextureLoadState == TextureLoadState.Complete )
		{
			--m_MenuDragGridReposition;
			
			if( m_MenuDragGridReposition == 0 )
			{
				m_MenuDragGrid.Reposition();
			}
		}

		base.Update();
		return true;
	}

	
	/// <summary>
	/// Adds the popup once, and only if at least one item passes CheckShowState, because the loop
	/// stops at the first match. TID is passed as the AddUI argument. A nonzero value in the
	/// callback selects the row with that TID, while zero calls Init(0) to select the first row.
	/// </summary>
	public static void ShowUI( int TID = 0 )
	{
		for( int i = 0; i < DataManager.Instance().m_LimitSIngleItemInfo.Count; ++i )
		{
			LimitItemInfo Item = DataManager.Instance().m_LimitSIngleItemInfo[i];
			if( PackagePopupMenuDragGrid.CheckShowState( Item ) == true )
			{
				UIManager.Instance().AddUI( "PackagePopupUI", delegate( UIBase pUi, int iSel )
				{
					PackagePopupUI UI = pUi as PackagePopupUI;
					if( UI != null )
					{
						if( iSel != 0 )
						{
							UI.SelectState( TID );
						}
						else
						{
							UI.Init( 0 );
						}
					}
				}, TID );
				
				return;
			}
		}
	}
	
	/// <summary>
	/// If both bounds are 0 there is no level limit. Otherwise the user level must fall within min
	/// to max inclusive; for example, min 10 and max 20 allow levels 10 to 20.
	/// </summary>
	public static bool CheckLimitedLevel( LimitItemInfo pInfo )
	{
		if( ( pInfo.m_pBillingInfo.m_iMinLevel == 0 && pInfo.m_pBillingInfo.m_iMaxLevel == 0 )
			||( pInfo.m_pBillingInfo.m_iMinLevel <= JCNetworkManager.Instance.m_UserLevel		&&	pInfo.m_pBillingInfo.m_iMaxLevel >= JCNetworkManager.Instance.m_UserLevel ) )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// An item with no linked check item has no restriction. Otherwise the check fails if the
	/// linked item is not usable, if a monthly card of the matching type still has time left, or if
	/// the linked item was already bought.
	/// </summary>
	public static bool CheckLimitedItem( LimitItemInfo pInfo )
	{
		if( pInfo.m_pCheckBillingItem == null )
		{
			return true;
		}
		
		BillingInfo pBillInfo = pInfo.m_pCheckBillingItem;
		long	nRemain = 0;
		if( DataManager.Instance().IsUseBillingItem( pBillInfo ) == false )
		{
			return false;
		}
		
		if( pBillInfo.m_eActionType == EUserActionType.EUserActionType_Monthly )
		{
			nRemain = DataManager.Instance().GetRemainTime( JCNetworkManager.Instance.m_MonthlyCardCashTime );
		}
		else if( pBillInfo.m_eActionType == EUserActionType.EUserActionType_MonthlyEnergy )
		{
			nRemain = DataManager.Instance().GetRemainTime( JCNetworkManager.Instance.m_MonthlyCardEnergyTime );
		}
		
		if( nRemain > 0 )
		{
			return false;
		}
		
		if( pBillInfo.m_pLimitData.m_bBuy == true )
		{
			return false;
		}
		
		return true;
	}

	/// <summary>
	/// Selects the first row whose TID matches; an unknown TID leaves the selection unchanged.
	/// </summary>
	public void SelectState( int TID )
	{
		for( int i = 0; i < m_MenuDragGrid.GetLimitItemInfoCount(); ++i )
		{
			if( m_MenuDragGrid.GetLimitItemInfo( i ).m_pBillingInfo.m_TID == TID )
			{
				m_MenuDragGrid.SelectState( i );
				return;
			}
		}
	}
	public void LoadCheckTextureInfo()
	{
		if( m_TextureLoadState == TextureLoadState.Wait )
		{
			TextureRefresh();
		}
		
		if( m_TextureLoadState == TextureLoadState.Complete && GetActive() == false )
		{
			SetActive( true );
		}
	}

	/// <summary>
	/// Frees the last assigned texture and unloads unused assets.
	/// </summary>
	public override void Release()
	{
		UIManager.Instance().RemoveTextureAsset( m_PrevTexFileName );
		Resources.UnloadUnusedAssets();
	}

	public void UICallback_LinkUI( UIBase pUi, int iSel )
	{
		if( pUi == null )
		{
			return;
		}
		
		SetActive( false );
	}
}
