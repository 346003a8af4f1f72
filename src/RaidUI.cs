/*
 * Runs a three-slot raid selection screen. Create finds each slot's enabled and disabled panels by
 * child name. Refresh then fills the slots from the network manager's five raid entries through
 * SetUI and RefreshRaidTimes. Update calls RefreshRaidTimes on every tick to update timers, play
 * counts and the HP bar, and to rebuild a slot's lock state when its open type changes. An
 * EnterButton click sends an enter request, and the reply opens RaidStartUI. Ranking buttons open
 * RaidRankingUI. CloseUI starts a countdown of five Update ticks, after which Update removes the
 * screen and destroys its effects.
 */
using UnityEngine;
using System.IO;

public class RaidUI : UIBase
{
    /// <summary>
    /// Sets the size of the per-slot arrays below, so slot indices run from 0 to 2.
    /// </summary>
    protected static int RAIDUICOUNT = 3;

    /// <summary>
    /// Holds the raid picked by EnterButton. OnRecvRaid stops when it is null, and
    /// RaidStartUI_Callback passes it to the start screen.
    /// </summary>
    protected JCRaid m_pSelRaid;


    /// <summary>
    /// Holds the SummonBar sprites that RaidMonsterHP fills with the HP ratio.
    /// </summary>
    protected UISprite[] m_pRaidHPs = new UISprite[RAIDUICOUNT];

    protected UILabel[] m_pRemainOpenTimeLabels = new UILabel[RAIDUICOUNT];
    protected UILabel[] m_pRemainRemainTimeLabels = new UILabel[RAIDUICOUNT];
    protected UILabel[] m_pCountLabels = new UILabel[RAIDUICOUNT];
    protected UILabel[] m_pSummonPercents = new UILabel[RAIDUICOUNT];
    protected UILabel[] m_pLockLabel = new UILabel[RAIDUICOUNT];

    protected GameObject[] m_pEnableObjs = new GameObject[RAIDUICOUNT];
    protected GameObject[] m_pDisableObjs = new GameObject[RAIDUICOUNT];

    protected GameObject[] m_pLockObjs = new GameObject[RAIDUICOUNT];
    protected UI2DEffect[] m_pEliminateEffects = new UI2DEffect[RAIDUICOUNT];
    protected GameObject[] m_pEliminateObjs = new GameObject[RAIDUICOUNT];
    protected UI2DEffect[] m_pTimeOverEffects = new UI2DEffect[RAIDUICOUNT];
    protected GameObject[] m_pTimeOverObjs = new GameObject[RAIDUICOUNT];
    protected GameObject[] m_pRankingButtons = new GameObject[RAIDUICOUNT];
    protected GameObject[] m_pDisableEnterButton = new GameObject[RAIDUICOUNT];
    /// <summary>
    /// Holds the open type last applied to each slot. RefreshRaidTimes compares against it so that
    /// SetRaidLockUI runs again only when the type changes.
    /// </summary>
    public byte[] m_pOpenType = new byte[3];

    protected int m_iRaidCount = 0;

    /// <summary>
    /// Counts the Update ticks left before the screen is removed. While it is positive, OnClick
    /// ignores input and CloseUI does nothing.
    /// </summary>
    protected int m_iCloseCount = 0;
    /// <summary>
    /// Holds the TID of the raid whose ranking was requested. OnClick sets it, and OnRefresh and
    /// OnRaidRanking read it.
    /// </summary>
    public int m_iRefreshTID = 0;

    public RaidUI() { }

