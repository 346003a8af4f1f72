/*
 * Runs a crafting screen. The player picks a recipe from up to eight tabs, moves owned material
 * stones from a paged inventory panel into a few requirement slots, and sends them to the server
 * to make the recipe's output item. Setting must run before Refresh, AddStone and the rest,
 * because it sizes every per-slot array; Create looks up the widgets and builds the drag panel.
 * Refresh selects a recipe by its position in the active dictionary, rebuilds the material list
 * through RefreshHeroStone and empties the slots. AddStone and RemoveStone keep the parallel slot
 * arrays, progress bar and craft button in step. Update drives press-and-hold repeats, the result
 * effect timer and short frame countdowns that change slot visibility.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class SynthesisUI : UIBase 
{
    /// <summary>
    /// Picks the recipe table: E_SCROLL reads the hero scroll dictionary and E_EVOLVE the evolution
    /// stone dictionary. With any other value, Refresh, SetScrollButton and RefreshHeroStone return
    /// early.
    /// </summary>
    private E_SYNTHESIS_SORT    m_eSort                         = E_SYNTHESIS_SORT.E_SCROLL;
	/// <summary>
	/// Recipe tab buttons, filled in Setting from children named SubButton1 to SubButton8. Tab j
	/// stands for the j-th value in the active dictionary's enumeration order.
	/// </summary>
	private UIButton[]	        m_pSelButtons                   = new UIButton[8];
	/// <summary>
	/// Per-tab highlight sprites and label, cached by SetSelButtonSprite. Refresh shows the active
	/// sprite and a full-alpha label only on the selected tab.
	/// </summary>
	private UISprite[]			m_pActiveSprites                = new UISprite[8];
	private UISprite[]			m_pDeActiveSprites              = new UISprite[8];
	private UILabel[]			m_pSubLabel                     = new UILabel[8];
	/// <summary>
	/// Number of requirement slots, and the length of every per-slot array below. Setting sets 3
	/// for E_SCROLL and 1 for sorts other than E_EVOLVE.
	/// </summary>
	private int					m_iMaxReqCount                  = 1;
	/// <summary>
	/// Quantity of the recipe's output item already owned, read in Refresh. AddStone adds the
	/// queued crafts to it when checking the cap.
	/// </summary>
	private int					m_iMakeItemCount                = 0;
	/// <summary>
	/// Parallel per-slot arrays: m_iSetStones holds the stone item ID placed in a slot (0 means
	/// empty), and m_iSetStoneCounts holds how many of it are placed.
	/// </summary>
	private int[]				m_iSetStones;
	private int[]				m_iSetStoneCounts;
    /// <summary>
    /// Owned count minus placed count for each slot. SetItemCount writes it into the inventory
    /// panel's quantity labels.
    /// </summary>
    private int[]               m_iDisplayCounts;
	/// <summary>
	/// Requirement slot buttons ChrSlot1..N, hidden by Setting and shown when a stone is first
	/// placed.
	/// </summary>
	private UIButton[]			m_pReqButtons;
    /// <summary>
    /// Backing sprites Back1..N, shown while a slot is empty and hidden one Update after a stone is
    /// first placed.
    /// </summary>
    private UISprite[]          m_ReqBackSprites;

    /// <summary>
    /// Per-slot frame countdowns consumed in Update. When m_bSubCount reaches 0, the slot button is
    /// redrawn and hidden; when m_bAddCount reaches 0, the back sprite is hidden. The sub countdown
    /// is checked first, so only one of the two advances per slot per frame.
    /// </summary>
    private int[]               m_bSubCount;
    private int[]               m_bAddCount;

	private UIButton			m_pMakeItemButton               = null;
	private UIButton			m_pResultSynthesisIcon          = null;
	/// <summary>
	/// Parallel lists rebuilt by RefreshHeroStone. Index k in both is the k-th icon of the drag
	/// panel, filled four per row.
	/// </summary>
	protected List<JCItemMaterial>	m_pInfoMaterialList    = new List<JCItemMaterial>( );
	protected List<CharacterData>	m_pDataSummonList      = new List<CharacterData>( );
	public ListPanelInven		m_pDragPanel                    = new ListPanelInven();
	/// <summary>
	/// Position of the selected recipe, -1 until a Refresh succeeds. RefreshHeroStone compares
	/// evolution stone ranks against it.
	/// </summary>
	private int					m_iSelNum                       = -1;
	private UIButton			m_pSynthesis                    = null;
	private UIButton			m_pConfirmButton                = null;

	private GameObject			m_pPanelSummon                  = null;
	private HeroScroll			m_pNowScroll                    = null;
    /// <summary>
    /// Press-and-hold helper. OnPress arms it for slot or panel buttons, and SlotUpdate repeats the
    /// add or remove each time its Update returns true.
    /// </summary>
    private ItemCurrentPush     m_pItemSlotPush                 = new ItemCurrentPush();

	private UISprite			m_pProgress                     = null;
	private UILabel				m_pProgressLabel                = null;
    private UILabel             m_ExplainLabel                  = null;
    private UILabel             m_NameLabel                     = null;
    private UILabel             m_ItemTitleLabel                = null;
    private UILabel             m_MakeNumLabel                  = null;

	private GameObject			m_pFxCamera                     = null;
	/// <summary>
	/// m_pEffect is the template that OnProduce clones, and m_pCreateEffect holds the live clone.
	/// While the clone is non-null, OnClick and CloseUI do nothing, and Update treats the effect as
	/// finished once the reference reads null.
	/// </summary>
	private GameObject			m_pEffect                       = null;
    private GameObject          m_pCreateEffect                 = null;
	/// <summary>
	/// Seconds left before the result panel appears. OnProduce sets it to WAITSPAWNTIME and Update
	/// counts it down.
	/// </summary>
	private float				m_fWaitItemSpawnTime            = 0f;
	private const float			WAITSPAWNTIME                   = 2.85f;

	/// <summary>
	/// While this camera is active, CloseUI closes the result view instead of the whole screen.
	/// </summary>
	private GameObject			m_pResultCamera                 = null;
	private GameObject			m_pSynthesisResult              = null;
	private GameObject			m_pfxpromoteactive              = null;

	/// <summary>
	/// Root of the normal UI, hidden by OnProduce for the effect and shown again by Update
	/// afterwards.
	/// </summary>
	private GameObject			m_pAllUi                        = null;

    private bool                m_bEffectPlay                   = false;

    /// <summary>
    /// Stones moved during the current hold; OnPress and OnRelease reset it. Each repeat moves
    /// m_TransNum / 10 + 1, so the rate speeds up: ten repeats of 1 bring it to 10, five repeats of
    /// 2 bring it to 20, then repeats move 3.
    /// </summary>
    private int                 m_TransNum                      = 0;

    public void Setting(E_SYNTHESIS_SORT eSort)
	{
		m_eSort = eSort;
		// Sets the slot count for the chosen sort. E_EVOLVE leaves m_iMaxReqCount as it stands: 1
		// from the field initializer unless an earlier Setting call changed it.
		switch( m_eSort )
		{
		case E_SYNTHESIS_SORT.E_SCROLL :
			m_iMaxReqCount = 3;
			break;
		case E_SYNTHESIS_SORT.E_EVOLVE :
			break;
		default:
			m_iMaxReqCount = 1;
			break;
		}

		// All per-slot arrays are allocated here with the same length. Calling Setting again
		// replaces them and drops any placed stones.
		m_iSetStones        = new int[m_iMaxReqCount];
        m_iSetStoneCounts   = new int[m_iMaxReqCount];
        m_iDisplayCounts    = new int[m_iMaxReqCount];
		m_pReqButtons       = new UIButton[m_iMaxReqCount];
        m_ReqBackSprites    = new UISprite[m_iMaxReqCount];

        m_bSubCount = new int[m_iMaxReqCount];
        m_bAddCount = new int[m_iMaxReqCount];

        // Scans buttons, inactive ones included, by name. The null checks keep the first match for
        // each tab and slot index.
        UIButton[] pButtons = m_pParent.GetComponentsInChildren<UIButton>( true );

		for( int i = 0 ; i < pButtons.Length ; ++i )
		{
			for( int j = 0 ; j < 8 ; ++j )
			{
				if( m_pSelButtons[j] == null )
				{
					if( "SubButton" + ( j + 1 ) == pButtons[i].name )
					{
						m_pSelButtons[j] = pButtons[i];
						SetSelButtonSprite( j );
					}
				}
			}
			
			for( int j = 0 ; j < m_iMaxReqCount ; ++j )
			{
				if( m_pReqButtons[j] == null )
				{
					if( "ChrSlot" + ( j + 1 ) == pButtons[i].name )
					{
						m_pReqButtons[j] = pButtons[i];
						// Slot buttons start hidden; AddStone shows one when a stone lands in it.
						m_pReqButtons[j].gameObject.SetActive( false );
					}
				}
			}
		}

		UISprite[]	pSprites = m_pParent.GetComponentsInChildren<UISprite>( true );
		for( int i = 0 ; i < pSprites.Length ; ++i )
		{
			if( pSprites[i].name == "EnhanceBar" )
			{
				m_pProgress = pSprites[i];
				// The bar is drawn as a horizontal fill, so SetProgress can size it through
				// fillAmount.
				m_pProgress.type = UISprite.Type.Filled;
				m_pProgress.fillDirection = UISprite.FillDirection.Horizontal;
			}
            else
            {
                for( int j = 0 ; j < m_iMaxReqCount ; ++j )
                {
                    // Back1..BackN pair with slots by index. The break stops after the first
                    // matching slot name for each sprite.
                    if( pSprites[i].name == string.Format( "Back{0}", j + 1 ) )
                    {
                        m_ReqBackSprites[j] = pSprites[i];
                        break;
                    }
                }
            }
		}

		// Tab labels depend on m_eSort, so this runs after the sort is stored.
		SetScrollButton();
	}
    public override void Create()
	{
		// Either SynthesisButton or EvolutionButton serves as the craft button. It starts disabled
		// until enough stones are placed.
		UIButton[]	pButtons = m_pParent.GetComponentsInChildren<UIButton>( true );
		for( int i = 0 ; i < pButtons.Length ; ++i )
		{
			if( pButtons[i].name == "SynthesisButton" || pButtons[i].name == "EvolutionButton" )
			{
				m_pSynthesis = pButtons[i];
				m_pSynthesis.EnableButton( false );
			}
            else if( pButtons[i].name == "SynthesisIcon" )
			{
				m_pMakeItemButton = pButtons[i];
			}
            else if( pButtons[i].name == "ResultSynthesisIcon" )
			{
				m_pResultSynthesisIcon = pButtons[i];
			}
            else if( pButtons[i].name == "ConfirmButton" )
            {
                m_pConfirmButton = pButtons[i];
                // The confirm button stays hidden until Update ends the result effect.
                m_pConfirmButton.gameObject.SetActive( false );
            }
		}

		UILabel[]	pLabels = m_pParent.GetComponentsInChildren<UILabel>( true );

		for( int i = 0 ; i < pLabels.Length ; ++i )
		{
			if( pLabels[i].name == "GaugeLabel" )
			{
				m_pProgressLabel = pLabels[i];
			}
            else if( pLabels[i].name == "ExplainLabel" )
            {
                m_ExplainLabel = pLabels[i];
            }
            else if( pLabels[i].name == "NameLabel" )
            {
                m_NameLabel = pLabels[i];
            }
            else if( pLabels[i].name == "ItemTitleLabel" )
            {
                m_ItemTitleLabel = pLabels[i];
            }
            else if( pLabels[i].name == "MakeNumLabel" )
            {
                m_MakeNumLabel = pLabels[i];
            }
		}

		// The Transform scan finds non-UI objects. Either effect name is accepted as the clone
		// template, and a later match overwrites an earlier one.
		Transform[]	pTran = m_pParent.GetComponentsInChildren<Transform>( true );

		for( int i = 0 ; i < pTran.Length ; ++i )
		{
			if( pTran[i].name == "FxCamera" )
			{
				m_pFxCamera = pTran[i].gameObject;
			}
            else if( pTran[i].name == "eff_synthesis" || pTran[i].name == "eff_synthesis_red" )
			{
				m_pEffect = pTran[i].gameObject;
			}
			else if( pTran[i].name == "ChrSelect" )
			{
				m_pPanelSummon = pTran[i].gameObject;
			}
			else if( pTran[i].name == "ResultCamera" )
			{
				m_pResultCamera = pTran[i].gameObject;
			}
			else if( pTran[i].name == "SynthesisResult" )
			{
				m_pSynthesisResult = pTran[i].gameObject;
			}
			else if( pTran[i].name == "fxpromoteactive" )
			{
				m_pfxpromoteactive = pTran[i].gameObject;
			}
			else if( pTran[i].name == "AllUi" )
			{
				m_pAllUi = pTran[i].gameObject;
			}
		}

		// Builds the panel on the ChrSelect object with four icons and four buttons per row.
		// RefreshHeroStone, SlotUpdate and SetItemCount depend on this row-major layout, with
		// index row * GetCol() + col.
		m_pDragPanel.Create( m_pPanelSummon );
		m_pDragPanel.SettingIconCnt( 4, "ItemCard" );
		m_pDragPanel.SettingButtonCnt( 4 );
		m_pDragPanel.SettingButtonInfo( 0, "ItemButton1" );
		m_pDragPanel.SettingButtonInfo( 1, "ItemButton2" );
		m_pDragPanel.SettingButtonInfo( 2, "ItemButton3" );
		m_pDragPanel.SettingButtonInfo( 3, "ItemButton4" );

        m_pDragPanel.SetTipView( false );


        base.Create();
	}

	/// <summary>
	/// Selects the tab whose hero scroll produces iID, counting positions in the hero scroll
	/// dictionary's value order whatever m_eSort is. For example, a match on the third value calls
	/// Refresh(2). With no match it falls back to tab 0.
	/// </summary>
	public void LinkSynthesByScrollID( int iID )
	{
		Dictionary<int, HeroScroll>.ValueCollection	pColl = DataManager.Instance().GetHeroScrollDic().Values;
		int			iCnt = 0;

		foreach( HeroScroll pScroll in pColl )
		{
			if( pScroll.iMakeItem == iID )
			{
				Refresh( iCnt );
				return;
			}

			++iCnt;
		}

		Refresh( 0 );
	}
	
	public void LinkSynthesisItem( int iID )
	{
		// Chooses the tab by the character's iSubJobType matched against each scroll's iJobType.
		// An unknown ID, a sub job of 0, or no match all select tab 0.
		CharacterData	pData = DataManager.Instance().GetCharacterData( iID );

		if( pData != null && pData.iSubJobType == 0 )
		{
			Refresh( 0 );
			return;
		}

		if( pData != null )
		{
			Dictionary<int, HeroScroll>.ValueCollection	pColl = DataManager.Instance().GetHeroScrollDic().Values;
			int			iCnt = 0;

			foreach( HeroScroll pScroll in pColl )
			{
				if( pScroll.iJobType == pData.iSubJobType )
				{
					Refresh( iCnt );
					return;
				}

				++iCnt;
			}
		}

		Refresh( 0 );
	}

	public void LinkEvolutionItem( int iID )
	{
		// Chooses the tab whose evolution stone produces iID. This is only tried when iID has
		// character data; otherwise it uses tab 0.
		CharacterData	pData = DataManager.Instance().GetCharacterData( iID );
		if( pData != null )
		{
			Dictionary<int, HeroScroll>.ValueCollection	pColl = DataManager.Instance().GetEvolutionStoneDic().Values;
			int			iCnt = 0;

			foreach( HeroScroll pScroll in pColl )
			{
				if( pScroll.iMakeItem == iID )
				{
					Refresh( iCnt );
					return;
				}

				++iCnt;
			}
		}

		Refresh( 0 );
	}

	public void SetSelButtonSprite( int iCnt )
	{
		// Out-of-range indexes and missing tab buttons are ignored. The last child with each name
		// wins.
		if( iCnt < 0 || iCnt >= 8 )
			return;

		if( m_pSelButtons[iCnt] == null )
			return;

		UISprite[]	pSprites = m_pSelButtons[iCnt].GetComponentsInChildren<UISprite>( true );

		for( int i = 0 ; i < pSprites.Length ; ++i )
		{
			if( pSprites[i].name == "ActiveSprite" )
			{
				m_pActiveSprites[iCnt] = pSprites[i];
			}
			else if( pSprites[i].name == "DeactiveSprite" )
			{
				m_pDeActiveSprites[iCnt] = pSprites[i];
			}
		}

		UILabel[]	pSubLabels = m_pSelButtons[iCnt].GetComponentsInChildren<UILabel>( true );
		for( int i = 0 ; i < pSubLabels.Length ; ++i )
		{
			if( pSubLabels[i].name == "SubLabel" )
			{
				m_pSubLabel[iCnt] = pSubLabels[i];
			}
		}
	}

    public void RefreshHeroStone( int iSubJob )
	{
		// Rebuilds the material lists from the network inventory. E_SCROLL keeps materials whose
		// character data matches iSubJob. E_EVOLVE keeps every material with character data,
		// except those that are the output of an evolution stone ranked above the selected tab.
		Dictionary<int, JCItemMaterial>.ValueCollection	pColl = JCNetworkManager.Instance.GetItemMaterialDic().Values;
		Dictionary<int, HeroScroll>		pSrll = null;

		// This switch only gates on the sort; other sorts return before the lists are cleared.
		switch( m_eSort )
		{
		case E_SYNTHESIS_SORT.E_SCROLL :
			pSrll = DataManager.Instance().GetHeroScrollDic();
			break;
		case E_SYNTHESIS_SORT.E_EVOLVE :
			pSrll = DataManager.Instance().GetEvolutionStoneDic();
			break;
		default :
			return;
		}

		m_pInfoMaterialList.Clear( );
		m_pDataSummonList.Clear( );
		foreach( JCItemMaterial pMaterial in pColl )
		{
			CharacterData pCharData = DataManager.Instance().GetCharacterData( pMaterial.m_TID );

			switch( m_eSort )
			{
			case E_SYNTHESIS_SORT.E_SCROLL :
				if( pCharData == null || pCharData.iSubJobType != iSubJob )
				{
					continue;
				}
				break;
			case E_SYNTHESIS_SORT.E_EVOLVE :
				if( pCharData == null )
				{
					continue;
				}

				Dictionary<int, HeroScroll>.ValueCollection pColl2 = DataManager.Instance().GetEvolutionStoneDic().Values;
				HeroScroll pFound = null;

				foreach( HeroScroll pSrll2 in pColl2 )
				{
					if( pSrll2.iMakeItem == pCharData.iID )
					{
						pFound = pSrll2;
						break;
					}
				}

				if( pFound != null )
				{
					// Refresh sets m_iSelNum before calling here. For example, with m_iSelNum 1, a
					// material made by a stone of key 2 is skipped and one of key 1 is kept.
					int iRank = DataManager.Instance().GetEvolutionStoneKey( pFound );
					if( iRank > m_iSelNum )
						continue;
				}
				
				break;
			}

			m_pInfoMaterialList.Add( pMaterial );
			m_pDataSummonList.Add( pCharData );
		}

		// Fills row j, column i from list index j * 4 + i. For example, six materials put indexes
		// 4 and 5 in row 1, columns 0 and 1.
		m_pDragPanel.ResetUICount( m_pInfoMaterialList.Count, false );
		for( int j = 0; j < m_pDragPanel.GetPanelCount(); j++ )
		{
			for( int i = 0; i < 4; i++ )
			{
				int iIndex	= j * 4 + i;

				if( iIndex < m_pInfoMaterialList.Count )
				{
					JCItemMaterial pItem = m_pInfoMaterialList[iIndex];
					CharacterData pChr = m_pDataSummonList[iIndex];
					
					if( pItem != null && pChr != null )
					{	
						m_pDragPanel.SetIcon( j, i, pChr.iID, 0, 0, 0, pItem.m_Count );
						m_pDragPanel.SetInfo( j, i, pItem.m_TID, pItem.m_Count );
					}
				}
			}
		}
	}

    public void SetScrollButton()
	{
		// Labels each tab, in dictionary order, with its output item's name; every label under the
		// button gets the text. Tabs whose output item has no data are hidden, and values past the
		// eighth are skipped.
		Dictionary<int, HeroScroll>.ValueCollection		pSrll = null;

		switch( m_eSort )
		{
		case E_SYNTHESIS_SORT.E_SCROLL :
			pSrll = DataManager.Instance().GetHeroScrollDic().Values;
			break;
		case E_SYNTHESIS_SORT.E_EVOLVE :
			pSrll = DataManager.Instance().GetEvolutionStoneDic().Values;
			break;
		default :
			return;
		}

		int		iCnt = 0;
		foreach( HeroScroll pScroll in pSrll )
		{
            if (iCnt < 8 && m_pSelButtons[iCnt] != null)
			{
				ItemBase pItem = DataManager.Instance().GetItemData(pScroll.iMakeItem);
                if (pItem != null)
                {
                    UILabel[] pSubLabels = m_pSelButtons[iCnt].GetComponentsInChildren<UILabel>(true);
                    for (int i = 0; i < pSubLabels.Length; i++)
                    {
                        pSubLabels[i].text = pItem.pItemName;
                    }
                }
				else
				{
					m_pSelButtons[iCnt].gameObject.SetActive( false );
				}
			}
			++iCnt;
		}
	}
	public void Refresh( int iNum )
	{
		// iNum is a position in the value enumeration, not a dictionary key. When it is out of
		// range, m_pNowScroll stays null and the method returns before touching slots or tabs.
		m_pNowScroll = null;

		int											iCnt   = 0;
		Dictionary<int, HeroScroll>.ValueCollection	pSrll = null;

		switch( m_eSort )
		{
		case E_SYNTHESIS_SORT.E_SCROLL :
			pSrll = DataManager.Instance().GetHeroScrollDic().Values;
			break;
		case E_SYNTHESIS_SORT.E_EVOLVE :
			pSrll = DataManager.Instance().GetEvolutionStoneDic().Values;
			break;
		default :
			return;
		}

		foreach( HeroScroll pScroll in pSrll )
		{
			if( iCnt == iNum )
			{
				m_pNowScroll = pScroll;
                if ( m_pNowScroll != null )
                {
                    // This must come before RefreshHeroStone, because the E_EVOLVE filter reads
                    // m_iSelNum.
                    m_iSelNum = iNum;
                }

                RefreshHeroStone( pScroll.iJobType);
				break;
			}

			++iCnt;
		}

		if( m_pNowScroll == null )
		{
			return;
		}

        m_iSelNum = iNum;

		ItemBase	pItem = DataManager.Instance().GetItemData( m_pNowScroll.iMakeItem );

		if( m_pMakeItemButton != null )
		{
			// Owned count of the output item, or 0 when it is absent from the inventory. AddStone
			// uses it for the cap check.
			JCItemMaterial	pMat             = JCNetworkManager.Instance.GetItemMaterialInfo( m_pNowScroll.iMakeItem );
			m_iMakeItemCount                 = 0;
            if (pMat != null)
            {
                m_iMakeItemCount = pMat.m_Count;
            }
			
			SetIconUI( m_pNowScroll.iMakeItem, m_pMakeItemButton.gameObject, 0, 0, 0, m_iMakeItemCount, 1 );

			if( pItem != null )
			{
				SetTip( m_pMakeItemButton.gameObject, pItem.pItemName, pItem.pItemDescription );
			}
		}
		
		// The selected tab shows its active sprite and a full-alpha label. Every other tab shows
		// its deactive sprite and a label at alpha 0.5.
		for( int i = 0; i < 8; i++ )
		{
			if (m_pActiveSprites[i] != null)
			{
				if (iNum == i)
				{
					if (!m_pActiveSprites[i].gameObject.activeSelf)
					{
						m_pActiveSprites[i].gameObject.SetActive(true);
					}
				}
				else
				{
					m_pActiveSprites[i].gameObject.SetActive(false);
				}
			}
			if( m_pDeActiveSprites[i] != null )
			{
				if( iNum != i )
				{
					if( !m_pDeActiveSprites[i].gameObject.activeSelf )
					{
						m_pDeActiveSprites[i].gameObject.SetActive( true );
					}
				}
				else
				{
					m_pDeActiveSprites[i].gameObject.SetActive( false );
				}
			}

			if( m_pSubLabel[i] != null )
			{
				if( iNum == i )
				{
					m_pSubLabel[i].alpha = 1.0f;
				}
				else
				{
					m_pSubLabel[i].alpha = 0.5f;
				}
			}
		}
		
		// Empties every slot. Setting m_bSubCount to 2 makes Update hide each slot button on its
		// second run, while the back sprites reappear at once. m_iDisplayCounts is left alone,
		// since SetItemCount skips slots whose ID is 0.
		for( int i = 0; i < m_iMaxReqCount; i++ )
		{
			m_iSetStones[i]	      = 0;
			m_iSetStoneCounts[i]  = 0;
            m_bAddCount[i]        = 0;
            m_bSubCount[i]        = 2;

			if( m_ReqBackSprites[i] != null )
			{
				m_ReqBackSprites[i].gameObject.SetActive( true );
			}
		}

		if( m_pProgressLabel != null )
		{
			m_pProgressLabel.text = string.Empty;
		}

        if( m_MakeNumLabel != null )
        {
            m_MakeNumLabel.text = "0";
        }
        
		if( m_pProgress != null )
		{
			m_pProgress.gameObject.SetActive( false );
		}

		// Clears the panel selection and disables the craft button, matching the empty slots.
		m_pDragPanel.SetSelectSlot( -1 );

		SetEnableSynthesisButton( false, false );

        if( m_ExplainLabel != null )
        {
            m_ExplainLabel.text = DataManager.Instance().GetGameText(m_pNowScroll.strScrollDesc);
        }

        // Only the evolution screen shows the description in the name label as well.
        if( m_eSort == E_SYNTHESIS_SORT.E_EVOLVE && m_NameLabel != null )
        {
            m_NameLabel.text = DataManager.Instance().GetGameText(m_pNowScroll.strScrollDesc);
        }

        if( m_ItemTitleLabel != null )
        {
            m_ItemTitleLabel.text = DataManager.Instance().GetGameText(m_pNowScroll.strScrollStoneDesc);
        }
	}

	/// <summary>
	/// Places AddNum of a stone and returns whether anything changed. It returns false with no
	/// recipe selected, at the cap, for a stone not in the inventory, when the slot already holds
	/// every owned stone, or when no slot is free.
	/// </summary>
	public bool AddStone( int iStoneID, int AddNum = 1 )
	{
		int			iCanSlot = -1;
		//한계 체크
		int iApap = GetTotalSetCount();
		
		if( m_pNowScroll == null )
		{
			return false;
		}

		switch( m_eSort )
		{
		case E_SYNTHESIS_SORT.E_SCROLL :
			ItemUpgradeRequirementData pUpdateItem = DataManager.Instance().GetItemData( m_pNowScroll.iMakeItem ) as ItemUpgradeRequirementData;
			// Owned output plus the complete crafts already queued must stay below the item's
			// maximum. For example, with 8 owned, iReqCount 3 and 7 placed, 8 + 7 / 3 = 10, so a
			// maximum of 10 refuses the stone.
			if( pUpdateItem != null && m_iMakeItemCount + iApap / m_pNowScroll.iReqCount >= pUpdateItem.iItemMaxCount )
			{
                UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("HeroesScroll_Popup1"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
                return false;
			}
			break;
		case E_SYNTHESIS_SORT.E_EVOLVE :
			// Evolution stones use a fixed cap of 999 instead of item data.
			if( m_iMakeItemCount + iApap / m_pNowScroll.iReqCount >= 999 )
			{
				UIManager.Instance().OpenPopup( null, null, DataManager.Instance().GetGameText("EvolustionUpgrade_Popup2" ), ePopupType.ePopup_Basic, ePopupButtonType.eOK );
				return false;
			}
			break;
		}

        JCItemMaterial pMat = JCNetworkManager.Instance.GetItemMaterialInfo(iStoneID);

        if (pMat == null)
        {
            return false;
        }

        for (int i = 0; i < m_iMaxReqCount; i++)
        {
            // A stone already in a slot is topped up, clamped to the owned count. For example,
            // with 5 owned, 4 placed and AddNum 3, the slot holds 5.
            if (m_iSetStones[i] == iStoneID)
            {
                if (m_iSetStoneCounts[i] >= pMat.m_Count)
                {
                    return false;
                }

                if (m_iSetStoneCounts[i] + AddNum > pMat.m_Count)
                {
                    m_iSetStoneCounts[i] = pMat.m_Count;
                }
                else
                {
                    m_iSetStoneCounts[i] += AddNum;
                }

                iCanSlot = i;
                break;
            }
        }

        if (iCanSlot == -1)
        {
            for (int i = 0; i < m_iMaxReqCount; i++)
            {
                // A new stone takes the first empty slot with a count of 1, whatever AddNum is.
                // m_bAddCount 1 hides the back sprite on the next Update, and m_bSubCount 0
                // cancels a pending hide of the button.
                if (m_iSetStones[i] == 0)
                {
                    m_iSetStones[i] = iStoneID;
                    m_iSetStoneCounts[i] = 1;

                    SetIconUI(m_iSetStones[i], m_pReqButtons[i].gameObject, 0, 0, 0, m_iSetStoneCounts[i], 1);
                    iCanSlot = i;

                    ItemBase pItem = DataManager.Instance().GetItemData(m_iSetStones[i]);
                    if (pItem != null)
                    {
                        m_pReqButtons[i].gameObject.SetActive(true);
                    }
                    m_bAddCount[i] = 1;
                    m_bSubCount[i] = 0;
                    break;
                }
            }
        }

        if (iCanSlot == -1)
        {
            return false;
        }

        // The panel picks this up on the next Update through SetItemCount().
        m_iDisplayCounts[iCanSlot] = pMat.m_Count - m_iSetStoneCounts[iCanSlot];

		UILabel[] pLabels = m_pReqButtons[iCanSlot].GetComponentsInChildren<UILabel>( true );
		for( int i = 0 ; i < pLabels.Length ; ++i )
		{
			if( pLabels[i].name == "QuantityLabel" )
			{
				pLabels[i].text = m_iSetStoneCounts[iCanSlot].ToString();
			}
		
		}

		SetProgress( );
		
		// The craft button is enabled once the total reaches iReqCount, and the effect plays only
		// on exact multiples. For example, with iReqCount 3: a total of 2 disables it, 3 enables
		// it with the effect, 4 enables it without, and 6 enables it with the effect again.
		iApap = GetTotalSetCount( );

		if( iApap >= m_pNowScroll.iReqCount )
		{
			if( iApap % m_pNowScroll.iReqCount == 0 )
			{
				SetEnableSynthesisButton( true, true );
			}
			else
			{
				SetEnableSynthesisButton( true, false );
			}
		}
		else
		{
			SetEnableSynthesisButton( false, false );
		}

		return true;
	}

	/// <summary>
	/// Takes RemoveNum stones from slot iNum and returns that slot's stone ID. It returns 0 for an
	/// invalid index or an empty slot.
	/// </summary>
	public int RemoveStone( int iNum, int RemoveNum = 1 )
	{
		int		iStoneID = 0;

		if( iNum < 0 || iNum >= m_iMaxReqCount )
		{
			return 0;
		}

		if( m_iSetStones[iNum] == 0 || m_iSetStoneCounts[iNum] <= 0 )
		{
			return 0;
		}

		iStoneID = m_iSetStones[iNum];
		
		m_iSetStoneCounts[iNum] -= RemoveNum;

		// Going to zero or below empties the slot. For example, with 3 placed and RemoveNum 5, the
		// slot is emptied. The button hides after two Updates, and the back sprite shows at once.
		if( m_iSetStoneCounts[iNum] <= 0 )
		{
			m_iSetStoneCounts[iNum] = 0;
			m_iSetStones[iNum] = 0;

            m_bSubCount[iNum] = 2;
            m_bAddCount[iNum] = 0;

            if (m_ReqBackSprites[iNum] != null)
			{
				m_ReqBackSprites[iNum].gameObject.SetActive( true );
			}
		}
		else
		{
			UILabel[] pLabels = m_pReqButtons[iNum].GetComponentsInChildren<UILabel>( true );
			for( int i = 0 ; i < pLabels.Length ; ++i )
			{
				if( pLabels[i].name == "QuantityLabel" )
				{
					pLabels[i].text = m_iSetStoneCounts[iNum].ToString();
				}
			}
		}

		JCItemMaterial pMat = JCNetworkManager.Instance.GetItemMaterialInfo( iStoneID );
		if( pMat != null )
		{
			// The panel label is written directly here. Once the slot is empty, the per-frame
			// SetItemCount skips it, and the label must show the full owned count again.
			m_iDisplayCounts[iNum] = pMat.m_Count - m_iSetStoneCounts[iNum];
			SetItemCount( iStoneID, m_iDisplayCounts[iNum] );
		}

		SetProgress( );

		// Uses the same button and effect rule as AddStone.
		int iApap = GetTotalSetCount( );

		if( iApap >= m_pNowScroll.iReqCount )
		{
			if( iApap % m_pNowScroll.iReqCount == 0 )
			{
				SetEnableSynthesisButton( true, true );
			}
			else
			{
				SetEnableSynthesisButton( true, false );
			}
		}
		else
		{
			SetEnableSynthesisButton( false, false );
		}

		return iStoneID;
	}

    public void SetEnableSynthesisButton( bool bEnable, bool bEffect )
	{
		if( m_pSynthesis == null )
			return;
		// bEffect matters only when enabling. Disabling always turns the effect off.
		if( !bEnable)
		{
			m_pSynthesis.EnableButton( false );
			
			//fx비활성화
			if( m_pfxpromoteactive != null )
			{
				m_pfxpromoteactive.SetActive( false );
			}
		}
		else
		{
			m_pSynthesis.EnableButton( true );
			m_pSynthesis.UpdateColor( true, true );
			
			//fx활성화
			if( m_pfxpromoteactive != null )
			{
				if( bEffect )
				{
					m_pfxpromoteactive.SetActive( true );
				}
				else
				{
					m_pfxpromoteactive.SetActive( false );
				}
			}
		}
	}

	public void SlotUpdate()
	{		
        // Runs every frame but acts only during an armed hold.
        if (!m_pItemSlotPush.IsCurrentPush())
        {
            return;
        }

        for (int i = 0; i < m_iMaxReqCount; i++)
        {
            if (m_pReqButtons[i] != null &&
                m_pItemSlotPush.GetPressIcon() == m_pReqButtons[i].gameObject)
            {
                // A pressed slot removes one growing step per repeat. The method returns after a
                // slot match even on frames where no repeat fires.
                if( m_pItemSlotPush.Update() )
                {
                    int nTransNum = m_TransNum / 10 + 1;
                    RemoveStone(i, nTransNum);
                    m_TransNum += nTransNum;
                }
                return;
            }
        }
        
        int iCol  = -1;
        int iRow = -1;
        m_pDragPanel.GetButtonByGO(m_pItemSlotPush.GetPressIcon(), out iRow, out iCol);
        if (iCol != -1 && iRow != -1)
        {
            if (m_pItemSlotPush.Update())
            {
                // A pressed panel button selects that icon and adds a growing step of its
                // material. The index follows the same row-major order RefreshHeroStone used to
                // fill the panel.
                SelectSummonSlot(iRow * m_pDragPanel.GetCol() + iCol);
                int nTransNum = m_TransNum / 10 + 1;
                AddStone(m_pDataSummonList[iRow * m_pDragPanel.GetCol() + iCol].iID, nTransNum);
                m_TransNum += nTransNum;
            }
        }
	}

	public override bool Update()
    {
        // Order per frame: hold repeats, panel update, display counts, result effect, then slot
        // countdowns.
        SlotUpdate();
        m_pDragPanel.Update( this, false );

        SetItemCount();

		if( m_bEffectPlay )
		{
			if( m_fWaitItemSpawnTime > 0.0f )
			{
				// When the timer runs out, shows the result panel. For E_SCROLL its icon is the
				// recipe's output; for E_EVOLVE it is the item in the network's evolution stone
				// data. Both use the count from the network manager's making data.
				m_fWaitItemSpawnTime -= Time.deltaTime;
				if( m_fWaitItemSpawnTime <= 0.0f )
				{
					m_fWaitItemSpawnTime = 0.0f;
					m_pSynthesisResult.SetActive( true );

					switch( m_eSort )
					{
					case E_SYNTHESIS_SORT.E_SCROLL :
						ItemBase	pItem = DataManager.Instance().GetItemData( m_pNowScroll.iMakeItem );
						if( m_pResultSynthesisIcon != null && pItem != null )
						{
							SetIconUI( m_pNowScroll.iMakeItem, m_pResultSynthesisIcon.gameObject, 0, 0, 0, JCNetworkManager.Instance.m_pMakingHeroesScrollData.m_ItemCount, 1 );
						}
						break;
					case E_SYNTHESIS_SORT.E_EVOLVE :
						ItemBase pStone = DataManager.Instance().GetItemData( JCNetworkManager.Instance.m_pEvolutionStoneData.m_ItemTID );
						if( m_pResultSynthesisIcon != null && pStone != null )
						{
							SetIconUI( pStone.iID, m_pResultSynthesisIcon.gameObject, 0, 0, 0, JCNetworkManager.Instance.m_pEvolutionStoneData.m_ItemCount, 1 );
						}
						break;
					}
				}
			}

			// Once the effect clone reads null, the effect phase ends. The UI comes back, Refresh
			// re-reads the current tab so materials show new inventory counts and the slots are
			// emptied, and the confirm button appears.
			if( m_pCreateEffect == null )
			{
				m_bEffectPlay = false;

				if( m_pAllUi != null)
				{
					m_pAllUi.SetActive( true );

                    if ( m_pNowScroll != null )
                    {
                        Refresh(m_iSelNum);
                    }
				}
				if( m_pConfirmButton != null )
                {
					m_pConfirmButton.gameObject.SetActive( true );
				}
			}
		}

        // Slot countdowns set by Refresh, AddStone and RemoveStone.
        for (int i = 0; i < m_iMaxReqCount; i++)
        {
            if (m_bSubCount[i] > 0)
            {
                --m_bSubCount[i];
                if (m_bSubCount[i] == 0)
                {
                    SetIconUI(m_iSetStones[i], m_pReqButtons[i].gameObject, 0, 0, 0, m_iSetStoneCounts[i], 1);
                    m_pReqButtons[i].gameObject.SetActive(false);
                }
            }
            else if (m_bAddCount[i] > 0)
            {
                --m_bAddCount[i];
                if (m_bAddCount[i] == 0 && m_ReqBackSprites[i] != null)
                {
                    m_ReqBackSprites[i].gameObject.SetActive(false);
                }
            }
        }
		return true;
	}
	public override bool CloseUI()
	{
		// Back is ignored while the effect clone exists.
		if( m_pCreateEffect != null )
		{
			return true;
		}

		// Closes the result view first; a later call closes the screen.
		if( m_pResultCamera != null && m_pResultCamera.activeSelf )
		{
			CloseMakeState( );
			return true;
		}
		
		// Closes this screen and reactivates the screens below it. If character info is open, it
		// restores the top menu, CombineUI and LocationUI. The inventory is refreshed and checks
		// new marks by sort.
		UIManager.Instance().RemoveUI( this.ToString() );

		CharacterInfoUI pCharUI = UIManager.Instance().GetUI("CharacterInfoUI") as CharacterInfoUI;
		if(pCharUI != null )
		{
            AllBGUI pAllBG = UIManager.Instance().GetUI( "ALLBG" ) as AllBGUI;
            if( pAllBG != null )
            {
                pAllBG.SetActiveTopMenu( true );
            }
			pCharUI.SetActive(true);
			pCharUI.RefreshNowChInfo(true);

			CombineUI pCmbUI = UIManager.Instance().GetUI("CombineUI") as CombineUI;
			if (pCmbUI != null)
			{
				pCmbUI.SetActive(true);
				pCmbUI.RefreshNowItem();
			}

			LocationUI pLocationUI = UIManager.Instance().GetUI("LocationUI") as LocationUI;
			if (pLocationUI != null)
			{
				pLocationUI.SetActive(true);
			}
		}

		InvenUI pInven = (InvenUI)UIManager.Instance().GetUI( "InvenUI" );
		if( pInven != null )
		{
			((InvenUI)pInven).SetActive(true);		
			pInven.RefreshSummon( false );
			switch( m_eSort )
			{
			case E_SYNTHESIS_SORT.E_SCROLL :
				((InvenUI)pInven).CheckUpgradeNew( );
				break;
			case E_SYNTHESIS_SORT.E_EVOLVE :
				((InvenUI)pInven).CheckSummonNew( );
				break;
			}
			pInven.SelectSummonSlot( 0 );
		}
	
		return true;
	}

	public void CloseMakeState()
	{
		// Hides the result panel, camera and confirm button, so the next CloseUI closes the whole
		// screen.
		if( m_pSynthesisResult != null )
		{
			m_pSynthesisResult.SetActive( false );
		}

		if( m_pResultCamera != null )
		{
			m_pResultCamera.SetActive( false );
		}

		if( m_pConfirmButton != null )
		{
			m_pConfirmButton.gameObject.SetActive( false );
		}
	}

    public override void OnMouseOver( GameObject gs )
    {
        // Passed to the hold helper as well as the base handler.
        m_pItemSlotPush.OnMouseOver( gs );
        base.OnMouseOver( gs );
    }

    public override void OnPress(GameObject gs)
    {
        // Each press starts a new hold at step 1.
        m_TransNum = 0;

        for (int i = 0; i < m_iMaxReqCount; i++)
        {
            if (m_pReqButtons[i] != null &&
                gs == m_pReqButtons[i].gameObject)
            {
                // Only requirement slots and panel buttons arm the hold. A slot press returns
                // before base.OnPress runs, while a panel press still reaches it.
                m_pItemSlotPush.OnPress(gs);
                return;
            }
        }

        int iCol = -1;
        int iRow = -1;
        m_pDragPanel.GetButtonByGO(gs, out iRow, out iCol);
        if (iCol != -1 && iRow != -1)
        {
            m_pItemSlotPush.OnPress(gs);
        }        

        base.OnPress(gs);
    }
    public override void OnRelease(GameObject gs)
    {
        // Ends the hold and resets the step, so the next hold starts slow again.
        m_pItemSlotPush.OnRelease();
        m_TransNum = 0;
        base.OnRelease(gs);
    }

	public override void OnClick(GameObject gs)
	{
		// All clicks are ignored while the effect clone exists.
		if( m_pCreateEffect != null )
		{
			return;
		}

		if( gs.name == "CloseButton" )
		{
			CloseUI();
		}
		else if( gs.name == "ConfirmButton" )
		{
			CloseMakeState( );
		}
		else if( gs == m_pSynthesis.gameObject )
		{
			string strBoxPopup = string.Empty;
			string strPopup = string.Empty;

			if( GetTotalSetCount() > 0 )
			{
				switch( m_eSort )
				{
				case E_SYNTHESIS_SORT.E_SCROLL :
					// E_SCROLL sends the request only when the total is an exact multiple of
					// iReqCount, passing the slot ID and count arrays. Otherwise the popup gets
					// two numbers: the stones missing to the next multiple and the craft count
					// that would reach. For example, with iReqCount 3 and 7 placed, it gets 2 and
					// 3.
					if( GetTotalSetCount() % m_pNowScroll.iReqCount == 0 )
					{
						JCNetworkManager.Instance.SendMakingHeroesScrollReq( new JCCallbackFunc( OnProduce ), m_pNowScroll.iMakeItem, m_iSetStones, m_iSetStoneCounts );
					}
					else if( GetTotalSetCount() > m_pNowScroll.iReqCount )
					{
						strBoxPopup = DataManager.Instance().GetGameText( "Compose_Scroll_popup01" );
						if( !string.IsNullOrEmpty( strBoxPopup ) )
						{
							strPopup = string.Format( strBoxPopup, m_pNowScroll.iReqCount - GetTotalSetCount( ) % m_pNowScroll.iReqCount, ( GetTotalSetCount( ) / m_pNowScroll.iReqCount ) + 1 );
						}
						UIManager.Instance().OpenPopup( null, null, strPopup, ePopupType.ePopup_Basic, ePopupButtonType.eOK );
					}
					break;
				case E_SYNTHESIS_SORT.E_EVOLVE :
					// For evolution, the popup uses the same two numbers when the total is above
					// iReqCount and not a multiple.
					if( GetTotalSetCount() % m_pNowScroll.iReqCount != 0 && GetTotalSetCount() > m_pNowScroll.iReqCount )
					{
						strBoxPopup = DataManager.Instance().GetGameText( "EvolustionUpgrade_Popup3" );
						if( !string.IsNullOrEmpty( strBoxPopup ) )
						{
							strPopup = string.Format( strBoxPopup, m_pNowScroll.iReqCount - GetTotalSetCount() % m_pNowScroll.iReqCount, ( GetTotalSetCount() / m_pNowScroll.iReqCount ) + 1 );
						}
						UIManager.Instance().OpenPopup( null, null, strPopup, ePopupType.ePopup_Basic, ePopupButtonType.eOK );
					}
					break;
				}
			}
		}
		else
		{
			// A tab click selects that recipe, which also clears the slots.
			for( int i = 0 ; i < 8 ; ++i )
			{
				if( m_pSelButtons[i] != null && gs == m_pSelButtons[i].gameObject )
				{
					Refresh( i );
					return;
				}
			}

            // The hold helper can consume the click, and then neither slot nor panel handling
            // runs.
            if (!m_pItemSlotPush.OnClick(gs))
            {
                return;
            }

			// A plain click on a slot removes one stone.
			for( int i = 0 ; i < m_iMaxReqCount ; ++i )
			{
				if( m_pReqButtons[i] != null && gs == m_pReqButtons[i].gameObject )
				{
					RemoveStone( i );
					return;
				}
			}
			// A plain click on a panel icon selects it and adds one of its material.
			int iCol = -1;
			int iRow = -1;
            m_pDragPanel.GetButtonByGO(gs, out iRow, out iCol);
            if (iCol != -1 && iRow != -1)
            {
                SelectSummonSlot(iRow * m_pDragPanel.GetCol() + iCol);
                AddStone(m_pDataSummonList[iRow * m_pDragPanel.GetCol() + iCol].iID);
            }
		}
	}

    public void SetItemCount()
	{
        // Called every frame to keep the panel labels of occupied slots at owned minus placed.
        for( int i = 0 ; i < m_iMaxReqCount ; ++i )
        {
            if (m_iSetStones[i] != 0)
            {
                SetItemCount(m_iSetStones[i], m_iDisplayCounts[i]);
            }
        }
	}

    public void SetItemCount(int iID, int iDisplayCount)
    {
        // Updates the first material with this ID and stops. Index i maps to panel row i /
        // GetCol() and column i % GetCol(); with 4 columns, index 6 is row 1, column 1.
        for (int i = 0; i < m_pInfoMaterialList.Count; ++i)
        {
            if (m_pInfoMaterialList[i].m_TID != iID)
            {
                continue;
            }

            PanelItemInfo pSumInfo = m_pDragPanel.GetPanel(i / m_pDragPanel.GetCol());
            int colnum = i % m_pDragPanel.GetCol();
            if (pSumInfo != null && pSumInfo.pButtons[colnum] != null)
            {
                UILabel[] pLabels = pSumInfo.pButtons[colnum].gameObject.GetComponentsInChildren<UILabel>(true);
                for (int j = 0; j < pLabels.Length; ++j)
				{
					if( pLabels[j].name == "QuantityLabel" )
					{
						// One item ID shows a bare number; all others get an x prefix.
						if( iID == 2004 )
						{
                            pLabels[j].text = "" + iDisplayCount;
						}
						else
						{
                            pLabels[j].text = "x" + iDisplayCount;
						}
					}
				}
            }
            return;
        }

    }

	public void OnProduce( short sError )
	{
		// Server callback for the craft request. A nonzero error code changes nothing.
		if( sError != 0 )
		{
			return;
		}

		if( m_pAllUi != null)
		{
			m_pAllUi.SetActive( false );
		}

        m_bEffectPlay = true;

		if( m_pResultCamera != null )
		{
			m_pResultCamera.gameObject.SetActive( true );
		}
		if( m_pEffect != null )
		{
			// Clones the effect template under the same parent with its scale and position, and
			// keeps the template unchanged for later crafts.
			GameObject pg = GameObject.Instantiate( m_pEffect ) as GameObject;
			if( pg != null )
			{
				pg.transform.parent = m_pEffect.transform.parent;
				pg.SetActive( true );
				pg.transform.localScale = m_pEffect.transform.localScale;
				pg.transform.localPosition = m_pEffect.transform.localPosition;

				Transform[] pTrans = pg.GetComponentsInChildren<Transform>( true );
				for( int i = 0 ; i < pTrans.Length ; ++i )
				{
					for( int j = 0 ; j < m_iSetStoneCounts.Length ; ++j )
					{
						// Turns on the effect child for each filled slot; the format gives names
						// like item01. For example, slots 1 and 3 holding stones enable item01 and
						// item03.
						if( pTrans[i].name == string.Format( "item{0:00}", j + 1 ) && m_iSetStoneCounts[j] > 0 )
						{	
							pTrans[i].gameObject.SetActive( true );
						}
					}
				}
			}

			m_pCreateEffect = pg;
			// Update shows the result panel after 2.85 seconds and restores the UI once the clone
			// reads null.
			m_fWaitItemSpawnTime = WAITSPAWNTIME;

			SetEnableSynthesisButton( false, false );

			switch( m_eSort )
			{
			case E_SYNTHESIS_SORT.E_SCROLL :
				SoundManager.Instance().PlayEffect( "HERO_SCROLL", false );
				break;
			case E_SYNTHESIS_SORT.E_EVOLVE :
				SoundManager.Instance().PlayEffect( "HERO_EVOLVESTONE", false );
				break;
			}
		}
	}

	public void SelectSummonSlot( int pSlot )
	{
		// Highlights the panel icon at a row-major index; -1 clears the highlight.
		m_pDragPanel.SetSelectSlot( pSlot );
	}

	public int GetTotalSetCount()
	{
		// Sum of placed stones over all slots; AddStone, RemoveStone, OnClick and SetProgress all
		// work from this total.
		int		iCnt = 0;

		for( int i = 0 ; i < m_iMaxReqCount ; ++i )
		{
			iCnt += m_iSetStoneCounts[i];
		}

		return iCnt;
	}
	
	public void SetProgress()
	{
		if( m_pNowScroll == null )
			return;

		if( m_pNowScroll != null )
		{
			// Below the requirement, the bar uses EnhanceBar2 filled to total / iReqCount. At or
			// above it, EnhanceBar3 is filled by the remainder, and exact multiples show full. For
			// example, with iReqCount 3: a total of 2 fills 0.67, 4 fills 0.33, and 6 fills 1.0.
			int iApap = GetTotalSetCount();
			float fPercent = (float)iApap / (float)m_pNowScroll.iReqCount;
			if( iApap < m_pNowScroll.iReqCount )
			{
				m_pProgress.spriteName = "EnhanceBar2";
				fPercent = (float)iApap / (float)m_pNowScroll.iReqCount;
			}
			else
			{
				m_pProgress.spriteName = "EnhanceBar3";
				fPercent = (float)( iApap % m_pNowScroll.iReqCount ) / (float)m_pNowScroll.iReqCount;
				if( fPercent <= 0.0001f )
				{
					fPercent = 1.0f;
				}
			}
			
			if( m_pProgressLabel != null )
			{
				m_pProgressLabel.text =  iApap + "/" + m_pNowScroll.iReqCount;
			}

			if( m_pProgress != null )
			{
				// With no stones the bar is hidden, and the label still reads 0/iReqCount.
				if( iApap == 0 )
				{
					m_pProgress.gameObject.SetActive( false );
				}
				else
				{
					if( !m_pProgress.gameObject.activeSelf )
					{
						m_pProgress.gameObject.SetActive( true );
					}

					if( fPercent <= 0.0f )
					{
						m_pProgress.fillAmount = 0.0f;
						m_pProgress.gameObject.SetActive( false );
					}
					else
					{
						m_pProgress.gameObject.SetActive( true );
						m_pProgress.fillAmount = fPercent;
					}
				}
			}


            if (m_MakeNumLabel != null)
            {
                // Shows the number of complete crafts; for example, 7 stones with iReqCount 3
                // shows 2.
                m_MakeNumLabel.text = string.Format("{0}", iApap / m_pNowScroll.iReqCount);
            }
		}
	}
}
