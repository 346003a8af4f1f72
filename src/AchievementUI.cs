/*
 * Runs an achievement screen with three tabs (total, daily, guild) and handles claiming its
 * rewards. RefreshList joins the achievement table in DataManager with the per-subtype progress
 * arrays in JCNetworkManager, picks the current achievement of each subtype and fills a list panel
 * in two passes: completed rows first, then rows still in progress. The second pass also collects
 * completed achievements into m_pCompleteList for the claim-all batch. Claims go out through
 * SendAchievementReceiveReq with OnAchievementReceive as the callback. Update sends the batch one
 * request at a time, at least half a second apart, and waits for each reply to set
 * m_bAllAcceptNext before sending the next. Rewards gather in m_pRewardReceived and are shown in
 * an AcceptAllUI popup, while the Go buttons close this screen and open lobby screens chosen by
 * subtype.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Screen-level UI object; Create binds its widgets by name under m_pParent, and OnClick,
/// OnActivate and Update react to input and pace the batch claim.
/// </summary>
public class AchievementUI : UIBase
{
    /// <summary>
    /// One row per shown achievement; Create binds it to the "AcheivelPanel" panel and gives each
    /// row one icon slot and one button.
    /// </summary>
    public ListPanelAchievement m_pPanelMission = new ListPanelAchievement();

    /// <summary>
    /// Looked up by name on each list refresh; Update enables it only while m_bIsAcceptMission is
    /// true.
    /// </summary>
    protected UIButton m_pButtonAll = null;
    /// <summary>
    /// The three tab checkboxes are bound by name in Create; the guild one is hidden unless the
    /// player has a guild with a nonzero UID.
    /// </summary>
    protected UICheckbox m_pCheckTotal = null;
    protected UICheckbox m_pCheckDaily = null;
    protected UICheckbox m_pCheckGuild = null;

    protected PopupUI pPopupUIAll = null;
    
    /// <summary>
    /// Reallocated with one slot per row on every list refresh.
    /// </summary>
    protected UITextureInfo[] m_pTexInfo1 = null;
    protected UITextureInfo[] m_pTexInfo2 = null;

    /// <summary>
    /// "New" badges, each switched on by its CheckXxxNew method when at least one current
    /// achievement in that tab is complete.
    /// </summary>
    protected UISprite m_pSpriteTotalNew = null;
    protected UISprite m_pSpriteDailyNew = null;
    protected UISprite m_pSpriteGuildNew = null;

    /// <summary>
    /// Maps a row index to the achievement TID shown in that row, so OnClick can resolve which
    /// achievement a row button belongs to.
    /// </summary>
    protected int[] m_pItemTID = null;

    protected int [] m_iReceivedID = null;

    /// <summary>
    /// Active tab; Create overrides this initial value and starts on Daily.
    /// </summary>
    public EAchievementMainType m_AchievementMainType = EAchievementMainType.EAchievementMainType_Total;

    /// <summary>
    /// Batch claim state: mode is on while a batch runs, and next is true when Update may send the
    /// next request.
    /// </summary>
    protected bool m_bAllAcceptMode = false;
    protected bool m_bAllAcceptNext = false;
    /// <summary>
    /// Set by an error reply or by CancelAllAccept; it makes the reward popup show its cancel
    /// button.
    /// </summary>
    protected bool m_bAllAccentCancel = false;

    /// <summary>
    /// Completed achievements found by the second pass of a list refresh, consumed from the front
    /// by Update during a batch.
    /// </summary>
    protected List<AchievementData> m_pCompleteList = new List<AchievementData>();
    /// <summary>
    /// Time.time of the last batch send; Update waits until more than 0.5 s has passed before
    /// sending again.
    /// </summary>
    protected float m_fAllAcceptTimer = 0f;

    /// <summary>
    /// True when at least one shown row is complete, which enables the claim-all button.
    /// </summary>
    protected bool m_bIsAcceptMission = false;
    /// <summary>
    /// Progress for the active tab, indexed by AchievementSubType; each element carries the current
    /// TID and the count/max for that subtype.
    /// </summary>
    protected ACHIEVEMENT_DATA[] m_pDataList = null;

    AudioSource m_pAudioSource = null;

    /// <summary>
    /// Picks the popup header count: the batch total m_iRewardNumber when true, the running
    /// m_iReceiveCount when false.
    /// </summary>
    protected bool m_bRewardAll = false;
    /// <summary>
    /// Both this and m_iRewardNumber are set to the number of completed entries found on the last
    /// refresh.
    /// </summary>
    protected int m_iCompleteNumber = 0;
    protected int m_iRewardNumber = 0;

    /// <summary>
    /// Number of successful receive replies since the last claim started; single claims and the
    /// tutorial reset or increment it.
    /// </summary>
    protected int m_iReceiveCount = 0;

    /// <summary>
    /// Set when a claim is made on the guild tab; Release then asks GuildUI to refresh its member
    /// info.
    /// </summary>
    public bool m_bGetGuildReward = false;
    /// <summary>
    /// Rewards received but not yet pushed into the popup.
    /// </summary>
    public List<RewardInfo> m_pRewardReceived = new List<RewardInfo>();

    /// <summary>
    /// Popup callback: forwards the selection index to the purchase popup as a PurchaseUIType; it
    /// ignores a null UI or one that is not a PurchaseUI.
    /// </summary>
    public void OnPurchaseUI( UIBase pUI, int iSel )
    {
        if( pUI == null )
        {
            return;
        }

        PurchaseUI pPurchaseUI = pUI as PurchaseUI;

        if( pPurchaseUI == null )
        {
            return;
        }

        pPurchaseUI.RefreshPurchase( (PurchaseUIType)iSel );
    }

    /// <summary>
    /// Network reply for one claim. On error it stops the batch, flags a cancel, clears the server
    /// wait and closes any open popup. On success it appends the received gifts to
    /// m_pRewardReceived and either opens the popup or pushes the rewards into the open one. It
    /// always ends by setting m_bAllAcceptNext so Update can send the next batch request.
    /// </summary>
    public void OnAchievementReceive( short sError )
    {
        AcceptAllUI pUI = UIManager.Instance().GetUI( "AcceptAllUI" ) as AcceptAllUI;

        // Cleared first so a cancel left over from an earlier claim does not carry into this
        // reply.
        m_bAllAccentCancel = false;

        if( sError != 0 )
        {
            m_bAllAcceptMode = false;
            m_bAllAcceptNext = false;
            m_bAllAccentCancel = true;
            m_bWaitServer = false;

            if( pUI != null )
            {
                pUI.ViewCancleBotton();
                pUI.CloseUI();
            }
            return;
        }
        
        // Each gift in the reply becomes one RewardInfo; for example, a reply with two gift
        // entries adds two pending rewards.
        for( int i=0;i<JCNetworkManager.Instance.m_AchievementGiftList.Count;i++ )
        {
            RewardInfo info = new RewardInfo();

            info.m_TID = JCNetworkManager.Instance.m_AchievementGiftList[i].m_ItemTID;
            info.m_Count = JCNetworkManager.Instance.m_AchievementGiftList[i].m_ItemCount;

            m_pRewardReceived.Add( info );
        }
        // Counts successful replies; the popup header shows this number for single claims.
        m_iReceiveCount++;

        if( pUI == null )
        {
            // The popup is created asynchronously, and OnAchievementAcceptAll fills it from
            // m_pRewardReceived, so the pending list is kept here rather than cleared.
            UIManager.Instance().AddUI( "AcceptAllUI", OnAchievementAcceptAll );
        }
        else
        {
            if( ( m_pRewardReceived != null ) || ( m_pRewardReceived.Count > 0 ) )
            {
                pUI.SetActive( true );
            }
            // Only the final item gets bLast = true; with three rewards, indices 0 and 1 pass
            // false and index 2 passes true.
            bool bLast = false;
            for( int i=0;i<m_pRewardReceived.Count;i++ )
            {
                bLast = false;
                if( i == ( m_pRewardReceived.Count - 1 ) )
                {
                    bLast = true;
                }
                pUI.AddItem( m_pRewardReceived[i], false, bLast );
            }
            // Cleared after the rewards are pushed, so the next reply adds only its own gifts.
            m_pRewardReceived.Clear();
        }
        m_bAllAcceptNext = true;
    }

    /// <summary>
    /// Simulates a claim for the tutorial: it queues one fixed reward, rebuilds the tutorial list
    /// without injecting an entry, counts one receive and opens the reward popup if it is not
    /// already open.
    /// </summary>
    public void TutorialAchievementReceive()
    {
        RewardInfo info = new RewardInfo();

        info.m_TID = 1009;
        info.m_Count = 10;

        // Cleared first so the popup shows only this single reward.
        m_pRewardReceived.Clear();

        m_pRewardReceived.Add( info );

        RefreshListTutorial( false );

        m_iReceiveCount++;

        AcceptAllUI pUI = UIManager.Instance().GetUI( "AcceptAllUI" ) as AcceptAllUI;

        if( pUI == null )
        {
            UIManager.Instance().AddUI( "AcceptAllUI", OnAchievementAcceptAll );
        }

        m_bAllAcceptNext = true;
    }

    /// <summary>
    /// Runs when the AcceptAllUI popup is created. It sets the header from the batch total or the
    /// receive count, with the matching game text, then adds every pending reward, marking the last
    /// one.
    /// </summary>
    public void OnAchievementAcceptAll( UIBase pUI, int iSel )
    {
        if( pUI == null )
        {
            return;
        }
        if( m_bRewardAll == true )
        {
            ((AcceptAllUI)pUI).SetRewardAllCount( m_iRewardNumber , DataManager.Instance().GetGameText( "ClaimRewardAll" ), DataManager.Instance().GetGameText( "AcceptRewardInfo" ) );
        }
        else
        {
            ((AcceptAllUI)pUI).SetRewardAllCount( m_iReceiveCount, DataManager.Instance().GetGameText( "ClaimReward" ), DataManager.Instance().GetGameText( "AcceptRewardInfo" ) );
        }
        for( int i=0;i<m_pRewardReceived.Count;i++ )
        {
            bool bLast = false;
            if( i == ( m_pRewardReceived.Count - 1 ) )
            {
                bLast = true;
            }
            ((AcceptAllUI)pUI).AddItem( m_pRewardReceived[i], false, bLast );
        }

        // If a cancel happened before the popup finished opening, the popup shows its cancel
        // button straight away.
        if( m_bAllAccentCancel == true )
        {
            ((AcceptAllUI)pUI).ViewCancleBotton();
        }
    }

    /// <summary>
    /// Stops the batch: Update no longer sends requests, and entries still in m_pCompleteList stay
    /// there until the next refresh clears it.
    /// </summary>
    public void CancelAllAccept()
    {
        m_bAllAccentCancel = true;
        m_bAllAcceptMode = false;
        m_bAllAcceptNext = false;
    }

    /// <summary>
    /// Sets the active tab and checks only its checkbox; values other than the three tabs change
    /// the field but leave the checkboxes alone. It does not reload the list.
    /// </summary>
    public void SetAchievementMainType( EAchievementMainType iType )
    {
        m_AchievementMainType = iType;
        if( iType == EAchievementMainType.EAchievementMainType_Total )
        {
            m_pCheckTotal.isChecked = true;
            m_pCheckDaily.isChecked = false;
            m_pCheckGuild.isChecked = false;
        }
        else if( iType == EAchievementMainType.EAchievementMainType_Daily )
        {
            m_pCheckTotal.isChecked = false;
            m_pCheckDaily.isChecked = true;
            m_pCheckGuild.isChecked = false;
        }
        else if( iType == EAchievementMainType.EAchievementMainType_Guild )
        {
            m_pCheckTotal.isChecked = false;
            m_pCheckDaily.isChecked = false;
            m_pCheckGuild.isChecked = true;            
        }
    }

    /// <summary>
    /// Rebuilds the list for a tab in two phases. Phase one counts rows so the panel and the
    /// parallel arrays can be sized. Phase two fills them in two passes. It also updates the
    /// claim-all state, the count label and the tab's "new" badge. It returns without changes for
    /// an unknown tab or when no progress array exists.
    /// </summary>
    public void RefreshList( EAchievementMainType iType )
    {
        if( iType == EAchievementMainType.EAchievementMainType_Daily )
        {
            m_pDataList = JCNetworkManager.Instance.m_AchievementDaily;
        }
        else if( iType == EAchievementMainType.EAchievementMainType_Total )
        {
            m_pDataList = JCNetworkManager.Instance.m_AchievementTotal;
        }
        else if( iType == EAchievementMainType.EAchievementMainType_Guild )
        {
            m_pDataList = JCNetworkManager.Instance.m_AchievementGuild;
        }
        else
        {
            return;
        }

        if( m_pDataList == null )
        {
            return;
        }

        int nowSubType = -1;
        bool checkSub = false;
        int iCount = 0;
        int iCompleteArea = 0;
        // The same filters appear again in phase two, so the count here matches the rows filled
        // unless an entry is dropped there for a nonpositive max.
        foreach( int x in DataManager.Instance().m_AchievementDic.Keys )
        {
            AchievementData info = (AchievementData)DataManager.Instance().m_AchievementDic[ x ];

            if( info == null )
            {
                continue;
            }

            if( info.AchievementMainType != (int)iType )
            {
                continue;
            }
            
            if( info.UserLevel > JCNetworkManager.Instance.GetLV())
            {
                continue;
            }
            
            // TID 0 entries and disabled entries never produce a row.
            if( info.TID == 0 || info.m_bDisable == true )
            {
                continue;
            }

            if( iType == EAchievementMainType.EAchievementMainType_Daily )
            {
                // WDay is indexed by DayOfWeek (Sunday is 0, Saturday is 6); a zero there hides
                // that daily achievement today.
                if( info.WDay[(int)System.DateTime.Now.DayOfWeek] == 0)
                {
                    continue;
                }
            }

            // Subtype 3 entries appear only when GetStageScore(4) is nonzero.
            if( info.AchievementSubType == 3 )
            {
                if( JCNetworkManager.Instance.GetStageScore( 4 ) == 0 )
                {
                    continue;
                }
            }

            // checkSub resets only when the subtype differs from the previous qualifying entry, so
            // at most one row is counted per run of consecutive same-subtype entries in dictionary
            // order.
            if( nowSubType != info.AchievementSubType )
            {
                checkSub = false;
                nowSubType = info.AchievementSubType;
            }
            // An entry counts only if it is the subtype's current achievement; for example, if
            // m_pDataList[2].m_CurrentTID equals this entry's TID, it becomes subtype 2's row.
            if( ( checkSub == false ) && ( m_pDataList[info.AchievementSubType].m_CurrentTID == info.TID ) )
            {
                checkSub = true;
                iCount++;
            }
        }

        // The panel is sized to the phase-one count before any row is filled.
        m_pPanelMission.Update( this, false );
        m_pPanelMission.ResetUICount( iCount, false );

        m_pTexInfo1 = new UITextureInfo[ iCount ];
        m_pTexInfo2 = new UITextureInfo[ iCount ];
        
        m_pItemTID = new int[ iCount ];
        nowSubType = -1;
        checkSub = false;

        m_bIsAcceptMission = false;
        m_pCompleteList.Clear();

        iCount = 0;
        iCompleteArea = 0;
        // Pass 0 places completed rows at the top. Pass 1 adds in-progress rows after them and
        // records the completed ones in m_pCompleteList. Example: subtype A at 5/5 and subtype B
        // at 3/10 give row 0 = A, then row 1 = B, with A in the complete list and the label
        // reading "1/2".
        for( int iComplete=0;iComplete<2;iComplete++ )
        {
            foreach( int x in DataManager.Instance().m_AchievementDic.Keys )
            {

                AchievementData info = (AchievementData)DataManager.Instance().m_AchievementDic[ x ];
                
                
                if( info == null )
                {
                    continue;
                }
                
                if( info.AchievementMainType != (int)iType )
                {
                    continue;
                }
                
                if( info.UserLevel > JCNetworkManager.Instance.GetLV())
                {
                    continue;
                }
                
                if( info.m_bDisable == true )
                {
                    continue;
                }

                if( iType == EAchievementMainType.EAchievementMainType_Daily )
                {
                    if( info.WDay[(int)System.DateTime.Now.DayOfWeek] == 0)
                    {
                        continue;
                    }
                }

                if( info.AchievementSubType == 3 )
                {
                    if( JCNetworkManager.Instance.GetStageScore( 4 ) == 0 )
                    {
                        continue;
                    }
                }

                if( nowSubType != info.AchievementSubType )
                {
                    checkSub = false;
                    nowSubType = info.AchievementSubType;
                }
                if( ( checkSub == false ) && ( m_pDataList[info.AchievementSubType].m_CurrentTID == info.TID ) && ( info.TID > 0 ) )
                {

                    // Server count and max are the defaults; the table's
                    // iShowCurrentValue/iShowMaxValue replace them when the current TID has a
                    // table entry.
                    long iCurrentCount = m_pDataList[info.AchievementSubType].m_CurrentCount;
                    long iCurrentMax = m_pDataList[info.AchievementSubType].m_CurrentMax;
                    AchievementData pAchievementData = DataManager.Instance().GetAchievementData( m_pDataList[info.AchievementSubType].m_CurrentTID );
                    if(pAchievementData != null)
                    {
                        iCurrentCount = pAchievementData.iShowCurrentValue;
                        iCurrentMax = pAchievementData.iShowMaxValue;
                    }

                    // A zero or negative max gives the entry no row in either pass.
                    if( iCurrentMax <= 0 )
                    {
                        continue;
                    }

                    if( ( iComplete == 0 ) && ( iCurrentCount < iCurrentMax ) )
                    {
                        continue;
                    }

                    // The second pass does not redraw completed rows, because pass 0 already
                    // placed them; here it only collects them for the batch and counts them for
                    // the label.
                    if( ( iComplete == 1 ) && ( iCurrentCount >= iCurrentMax ) )
                    {
                        m_pCompleteList.Add( info );
                        iCompleteArea++;
                        continue;
                    }

                    // Only pass 0 reaches this point with a completed entry, so only completed
                    // rows raise m_bIsAcceptMission.
                    if(iCurrentCount >= iCurrentMax)
                    {
                        m_bIsAcceptMission = true;
                    }
                    m_pPanelMission.SetIcon( iCount, 0, info.ItemTID1, 0, 0, 0, info.ItemCount1 );
                    
                    float fBarWidth = 0f;
                    
                    // Progress is clamped for display; a value of 12/10 is shown as 10/10.
                    if(iCurrentCount >= iCurrentMax)
                    {
                        iCurrentCount = iCurrentMax;
                    }
                    
                    if(iCurrentMax > 0)
                    {
                        fBarWidth = iCurrentCount * 426 / iCurrentMax;
                    }
                    // The final false marks normal mode; the tutorial list passes true here.
                    m_pPanelMission.SetInfo( iCount, info, m_AchievementMainType, iCurrentCount, iCurrentMax, false );
                    
                    // Stores the TID at the same index as the panel row so clicks can map back to
                    // it.
                    m_pItemTID[iCount] = info.TID;
                    
                    iCount++;
                    checkSub = true;
                }
            }
        }

        m_pPanelMission.Refresh( true );
        
        // The claim-all button is found by name on every refresh, and the first match wins.
        UIButton[] pButtons = m_pParent.GetComponentsInChildren<UIButton>( true );
        
        for( int i=0;i<pButtons.Length;i++ )
        {
            if( pButtons[i].name == "AllAcept" )
            {
                m_pButtonAll = pButtons[i];
                break;
            }
        }
        

        UILabel[] pLabels = m_pParent.GetComponentsInChildren<UILabel>( true );
        
        for( int i=0;i<pLabels.Length;i++ )
        {
            if( pLabels[i].name == "AcheiveCountLabel" )
            {
                // The label shows completed entries over total rows, for example "2/5".
                pLabels[i].text = iCompleteArea + "/" + iCount;
            }
        }
        m_iCompleteNumber = iCompleteArea;
        m_iRewardNumber = iCompleteArea;

        // Only the active tab's badge is recalculated here.
        if( iType == EAchievementMainType.EAchievementMainType_Daily )
        {
            CheckDailyNew();
        }
        else if( iType == EAchievementMainType.EAchievementMainType_Total )
        {
            CheckTotalNew();
        }
        else if( iType == EAchievementMainType.EAchievementMainType_Guild )
        {
            CheckGuildNew();
        }
    }

    /// <summary>
    /// Tutorial version of RefreshList for the total tab. It shows at most iSizeAchievement rows,
    /// applies no disabled filter, and in phase two does not skip entries with a nonpositive max.
    /// When bAddAchievement is true, it first injects a completed progress entry for a fixed TID
    /// into subtype 0 of the total progress array.
    /// </summary>
    public void RefreshListTutorial( bool bAddAchievement )
    {
        int iSizeAchievement = 11;

        m_AchievementMainType = EAchievementMainType.EAchievementMainType_Total;

        if( bAddAchievement )
        {
            // ACHIEVEMENT_DATA is declared without new and assigned field by field, which C#
            // allows only for a struct, so the values are copied into the array slot by Set.
            ACHIEVEMENT_DATA pAchievementData;
            pAchievementData.m_CurrentTID = 1319;
            pAchievementData.m_MainType = 1;
            pAchievementData.m_CurrentCount = 1;
            pAchievementData.m_CurrentMax = 1;
            pAchievementData.m_SubType = 0;
            pAchievementData.m_TotalValue = 0;

            AchievementData pAchievementDataM = DataManager.Instance().GetAchievementData(pAchievementData.m_CurrentTID);
            if(pAchievementDataM != null)
            {
                // Display values are forced to 1/1 and the entry is re-enabled, so the injected
                // achievement shows as complete in the list.
                pAchievementDataM.iShowCurrentValue = (int)pAchievementData.m_CurrentCount;
                pAchievementDataM.iShowMaxValue = (int)pAchievementData.m_CurrentMax;
                pAchievementDataM.m_bDisable = false;
            }

            JCNetworkManager.Instance.m_AchievementTotal[ pAchievementData.m_SubType ].Set( pAchievementData );
        }
        m_pDataList = JCNetworkManager.Instance.m_AchievementTotal;

        int nowSubType = -1;
        bool checkSub = false;
        int iCount = 0;
        int iCompleteArea = 0;
        foreach( int x in DataManager.Instance().m_AchievementDic.Keys )
        {
            AchievementData info = (AchievementData)DataManager.Instance().m_AchievementDic[ x ];
            
            if( info == null )
            {
                continue;
            }
            
            // m_AchievementMainType was set to Total above, so only total-tab entries pass here.
            if( info.AchievementMainType != (int)m_AchievementMainType )
            {
                continue;
            }
            
            if( info.UserLevel > JCNetworkManager.Instance.GetLV())
            {
                continue;
            }
            
            if( info.TID == 0 )
            {
                continue;
            }

            if( info.AchievementMainType == (int)EAchievementMainType.EAchievementMainType_Daily )
            {
                if( info.WDay[(int)System.DateTime.Now.DayOfWeek] == 0)
                {
                    continue;
                }
            }

            if( info.AchievementSubType == 3 )
            {
                if( JCNetworkManager.Instance.GetStageScore( 4 ) == 0 )
                {
                    continue;
                }
            }

            if( nowSubType != info.AchievementSubType )
            {
                checkSub = false;
                nowSubType = info.AchievementSubType;
            }
            if( ( checkSub == false ) && ( m_pDataList[info.AchievementSubType].m_CurrentTID == info.TID ) )
            {
                checkSub = true;
                iCount++;
            }

            // Counting stops once the cap is reached, so the panel never gets more than
            // iSizeAchievement rows.
            if( iCount >= iSizeAchievement )
            {
                break;
            }
        }
        
        m_pPanelMission.Update( this, false );
        m_pPanelMission.ResetUICount( iCount, false );
        
        m_pTexInfo1 = new UITextureInfo[ iCount ];
        m_pTexInfo2 = new UITextureInfo[ iCount ];
        
        m_pItemTID = new int[ iCount ];
        
        nowSubType = -1;
        checkSub = false;
        m_bIsAcceptMission = false;
        m_pCompleteList.Clear();        

        
        iCount = 0;
        iCompleteArea = 0;
        for( int iComplete=0;iComplete<2;iComplete++ )
        {
            foreach( int x in DataManager.Instance().m_AchievementDic.Keys )
            {
                // The same cap bounds the fill passes, so m_pItemTID is never indexed past the
                // size counted above.
                if( iCount >= iSizeAchievement )
                {
                    break;
                }

                AchievementData info = (AchievementData)DataManager.Instance().m_AchievementDic[ x ];


                if( info == null )
                {
                    continue;
                }

                if( info.AchievementMainType != (int)m_AchievementMainType )
                {
                    continue;
                }

                if( info.UserLevel > JCNetworkManager.Instance.GetLV())
                {
                    continue;
                }

                if( info.AchievementSubType == 3 )
                {
                    if( JCNetworkManager.Instance.GetStageScore( 4 ) == 0 )
                    {
                        continue;
                    }
                }

                if( nowSubType != info.AchievementSubType )
                {
                    checkSub = false;
                    nowSubType = info.AchievementSubType;
                }
                if( ( checkSub == false ) && ( m_pDataList[info.AchievementSubType].m_CurrentTID == info.TID ) && ( info.TID > 0 ) )
                {
                    long iCurrentCount = m_pDataList[info.AchievementSubType].m_CurrentCount;
                    long iCurrentMax = m_pDataList[info.AchievementSubType].m_CurrentMax;
                    AchievementData pAchievementData = DataManager.Instance().GetAchievementData( m_pDataList[info.AchievementSubType].m_CurrentTID );
                    if(pAchievementData != null)
                    {
                        iCurrentCount = pAchievementData.iShowCurrentValue;
                        iCurrentMax = pAchievementData.iShowMaxValue;
                    }

                    // Without a max check here, an entry with 0/0 counts as complete (0 >= 0):
                    // pass 0 shows it and it raises m_bIsAcceptMission.
                    if( ( iComplete == 0 ) && ( iCurrentCount < iCurrentMax ) )
                    {
                        continue;
                    }

                    if( ( iComplete == 1 ) && ( iCurrentCount >= iCurrentMax ) )
                    {
                        m_pCompleteList.Add( info );
                        iCompleteArea++;
                        continue;
                    }
                    if(iCurrentCount >= iCurrentMax)
                    {
                        m_bIsAcceptMission = true;
                    }
                    
                    m_pPanelMission.SetIcon( iCount, 0, info.ItemTID1, 0, 0, 0, info.ItemCount1 );
                    
                    float fBarWidth = 0f;
                    
                    if(iCurrentCount >= iCurrentMax)
                    {
                        iCurrentCount = iCurrentMax;
                    }
                    
                    if(iCurrentMax > 0)
                    {
                        fBarWidth = iCurrentCount * 426 / iCurrentMax;
                    }
                    
                    // The final true selects tutorial mode for the row.
                    m_pPanelMission.SetInfo( iCount, info, m_AchievementMainType, iCurrentCount, iCurrentMax, true );
                    
                    m_pItemTID[iCount] = info.TID;
                    
                    iCount++;
                    checkSub = true;
                }
            }
        }
        
        m_pPanelMission.Refresh( true );
        
        UIButton[] pButtons = m_pParent.GetComponentsInChildren<UIButton>( true );
        
        for( int i=0;i<pButtons.Length;i++ )
        {
            if( pButtons[i].name == "AllAcept" )
            {
                m_pButtonAll = pButtons[i];
                break;
            }
        }
        
        
        UILabel[] pLabels = m_pParent.GetComponentsInChildren<UILabel>( true );
        
        for( int i=0;i<pLabels.Length;i++ )
        {
            if( pLabels[i].name == "AcheiveCountLabel" )
            {
                pLabels[i].text = iCompleteArea + "/" + iCount;
            }
        }
        m_iCompleteNumber = iCompleteArea;
        m_iRewardNumber = iCompleteArea;
    }

    /// <summary>
    /// Opens the level-up popup when the player's level is above UserLevelUpUI.m_nDefaultLevel, an
    /// exp row exists for that level and no popup is open yet. It does nothing while the tutorial
    /// is visible or a batch claim runs.
    /// </summary>
    public void CheckUserLevelUp()
    {
        if( TutorialManager.IsVisible() || m_bAllAcceptMode )
        {
            return;
        }    

        if( UserLevelUpUI.m_nDefaultLevel < JCNetworkManager.Instance.GetLV() )
        {
            UserExpData pData = DataManager.Instance().GetUserExpData( JCNetworkManager.Instance.GetLV() );
            
            if( pData != null )
            {
                UserLevelUpUI pUI = (UserLevelUpUI)UIManager.Instance().GetUI( "UserLevelUpUI" );
                
                if( pUI == null )
                {
                    UIManager.Instance().AddUI( "UserLevelUpUI" );
                }
            }
        }
    }

    /// <summary>
    /// Hides the total-tab badge, then shows it and stops at the first current total achievement
    /// whose raw server count has reached its max. Unlike the list, it uses server values, not the
    /// table's display values, and applies no disabled or stage-score filter.
    /// </summary>
    public void CheckTotalNew()
    {
        ACHIEVEMENT_DATA[] pData = JCNetworkManager.Instance.m_AchievementTotal;

        m_pSpriteTotalNew.gameObject.SetActive( false );

        foreach( AchievementData info in DataManager.Instance().m_AchievementDic.Values )
        {
            if( info == null )
            {
                continue;
            }
            
            if( info.AchievementMainType != 1 )
            {
                continue;
            }
            
            if( info.UserLevel > JCNetworkManager.Instance.GetLV())
            {
                continue;
            }
            
            if( info.TID == 0 )
            {
                continue;
            }
            
            // The progress array is indexed by the entry's subtype, so only the subtype's current
            // achievement is checked.
            if( pData[info.AchievementSubType].m_CurrentTID != info.TID )
            {
                continue;
            }

            long iCurrentCount = pData[info.AchievementSubType].m_CurrentCount;
            long iCurrentMax = pData[info.AchievementSubType].m_CurrentMax;
            if( iCurrentCount < iCurrentMax )
            {
                continue;
            }
            
            m_pSpriteTotalNew.gameObject.SetActive( true );
            return;
        }
    }

    /// <summary>
    /// Same check as the total badge, applied to the daily tab and its progress array, with the
    /// added rule that the achievement must be scheduled for today in WDay.
    /// </summary>
    public void CheckDailyNew()
    {
        ACHIEVEMENT_DATA[] pData = JCNetworkManager.Instance.m_AchievementDaily;

        m_pSpriteDailyNew.gameObject.SetActive( false );

        foreach( AchievementData info in DataManager.Instance().m_AchievementDic.Values )
        {
            if( info == null )
            {
                continue;
            }
            
            if( info.AchievementMainType != (int)EAchievementMainType.EAchievementMainType_Daily )
            {
                continue;
            }
            
            if( info.UserLevel > JCNetworkManager.Instance.GetLV())
            {
                continue;
            }
            
            if( info.TID == 0 )
            {
                continue;
            }
            
            if( pData[info.AchievementSubType].m_CurrentTID != info.TID )
            {
                continue;
            }
            
            if( info.WDay[(int)System.DateTime.Now.DayOfWeek] == 0)
            {
                continue;
            }

            long iCurrentCount = pData[info.AchievementSubType].m_CurrentCount;
            long iCurrentMax = pData[info.AchievementSubType].m_CurrentMax;
            if( iCurrentCount < iCurrentMax )
            {
                continue;
            }
            
            m_pSpriteDailyNew.gameObject.SetActive( true );
            return;
        }
    }

    /// <summary>
    /// Same check as the total badge, applied to the guild progress array.
    /// </summary>
    public void CheckGuildNew()
    {
        ACHIEVEMENT_DATA[] pData = JCNetworkManager.Instance.m_AchievementGuild;

        m_pSpriteGuildNew.gameObject.SetActive( false );

        foreach( AchievementData info in DataManager.Instance().m_AchievementDic.Values )
        {
            if( info == null )
            {
                continue;
            }
            
            if( info.AchievementMainType != 3 )
            {
                continue;
            }
            
            if( info.UserLevel > JCNetworkManager.Instance.GetLV())
            {
                continue;
            }
            
            if( info.TID == 0 )
            {
                continue;
            }
            
            if( pData[info.AchievementSubType].m_CurrentTID != info.TID )
            {
                continue;
            }

            long iCurrentCount = pData[info.AchievementSubType].m_CurrentCount;
            long iCurrentMax = pData[info.AchievementSubType].m_CurrentMax;
            if( iCurrentCount < iCurrentMax )
            {
                continue;
            }
            
            m_pSpriteGuildNew.gameObject.SetActive( true );
            return;
        }
    }

    /// <summary>
    /// Reports whether a daily mission's destination is available now. Some subtypes are always
    /// available, others depend on the lobby's "new" checks, having friends or having equipped
    /// items. Any other subtype returns false, and so does every subtype when LobbyUI is not open.
    /// </summary>
    public bool IsGoDaily( int iType )
    {
        ACHIEVEMENT_DATA[] pData = JCNetworkManager.Instance.m_AchievementDaily;
        LobbyUI pUILobby = (LobbyUI)UIManager.Instance().GetUI( "LobbyUI" );

        if( pUILobby == null )
        {
            return false;
        }
        
        switch( iType )
        {               
            case (int)EAchievementSubType.EAchievementSubType_StagePlay:
            {
                return true;
            }      
            //일일미션 강의 보스 처치
            case (int)EAchievementSubType.EAchievementSubType_StageBossKill:
            {
                return true;
            }
            //일일미션 나만의 공간 랜덤 보딕스 생성
            case (int)EAchievementSubType.EAchievementSubType_RandomBox:
            {
                if( pUILobby.IsCheckGotchaNew() )
                {
                    return true;
                }
                break;
            }
            case (int)EAchievementSubType.EAchievementSubType_ArenaPlay:
            {
                if( pUILobby.IsCheckArenaNew() )
                {
                    return true;
                }
                
                break;
            }
            case (int)EAchievementSubType.EAchievementSubType_WorldArenaPlay:
            {
                if( pUILobby.IsCheckWorldArenaNew() )
                {
                    return true;
                }
                break;
            }
            //일일미션 필드보스 정찰
            case (int)EAchievementSubType.EAchievementSubType_DungeonPlay:
            {
                if( pUILobby.IsCheckDungeonNew() )
                {
                    return true;
                }
                break;
            }
            //일일미션 무간마계 정찰
            case (int)EAchievementSubType.EAchievementSubType_DailyDungeonPlay:
            {
                if( pUILobby.IsCheckDailyDungeonNew() )
                {
                    return true;
                }
                break;
            }
            //일일미션 요정선발 대회 플레이
            case (int)EAchievementSubType.EAchievementSubType_ConquestPlay:
            {
                return true;
            }
            //일일미션 보스 전투 참가
            case (int)EAchievementSubType.EAchievementSubType_RaidPlay:
            {
                if( pUILobby.IsCheckRaidNew( true ) )
                {
                    return true;
                }
                break;
            }
            //일일미션 상점 게임머니 구입
            case (int)EAchievementSubType.EAchievementSubType_RechargeGamePoint:
            {
                return true;
            }
            //일일미션 스킬 강화
            case (int)EAchievementSubType.EAchievementSubType_SkillUpgrade:
            {
                return true;
            }
            //일일미션 가정방문 전송하기
            case (int)EAchievementSubType.EAchievementSubType_FriendGive:
            {
                // Both friend subtypes need at least one friend in the friend list.
                if( JCNetworkManager.Instance.m_FriendManager.m_MyFriends.Count > 0 )
                {
                    return true;
                }
                break;
            }
            //일일미션 가정방문 도움받기
            case (int)EAchievementSubType.EAchievementSubType_FriendHelp:
            {
                if( JCNetworkManager.Instance.m_FriendManager.m_MyFriends.Count > 0 )
                {
                    return true;
                }
                break;
            }
            //일일미션 장비 강화
            case (int)EAchievementSubType.EAchievementSubType_EquipmentUpgrade:
            {
                // Needs at least one equipped item.
                if( JCNetworkManager.Instance.GetEquipItemCount() > 0 )
                {
                    return true;
                }
                break;
            }
        }        
        return false;
    }


    /// <summary>
    /// Builds the screen after base.Create. It binds the list panel, tab checkboxes, badges and the
    /// Google achievements button by name, then opens on the daily tab and refreshes every badge.
    /// Last, it opens AchievementSelUI if IsSetView allows it, the lobby is active and the popup is
    /// not already open. Nothing is bound when m_pParent is null.
    /// </summary>
    public override void Create()
    {
        base.Create();
        
        if( m_pParent == null )
        {
            return;
        }

        UIPanel[] pPanels = m_pParent.GetComponentsInChildren<UIPanel>( true );

        for( int i=0;i<pPanels.Length;i++ )
        {
            if( pPanels[i].name == "AcheivelPanel" )
            {
                m_pPanelMission.Create( pPanels[i].gameObject );
                m_pPanelMission.SettingIconCnt( 1, "ItemCard" );
                m_pPanelMission.SettingButtonCnt( 1 );
                m_pPanelMission.SettingButtonInfo( 0, "ItemButton1" );
            }
        }

        UICheckbox[] pCheck = m_pParent.GetComponentsInChildren<UICheckbox>( true );

        for( int i=0;i<pCheck.Length;i++ )
        {
            if( pCheck[i].name == "SortNormal" )
            {
                m_pCheckTotal = pCheck[i];
            }
            else if( pCheck[i].name == "SortMission" )
            {
                m_pCheckDaily = pCheck[i];
            }
            else if( pCheck[i].name == "SortGuild" )
            {
                m_pCheckGuild = pCheck[i];
                // The guild tab is visible only for a player in a guild with a nonzero UID.
                if( JCNetworkManager.Instance.m_pMyGuild != null && JCNetworkManager.Instance.m_pMyGuild.m_GuildUID != 0 )
                {
                    m_pCheckGuild.gameObject.SetActive( true );
                }
                else
                {
                    m_pCheckGuild.gameObject.SetActive( false );
                }
            }

        }

        UISprite[] pSprite = m_pParent.GetComponentsInChildren<UISprite>( true );

        for( int i=0;i<pSprite.Length;i++ )
        {
            if( pSprite[i].name == "NormalNew" )
            {
                m_pSpriteTotalNew = pSprite[i];
            }
            else if( pSprite[i].name == "MissionNew" )
            {
                m_pSpriteDailyNew = pSprite[i];
            }
            else if( pSprite[i].name == "GuildNew" )
            {
                m_pSpriteGuildNew = pSprite[i];
            }
        }

        UIButton[] buttons = m_pParent.GetComponentsInChildren<UIButton>( true );

        for( int i=0;i<buttons.Length;i++ )
        {
            if( buttons[i].name == "GAcheiveButton" )
            {
                buttons[i].gameObject.SetActive( true );
            }
        }

        // Daily is forced as the first tab; RefreshList already updates the daily badge, and the
        // total and guild badges are updated right after it.
        m_AchievementMainType = EAchievementMainType.EAchievementMainType_Daily;
        m_bIsAcceptMission = false;
        RefreshList( m_AchievementMainType );
        CheckDailyNew();
        CheckTotalNew();
        CheckGuildNew();

        LobbyUI pLobbyUI = UIManager.Instance().GetUI( "LobbyUI" ) as LobbyUI;
        if( IsSetView("AchievementSelUI") && ( pLobbyUI != null ) && ( pLobbyUI.GetActive() == true ) )
        {
            AchievementSelUI pFadePopup = UIManager.Instance().GetUI( "AchievementSelUI" ) as AchievementSelUI;
            if( pFadePopup == null )
            {
                UIManager.Instance().AddUI( "AchievementSelUI", UICallback_AchievementSelUI );
            }
        }
    }
    
    /// <summary>
    /// Closing callback for AchievementSelUI: hides the popup and resets the UI fade on its parent.
    /// </summary>
    private void UICallback_AchievementSelUI( UIBase pUi, int iSel )
    {
        AchievementSelUI pFadePopup = pUi as AchievementSelUI;
        if( pFadePopup != null )
        {
            pFadePopup.SetActive( false );

            UIManager.Instance().ResetUIFade( pFadePopup.GetParentUI() );
        }
    }

    /// <summary>
    /// Handles tab switches; it is ignored while a server reply is pending. Leaving the total tab
    /// for daily calls SaveHaveList with TOTALMISSION, and leaving daily for total calls it with
    /// DAILYMISSION. Every switch, including a re-click of the current tab, reloads the list.
    /// </summary>
    public override void OnActivate( GameObject gs )
    {
        if( m_bWaitServer == true)
        {
            return;
        }

        if( gs == null )
        {
            return;
        }

        if( gs.name == "SortMission" )
        {
            if( m_AchievementMainType == EAchievementMainType.EAchievementMainType_Total )
            {
                DataManager.Instance().SaveHaveList( SaveHaveListType.TOTALMISSION );
            }
            m_AchievementMainType = EAchievementMainType.EAchievementMainType_Daily;
            RefreshList( m_AchievementMainType );
        }
        else if( gs.name == "SortNormal" )
        {
            if( m_AchievementMainType == EAchievementMainType.EAchievementMainType_Daily )
            {
                DataManager.Instance().SaveHaveList( SaveHaveListType.DAILYMISSION );
            }
            m_AchievementMainType = EAchievementMainType.EAchievementMainType_Total;
            RefreshList( m_AchievementMainType );
        }
        else if( gs.name == "SortGuild" )
        {
            m_AchievementMainType = EAchievementMainType.EAchievementMainType_Guild;
            RefreshList( m_AchievementMainType );
        }

        base.OnActivate( gs );
    }

    /// <summary>
    /// Turning batch mode off first means no further claim requests are sent after the screen is
    /// removed.
    /// </summary>
    public override bool CloseUI()
    {
        m_bAllAcceptMode = false;
        UIManager.Instance().RemoveUI( "AchievementUI" );
        return true;
    }

    /// <summary>
    /// Routes button clicks. It is ignored while a server reply is pending or while the level-up
    /// popup is shown. It handles close, claim-all and the Google achievements button, then scans
    /// each list row for the clicked Complete or Go button.
    /// </summary>
    public override void OnClick( GameObject gs )
    {        
        if( m_bWaitServer == true)
        {
            return;
        }

        if( gs == null )
        {
            return;
        }

        if( UIManager.Instance().IsUIName( "UserLevelUpUI") == true)
        {
            return;
        }

        if( gs.name == "CloseButton" )
        {
            CloseUI();
            return;
        }
        else if( gs.name == "AllAcept" )
        {
            m_bAllAccentCancel = false;
            m_bAllAcceptMode = true;
            m_bAllAcceptNext = true;
            // The timer starts now, so Update sends the first batch request only after more than
            // 0.5 s.
            m_fAllAcceptTimer = Time.time;
            
            // The popup opens and the server wait is set only when a completed row exists.
            if( m_bIsAcceptMission )
            {
                if( m_AchievementMainType == EAchievementMainType.EAchievementMainType_Guild )
                {
                    m_bGetGuildReward = true;
                }
                m_bRewardAll = true;
                // Counters and pending rewards are reset so the popup shows only this batch's
                // results.
                m_iReceiveCount = 0;
                m_pRewardReceived.Clear();
                m_bWaitServer = true;
                UIManager.Instance().AddUI( "AcceptAllUI", OnAchievementAcceptAll );
            }
        }
        else if( gs.name == "GAcheiveButton" )
        {            
            SNS.Google().ShowAchievements();
        }

        // Row buttons are matched by object identity, and row index i maps to m_pItemTID[i] for
        // the achievement TID.
        for( int i=0;i<m_pPanelMission.GetPanelCount();i++ )
        {
            PanelItemInfo pData = m_pPanelMission.GetItem( i );

            if( pData == null )
            {
                continue;
            }

            if( pData.pPanelRootObj == null )
            {
                continue;
            }

            UIButton[] pButtons = pData.pPanelRootObj.GetComponentsInChildren<UIButton>( true );

            for( int j=0;j<pButtons.Length;j++ )
            {
                if( pButtons[j].name == "CompleteButton" && pButtons[j].gameObject == gs && pButtons[ j ].name == gs.name)
                {
                    m_bAllAccentCancel = false;
                    m_bRewardAll = false;
                    m_iReceiveCount = 0;
                    m_pRewardReceived.Clear();
                    AchievementData info = DataManager.Instance().GetAchievementData( m_pItemTID[i] );                    
                    if( info == null )
                    {
                        // A missing table entry stops only this row's button scan; later rows are
                        // still checked.
                        break;
                    }

                    if( m_AchievementMainType == EAchievementMainType.EAchievementMainType_Guild )
                    {
                        m_bGetGuildReward = true;
                    }
                    
                    m_bWaitServer = true;
                    // Sends a single claim; OnAchievementReceive handles the reply, and with
                    // m_bRewardAll false the popup header shows m_iReceiveCount.
                    JCNetworkManager.Instance.SendAchievementReceiveReq( new JCCallbackFunc( OnAchievementReceive ), info.TID, info.AchievementMainType, info.AchievementSubType );
                }

                else if( pButtons[j].name == "GoButton" && pButtons[j].gameObject == gs && pButtons[ j ].name == gs.name)
                {
                    // Any open AchievementSelUI is removed before navigation, even when the
                    // subtype has no destination below.
                    AchievementSelUI pAchievementSelUI = UIManager.Instance().GetUI( "AchievementSelUI") as AchievementSelUI;
                    if( pAchievementSelUI != null)
                    {
                        UIManager.Instance().RemoveUI( "AchievementSelUI" );
                    }

                    AchievementData info = DataManager.Instance().GetAchievementData( m_pItemTID[i] );                    
                    if( info == null )
                    {
                        continue;
                    }
                    
                    // Each handled subtype closes this screen and the guild UI, then opens a lobby
                    // screen. The boss case first checks that a last boss stage exists and
                    // otherwise shows a popup and stays open. The storage case closes the guild
                    // main UI without reactivating the lobby.
                    switch( info.AchievementSubType )
                    {
                        // 스테이지 - 강의
                        case 14:
                        case 0:
                        case 1:
                        case 2:
                        {
                            CloseUI();
                            GuildUIClose();
                            
                            LobbyUI pLobbyUI = (LobbyUI)UIManager.Instance().GetUI( "LobbyUI" );
                            if( pLobbyUI != null )
                            {
                                pLobbyUI.OnClickStage( false, Differ.NONE, SeasonMapType.SeasonOneMap );
                            }
                            break;
                        }
                        //광산
                        case 46:
                        {
                            CloseUI();
                            GuildUIClose();
                            
                            LobbyUI pLobbyUI = (LobbyUI)UIManager.Instance().GetUI( "LobbyUI" );
                            if( pLobbyUI != null )
                            {
                                pLobbyUI.OnClickMineStage( false );
                            }
                            break;                               
                        }
                        
                        // 스테이지 - 강의 보스
                        case 3:
                        {
                            if( JCNetworkManager.Instance.GetLastBossStageInfo( 0, SeasonMapType.SeasonOneMap ) == null )
                            {
                                UIManager.Instance().OpenPopup( null, null, DataManager.Instance().GetGameText( "NoneBossStage" ), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0 );
                            }
                            else
                            {
                                CloseUI();
                                GuildUIClose();
                                
                                LobbyUI pLobbyUI = (LobbyUI)UIManager.Instance().GetUI( "LobbyUI" );
                                if( pLobbyUI != null )
                                {
                                    pLobbyUI.OnClickStage( true, Differ.NONE, SeasonMapType.SeasonOneMap );
                                }
                            }
                            break;
                        }
                        
                        case 15:
                        {
                            CloseUI();
                            GuildUIClose();
                            
                            LobbyUI pLobbyUI = (LobbyUI)UIManager.Instance().GetUI( "LobbyUI" );
                            if( pLobbyUI != null )
                            {
                                pLobbyUI.OnClickGotcha();                                
                            }
                            break;
                        }
                        // 결투장
                        case 18:
                        {
                            CloseUI();
                            GuildUIClose();
                            
                            LobbyUI pLobbyUI = (LobbyUI)UIManager.Instance().GetUI( "LobbyUI" );
                            if( pLobbyUI != null )
                            {
                                pLobbyUI.OnClickArena( null );
                                
                            }
                            break;
                        }
                        // 인연결투
                        case 47:
                        {
                            CloseUI();
                            GuildUIClose();
                            
                            LobbyUI pLobbyUI = (LobbyUI)UIManager.Instance().GetUI( "LobbyUI" );
                            if( pLobbyUI != null )
                            {
                                pLobbyUI.OnClickWorldArena( null );
                                
                            }
                            break;
                        }
                        // 필드보스
                        case 19:
                        {
                            CloseUI();
                            GuildUIClose();
                            
                            LobbyUI pLobbyUI = (LobbyUI)UIManager.Instance().GetUI( "LobbyUI" );
                            if( pLobbyUI != null )
                            {
                                pLobbyUI.OnClickDungeon( null );
                                
                            }
                            break;
                        }
                        // 무간마계
                        case 30:
                        {
                            CloseUI();
                            GuildUIClose();
                            
                            LobbyUI pLobbyUI = (LobbyUI)UIManager.Instance().GetUI( "LobbyUI" );
                            if( pLobbyUI != null )
                            {
                                pLobbyUI.OnClickDailyDungeon( null );
                            }
                            break;
                        }
                        // 선발대회
                        case 21:
                        {
                            CloseUI();
                            GuildUIClose();
                            
                            LobbyUI pLobbyUI = (LobbyUI)UIManager.Instance().GetUI( "LobbyUI" );
                            if( pLobbyUI != null )
                            {
                                pLobbyUI.OnClickConquest();
                            }
                            break;
                        }
                        // 레이드
                        case 17:
                        {
                            CloseUI();
                            GuildUIClose();
                            
                            LobbyUI pLobbyUI = (LobbyUI)UIManager.Instance().GetUI( "LobbyUI" );
                            if( pLobbyUI != null )
                            {
                                pLobbyUI.OnClickRaid();
                            }
                            break;
                        }
                        // 인연
                        case 22:
                        {
                            CloseUI();
                            GuildUIClose();
                            
                            LobbyUI pLobbyUI = (LobbyUI)UIManager.Instance().GetUI( "LobbyUI" );
                            if( pLobbyUI != null )
                            {
                                pLobbyUI.OnClickHero();
                            }
                            break;
                        }
                        // 가정방문
                        case 13:
                        {
                            CloseUI();
                            GuildUIClose();
                            
                            LobbyUI pLobbyUI = (LobbyUI)UIManager.Instance().GetUI( "LobbyUI" );
                            if( pLobbyUI != null )
                            {
                                pLobbyUI.OnClickFriend();
                            }
                            break;
                        }                        
                        // 창고
                        case 12:
                        {
                            CloseUI();
                            GuildUI pGuildUI = (GuildUI)UIManager.Instance().GetUI( "GuildUI" );
                            if( pGuildUI != null )
                            {
                                pGuildUI.CloseMainUI();
                            }
                            
                            LobbyUI pLobbyUI = (LobbyUI)UIManager.Instance().GetUI( "LobbyUI" );
                            if( pLobbyUI != null )
                            {
                                pLobbyUI.OnClickInven( true, false );                                
                            }
                            break;
                        }
                    }
                    // Only the first Go button match is handled; the method returns whether or not
                    // the subtype had a destination.
                    return;
                }
            }
        }        
    }

    /// <summary>
    /// If the guild UI is open, closes its main view, reactivates the lobby and refreshes the
    /// lobby's new icons; it does nothing when GuildUI is absent.
    /// </summary>
    private void GuildUIClose()
    {
        GuildUI pUI = (GuildUI)UIManager.Instance().GetUI( "GuildUI" );
        
        if( pUI != null )
        {
            pUI.CloseMainUI();
            
            LobbyUI pLobbyUI = (LobbyUI)UIManager.Instance().GetUI( "LobbyUI" );
            if( pLobbyUI != null )
            {
                pLobbyUI.SetActive( true );
                pLobbyUI.CheckNewIcon();
            }
        }
    }

    /// <summary>
    /// Per-frame work: syncs the claim-all button with m_bIsAcceptMission, updates the panel, paces
    /// the batch claim, and opens the level-up popup when needed.
    /// </summary>
    public override bool Update()
    {       
        if( m_bIsAcceptMission )
        {
            SetEnabled( m_pButtonAll, true, true );
        }
        else
        {
            SetEnabled( m_pButtonAll, false, true );
        }

        m_pPanelMission.Update( this, false );
        
        if( m_bAllAcceptMode == true)
        {
            if( m_bAllAcceptNext)
            {
                // Each send needs both a reply (m_bAllAcceptNext) and more than 0.5 s since the
                // last send. With three queued entries, sends happen at the first frame past 0.5
                // s, then after each reply once another 0.5 s has passed.
                if(( Time.time - m_fAllAcceptTimer ) > 0.5f)
                {
                    m_fAllAcceptTimer = Time.time;
                    
                    m_bAllAcceptNext = false;
                    
                    AchievementData pData = m_pCompleteList[ 0 ];
                    if( pData != null )
                    {
                        JCNetworkManager.Instance.SendAchievementReceiveReq( (JCCallbackFunc)OnAchievementReceive, m_pCompleteList[ 0 ].TID, m_pCompleteList[ 0 ].AchievementMainType, m_pCompleteList[ 0 ].AchievementSubType );
                    }
                    // The front entry leaves the queue right after its request is sent, so a later
                    // reply does not resend it.
                    m_pCompleteList.RemoveAt( 0 );
                    
                    // Once the queue empties, batch mode ends and the method returns false for
                    // this frame.
                    if( m_pCompleteList.Count == 0 )
                    {
                        m_bAllAcceptMode = false;
                        m_bAllAcceptNext = false;
                        return false;
                    }
                }
            }
        }        
        
        // Same level-up check as CheckUserLevelUp, but it also checks IsUIName so no second popup
        // is added, and it runs even during a batch.
        if( TutorialManager.IsVisible() == false && UserLevelUpUI.m_nDefaultLevel < JCNetworkManager.Instance.GetLV() )
        {
            UserExpData pData = DataManager.Instance().GetUserExpData( JCNetworkManager.Instance.GetLV() );
            
            if( pData != null )
            {
                UserLevelUpUI pUI = (UserLevelUpUI)UIManager.Instance().GetUI( "UserLevelUpUI" );
                
                if( pUI == null && UIManager.Instance().IsUIName( "UserLevelUpUI" ) == false )
                {
                    UIManager.Instance().AddUI( "UserLevelUpUI" );
                }
            }
        }
        
        return true;
    }

    /// <summary>
    /// Before the base release it refreshes the lobby's new icons, refreshes guild member info
    /// after a guild claim, and re-shows AchievementSelUI when the lobby is active.
    /// </summary>
    public override void Release()
    {
        LobbyUI pLobbyUI = UIManager.Instance().GetUI( "LobbyUI" ) as LobbyUI;
        if( pLobbyUI != null && pLobbyUI.GetActive() == true )
        {
            pLobbyUI.CheckNewIcon();
        }

        if( m_bGetGuildReward == true )
        {
            GuildUI pGuildUI = UIManager.Instance().GetUI( "GuildUI" ) as GuildUI;
            if( pGuildUI != null )
            {
                pGuildUI.RefreshMemberInfo();
            }
        }

        AchievementSelUI pAchivementSelUI = UIManager.Instance().GetUI( "AchievementSelUI" ) as AchievementSelUI;
        if( pAchivementSelUI != null && pLobbyUI != null && pLobbyUI.GetActive() == true )
        {
            pAchivementSelUI.SetActive( true );
        }

        base.Release();
    }

    /// <summary>
    /// Finds the row showing achievement iTID for the tutorial. It returns the row's first item
    /// object and puts the position of the row's CompleteButton, taken relative to "AcheivelPanel",
    /// in fX/fY. It returns null with (0, 0) when no row matches or the row has no CompleteButton.
    /// </summary>
    public GameObject GetTutorialObjectReward( int iTID, out float fX, out float fY )
    {
        UIPanel pUIPanel = null;
        UIDraggablePanel pDraggablePanel = null;
        UIGrid pGrid = null;

        UIDraggablePanel[] pDraggable = m_pPanelMission.GetParent().GetComponentsInChildren<UIDraggablePanel>();
        for( int i=0;i<pDraggable.Length;i++)
        {
            if(pDraggable[i].name == "Panel(Clipped View)")
            {
                pDraggablePanel = pDraggable[i];
                break;
            }
        }
        
        UIGrid[] pGridAry = m_pPanelMission.GetParent().GetComponentsInChildren<UIGrid>();
        for( int i=0;i<pGridAry.Length;i++)
        {
            if(pGridAry[i].name == "UIGrid")
            {
                pGrid = pGridAry[i];
                break;
            }
        }

        UIPanel[] pPanels = m_pPanelMission.GetParent().GetComponentsInChildren<UIPanel>();
        for( int i=0;i<pPanels.Length;i++)
        {
            if(pPanels[i].name == "Panel(Clipped View)")
            {
                pUIPanel = pPanels[i];
                break;
            }
        }
        // Outputs default to zero so every return path leaves them assigned.
        fX = 0f;
        fY = 0f;

        // The panel is updated with true before rows are read, so their TIDs and objects are
        // current for the search.
        m_pPanelMission.Update( this, true );

        for( int i = 0; i < m_pPanelMission.GetPanelCount(); i++ )
        {
            PanelItemInfo pData = m_pPanelMission.GetPanel( i );

            if( pData == null )
            {
                continue;
            }

            if( iTID == m_pPanelMission.GetTID( i ) )
            {     
                UIButton[] pButtons = pData.pPanelRootObj.GetComponentsInChildren<UIButton>();
                
                for( int j=0;j<pButtons.Length;j++ )
                {
                    if( pButtons[j].name == "CompleteButton" )
                    {                       
                        Vector3 pos = GetUIPos( pButtons[j].gameObject, "AcheivelPanel" );
                        fX = pos.x;
                        fY = pos.y; 
                        return m_pPanelMission.GetItemObject( i , 0 );
                       
                    }
                }
            }
        }
        
        return null;
    }
}