    override public void Create()
    {
        base.Create();

        // With no parent object there is nothing to search, so the panels stay unbound and Refresh
        // is not called.
        if (m_pParent == null)
            return;

        // Passing true includes inactive children, so panels that start hidden are still found.
        Transform[] pTrans = m_pParent.GetComponentsInChildren<Transform>(true);

        int i = 0;
        int j = 0;

        for (i = 0; i < pTrans.Length; ++i)
        {
            for (j = 0; j < RAIDUICOUNT; ++j)
            {
                // Once both panels of a slot are bound, that slot stops matching further
                // transforms.
                if (m_pEnableObjs[j] != null && m_pDisableObjs[j] != null)
                    continue;

                // Slot j matches names built from j + 1, so slot 0 looks for "Item1Enable" and
                // "Item1Disable".
                if ("Item" + (j + 1) + "Enable" == pTrans[i].name)
                {
                    m_pEnableObjs[j] = pTrans[i].gameObject;
                    // The enabled panel starts hidden and the disabled one shown. SetRaidLockUI
                    // later decides which one stays visible.
                    m_pEnableObjs[j].SetActive(false);
                }
                else if ("Item" + (j + 1) + "Disable" == pTrans[i].name)
                {
                    m_pDisableObjs[j] = pTrans[i].gameObject;
                    m_pDisableObjs[j].SetActive(true);
                }
            }
        }

        Refresh();
    }

    public void Refresh()
    {
        m_iRaidCount = JCNetworkManager.Instance.GetOpenRaidCount();

        int i = 0;
        int index = 0;
        // Valid entries fill the slots in scan order. For example, if only entries 1 and 3 are
        // non-null with a positive TID, they go to slots 0 and 1.
        for (i = 0; i < 5; i++)
        {
            JCRaid raid = JCNetworkManager.Instance.m_pRaidInfos[i];

            if (raid == null)
                continue;

            if (raid.pData.m_RaidTID <= 0)
                continue;

            SetUI(raid, index);
            index++;
        }

        // Runs after every slot is bound, because it writes into the label and sprite references
        // that SetUI caches.
        RefreshRaidTimes();
    }

    public void SetUI(JCRaid pRaid, int iCount)
    {
        if (pRaid == null)
            return;

        // A raid with no table entry leaves its slot unbound, and the lock state is not applied to
        // it.
        RaidInfo pInfo = DataManager.Instance().GetRaidInfo(pRaid.pData.m_RaidTID);
        if (pInfo == null)
            return;

        int i = 0;
        UILabel[] pLabels = null;

        // The disabled panel shows the raid name. Its SummonRemainTimeLabel is cached as the gray
        // label that RefreshRaidTimes updates.
        pLabels = m_pDisableObjs[iCount].GetComponentsInChildren<UILabel>(true);
        for (i = 0; i < pLabels.Length; ++i)
        {
            if (pLabels[i].name == "WorldBossNameLabel")
            {
                pLabels[i].text = pInfo.m_RaidName;
            }
            else if (pLabels[i].name == "SummonRemainTimeLabel")
            {
                m_pRemainRemainTimeLabels[iCount] = pLabels[i];
            }
        }

        // Caches the disabled panel's state objects, which SetRaidLockUI toggles. The ranking
        // button starts hidden until the open type allows it.
        Transform[] pTransforms = m_pDisableObjs[iCount].GetComponentsInChildren<Transform>(true);
        for (i = 0; i < pTransforms.Length; ++i)
        {
            if (pTransforms[i].name == "Lock")
            {
                m_pLockObjs[iCount] = pTransforms[i].gameObject;
            }
            else if (pTransforms[i].name == "Eliminate")
            {
                m_pEliminateObjs[iCount] = pTransforms[i].gameObject;
            }
            else if (pTransforms[i].name == "TimeOver")
            {
                m_pTimeOverObjs[iCount] = pTransforms[i].gameObject;
            }
            else if (pTransforms[i].name == "RankingButton")
            {
                m_pRankingButtons[iCount] = pTransforms[i].gameObject;
                m_pRankingButtons[iCount].SetActive(false);
            }
            else if (pTransforms[i].name == "DisableEnterButton")
            {
                m_pDisableEnterButton[iCount] = pTransforms[i].gameObject;
            }
        }

        // A second pass caches RaidLockLabel. It has to happen before SetRaidLockUI, which toggles
        // this label.
        pLabels = m_pDisableObjs[iCount].GetComponentsInChildren<UILabel>(true);
        for (i = 0; i < pLabels.Length; ++i)
        {
            if (pLabels[i].name == "RaidLockLabel")
            {
                m_pLockLabel[iCount] = pLabels[i];
            }
        }
        // Runs only after every disabled-panel reference above is cached, because it shows or
        // hides those objects.
        SetRaidLockUI(pRaid, iCount);

        UISprite[] pSprites = m_pEnableObjs[iCount].GetComponentsInChildren<UISprite>(true);

        for(i=0; i<pSprites.Length; ++i)
        {
            if(pSprites[i].name=="SummonBar")
            {
                m_pRaidHPs[iCount] = pSprites[i];
            }
            else if(pSprites[i].name=="RaidImg")
            {
                // The sprite name is built from the TID, so TID 2 selects "RaidImg2".
                pSprites[i].spriteName = "RaidImg" + pRaid.pData.m_RaidTID;
            }
        }

        pLabels = m_pEnableObjs[iCount].GetComponentsInChildren<UILabel>(true);
        for(i=0; i<pLabels.Length; ++i)
        {
            if (pLabels[i].name == "WorldBossNameLabel")
            {
                pLabels[i].text = pInfo.m_RaidName;
            }
            else if(pLabels[i].name=="PlayCountLabel")
            {
                m_pCountLabels[iCount] = pLabels[i];
            }
            else if(pLabels[i].name=="RaidNameLabel")
            {
                pLabels[i].text = pInfo.m_RaidName;
            }
            else if(pLabels[i].name=="SummonPercentLabel")
            {
                m_pSummonPercents[iCount] = pLabels[i];
            }
            else if(pLabels[i].name=="SummonRemainTimeLabel")
            {
                m_pRemainOpenTimeLabels[iCount] = pLabels[i];
            }
            else if(pLabels[i].name=="BossLevelLabel")
            {
                // The level text is the localized "Word_LV" prefix followed by the raid level
                // number.
                pLabels[i].text = DataManager.Instance().GetGameText("Word_LV") + pRaid.pData.m_Level;
            }
        }

        // Records the type just applied, so RefreshRaidTimes will not rebuild the lock state until
        // the server reports a different value.
        m_pOpenType[iCount] = pRaid.pData.m_OpenType;
    }

