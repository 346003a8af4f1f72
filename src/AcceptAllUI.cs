/*
 * Shows received rewards in a popup. Queued rewards are revealed one at a time into a scrolling
 * icon grid with a progress gauge, or placed together into one of two fixed slot layouts when one
 * or two rewards arrive with an expected total of one. Callers run Create first to find the child
 * widgets by name, then SetRewardAllCount to set the expected total and the titles. The AddItem
 * overloads then push SendItemData entries into a pending list and show the window. Update drains
 * pending entries into the displayed list, gathering character and equipment IDs that open
 * SummonCharacterUI or SpecialEquipUI. The m_bAceptComplet flag gates the buttons and CloseUI,
 * which refreshes other open windows, removes this window and its sibling reward windows, and
 * fires m_pCall.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class AcceptAllUI : UIBase
{
	/// <summary>
	/// Only whether this is empty matters: SetIconEffect skips its per-icon effect when it is null
	/// or empty, and the effect it plays has a fixed name.
	/// </summary>
	private string m_pEffectName = null;

    private UISprite			m_pGaugeBar = null;
	private UILabel				m_pGaugeLabel = null;
    /// <summary>
    /// Created in SetActive(true) only while VipAccepAlltUI is registered, and destroyed by
    /// SetActive(false) or CloseUI.
    /// </summary>
    protected UI2DEffect        m_pFxRewardVipTitle = null;

	private ListPanelItem		m_pDragPanel = new ListPanelItem();

	/// <summary>
	/// The grid layout (AceptAll) with its Acept/Confirm sub-states, and the one-or-two-slot layout
	/// (AceptConfirm), all located by name in Create.
	/// </summary>
	private Transform			m_pAceptAll = null;
    private Transform			m_pAceptAll_Acept = null;
	private Transform			m_pAceptAll_Confirm = null;
	private Transform			m_pAceptConfirm = null;

	private UIButton			m_pCancleButton = null;

	private Transform			m_pItem1 = null;
	private Transform			m_pItem2 = null;
	private UIButton			m_pItemButton1 = null;
	private UIButton			m_pItemButton2_1 = null;
	private UIButton			m_pItemButton2_2 = null;

	/// <summary>
	/// Counts drained entries whose m_bIncreaseCount is set, so a whole AddItem array advances this
	/// by one; compared against m_iAllItemCount for the gauge and for completion.
	/// </summary>
	private int					m_iNowItemCount = 0;
	private int					m_iAllItemCount = 1;
	/// <summary>
	/// While false, clicks are ignored and CloseUI refuses to close; once true, Update_Panel does
	/// nothing more.
	/// </summary>
	private bool				m_bAceptComplet = false;
	public bool					m_bSummonUI = false;
	/// <summary>
	/// Set true by CloseButton and false by CancelButton; when false at close,
	/// AchievementUI.CancelAllAccept runs as well.
	/// </summary>
	private bool				m_bCloseType = false;
	/// <summary>
	/// Pending entries waiting to be shown; m_lstAllItem holds those already drawn in the grid,
	/// excluding zero-count entries.
	/// </summary>
	private List<SendItemData>	m_lstAddItem = new List<SendItemData>();
	private List<SendItemData>	m_lstAllItem = new List<SendItemData>();

	/// <summary>
	/// Rebuilt on each Update_Panel pass that gets past its guards, then handed to the summon
	/// windows as arrays by the callbacks.
	/// </summary>
	public	List<int>			m_lstSummonChaID = new List<int>();
	public List<bool>			m_lstSummonChaInfo = new List<bool>();
	public	List<int>			m_lstSummonItemID = new List<int>();
    /// <summary>
    /// Non-null only when this object is a PackageResultUI, which switches the panel to five
    /// buttons and skips the gauge logic.
    /// </summary>
    private PackageResultUI		m_pPackageResultUI = null;

	/// <summary>
	/// Keep a summon window from being requested again until its callback has run.
	/// </summary>
	private bool				m_bCallSummonCharacter = false;
	private bool				m_bCallSummonItem = false;

	/// <summary>
	/// Countdown in unscaled seconds between reveals, so the first entry appears 0.1 s after it is
	/// queued.
	/// </summary>
	private float				m_fTimeGap = 0.1f;
    /// <summary>
    /// Set by SetPostReceiveFailed; makes CloseUI show an error popup after closing.
    /// </summary>
    private bool                m_bPostReceiveFailed = false;

    public  PopupCallBack       m_pCall = null;

    /// <summary>
    /// Must run before the other methods, since they use the widgets found here; with no parent it
    /// returns and leaves every reference null.
    /// </summary>
    public override void Create()
	{
		if( m_pParent == null )
		{
			return;
		}

		// The as-cast yields null for a plain AcceptAllUI, which selects the four-button setup and
		// the gauge path.
		m_pPackageResultUI = this as PackageResultUI;

		
		// Passing true includes inactive children, so widgets hidden in the prefab are still
		// found.
		Transform[] pTrans = m_pParent.GetComponentsInChildren<Transform>( true );
		for( int i = 0; i < pTrans.Length; ++i )
		{
			if( pTrans[i].name == "AceptAll" )
			{
                m_pDragPanel.Create(pTrans[i].gameObject);

                if (m_pPackageResultUI == null)
                {
                    m_pDragPanel.SettingIconCnt(4, "ItemCard");
                    m_pDragPanel.SettingButtonCnt(4);
                    m_pDragPanel.SettingButtonInfo(0, "ItemButton1");
                    m_pDragPanel.SettingButtonInfo(1, "ItemButton2");
                    m_pDragPanel.SettingButtonInfo(2, "ItemButton3");
                    m_pDragPanel.SettingButtonInfo(3, "ItemButton4");
                }
                else
                {
                    m_pDragPanel.SettingIconCnt(5, "ItemCard");
                    m_pDragPanel.SettingButtonCnt(5);
                    m_pDragPanel.SettingButtonInfo(0, "ItemButton1");
                    m_pDragPanel.SettingButtonInfo(1, "ItemButton2");
                    m_pDragPanel.SettingButtonInfo(2, "ItemButton3");
                    m_pDragPanel.SettingButtonInfo(3, "ItemButton4");
                    m_pDragPanel.SettingButtonInfo(4, "ItemButton5");
                }
                break;
			}
		}

        UIButton[] pButton = m_pParent.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < pButton.Length; i++)
        {
            if (pButton[i].name == "CancelButton")
            {
                m_pCancleButton = pButton[i];
                break;
            }
        }
        if (m_pCancleButton != null)
        {
            m_pCancleButton.gameObject.SetActive(false);
        }


        // Every layout transform starts hidden; Update_Panel or ViewCancleBotton later shows the
        // one that fits.
        pTrans = m_pParent.GetComponentsInChildren<Transform>( true );
		for( int i = 0; i < pTrans.Length; ++i )
		{
			if( pTrans[i].name == "AceptConfirm" )
			{
				m_pAceptConfirm = pTrans[i];
			}
            else if (pTrans[i].name == "AceptAll")
            {
                m_pAceptAll = pTrans[i];
            }
            else if (pTrans[i].name == "Acept")
            {
                m_pAceptAll_Acept = pTrans[i];
            }
            else if (pTrans[i].name == "Confirm")
            {
                m_pAceptAll_Confirm = pTrans[i];
            }
        }

		if( m_pAceptConfirm != null )
		{
			m_pAceptConfirm.gameObject.SetActive(false);
		}

		if( m_pAceptAll != null )
		{
			m_pAceptAll.gameObject.SetActive(false);
		}

		if( m_pAceptAll_Acept != null )
		{
			m_pAceptAll_Acept.gameObject.SetActive(false);
		}

		if( m_pAceptAll_Confirm != null )
		{
			m_pAceptAll_Confirm.gameObject.SetActive(false);
		}

		UISprite[] pSprite = m_pParent.GetComponentsInChildren<UISprite>( true );
		for( int i = 0; i < pSprite.Length; ++i )
		{
			if( pSprite[i].name == "GaugeBar" )
			{
				m_pGaugeBar = pSprite[i];
				break;
			}
		}
        
        UILabel[] pLabel = m_pParent.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < pLabel.Length; ++i)
        {
            if (pLabel[i].name == "GaugeLabel")
            {
                m_pGaugeLabel = pLabel[i];
                break;
            }
        }

        // Item1 is the single-reward slot and Item2 the two-reward pair, searched only under
        // AceptConfirm; with no break, the last matching button wins.
        pTrans = m_pAceptConfirm.GetComponentsInChildren<Transform>(true);
		for( int i = 0; i < pTrans.Length; ++i )
		{
			if( pTrans[i].name == "Item1" )
			{
				m_pItem1 = pTrans[i];

				UIButton[] pCurButton = m_pItem1.GetComponentsInChildren<UIButton>(true);
				for( int j = 0; j < pCurButton.Length; ++j )
				{
					if( pCurButton[j].name == "ItemButton1" )
					{
						m_pItemButton1 = pCurButton[j];
					}
				}
			}
			else if( pTrans[i].name == "Item2" )
			{
				m_pItem2 = pTrans[i];

				UIButton[] pCurButton = m_pItem2.GetComponentsInChildren<UIButton>(true);
				for( int j = 0; j < pCurButton.Length; ++j )
				{
					if( pCurButton[j].name == "ItemButton1" )
					{
						m_pItemButton2_1 = pCurButton[j];
					}

					if( pCurButton[j].name == "ItemButton2" )
					{
						m_pItemButton2_2 = pCurButton[j];
					}
				}
			}
		}

        // An expected total of 1 is the default, so a caller that skips SetRewardAllCount gets the
        // slot layout for up to two items.
        m_bPostReceiveFailed = false;
        m_iNowItemCount = 0;
		m_iAllItemCount = 1;
		m_bAceptComplet = false;

		base.Create();
	}

	/// <summary>
	/// Updates every label named TitleLabel; a null title leaves the existing text.
	/// </summary>
	public void SetRewardTitle( string pTitleLabel )
	{
		UILabel[] pLabel = m_pParent.GetComponentsInChildren<UILabel>( true );
		for( int i = 0; i < pLabel.Length; ++i )
		{
			if( pLabel[i].name == "TitleLabel" )
			{
				if( pTitleLabel != null )
				{
					pLabel[i].text = pTitleLabel;
				}
			}
		}
	}

	/// <summary>
	/// Resets progress and sets the expected total before items arrive; the window stays hidden
	/// until an AddItem call shows it again.
	/// </summary>
	public void SetRewardAllCount( int iAllItemCount, string pTitleLabel, string pAcceptInfoLabel = null, string pEffectName = null )
	{
		m_iNowItemCount = 0;
		m_iAllItemCount = iAllItemCount;
		m_pEffectName = pEffectName;
		
		UILabel[] pLabel = m_pParent.GetComponentsInChildren<UILabel>( true );
		for( int i = 0; i < pLabel.Length; ++i )
		{
			if( pLabel[i].name == "TitleLabel" )
			{
				if( pTitleLabel != null )
				{
					pLabel[i].text = pTitleLabel;
				}
			}
			else if( pLabel[i].name == "AcceptInfoLabel" )
			{
				if( pAcceptInfoLabel != null )
				{
					pLabel[i].text = pAcceptInfoLabel;
				}
			}
		}

		// Hiding here also destroys any VIP title effect through the SetActive override.
		SetActive(false);
	}

	/// <summary>
	/// Lowers the expected total; reaching zero or below clamps to 0, marks completion and closes.
	/// Example: total 3, RemoveItemCount(3) gives 0, so CloseUI passes its gate.
	/// </summary>
	public void RemoveItemCount( int iCnt )
	{
		m_iAllItemCount -= iCnt;
		if( m_iAllItemCount <= 0 )
		{
			m_iAllItemCount = 0;
			m_bAceptComplet = true;

			CloseUI();
		}
	}

	/// <summary>
	/// Queues every reward as a non-summon entry; only the last one counts toward progress, and an
	/// empty array queues nothing but still shows the window.
	/// </summary>
	public void AddItem( RewardInfo[] pRewardInfo )
	{
		SendItemData pAddItem = null;
		for( int i = 0 ; i < pRewardInfo.Length ; i++ )
		{
			if( i >= pRewardInfo.Length )
			{
				break;
			}

			pAddItem = new SendItemData(pRewardInfo[i], false, false);
			m_lstAddItem.Add(pAddItem);
		}

		// Flagging just the final entry makes the gauge advance by one only after the whole batch
		// has been revealed.
		if( pAddItem != null )
		{
			pAddItem.m_bIncreaseCount = true;
		}

		SetActive(true);
	}

	/// <summary>
	/// Stops at the shorter of the two arrays, pairing each reward with the summon flag at the same
	/// index.
	/// </summary>
	public void AddItem( RewardInfo[] pRewardInfo, bool[] bSummonCharater )
	{
		SendItemData pAddItem = null;
		for( int i = 0 ; i < pRewardInfo.Length ; i++ )
		{
			if( i >= bSummonCharater.Length )
			{
				break;
			}
			pAddItem = new SendItemData(pRewardInfo[i], bSummonCharater[i], false);
			m_lstAddItem.Add(pAddItem);
		}
		
		if( pAddItem != null )
		{
			pAddItem.m_bIncreaseCount = true;
		}

		SetActive(true);
	}

	/// <summary>
	/// A single reward counts toward progress by default.
	/// </summary>
	public void AddItem( RewardInfo pRewardInfo, bool bSummonCharater )
	{
		AddItem( pRewardInfo, bSummonCharater, true );
	}

	public void AddItem( RewardInfo pRewardInfo, bool bSummonCharater, bool bIncreaseCount )
	{
		SendItemData pAddItem = new SendItemData(pRewardInfo, bSummonCharater, bIncreaseCount);
		m_lstAddItem.Add(pAddItem);

		SetActive(true);
	}

	/// <summary>
	/// Marks completion so the buttons respond, and shows the grid layout with its cancel button
	/// instead of the slot layout; Update_Panel stops running from here on.
	/// </summary>
	public void ViewCancleBotton()
	{
		m_bAceptComplet = true;

		if (m_pAceptAll_Acept != null)
        {
            m_pAceptAll_Acept.gameObject.SetActive(true);
        }

		if( m_pCancleButton != null )
		{
			m_pCancleButton.gameObject.SetActive(true);
		}

        if (m_pAceptAll != null)
        {
            m_pAceptAll.gameObject.SetActive(true);
        }

		if( m_pAceptConfirm != null )
		{
			m_pAceptConfirm.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The VIP title effect is created at most once per activation, and only when VipAccepAlltUI
	/// exists; it is placed 0.684 above the parent's local position.
	/// </summary>
	public override void SetActive(bool bActive)
	{
        VipAccepAlltUI      pVipUI = (VipAccepAlltUI)UIManager.Instance().GetUI("VipAccepAlltUI");
        if (pVipUI != null)
        {
            if (bActive == true)
            {
                if (m_pFxRewardVipTitle == null)
                {
                    //타이틀 이펙트
                    m_pFxRewardVipTitle = UIManager.Instance().Create2DEffect("FxRewardVipTitle", true);
                    if (m_pFxRewardVipTitle != null)
                    {
                        UIManager.Instance().SetUI2DEffectPos(m_pFxRewardVipTitle, new Vector3(m_pParent.transform.transform.localPosition.x, m_pParent.transform.localPosition.y + 0.684f, m_pParent.transform.localPosition.z));
                    }
                }
            }
            else
            {
                if (m_pFxRewardVipTitle != null)
                {
                    UIManager.Instance().Destroy2DEffect(m_pFxRewardVipTitle);
                    m_pFxRewardVipTitle = null;
                }
            }
        }

        if (bActive)
        {
            // Plays on every activation, and each AddItem call activates, so every queued batch
            // plays the sound.
            SoundManager.Instance().PlayEffect("RECEIVE_ITEM", false);
        }
        
        base.SetActive(bActive);
	}
    
	/// <summary>
	/// Refreshes the panel, then sets the drag amount to (0, 1) once items exceed two rows.
	/// Example: 4 columns give a limit of 8, so the ninth item snaps the scroll.
	/// </summary>
	private void ResetChatUIPosition()
	{
		m_pDragPanel.Refresh(false);

		int iColCount = m_pDragPanel.GetColCount() * 2;
		if( m_lstAllItem.Count > iColCount )
		{
			UIDraggablePanel[] pPanel = m_pParent.GetComponentsInChildren<UIDraggablePanel>(true);
			if( pPanel != null )
			{
				pPanel[0].SetDragAmount( 0.0f , 1.0f , false );
			}
		}
	}

    /// <summary>
    /// The icon's position from GetUIPos is offset by fixed amounts, converted with
    /// Get2DEffectPosX/Y, and added to the parent's local position.
    /// </summary>
    public void SetIconEffect( GameObject pObj )
    {
		if (string.IsNullOrEmpty(m_pEffectName))
		{
			return;
        }

        UI2DEffect pFxItemGot = UIManager.Instance().Create2DEffect("FxRewardVipAccept", false);
        if (pFxItemGot != null)
        {
            Vector3 vPop = GetUIPos(pObj, "AceptAll");
            UIManager.Instance().SetUI2DEffectPos(pFxItemGot, new Vector3(m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX((int)vPop.x - 640), m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY((int)vPop.y - 360), m_pParent.transform.localPosition.z));
        }
    }

	/// <summary>
	/// Queues a character for the summon window when the entry is flagged as a summon, its count is
	/// at least 999, or its count is a multiple of iStartRare*7. Example: iStartRare 2 gives 14, so
	/// a count of 28 qualifies and 20 does not; the info flag is false only for counts of 999 or
	/// more.
	/// </summary>
	public void SetSummonCha( SendItemData pSendItemData )
	{
		CharacterData pCharacterData = DataManager.Instance().GetItemData(pSendItemData.m_pInfo.m_TID) as CharacterData;
		if( pCharacterData != null )
		{
			if( pSendItemData.m_bSummon == true ||
				pSendItemData.m_pInfo.m_Count >= 999 ||
				pSendItemData.m_pInfo.m_Count % (pCharacterData.iStartRare * 7) == 0 )
			{
				m_lstSummonChaID.Add(pCharacterData.iID);
				
				if( pSendItemData.m_pInfo.m_Count < 999 )
				{
					m_lstSummonChaInfo.Add(true);
				}
				else
				{
					m_lstSummonChaInfo.Add(false);
				}
			}
		}
	}

	public void SetSummonItem( SendItemData pSendItemData )
	{
		ItemEquipData pItemEquipData = DataManager.Instance().GetItemEquipData(pSendItemData.m_pInfo.m_TID);
		if( pItemEquipData != null && pItemEquipData.EquipmentDivision == 1 )	//고급장비임.
		{
			m_lstSummonItemID.Add(pItemEquipData.iID);
		}
	}

	/// <summary>
	/// Panel logic runs before the drag panel's own update so that newly drawn icons are handled in
	/// the same frame.
	/// </summary>
	public override bool Update()
	{
		Update_Panel();
		m_pDragPanel.Update( this, false );

		return base.Update();
	}

	/// <summary>
	/// Does nothing once complete, while a summon window is pending, or when the total is not
	/// positive.
	/// </summary>
	public void Update_Panel()
	{
		if( m_bAceptComplet == true )
		{
			return;
		}

		if( m_bSummonUI == true )
		{
			return;
		}

		if( m_iAllItemCount <= 0 )
		{
			return;
		}

		// Cleared each pass, so in the grid path the lists hold only the entry drained in this
		// pass, and a summon window opens only on a frame when a qualifying entry is drained.
		m_lstSummonChaID.Clear();
		m_lstSummonChaInfo.Clear();
		m_lstSummonItemID.Clear();

		SendItemData pSendItemData = null;
		// Chooses the grid when the total exceeds 1 or more than two items are known. Example:
		// total 1 with three items uses the grid; total 1 with two uses the slots.
		if( m_iAllItemCount > 1 || m_lstAddItem.Count+m_lstAllItem.Count > 2 )
		{
			// Before anything is displayed, switches to the grid layout and hides the cancel
			// button.
			if( m_lstAllItem.Count <= 0 )
			{
				if( m_pCancleButton != null )
				{
					m_pCancleButton.gameObject.SetActive(false);
				}

				if( m_pAceptAll != null )
				{
					m_pAceptAll.gameObject.SetActive(true);
				}

				if( m_pAceptConfirm != null )
				{
					m_pAceptConfirm.gameObject.SetActive(false);
				}
			}

			int iColCount = m_pDragPanel.GetColCount();
			if( m_lstAddItem.Count > 0 )
			{
				m_fTimeGap -= Time.unscaledDeltaTime;
				if( m_fTimeGap <= 0.0f )
				{
                    pSendItemData = m_lstAddItem[0];
					if( pSendItemData.m_pInfo != null )
					{
						// A zero-count entry leaves the queue without being drawn, yet it can
						// still advance m_iNowItemCount.
						if( pSendItemData.m_pInfo.m_Count != 0 )
						{
							m_lstAllItem.Add( m_lstAddItem[0] );
						}
					}

					m_lstAddItem.RemoveAt(0);

					if( pSendItemData.m_bIncreaseCount == true )
					{
						m_iNowItemCount++;
					}

					// All icons are redrawn on each reveal, with index i at row i/cols and column
					// i%cols. Example: with 4 columns, index 5 goes to row 1, column 1.
					m_pDragPanel.ResetUICount( m_lstAllItem.Count, true );
					for( int i = 0; i < m_lstAllItem.Count; i++ )
					{
						
						m_pDragPanel.SetIcon( i/iColCount, i%iColCount, m_lstAllItem[i].m_pInfo.m_TID, 0, 0, 0, m_lstAllItem[i].m_pInfo.m_Count, true, true );
					}

					ResetChatUIPosition();
				
					SetSummonCha( pSendItemData );
					SetSummonItem( pSendItemData );
                    // The effect targets the newest icon, which sits at index Count-1.
                    SetIconEffect(m_pDragPanel.GetItemObject((m_lstAllItem.Count - 1) / iColCount, (m_lstAllItem.Count - 1) % iColCount));
					m_fTimeGap = 0.1f;
				}
			}

            if (m_pPackageResultUI == null)//패키지 보상창은 게이지바가 이효과문제롱 없음.
            {
                if (m_pGaugeBar != null)
                {
                    m_pGaugeBar.type = UIBasicSprite.Type.Filled;
                    m_pGaugeBar.fillDirection = UIBasicSprite.FillDirection.Horizontal;
                    // Full when the total is reached or is zero, hidden with no progress,
                    // otherwise proportional. Example: 2 of 5 fills 0.4.
                    if (m_iAllItemCount == 0 || m_iNowItemCount >= m_iAllItemCount)
                    {
                        m_pGaugeBar.gameObject.SetActive(true);
                        m_pGaugeBar.fillAmount = 1;
                    }
                    else if ((m_iNowItemCount / (float)m_iAllItemCount) <= 0)
                    {
                        m_pGaugeBar.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_pGaugeBar.gameObject.SetActive(true);
                        m_pGaugeBar.fillAmount = m_iNowItemCount / (float)m_iAllItemCount;
                    }

                    m_pGaugeLabel.text = m_iNowItemCount + " / " + m_iAllItemCount;

                }

                if (m_pAceptAll_Acept != null)
                {
                    m_pAceptAll_Acept.gameObject.SetActive(true);
                }

                //빠져나가기.
                if (m_iNowItemCount >= m_iAllItemCount && m_lstAddItem.Count <= 0)
                {
                    m_bAceptComplet = true;

                    if (m_pAceptAll_Confirm != null)
                    {
                        m_pAceptAll_Confirm.gameObject.SetActive(true);
                    }

                    if (m_pAceptAll_Acept != null)
                    {
                        m_pAceptAll_Acept.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                //패키지 보상
                if (m_pAceptAll_Confirm != null)
                {
                    m_pAceptAll_Confirm.gameObject.SetActive(true);

                }

                if (m_pAceptAll_Acept != null)
                {
                    m_pAceptAll_Acept.gameObject.SetActive(false);
                }

                //빠져나가기.
                if (m_iNowItemCount >= m_iAllItemCount && m_lstAddItem.Count <= 0)
                {
                    m_bAceptComplet = true;
                }
            }
		}
		else
		{
			// In the slot path nothing is drained: entries stay in m_lstAddItem and all of them
			// are shown together.
			if( m_lstAddItem.Count + m_lstAllItem.Count > 0 )
			{
				if( m_bAceptComplet == false )
				{
					m_pAceptAll.gameObject.SetActive(false);
					m_pAceptConfirm.gameObject.SetActive(true);
				}

				GameObject[] pupItemButtonArr = new GameObject[2];
				// One pending item uses the Item1 slot; exactly two switch to the Item2 pair.
				if( m_lstAddItem.Count > 0 )
				{
					m_pItem1.gameObject.SetActive(true);
					m_pItem2.gameObject.SetActive(false);
					pupItemButtonArr[0] = m_pItemButton1.gameObject;
				}

				if( m_lstAddItem.Count == 2 )
				{
					m_pItem1.gameObject.SetActive(false);
					m_pItem2.gameObject.SetActive(true);
                    pupItemButtonArr[0] = m_pItemButton2_1.gameObject;
                    pupItemButtonArr[1] = m_pItemButton2_2.gameObject;
                }

				for( int i = 0; i < m_lstAddItem.Count; ++i )
				{
					if( i >= pupItemButtonArr.Length )
					{
						break;
					}

					if( pupItemButtonArr[i] == null )
					{
						continue;
					}

					SetSummonCha( m_lstAddItem[i] );
					SetSummonItem( m_lstAddItem[i] );
					SetIconUI( m_lstAddItem[i].m_pInfo.m_TID, pupItemButtonArr[i], 0, 0, 0, m_lstAddItem[i].m_pInfo.m_Count );
					SetIconTip( m_lstAddItem[i].m_pInfo.m_TID, pupItemButtonArr[i], m_lstAddItem[i].m_pInfo.m_Count, 0.5f );
				}
				
				// The slot layout completes immediately after filling, with no timed reveal.
				m_bAceptComplet = true;
			}
		}

		// Requests the summon window only if it is not already open; m_bSummonUI then halts
		// Update_Panel at its guard.
		if( m_bCallSummonCharacter == false && m_lstSummonChaID.Count > 0 )
		{
			SummonCharacterUI pUI = (SummonCharacterUI)UIManager.Instance().GetUI("SummonCharacterUI");
			if( pUI == null )
			{
				UIManager.Instance().AddUI("SummonCharacterUI", SummonCharacterUI_Callback);
				m_bSummonUI = true;
				m_bCallSummonCharacter = true;
			}
		}
		if( m_bCallSummonItem == false && m_lstSummonItemID.Count > 0 )
		{
			// The result of GetUI is only null-checked here, so the SpecialEquipUI cast applies
			// only when the lookup returns null or a matching type.
			SpecialEquipUI pUI = (SpecialEquipUI)UIManager.Instance().GetUI("SpecialEquipUI");
			if( pUI == null )
			{
				UIManager.Instance().AddUI("SpecialEquipUI", SummonItemUI_Callback);
				m_bSummonUI = true;
				m_bCallSummonItem = true;
			}
		}
	}

	/// <summary>
	/// Hands over the IDs and clears the request flag; m_bSummonUI is not reset here.
	/// </summary>
	public void SummonCharacterUI_Callback( UIBase pUI, int iSel )
	{
		((SummonCharacterUI)pUI).UnitIDSetting( m_lstSummonChaID.ToArray(), m_lstSummonChaInfo.ToArray() );
		m_bCallSummonCharacter = false;
	}

	public void SummonItemUI_Callback( UIBase pUI, int iSel )
	{
        ((SpecialEquipUI)pUI).UnitIDSetting( m_lstSummonItemID.ToArray() );
		m_bCallSummonItem = false;
	}

	/// <summary>
	/// Refuses to close until completion, returning false so the window stays open.
	/// </summary>
	public override bool CloseUI()
	{
        if (m_bAceptComplet == false)
        {
            return false;
        }
		
		// The AchievementUI refresh runs in both cases; only the non-CloseButton path, including
		// RemoveItemCount, first cancels all accepts.
		if( m_bCloseType == true )
		{
			AchievementUI		pAchievementUI = (AchievementUI)UIManager.Instance().GetUI("AchievementUI");
			if( pAchievementUI != null )
			{
				pAchievementUI.CheckUserLevelUp();
				pAchievementUI.CheckTotalNew();
				pAchievementUI.CheckDailyNew();
				pAchievementUI.RefreshList( pAchievementUI.m_AchievementMainType );
				pAchievementUI.m_bWaitServer = false;
			}
		}
		else
		{
			AchievementUI		pAchievementUI = (AchievementUI)UIManager.Instance().GetUI("AchievementUI");
			if( pAchievementUI != null )
			{
				pAchievementUI.CancelAllAccept();

				pAchievementUI.CheckUserLevelUp();
				pAchievementUI.CheckTotalNew();
				pAchievementUI.CheckDailyNew();
				pAchievementUI.RefreshList( pAchievementUI.m_AchievementMainType );
				pAchievementUI.m_bWaitServer = false;
			}
		}

		// The two sibling reward windows are removed alongside this one.
		UIManager.Instance().RemoveUI( "AcceptAllUI" );
        UIManager.Instance().RemoveUI("VipAccepAlltUI");//팝업창: 확인 버튼 없는 간편수령
		UIManager.Instance().RemoveUI("PackageResultUI");//팝업창: 패키지 보상
		LimitedEdition l = UIManager.Instance().GetUI("LimitedEdition") as LimitedEdition;
		if (l != null)
        {
			l.NextItem();
        }

		//골드 패키지 리스트
		PackageShopUI pPackageShopUI = UIManager.Instance().GetUI("PackageShopUI") as PackageShopUI;
		if( pPackageShopUI != null )
		{
			pPackageShopUI.RefleshList();
		}


		if( m_pFxRewardVipTitle != null )
		{
			UIManager.Instance().Destroy2DEffect(m_pFxRewardVipTitle);
			m_pFxRewardVipTitle = null;
		}

		if( m_bAceptComplet == true )
		{
			MailUI Mail_UI = UIManager.Instance().GetUI("MailUI") as MailUI;
			if( Mail_UI != null )
			{
				Mail_UI.SettingServerList();
			}
		}

        if (m_pCall != null)
        {
            m_pCall(true);
        }

        // The failure popup appears after this window and its siblings have been removed.
        if (m_bPostReceiveFailed)
        {
            UIManager.Instance().OpenPopup(null , null, DataManager.Instance().GetGameText( EErrorType.EErrorType_PostReceiveFailed.ToString() ), 
                ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
        }

        return base.CloseUI();
	}

	/// <summary>
	/// Clicks are ignored until completion, so neither button works during the reveal.
	/// </summary>
	public override void OnClick( GameObject gs )
	{
		if( gs == null )
		{
			return;
		}

		if( m_bAceptComplet == false )
		{
			return;
		}

		if( gs.name == "CloseButton" )
		{
            m_bCloseType = true;
            CloseUI();
            if (m_pCall != null)
            {
                m_pCall(true);
            }
		}
		else if( gs.name == "CancelButton" )
		{
			// The mail list is refreshed before closing, and CloseUI refreshes it again.
			MailUI Mail_UI = UIManager.Instance().GetUI("MailUI") as MailUI;
			if( Mail_UI != null )
			{
				Mail_UI.SettingServerList();
			}
            
            m_bCloseType = false;
			CloseUI();
            if (m_pCall != null)
            {
                m_pCall(true);
            }

        }
    }
    /// <summary>
    /// Only records the failure; the popup is shown when the window closes.
    /// </summary>
    public void SetPostReceiveFailed()
    {
        m_bPostReceiveFailed = true;
    }
};
