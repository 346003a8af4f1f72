/*
 * Shows a queue of limited-offer items one at a time, fading two panels in and out and closing
 * itself when the queue is empty. AddLimitItemInfo fills two lists and opens the first entry in a
 * new LimitedItemPanel, taking plain items before monthly ones. Each frame, Update fades the alpha
 * up while the panel draws and its texture is loaded. Once the panel reports closed, Update fades
 * the alpha down and calls NextItemView to move on. Closing sets m_bClose, and Update removes the
 * UI a few frames later. While m_pBuyLimitItem is set, clicks and activations are ignored;
 * OnBuyItem or the result callback clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class LimitedEdition : UIBase
{
	private List<LimitItemData>		m_lstLimitItem = new List<LimitItemData>();
	private List<LimitMonthItemData> m_lstLimitMonthItem = new List<LimitMonthItemData>();
	private LimitItemData			m_pViewLimitItem = null;
	private LimitMonthItemData		m_pViewLimitMonthItem = null;

	private LimitedItemPanel		m_pViewPanel = null;
	
	/// <summary>
	/// Slot 0 holds the child named "Panel" under LimitedPanel1 and slot 1 the one under
	/// LimitedPanel2. Either slot can stay null if that child is not found, and the alpha helpers
	/// skip null slots.
	/// </summary>
	private UIPanel[]				m_pPanel = new UIPanel[2];
	
	public UITextureInfo			m_pPackageImg = null;
	public UITexture				m_pPackageTexture = null;

	/// <summary>
	/// Set once the texture has been seen loaded and the panel has drawn. If the image later reads
	/// as not loaded, Update closes the item panel instead of waiting. It is reset for each new
	/// item.
	/// </summary>
	private bool					m_bTextureLoad = false;

	public	string					m_pNextUIName = null;

	public static LimitMonthItemData	m_pBuyMonthItemLimitItem = null;
	
	public LimitedEdition()
	{
	}

	public override void Create()
	{
		if( m_pParent == null )
		{
			return;
		}
		
		// Passing true includes inactive children, so panels that are hidden at this point are
		// still found.
		UIPanel[] pPanelArray = m_pParent.GetComponentsInChildren< UIPanel >(true);
		for( int i = 0; i < pPanelArray.Length; ++i )
		{
			if( pPanelArray[i].name == "Panel" && pPanelArray[i].transform.parent.name == "LimitedPanel1" )
			{
				m_pPanel[0] = pPanelArray[i];
			}
			
			if( pPanelArray[i].name == "Panel" && pPanelArray[i].transform.parent.name == "LimitedPanel2" )
			{
				m_pPanel[1] = pPanelArray[i];
			}
		}
		// Starts fully transparent; Update fades the panels in only after the texture has loaded.
		SetPanelAlpha( 0.0f );

		m_pNextUIName = null;

		base.Create();
	}
	
	public void AddLimitItemInfo( LimitItemData[] pLimitItemInfo, LimitMonthItemData[] pLimitMonthItem )
	{
		// Returns early only when both arrays are empty; a null array is skipped by the loops
		// below.
		if( pLimitItemInfo == null || pLimitItemInfo.Length <= 0 )
		{
			if( pLimitMonthItem == null || pLimitMonthItem.Length <= 0 )
			{
				return;
			}
		}
		
		for( int j = 0; pLimitMonthItem != null && j < pLimitMonthItem.Length; j++ )
		{
			m_lstLimitMonthItem.Add( pLimitMonthItem[j] );
		}
		
		for( int i = 0; pLimitItemInfo != null && i < pLimitItemInfo.Length; i++ )
		{
			m_lstLimitItem.Add( pLimitItemInfo[i] );
		}

		// A new panel is built on every call that gets past the early return. Plain items come
		// first: a monthly item is shown only when m_lstLimitItem is empty.
		m_pViewPanel = new LimitedItemPanel();
		if( m_lstLimitItem.Count > 0 )
		{
			m_pViewLimitItem = m_lstLimitItem[0];
			m_pViewPanel.AddLimitItemInfo( m_pViewLimitItem, m_pParent );
		}
		else if( m_lstLimitMonthItem.Count > 0 )
		{
			m_pViewLimitMonthItem = m_lstLimitMonthItem[0];
			m_pViewPanel.AddLimitItemInfo( m_pViewLimitMonthItem, m_pParent );
		}
		
		m_bTextureLoad = false;
	}
	
	public void SetPanelAlpha( float fAlpha )
	{
		for( int i = 0; i < 2; ++i )
		{
			if( m_pPanel[i] != null )
			{
				m_pPanel[i].alpha = fAlpha;
			}
		}
	}
	
	/// <summary>
	/// Averages the alpha over the panels that exist. Example: slots at 0.4 and 0.6 give 0.5; only
	/// slot 1 at 0.6 gives 0.6; no slots give 0.
	/// </summary>
	public float GetPanelAlpha()
	{
		int	iCount = 0;
		for( int i = 0; i < 2; ++i )
		{
			if( m_pPanel[i] != null )
			{
				iCount++;
			}
		}
		
		if( iCount == 0 )
		{
			return 0.0f;
		}
		
		return ( ( m_pPanel[0] != null ? m_pPanel[0].alpha : 0.0f ) + ( m_pPanel[1] != null ? m_pPanel[1].alpha : 0.0f ) ) / iCount;
	}
	
	/// <summary>
	/// While the item panel reports IsPeriod this does nothing; otherwise the whole UI begins
	/// closing.
	/// </summary>
	public void NextItem()
	{
		if( m_pViewPanel.IsPeriod() == true )
		{
			return;
		}
		
		CloseUI();
	}

	public override void SetActive( bool bActive )
	{
		base.SetActive( bActive );
		
		if( bActive == true )
		{
			if( m_pPackageTexture != null && m_pPackageImg != null )
			{
				// Looks the texture info up again by file name through UIManager and replaces the
				// stored reference. If the lookup returns null, the texture object is hidden
				// instead.
				m_pPackageImg	= UIManager.Instance().GetUITex( m_pPackageImg.GetFileName() );
				
				if( m_pPackageImg != null )
				{
					m_pPackageTexture.SetCustomTexture( m_pPackageImg );
				}
				else
				{
					m_pPackageTexture.gameObject.SetActive( false );
				}
			}

			if( m_pViewPanel != null )
			{
				m_pViewPanel.SetActive( bActive );
			}
		}
	}
	
	/// <summary>
	/// Releases the manager's textures, then refreshes the lobby's new-icon state only if the lobby
	/// is active, and then clears the manager's view flag.
	/// </summary>
	public override void Release()
	{
		LimitedItemManager.Instance().TextureInfoRelease();
		
		LobbyUI pLobbyUI = (LobbyUI)UIManager.Instance().GetUI( "LobbyUI" );
		if( pLobbyUI != null && pLobbyUI.GetActive() == true )
		{
			pLobbyUI.CheckNewIcon();
		}

		LimitedItemManager.Instance().SetView( false );

		base.Release();
	}

	/// <summary>
	/// With an item panel open, closing is handed to that panel, and Update then sees IsClose and
	/// fades out. With no panel, it releases the manager data and sets m_bClose only when the alpha
	/// rests at exactly 1 or 0 rather than mid-fade. Setting m_bClose starts the countdown in
	/// Update.
	/// </summary>
	public override bool CloseUI()
	{
		if( m_bClose == true )
		{
			return true;
		}
	
		if( m_pViewPanel != null )
		{
			m_pViewPanel.CloseUI();
		}
		else
		{
			if( GetPanelAlpha() == 1.0f || GetPanelAlpha() == 0.0f )
			{
				LimitedItemManager.Instance().LimitedEdtionRelease();
				m_bClose = true;
			}
		}

		return base.CloseUI();
	}
	
	/// <summary>
	/// Returns -1 when the load failed, 0 while the image is missing or still loading, and 1 when
	/// loaded. Failure is checked first, so a failed image returns -1 rather than 0.
	/// </summary>
	public int GetTextureLoadState()
	{
		if( m_pPackageImg != null && m_pPackageImg.GetLoadFail() == true )
		{
			return -1;
		}
		else if( m_pPackageImg == null || m_pPackageImg.IsLoad() == false )
		{
			return 0;
		}
		
		return 1;
	}

	/// <summary>
	/// Removes the item just shown and opens the next one, emptying the plain list before the
	/// monthly list. Returns true only when a new panel was created. When both lists are empty it
	/// creates nothing, and because Update nulls m_pViewPanel first, the next Update closes the UI.
	/// </summary>
	public	bool		NextItemView()
	{
		bool	bNextIten = false;

		if( m_pViewLimitItem != null )
		{
			m_lstLimitItem.Remove( m_pViewLimitItem );
			m_pViewLimitItem = null;
			if( m_lstLimitItem.Count > 0 )
			{
				m_pViewLimitItem = m_lstLimitItem[0];
				m_pViewPanel = new LimitedItemPanel();
				m_pViewPanel.AddLimitItemInfo( m_pViewLimitItem, m_pParent );
				bNextIten = true;
			}
		}

		// Reached when the plain list has just run out or when a monthly item is being shown. Any
		// shown monthly item is removed before the next one is picked.
		if( m_pViewLimitItem == null )
		{
			if( m_pViewLimitMonthItem == null )
			{
			}
			else
			{
				m_lstLimitMonthItem.Remove( m_pViewLimitMonthItem );
				m_pViewLimitMonthItem = null;
			}
			if( m_lstLimitMonthItem.Count > 0 )
			{
				m_pViewLimitMonthItem = m_lstLimitMonthItem[0];
				m_pViewPanel = new LimitedItemPanel();
				m_pViewPanel.AddLimitItemInfo( m_pViewLimitMonthItem, m_pParent );
				bNextIten = true;
			}
		}

		m_bTextureLoad = false;

		return bNextIten;
	}

	private bool	m_bClose = false;
	/// <summary>
	/// Counts Update calls after m_bClose is set.
	/// </summary>
	private int		m_nCloseFrame = 0;
	public override bool Update()
	{
		if( m_bClose == true )
		{
			// The counter reaches 5 after five Updates, so the UI is removed on the sixth Update
			// after closing.
			if( m_nCloseFrame >= 5 )
			{
				UIManager.Instance().RemoveUI( "LimitedEdition" );
				LimitedItemManager.Instance().SetView( false );
				return false;
			}
			++m_nCloseFrame;
			return false;
		}

		if( m_pParent == null )
		{
			CloseUI();
			return false;
		}

		if( m_pViewPanel != null )
		{
			if( m_pViewPanel.IsClose() == true )
			{
				// Alpha drops by deltaTime/0.15 each frame, so a full fade takes about 0.15 s. At
				// 60 fps each frame lowers it by about 0.11.
				SetPanelAlpha( GetPanelAlpha() - ( Time.deltaTime / 0.15f ) );

				if( GetPanelAlpha() <= 0.0f )
				{
					SetPanelAlpha( 0.0f );
					// The panel is cleared before NextItemView. If no next item exists, the next
					// Update takes the else branch and closes the UI.
					m_pViewPanel = null;
					NextItemView();
				}
			}
			else
			{
				if( m_pPackageImg != null && m_pPackageImg.GetLoadFail() == true )
				{
					// A failed image closes the item panel, which then fades out through the
					// IsClose branch above.
					if( m_pViewPanel.IsClose() == false )
					{
						m_pViewPanel.CloseUI();
					}
				}
				else if( m_pPackageImg == null || m_pPackageImg.IsLoad() == false )
				{
					if( m_bTextureLoad == true )	// This texture has been previously loaded, but a problem has occurred.
					{
						m_pViewPanel.CloseUI();
					}

					// Keeps the panels hidden while the image is missing or still loading.
					SetPanelAlpha( 0.0f );
				}
				else if( m_pViewPanel.IsDraw() == true )
				{
					m_bTextureLoad = true;
					SetPanelAlpha( GetPanelAlpha() + ( Time.deltaTime / 0.15f ) );
					
					if( GetPanelAlpha() >= 1.0f )
					{
						SetPanelAlpha( 1.0f );
					}
				}
			}
		}
		else
		{
			CloseUI();
			return false;
		}

		return base.Update();
	}
	
	/// <summary>
	/// Shared by all instances. While it is non-null, OnClick and OnActivate ignore input.
	/// </summary>
	public static LimitItemData	m_pBuyLimitItem = null;
	public override void OnClick( GameObject gs )
	{
		if( m_pBuyLimitItem != null )
		{
			return;
		}
		
		if( m_bClose == true )
		{
			return;
		}

		if( m_pViewPanel != null )
		{
			m_pViewPanel.OnClick( gs );
		}
		else
		{
			base.OnClick( gs );
		}

		// The compared name ends with a space, so the object name must match it exactly. The click
		// has already been passed to the panel or to the base class.
		if( gs.name == "RefundRegulationBtn " )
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
	}

	/// <summary>
	/// A null billing result only clears the pending item. Otherwise it records the purchase and
	/// re-enables the monthly buy button. If m_SendMail is nonzero, it shows a completion popup and
	/// clears the pending item. Otherwise, if the network manager holds billing items, it opens
	/// PackageResultUI and leaves clearing to that UI's callback.
	/// </summary>
	public void OnBuyItem( BillingInfo pBillingInfo )
	{
		if( pBillingInfo == null )
		{
			m_pBuyLimitItem = null;
			return;
		}
		
		DataManager.Log( "Billing( " + pBillingInfo.m_TID + " ) - Group( " + pBillingInfo.m_pLimitData.m_pMainID + " ) - Sub( " + pBillingInfo.m_pLimitData.m_iSubID + " )" );

		LimitedItemManager.Instance().OnBuyComplet( m_pBuyLimitItem );
		m_pViewPanel.SetMonthItemBuyButtonEnable();

		if( m_pBuyLimitItem.pData.m_pBillingInfo.m_SendMail != 0 )
		{
			UIManager.Instance().OpenPopup( null, null, DataManager.Instance().GetGameText( "Totalshop_popup_Complete" ), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty );
			m_pBuyLimitItem = null;
		}
		else if( JCNetworkManager.Instance.m_lstBillingItem != null && JCNetworkManager.Instance.m_lstBillingItem.Count > 0 )
		{
			UIManager.Instance().AddUI( "PackageResultUI", UICallback_PackageResultUI, 0 );
		}
	}

	/// <summary>
	/// Adds each billing item from the network manager as a reward with its TID and count, titled
	/// with the purchased item's name. The pending item is cleared on both the null-UI path and the
	/// normal path.
	/// </summary>
	public static void UICallback_PackageResultUI( UIBase pUi, int nSel )
	{
		PackageResultUI pResultUI = pUi as PackageResultUI;
		if( pResultUI == null )
		{
			m_pBuyLimitItem = null;
			return;
		}

		pResultUI.SetRewardAllCount( JCNetworkManager.Instance.m_lstBillingItem.Count, m_pBuyLimitItem.pData.m_pBillingInfo.m_Name, null, null );
		for( int i = 0; i < JCNetworkManager.Instance.m_lstBillingItem.Count; ++i )
		{
			RewardInfo pReward = new RewardInfo();
			pReward.m_TID = JCNetworkManager.Instance.m_lstBillingItem[i].m_ItemTID;
			pReward.m_Count = JCNetworkManager.Instance.m_lstBillingItem[i].m_ItemCount;
			pResultUI.AddItem( pReward, false );
		}

		m_pBuyLimitItem = null;
	}
	
	/// <summary>
	/// Uses the same guards as OnClick: a pending purchase or a closing UI ignores the event.
	/// </summary>
	public override void OnActivate( GameObject gs )
	{
		if( m_pBuyLimitItem != null )
		{
			return;
		}
		
		if( m_bClose == true )
		{
			return;
		}
		
		if( m_pViewPanel != null )
		{
			m_pViewPanel.OnActivate( gs );
		}
		else
		{
			base.OnActivate( gs );
		}
	}
}