    public void RaidMonsterHP(int iCount, JCRaid pRaid)
    {
        if (pRaid == null)
            return;

        float fPercent = 0.0f;

        // If HP or max HP is zero or below, neither the bar nor the percent label is touched, so
        // both keep their previous values.
        if (pRaid.pData.m_HPMax > 0 && pRaid.pData.m_HP>0)
        {
            // The ratio is clamped to 1. For example, 250 of 1000 HP gives 0.25, shown as
            // "25.00%".
            fPercent = (float)pRaid.pData.m_HP / (float)pRaid.pData.m_HPMax;
            if(fPercent>1)
                fPercent=1;

            float percent = fPercent * 100.0f;
            if (percent == 0)
            {
                percent = 0;
            }
            else if (percent < 0.01f && percent > 0)
            {
                percent = 0.01f;    
            }

            if (m_pRaidHPs[iCount] != null)
            {
                if(fPercent == 0)
                {
                    m_pRaidHPs[iCount].gameObject.SetActive(false);
                }
                else
                {
                    m_pRaidHPs[iCount].gameObject.SetActive(true);
                    // The fill settings are reapplied on every call, so the sprite works as a
                    // horizontal bar whatever it was set to in the scene.
                    m_pRaidHPs[iCount].type = UISprite.Type.Filled;
                    m_pRaidHPs[iCount].fillDirection = UISprite.FillDirection.Horizontal;
                    m_pRaidHPs[iCount].fillAmount = fPercent;
                }
            }

            if(m_pSummonPercents[iCount]!=null)
            {
                m_pSummonPercents[iCount].text= string.Format("{0:0.00}%", percent);
            }
        }
    }

    public void Callback_RuleUI(UIBase pUi, int nSel)
    {
        if (pUi == null)
            return;

        // The direct cast assumes the callback only receives the RuleUI opened by the RuleButton
        // branch. That screen then gets a reference to this one.
        RuleUI pRuleUI = (RuleUI)pUi;
        pRuleUI.SettingMainUI(this);
    }

    public override void OnClick(GameObject gs)
    {
        //If Processing Close UI
        if (m_iCloseCount > 0)
            return;

        if (gs.name == "CloseButton")
        {
            CloseUI();
        }
        else if (gs.name == "ShopButton")
        {
            AllBGUI AllUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
            if (AllUI != null)
            {
                AllUI.OpenShopUI(EShopType.EShopType_Raid);
            }
        }
        else if (gs.name == "RuleButton")
        {
            UIManager.Instance().AddUI("RuleUI", Callback_RuleUI, 0);
        }
        else if (gs.name == "EnterButton")
        {
            // Finds the slot whose enabled panel contains the clicked button. Slot i then maps to
            // the i-th valid raid entry, in the same order Refresh used. For example, with valid
            // entries 1 and 3, a button in slot 1 selects entry 3.
            int i = 0;
            for (i = 0; i < RAIDUICOUNT; i++)
            {
                if (m_pEnableObjs[i] == null)
                    continue;

                // The selection is cleared for each slot scanned, so it stays null when no entry
                // matches the clicked button.
                m_pSelRaid = null;
                UIButton[] pBtns = m_pEnableObjs[i].GetComponentsInChildren<UIButton>(true);
                for (int j = 0; j < pBtns.Length; ++j)
                {
                    if (pBtns[j].gameObject == gs)
                    {
                        int l = 0;
                        int z = 0;
                        for (l = 0; l < 5; l++)
                        {
                            if (JCNetworkManager.Instance.m_pRaidInfos[l] == null)
                                continue;

                            if (JCNetworkManager.Instance.m_pRaidInfos[l].pData.m_RaidTID <= 0)
                                continue;

                            if (i == z)
                            {
                                JCRaid pRaid = JCNetworkManager.Instance.m_pRaidInfos[l];
                                if (pRaid != null)
                                {
                                    // The play slot type and the selected stage both come from the
                                    // slot index. For example, slot 1 gives Raid1 + 1 and stage 2.
                                    JCNetworkManager.Instance.m_PlayStageType = EPlaySlotType.EPlaySlotType_Raid1 + i;
                                    JCNetworkManager.Instance.SetSelStage(i + 1);

                                    m_pSelRaid = pRaid;
                                    // The reply arrives in OnRecvRaid, which opens the start
                                    // screen only if m_pSelRaid is still set.
                                    JCNetworkManager.Instance.SendRaidEnterReq(OnRecvRaid, pRaid.pData.m_RaidTID);
                                }
                                return;
                            }
                            z++;
                        }
                    }
                }
            }
        }
        else
        {
            // Any other button is checked against the ranking buttons. Here slot l matches the
            // raid whose TID is l + 1, the same mapping RefreshRaidTimes uses.
            int l = 0;
            for (l = 0; l < RAIDUICOUNT; l++ )
            {
                if (m_pRankingButtons[l] != gs)
                    continue;

                int m = 0;
                for(m=0 ;m<5; m++)
                {
                    JCRaid pRaid = JCNetworkManager.Instance.m_pRaidInfos[m];
                    if (pRaid == null)
                        continue;

                    if (pRaid.pData.m_RaidTID != l + 1)
                        continue;

                    JCNetworkManager.Instance.m_PlayStageType = EPlaySlotType.EPlaySlotType_Raid1 + l;
                    m_iRefreshTID = pRaid.pData.m_RaidTID;
                    // OnRefresh is called directly with the success code, so no request is sent
                    // before the ranking screen opens.
                    OnRefresh((short)NetErrorCheck.ERROR_SUCCESS);
                    return;
                }
            }
        }
    }

    public void OnRefresh(short sError)
    {
        if (sError != (int)NetErrorCheck.ERROR_SUCCESS)
            return;

        // The ranking screen opens only for a TID that has raid table data, and that TID is passed
        // as its parameter.
        RaidInfo pRaid = DataManager.Instance().GetRaidInfo(m_iRefreshTID);
        if (pRaid == null)
            return;

        UIManager.Instance().AddUI("RaidRankingUI", OnRaidRanking, m_iRefreshTID);
    }

    public void OnRaidRanking(UIBase pUI, int iSel)
    {
        if (pUI == null)
            return;

        RaidRankingUI pRaidRankingUI = pUI as RaidRankingUI;
        if (pRaidRankingUI == null)
            return;

        int i = 0;
        // Gives the ranking screen the first live raid entry whose TID matches. If none matches,
        // the screen gets no raid data.
        for (i = 0; i < 5; i++ )
        {
            JCRaid pRaid = JCNetworkManager.Instance.m_pRaidInfos[i];
            if (pRaid == null)
                continue;

            if(pRaid.pData.m_RaidTID == m_iRefreshTID)
            {
                pRaidRankingUI.SetRaidInfo(pRaid);
                break;
            }
        }
    }

    public void OnRecvRaid(short sError)
    {
        if (sError != (int)NetErrorCheck.ERROR_SUCCESS)
            return;
        
        // A failed enter request, or an EnterButton click that selected nothing, leaves this
        // screen open.
        if (m_pSelRaid == null)
            return;


        UIManager.Instance().AddUI("RaidStartUI", RaidStartUI_Callback, 0);
    }

    public override bool CloseUI()
    {
        // Returning true during a close already in progress keeps the countdown from restarting.
        if (m_iCloseCount > 0)
            return true;

        
        // The actual removal waits for five Update ticks. The lobby is shown right away, and
        // clicks are ignored until removal.
        m_iCloseCount = 5;
        
        LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
        if (pLobbyUI != null)
        {
            pLobbyUI.SetActive(true);
        }
        return true;
    }

    public void RaidStartUI_Callback(UIBase pUI, int iSel)
    {
        // The direct cast assumes this callback only receives the RaidStartUI opened by
        // OnRecvRaid. Hiding this screen also hides its effects through the SetActive override.
        RaidStartUI startUI = (RaidStartUI)pUI;
        startUI.SetRaidInfo(m_pSelRaid);
        SetActive(false);
    }

    public override void SetActive(bool bActive)
    {
        base.SetActive(bActive);

        // The eliminate and time-over effects are created through UIManager, so they are toggled
        // here alongside base.SetActive.
        for (int i = 0; i < RAIDUICOUNT; ++i)
        {
            if (m_pEliminateEffects[i] != null && m_pEliminateEffects[i].m_pEffect != null)
            {
                m_pEliminateEffects[i].m_pEffect.SetActive(bActive);
            }

            if (m_pTimeOverEffects[i] != null && m_pTimeOverEffects[i].m_pEffect != null)
            {
                m_pTimeOverEffects[i].m_pEffect.SetActive(bActive);
            }

        }
    }

    override public bool Update()
    {
        // Timers keep updating even while the close countdown runs.
        RefreshRaidTimes();

        //Wait Close Callback
        if (m_iCloseCount > 0)
        {
            // Starting from 5, the first four ticks return true. The fifth tick reaches zero,
            // removes the screen and destroys its effects.
            m_iCloseCount--;

            if (m_iCloseCount <= 0)
            {
                UIManager.Instance().RemoveUI("RaidUI");

                // The effects are destroyed and their references cleared, so no later call can
                // reuse a destroyed effect.
                for (int i = 0; i < RAIDUICOUNT; ++i)
                {
                    if (m_pEliminateEffects[i] != null)
                    {
                        UIManager.Instance().Destroy2DEffect(m_pEliminateEffects[i]);
                        m_pEliminateEffects[i] = null;
                    }
                    if (m_pTimeOverEffects[i] != null)
                    {
                        UIManager.Instance().Destroy2DEffect(m_pTimeOverEffects[i]);
                        m_pTimeOverEffects[i] = null;
                    }
                }
                return false;
            }
        }

        return true;
    }

    public void RefreshRaidTimes()
    {
        int i = 0;
        int index = 0;
        for (i = 0; i < 5; i++)
        {
            if (JCNetworkManager.Instance.m_pRaidInfos[i] == null)
                continue;

            if (JCNetworkManager.Instance.m_pRaidInfos[i].pData.m_RaidTID <= 0)
                continue;

            // The slot comes from the TID, not from scan order. TID 1 maps to slot 0 and TID 3 to
            // slot 2, and TIDs outside 1 to 3 are skipped.
            index = JCNetworkManager.Instance.m_pRaidInfos[i].pData.m_RaidTID - 1;
            if (index >= 3 || index < 0)
                continue;

            JCRaid pRaid = JCNetworkManager.Instance.m_pRaidInfos[i];
            RaidInfo pInfo = DataManager.Instance().GetRaidInfo(pRaid.pData.m_RaidTID);
            if (pInfo == null)
                continue;

            string sTime = DataManager.Instance().GetRemainTimeString(pRaid.pData.m_CloseTime);

            // The lock state is rebuilt only on a change of open type, which avoids destroying and
            // recreating effects every frame.
            if (pRaid.pData.m_OpenType != m_pOpenType[index])
            {
                SetRaidLockUI(pRaid, index);
                m_pOpenType[index] = pRaid.pData.m_OpenType;
            }

            if (m_pRemainOpenTimeLabels[index] != null)
            {
                // The localized "DungeonEndTime" format wraps the remaining time. If the text is
                // missing, the plain time string is used. The bracketed prefix is an NGUI color
                // tag for white.
                string sTimeType = DataManager.Instance().GetGameText("DungeonEndTime");
                if (sTimeType != null)
                    sTime = string.Format(sTimeType, sTime);

                m_pRemainOpenTimeLabels[index].text = "[ffffff]" + sTime;
            }
            if (m_pRemainRemainTimeLabels[index] != null)
            {
                // This label also uses m_CloseTime, but with the "DungeonOpenTime" format and a
                // gray color tag.
                sTime = DataManager.Instance().GetRemainTimeString(pRaid.pData.m_CloseTime);
                string sTimeType = DataManager.Instance().GetGameText("DungeonOpenTime");
                if (sTimeType != null)
                    sTime = string.Format(sTimeType, sTime);

                m_pRemainRemainTimeLabels[index].text = "[808080]" + sTime;
            }
           
            if(m_pCountLabels[index] != null)
            {
                // Shows today's entries as count and maximum, for example 1 and 3, through the
                // localized "EnterToday" format.
                string text = DataManager.Instance().GetGameText("EnterToday");
                if (text != null)
                {
                    m_pCountLabels[index].text = string.Format(text, pRaid.m_RaidPlayCount.ToString(), pRaid.m_RaidPlayCountMax.ToString());
                }

                // When the play time still has time remaining, the localized "RemainTime" text is
                // appended after the entry count.
                long lTime = DataManager.Instance().GetRemainTime(pRaid.m_RaidPlayTime);
                if (lTime > 0)
                {
                    text = DataManager.Instance().GetGameText("RemainTime");
                    if (text != null)
                    {
                        m_pCountLabels[index].text += string.Format(text, DataManager.Instance().GetRemainTimeString(pRaid.m_RaidPlayTime));
                    }
                }
            }

            // The HP bar is updated last, using the same TID-based slot index.
            RaidMonsterHP(index, pRaid);
        }
    }

    public void SetRaidLockUI(JCRaid pRaid, int iCount)
    {
        // Also rejects slot indices outside 0 to 2, so a bad index cannot reach the arrays.
        if (pRaid == null || iCount < 0 || iCount >= 3)
            return;

        // Existing effects are destroyed first, so repeated calls on the same slot never leave two
        // effects on screen.
        if (m_pEliminateEffects[iCount] != null)
        {
            UIManager.Instance().Destroy2DEffect(m_pEliminateEffects[iCount]);
            m_pEliminateEffects[iCount] = null;
        }
        if (m_pTimeOverEffects[iCount] != null)
        {
            UIManager.Instance().Destroy2DEffect(m_pTimeOverEffects[iCount]);
            m_pTimeOverEffects[iCount] = null;
        }

        // Slots are 353 apart starting at 286, giving 286, 639 and 992. Subtracting 640 gives the
        // offsets -354, -1 and 352 passed to Get2DEffectPosX.
        int iCenterX = 286 + (iCount * 353);

        // Open type 1 shows the enabled panel. Any other value shows the disabled panel with state
        // markers.
        if(pRaid.pData.m_OpenType != 1)
        {
            m_pDisableObjs[iCount].gameObject.SetActive(true);
            m_pEnableObjs[iCount].gameObject.SetActive(false);

            // The lock marker is hidden first and shown again only for open type 0, inside the
            // ranking-button branch below.
            if (m_pLockObjs[iCount] != null)
            {
                SetActive(m_pLockObjs[iCount], false);
                SetActive(m_pLockLabel[iCount], false);
            }
            if(m_pRankingButtons[iCount]!=null)
            {
                // A nonzero type shows the ranking button and hides the disabled enter button.
                // Type 0 does the reverse and also shows the lock.
                if(pRaid.pData.m_OpenType !=0)
                {
                    m_pRankingButtons[iCount].SetActive(true);
                    if (m_pDisableEnterButton[iCount] != null)
                    {
                        m_pDisableEnterButton[iCount].SetActive(false);
                    }
                }
                else
                {
                    m_pRankingButtons[iCount].SetActive(false);
                    if (m_pDisableEnterButton[iCount] != null)
                    {
                        m_pDisableEnterButton[iCount].SetActive(true);
                    }
                    SetActive(m_pLockObjs[iCount], true);
                    SetActive(m_pLockLabel[iCount], true);
                }
            }
            if (m_pEliminateObjs[iCount] != null)
            {
                // Type 2 shows the eliminate marker and creates its effect at the slot's center,
                // 95 units down, relative to this UI's parent position.
                if (pRaid.pData.m_OpenType == 2)
                {
                    m_pEliminateObjs[iCount].SetActive(true);
                    m_pEliminateEffects[iCount] = UIManager.Instance().Create2DEffect("FxRaidEliminate", true);
                    if (m_pEliminateEffects[iCount] != null)
                    {
                        UIManager.Instance().SetUI2DEffectPos(m_pEliminateEffects[iCount],
                            new Vector3(m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX(iCenterX - 640), 
                                        m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY(-95), 
                                        m_pParent.transform.localPosition.z));
                    }
                }
                else
                {
                    m_pEliminateObjs[iCount].SetActive(false);
                }
            }
            if (m_pTimeOverObjs[iCount] != null)
            {
                // Type 3 shows the time-over marker and places its effect at the same slot
                // position as the eliminate effect.
                if (pRaid.pData.m_OpenType == 3)
                {
                    m_pTimeOverObjs[iCount].SetActive(true);
                    m_pTimeOverEffects[iCount] = UIManager.Instance().Create2DEffect("FxRaidTimeOver", true);
                    if (m_pTimeOverEffects[iCount] != null)
                    {
                        UIManager.Instance().SetUI2DEffectPos(m_pTimeOverEffects[iCount],
                            new Vector3(m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX(iCenterX - 640), 
                                        m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY(-95), 
                                        m_pParent.transform.localPosition.z));
                    }
                }
                else
                {
                    m_pTimeOverObjs[iCount].SetActive(false);
                }
            }
        }
        else
        {
            // For the open state, the effects were already destroyed above, and the disabled
            // panel's markers are left as they were.
            m_pDisableObjs[iCount].gameObject.SetActive(false);
            m_pEnableObjs[iCount].gameObject.SetActive(true);
        }        
    }
}
