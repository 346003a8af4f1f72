/*
 * Picks which limited-sale billing offers to show the player and opens the "LimitedEdition" screen
 * with them. `Setting` wraps the single and monthly offer data from `DataManager` into master
 * lists. Event methods such as `TimeAttendUIClose`, `AddPopup`, `TimeEnergyBuy`, `TimeGotchaBuy`
 * and `AllItemShow` then filter those lists into two view lists. `ShowLimitedUI` then drops
 * entries whose time has run out and opens the screen. Its callback hands the view lists to
 * `LimitedEdition` and clears them. The `m_bView0` flag on each entry records that it was already
 * queued, so later events can skip it, and queued "next UI" data is opened when
 * `LimitedEdtionRelease` runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// A package of up to four limited items that is shown or hidden as a whole, with one shared
/// texture and one remaining-time record.
/// </summary>
public class LimitMonthItemData
{
    /// <summary>
    /// Has a fixed capacity of four slots, so `Setting` needs each package's `iItemCount` to be
    /// four or less; slots past `iPackageCount` stay null.
    /// </summary>
    public LimitItemData[] pMonthItem = new LimitItemData[4];
    public UITextureInfo pTexInfo;
    /// <summary>
    /// Number of filled slots at the front of `pMonthItem`; the filter loops in `TimeMonthItem` and
    /// `AllItemShow` read only this many slots.
    /// </summary>
    public int iPackageCount;
    /// <summary>
    /// Set by `CheckUpdate(int, long)` to the record of the last member item whose TID matched;
    /// `SettingShowLimitedItem` uses it to expire the whole package.
    /// </summary>
    public LimitSeasonData pRemineTime;
}

public class LimitedItemManager
{
    private static LimitedItemManager m_Instance = null;
    /// <summary>
    /// Lazily creates the single shared manager on first call; all callers share its lists and
    /// queued UI state.
    /// </summary>
    public static LimitedItemManager Instance()
    {
        if (m_Instance == null)
            m_Instance = new LimitedItemManager();

        return m_Instance;
    }

    /// <summary>
    /// Master lists built once by `Setting`; the view lists below hold references to these same
    /// objects, not copies.
    /// </summary>
    private List<LimitItemData> m_lstLimitSingleItemData = new List<LimitItemData>();
    private List<LimitMonthItemData> m_lstLimitMonthItemData = new List<LimitMonthItemData>();

    /// <summary>
    /// Entries picked by the latest filter event, waiting to be handed to the `LimitedEdition`
    /// screen; emptied once they are handed over.
    /// </summary>
    private List<LimitItemData> m_lstViewSingleData = new List<LimitItemData>();
    private List<LimitMonthItemData> m_lstViewMonthData = new List<LimitMonthItemData>();

    private LimitedEdition m_pLimitedEdition;

    /// <summary>
    /// A UI queued by `SettingNextUI`, opened when `LimitedEdtionRelease` runs; `ShowLimitedUI`
    /// resets the name to null.
    /// </summary>
    private string m_pNextUIName;
    private UICallback m_pNextUICallback;
    private int m_iNextUISel;

    /// <summary>
    /// Plug value and result callback saved by `ShowLimitedUI` and used later by
    /// `SettingShowLimitedItem`.
    /// </summary>
    private int m_iShowLimitedUIPlug = 0;
    private ShowLimitedUICallbackFunc m_pShowLimitedUICallbackFunc;
    /// <summary>
    /// Selection value the open `LimitedEdition` was added with; `TextureNotFound` casts it to
    /// `LIMITEDADDUIID`.
    /// </summary>
    public int m_iPlug = 0;

    private bool m_bView = false;

    public void TextureInfoRelease()
    {
        // Frees each loaded offer texture that has an asset name, then clears piece textures and
        // asks Unity to unload unused assets. For packages, only the package-level `pTexInfo` is
        // read here.
        for (int i = 0; i < m_lstLimitSingleItemData.Count; i++)
        {
            if (m_lstLimitSingleItemData[i] == null)
                continue;

            if (m_lstLimitSingleItemData[i].pTexInfo == null || string.IsNullOrEmpty(m_lstLimitSingleItemData[i].pTexInfo.m_strAssetName))
                continue;

            UIManager.Instance().RemoveTextureAsset(m_lstLimitSingleItemData[i].pTexInfo.m_strAssetName);
        }

        for (int i = 0; i < m_lstLimitMonthItemData.Count; i++)
        {
            if (m_lstLimitMonthItemData[i] == null)
                continue;

            if (m_lstLimitMonthItemData[i].pTexInfo == null || string.IsNullOrEmpty(m_lstLimitMonthItemData[i].pTexInfo.m_strAssetName))
                continue;

            UIManager.Instance().RemoveTextureAsset(m_lstLimitMonthItemData[i].pTexInfo.m_strAssetName);
        }

        UIManager.Instance().ClearPieceTexture();
        Resources.UnloadUnusedAssets();
    }

    public LimitedEdition GetLimitedEdition()
    {
        return m_pLimitedEdition;
    }

    public void LimitedEdtionRelease()
    {
        // Opens the UI queued by `SettingNextUI`, if one is set, then clears the queue and the
        // screen reference so `OnBuyComplet` no longer reaches it.
        if (!string.IsNullOrEmpty(m_pNextUIName))
            UIManager.Instance().AddUI(m_pNextUIName, m_pNextUICallback, m_iNextUISel);

        m_pNextUIName = string.Empty;
        m_pLimitedEdition = null;
    }

    public void TextureNotFound()
    {
        // `m_iPlug` holds the `iSel` the screen was opened with; only the package-shop value shows
        // the "no item" popup, and all other values do nothing.
        LIMITEDADDUIID eType = (LIMITEDADDUIID)m_iPlug;
        switch (eType)
        {
            case LIMITEDADDUIID.E_PACKAGESHOP:
                {
                    UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("Totalshop_popup_noitem"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Finds the wrapper whose billing info is this same object, comparing references, not values.
    /// Singles are searched before package members, and the first match wins; the method returns
    /// null if nothing matches.
    /// </summary>
    public LimitItemData GetLimitItemData(BillingInfo pInfo)
    {
        for (int i = 0; i < m_lstLimitSingleItemData.Count; i++)
        {
            if (m_lstLimitSingleItemData[i].pData.m_pBillingInfo == null)
                continue;

            if (m_lstLimitSingleItemData[i].pData.m_pBillingInfo == pInfo)
                return m_lstLimitSingleItemData[i];
        }

        for (int i = 0; i < m_lstLimitMonthItemData.Count; i++)
        {
            if (m_lstLimitMonthItemData[i].pMonthItem == null)
                continue;

            for (int j = 0; j < m_lstLimitMonthItemData[i].pMonthItem.Length; j++)
            {
                if (m_lstLimitMonthItemData[i].pMonthItem[j] == null)
                    continue;

                if (m_lstLimitMonthItemData[i].pMonthItem[j].pData == null)
                    continue;

                if (m_lstLimitMonthItemData[i].pMonthItem[j].pData.m_pBillingInfo == null)
                    continue;
                
                if (m_lstLimitMonthItemData[i].pMonthItem[j].pData.m_pBillingInfo == pInfo)
                    return m_lstLimitMonthItemData[i].pMonthItem[j];
            }
        }

        return null;
    }

    /// <summary>
    /// Appends one wrapper per source entry, so each further call adds another set of entries to
    /// the master lists. Package slots `0..iItemCount-1` are filled in source order, which also
    /// fixes slot 0 as the item `SortDisplay` sorts packages by.
    /// </summary>
    public void Setting()
    {
        for (int i = 0; i < DataManager.Instance().m_LimitSIngleItemInfo.Count; i++)
        {
            LimitItemData pNew = new LimitItemData();
            pNew.pData = DataManager.Instance().m_LimitSIngleItemInfo[i];

            m_lstLimitSingleItemData.Add(pNew);
        }

        for (int i = 0; i < DataManager.Instance().m_LimitMonthItem.Count; i++)
        {
            LimitMonthItemData pNewMonth = new LimitMonthItemData();

            for (int j = 0; j < DataManager.Instance().m_LimitMonthItem[i].iItemCount; j++)
            {
                pNewMonth.pMonthItem[j] = new LimitItemData();
                pNewMonth.pMonthItem[j].pData = DataManager.Instance().m_LimitMonthItem[i].pMonthItem[j];
            }

            pNewMonth.iPackageCount = DataManager.Instance().m_LimitMonthItem[i].iItemCount;

            m_lstLimitMonthItemData.Add(pNewMonth);
        }
    }

    public void InitData()
    {
        m_lstViewSingleData.Clear();
        m_lstViewMonthData.Clear();
    }

    /// <summary>
    /// Applies one purchase-history record to every billing entry whose main and sub group match.
    /// An entry counts as bought out when its count reaches a positive maximum; for example, max 3
    /// with count 3 gives true, and max 0 never does, so 0 means no limit.
    /// </summary>
    public void CheckUpdate(DB_BILLING_HISTORY_DATA pData)
    {
        foreach (BillingInfo pInfo in DataManager.Instance().GetBillingInfoDic().Values)
        {
            if (pInfo.m_pLimitData == null)
                continue;

            if (pInfo.m_pLimitData.m_pMainID == pData.m_MainGroup && pInfo.m_pLimitData.m_iSubID == pData.m_SubGroup)
            {
                pInfo.m_pLimitData.m_iDayBuyCount = pData.m_BuyCount;
                if (pInfo.m_pLimitData.m_iDayBuyCount >= pInfo.m_pLimitData.m_iMaxBuyCount && pInfo.m_pLimitData.m_iMaxBuyCount > 0)
                    pInfo.m_pLimitData.m_bBuy = true;
                else
                    pInfo.m_pLimitData.m_bBuy = false;
            }
        }
    }

    /// <summary>
    /// Records the remaining sale time for every entry with this TID as an absolute deadline:
    /// remaining plus the current network ticks. A value of zero or less hides the entry instead. A
    /// fresh `LimitSeasonData` replaces any earlier one each time.
    /// </summary>
    public void CheckUpdate(int TID, long iRemineTime)
    {
        for (int i = 0; i < m_lstLimitSingleItemData.Count; i++)
        {
            // Single entries are read without null checks, so each single needs `pData` and
            // billing info set before this runs.
            if (m_lstLimitSingleItemData[i].pData.m_pBillingInfo.m_TID == TID)
            {
                m_lstLimitSingleItemData[i].pRemineTime = new LimitSeasonData();
                if (iRemineTime <= 0)
                    m_lstLimitSingleItemData[i].pRemineTime.bView = false;
                else
                {
                    m_lstLimitSingleItemData[i].pRemineTime.bView = true;
                    m_lstLimitSingleItemData[i].pRemineTime.i64RemineTime = iRemineTime + JCNetworkManager.Instance.GetNowTicks();
                }
            }
        }

        for (int i = 0; i < m_lstLimitMonthItemData.Count; i++)
        {
            for (int j = 0; j < m_lstLimitMonthItemData[i].pMonthItem.Length; j++)
            {
                if (m_lstLimitMonthItemData[i].pMonthItem[j] == null)
                    continue;

                if (m_lstLimitMonthItemData[i].pMonthItem[j].pData == null)
                    continue;

                if (m_lstLimitMonthItemData[i].pMonthItem[j].pData.m_pBillingInfo.m_TID == TID)
                {
                    m_lstLimitMonthItemData[i].pMonthItem[j].pRemineTime = new LimitSeasonData();
                    if (iRemineTime <= 0)
                        m_lstLimitMonthItemData[i].pMonthItem[j].pRemineTime.bView = false;
                    else
                    {
                        m_lstLimitMonthItemData[i].pMonthItem[j].pRemineTime.bView = true;
                        m_lstLimitMonthItemData[i].pMonthItem[j].pRemineTime.i64RemineTime = iRemineTime + JCNetworkManager.Instance.GetNowTicks();
                    }
                    // The package shares its matching item's time record, so the package expires
                    // along with that item.
                    m_lstLimitMonthItemData[i].pRemineTime = m_lstLimitMonthItemData[i].pMonthItem[j].pRemineTime;
                }
            }
        }

    }

    /// <summary>
    /// Runs when the "LimitedEdition" UI has been added. It passes snapshots of both view lists to
    /// the screen and then clears the lists, so the same offers are not queued again. It hides
    /// `PurchaseUI` if it exists, keeps the screen for `OnBuyComplet` and `GetLimitedEdition`, and
    /// leaves the screen inactive.
    /// </summary>
    public void UICallback_LimitedEdition(UIBase pUi, int iSel)
    {
        LimitedEdition pLimitedEdition = pUi as LimitedEdition;
        if (pLimitedEdition == null)
            return;
        pLimitedEdition.AddLimitItemInfo(m_lstViewSingleData.ToArray(), m_lstViewMonthData.ToArray());

        m_iPlug = iSel;
        m_lstViewSingleData.Clear();
        m_lstViewMonthData.Clear();

        PurchaseUI pPurchaseUI = UIManager.Instance().GetUI("PurchaseUI") as PurchaseUI;
        if (pPurchaseUI != null)
            pPurchaseUI.SetActive(false);

        m_pLimitedEdition = pLimitedEdition;
        pLimitedEdition.SetActive(false);
    }

    /// <summary>
    /// After a purchase, moves the open screen to its next item; does nothing when no screen is
    /// held.
    /// </summary>
    public void OnBuyComplet(LimitItemData pItemData)
    {
        if (m_pLimitedEdition != null)
            m_pLimitedEdition.NextItem();
    }

    /// <summary>
    /// Queues a UI to open after the limited screen is released. Since `ShowLimitedUI` sets the
    /// name to null, call this after `ShowLimitedUI`, or the queued UI is lost.
    /// </summary>
    public void SettingNextUI(string pNextUIName, UICallback pUiCallback, int iSel)
    {
        m_pNextUIName = pNextUIName;
        m_pNextUICallback = pUiCallback;
        m_iNextUISel = iSel;
    }

    public bool IsShowLimitedUI()
    {
        if (m_lstViewSingleData != null && m_lstViewSingleData.Count > 0)
            return true;

        if (m_lstViewMonthData != null && m_lstViewMonthData.Count > 0)
            return true;

        return false;
    }

    /// <summary>
    /// Entry point that shows whatever the last filter event queued. When the server tally flag is
    /// set, it throws the queue away and reports false. When either view list has entries, it saves
    /// the plug and callback and goes on to `SettingShowLimitedItem`; otherwise it reports false at
    /// once.
    /// </summary>
    public void ShowLimitedUI(ShowLimitedUICallbackFunc pFunc = null, int iPlug = 0)
    {
        if (DataManager.Instance().m_bIsServerTally)
        {
            m_lstViewSingleData.Clear();
            m_lstViewMonthData.Clear();
            if (pFunc != null)
                pFunc(false);

            return;
        }

        m_pNextUIName = null;

        if ((m_lstViewSingleData != null && m_lstViewSingleData.Count > 0) ||
            (m_lstViewMonthData != null && m_lstViewMonthData.Count > 0))
        {
            SetView(true);
            m_iShowLimitedUIPlug = iPlug;
            m_pShowLimitedUICallbackFunc = pFunc;
            SettingShowLimitedItem();
        }
        else
        {
            if (pFunc != null)
                pFunc(false);
        }
    }

    /// <summary>
    /// Drops view entries whose sale time has ended, then opens the "LimitedEdition" UI if any
    /// entries remain. It reports true or false through the saved callback.
    /// </summary>
    private void SettingShowLimitedItem()
    {
        LimitItemData[] arrItemData = null;
        // Loops over an array copy so entries can be removed from the list during the loop.
        arrItemData = m_lstViewSingleData.ToArray();
        if (arrItemData != null)
        {
            for (int i = 0; i < arrItemData.Length; i++)
            {
                if (GetSeasonData(arrItemData[i].pRemineTime) == false)
                    m_lstViewSingleData.Remove(arrItemData[i]);
            }
        }

        LimitMonthItemData[] arrMonthItemData = null;
        arrMonthItemData = m_lstViewMonthData.ToArray();
        if (arrMonthItemData != null)
        {
            for (int i = 0; i < arrMonthItemData.Length; i++)
            {
                if (GetSeasonData(arrMonthItemData[i].pRemineTime) == false)
                    m_lstViewMonthData.Remove(arrMonthItemData[i]);
            }
        }

        if ((m_lstViewSingleData != null && m_lstViewSingleData.Count > 0) ||
            (m_lstViewMonthData != null && m_lstViewMonthData.Count > 0))
        {
            UIManager.Instance().AddUI("LimitedEdition", UICallback_LimitedEdition, m_iShowLimitedUIPlug);
            if (m_pShowLimitedUICallbackFunc != null)
                m_pShowLimitedUICallbackFunc(true);
        }
        else
        {
            if (m_pShowLimitedUICallbackFunc != null)
                m_pShowLimitedUICallbackFunc(false);
        }
    }

    /// <summary>
    /// Returns true when there is no time record at all, meaning no time limit. It returns false
    /// when the record is hidden or when the remaining time to the stored deadline is zero or less.
    /// </summary>
    public bool GetSeasonData(LimitSeasonData pData)
    {
        if (pData == null)
            return true;

        if (pData.bView == false)
            return false;

        if (DataManager.Instance().GetRemainTime(pData.i64RemineTime) <= 0)
            return false;

        return true;
    }
    
    /// <summary>
    /// Rebuilds the single view list from popup and character-popup offers that are not bought out,
    /// have a back texture and pass the level and item checks. Each one picked is marked as viewed,
    /// the list is sorted by display ID, and the package list is then rebuilt. Unlike the energy
    /// and gotcha events, this does not skip entries already marked as viewed.
    /// </summary>
    public void TimeAttendUIClose()
    {
        m_lstViewSingleData.Clear();

        for (int i = 0; i < m_lstLimitSingleItemData.Count; i++)
        {
            if (m_lstLimitSingleItemData[i].pData.m_pBillingInfo.m_eActionType != EUserActionType.EUserActionType_Popup &&
                m_lstLimitSingleItemData[i].pData.m_pBillingInfo.m_eActionType != EUserActionType.EUserActionType_CharacterPopUp)
                continue;

            if (m_lstLimitSingleItemData[i].pData.m_bBuy == true)
                continue;

            if (string.IsNullOrEmpty(m_lstLimitSingleItemData[i].pData.m_pBillingInfo.m_pBackTextureID) == true)
                continue;

            if (CheckLimitedLevel(m_lstLimitSingleItemData[i].pData) == true && CheckLimitedItem(m_lstLimitSingleItemData[i].pData) == true)
            {
                m_lstLimitSingleItemData[i].m_bView0 = true;
                m_lstViewSingleData.Add(m_lstLimitSingleItemData[i]);
            }
        }

        if (m_lstViewSingleData != null && m_lstViewSingleData.Count > 0)
            m_lstViewSingleData.Sort(SortDisplay);

        TimeMonthItem();
    }

    /// <summary>
    /// Same filter as `TimeAttendUIClose`, narrowed to the single offer with this TID; it also
    /// rebuilds the package list.
    /// </summary>
    public void AddPopup(int TID)
    {
        m_lstViewSingleData.Clear();

        for (int i = 0; i < m_lstLimitSingleItemData.Count; i++)
        {
            if (m_lstLimitSingleItemData[i].pData.m_pBillingInfo.m_eActionType != EUserActionType.EUserActionType_Popup &&
                m_lstLimitSingleItemData[i].pData.m_pBillingInfo.m_eActionType != EUserActionType.EUserActionType_CharacterPopUp)
                continue;

            if (m_lstLimitSingleItemData[i].pData.m_bBuy == true)
                continue;

            if (string.IsNullOrEmpty(m_lstLimitSingleItemData[i].pData.m_pBillingInfo.m_pBackTextureID) == true)
                continue;

            if (CheckLimitedLevel(m_lstLimitSingleItemData[i].pData) == true && CheckLimitedItem(m_lstLimitSingleItemData[i].pData) == true &&
                m_lstLimitSingleItemData[i].pData.m_pBillingInfo.m_TID == TID)
            {
                m_lstLimitSingleItemData[i].m_bView0 = true;
                m_lstViewSingleData.Add(m_lstLimitSingleItemData[i]);
            }
        }

        if (m_lstViewSingleData != null && m_lstViewSingleData.Count > 0)
            m_lstViewSingleData.Sort(SortDisplay);

        TimeMonthItem();
    }
    
    /// <summary>
    /// Both limits at zero means no level limit. Otherwise the user level must lie in the inclusive
    /// range; for example, min 10 and max 20 accept levels 10 through 20 and reject level 21.
    /// </summary>
    public bool CheckLimitedLevel(LimitItemInfo pInfo)
    {
        if (pInfo.m_pBillingInfo.m_iMinLevel == 0 && pInfo.m_pBillingInfo.m_iMaxLevel == 0)
            return true;
        if (pInfo.m_pBillingInfo.m_iMinLevel <= JCNetworkManager.Instance.m_UserLevel && pInfo.m_pBillingInfo.m_iMaxLevel >= JCNetworkManager.Instance.m_UserLevel)
            return true;

        return false;
    }

    /// <summary>
    /// An offer may depend on another billing item; with none set, it passes. It fails if the
    /// linked item is not usable, or is a monthly cash or energy card whose remaining time is still
    /// above zero. It also fails if the linked item's limit is bought out. For other action types
    /// `time` stays 0, so only the usable and bought-out tests apply.
    /// </summary>
    public bool CheckLimitedItem(LimitItemInfo pInfo)
    {
        if (pInfo.m_pCheckBillingItem == null)
            return true;

        BillingInfo pBillingInfo = pInfo.m_pCheckBillingItem;

        long time = 0;
        if (!DataManager.Instance().IsUseBillingItem(pBillingInfo))
            return false;

        if (pBillingInfo.m_eActionType == EUserActionType.EUserActionType_Monthly)
            time = DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_MonthlyCardCashTime);
        else if (pBillingInfo.m_eActionType == EUserActionType.EUserActionType_MonthlyEnergy)
            time = DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_MonthlyCardEnergyTime);

        if (time > 0)
            return false;

        // Reads `m_pLimitData` without a null check, so a linked billing item needs limit data
        // set.
        if (pBillingInfo.m_pLimitData.m_bBuy == true)
            return false;

        return true;
    }

    /// <summary>
    /// Rebuilds the package view list. A package is shown only if every filled slot has not been
    /// viewed, has a back texture and passes both checks, and at least one slot is not bought out.
    /// For example, slots A (bought), B (not bought) and C (fails level) give: A passes, B sets
    /// `bBuy`, then C sets `bNotView`, which resets `bBuy` and breaks, so the package is skipped.
    /// </summary>
    public void TimeMonthItem()
    {
        m_lstViewMonthData.Clear();

        bool bNotView = false;
        bool bBuy = false;

        for (int i = 0; i < m_lstLimitMonthItemData.Count; i++)
        {
            bNotView = false;
            bBuy = false;

            for (int j = 0; j < m_lstLimitMonthItemData[i].iPackageCount; j++)
            {
                if (m_lstLimitMonthItemData[i].pMonthItem[j].m_bView0 == true)
                {
                    bNotView = true;
                }
                else
                {
                    if (string.IsNullOrEmpty(m_lstLimitMonthItemData[i].pMonthItem[j].pData.m_pBillingInfo.m_pBackTextureID) == true)
                    {
                        bNotView = true;
                    }
                    else
                    {
                        if (CheckLimitedLevel(m_lstLimitMonthItemData[i].pMonthItem[j].pData) == true && CheckLimitedItem(m_lstLimitMonthItemData[i].pMonthItem[j].pData) == true)
                        {
                            if (m_lstLimitMonthItemData[i].pMonthItem[j].pData.m_bBuy == false)
                                bBuy = true;
                        }
                        else
                            bNotView = true;
                    }
                }

                if (bNotView == true)
                {
                    bBuy = false;
                    break;
                }
             }
            // Marks every slot of a shown package as viewed, so the same package is not picked
            // again by a later call.
            if (bBuy == true)
            {
                for (int k = 0; k < m_lstLimitMonthItemData[i].iPackageCount; k++)
                {
                    m_lstLimitMonthItemData[i].pMonthItem[k].m_bView0 = true;
                }
                m_lstViewMonthData.Add(m_lstLimitMonthItemData[i]);
            }
        }

        if (m_lstViewMonthData != null && m_lstViewMonthData.Count > 0)
            m_lstViewMonthData.Sort(SortDisplay);
    }

    /// <summary>
    /// Lists every offer that is not bought out, has a back texture, passes both checks and has
    /// `m_eLinkUI` equal to 0. It ignores action type and the viewed flag, and marks nothing as
    /// viewed, so it can be called again without using up offers.
    /// </summary>
    public void AllItemShow()
    {
        m_lstViewSingleData.Clear();
        m_lstViewMonthData.Clear();

        for (int i = 0; i < m_lstLimitSingleItemData.Count; i++)
        {
            if (m_lstLimitSingleItemData[i].pData.m_bBuy == true)
                continue;

            if (string.IsNullOrEmpty(m_lstLimitSingleItemData[i].pData.m_pBillingInfo.m_pBackTextureID) == true)
                continue;

            if (m_lstLimitSingleItemData[i].pData.m_eLinkUI != 0)
                continue;

            if (CheckLimitedLevel(m_lstLimitSingleItemData[i].pData) == true && CheckLimitedItem(m_lstLimitSingleItemData[i].pData) == true)
            {
                m_lstViewSingleData.Add(m_lstLimitSingleItemData[i]);
            }
        }

        bool bNotView = false;
        bool bBuy = false;

        // Uses the same all-slots rule as `TimeMonthItem`, except that the viewed flag is not read
        // and a slot must also have `m_eLinkUI` equal to 0.
        for (int i = 0; i < m_lstLimitMonthItemData.Count; i++)
        {
            bNotView = false;
            bBuy = false;

            for (int j = 0; j < m_lstLimitMonthItemData[i].iPackageCount; j++)
            {
                if (string.IsNullOrEmpty(m_lstLimitMonthItemData[i].pMonthItem[j].pData.m_pBillingInfo.m_pBackTextureID) == true)
                {
                    bNotView = true;
                }
                else
                {
                    if (CheckLimitedLevel(m_lstLimitMonthItemData[i].pMonthItem[j].pData) == true && CheckLimitedItem(m_lstLimitMonthItemData[i].pMonthItem[j].pData) == true &&
                        m_lstLimitMonthItemData[i].pMonthItem[j].pData.m_eLinkUI == 0)
                    {
                        if (m_lstLimitMonthItemData[i].pMonthItem[j].pData.m_bBuy == false)
                            bBuy = true;
                    }
                    else
                        bNotView = true;
                }

                if (bNotView == true)
                {
                    bBuy = false;
                    break;
                }
            }
            if (bBuy == true)
            {
                m_lstViewMonthData.Add(m_lstLimitMonthItemData[i]);
            }
        }


        if (m_lstViewSingleData != null && m_lstViewSingleData.Count > 0)
            m_lstViewSingleData.Sort(SortDisplay);
        
        if (m_lstViewMonthData != null && m_lstViewMonthData.Count > 0)
            m_lstViewMonthData.Sort(SortDisplay);
    }

	/// <summary>
	/// Orders entries by ascending `m_DisplayID`. An entry with missing data compares as equal to
	/// anything, so its place in the sorted list is not set by its ID.
	/// </summary>
	private int SortDisplay(LimitItemData pDest, LimitItemData pSour)
	{
		if (pDest == null || pDest.pData == null || pDest.pData.m_pBillingInfo == null)
			return 0;
		if (pSour == null || pSour.pData == null || pSour.pData.m_pBillingInfo == null)
			return 0;
		return pDest.pData.m_pBillingInfo.m_DisplayID.CompareTo (pSour.pData.m_pBillingInfo.m_DisplayID);
	}
	/// <summary>
	/// Packages sort by the display ID of slot 0 only; the other slots do not affect the order.
	/// </summary>
	private int SortDisplay(LimitMonthItemData pDest, LimitMonthItemData pSour)
	{
		if (pDest == null || pDest.pMonthItem[0] == null || pDest.pMonthItem[0].pData == null || pDest.pMonthItem[0].pData.m_pBillingInfo == null)
			return 0;
		if (pSour == null || pSour.pMonthItem[0] == null || pSour.pMonthItem[0].pData == null || pSour.pMonthItem[0].pData.m_pBillingInfo == null)
			return 0;
		return pDest.pMonthItem[0].pData.m_pBillingInfo.m_DisplayID.CompareTo (pSour.pMonthItem[0].pData.m_pBillingInfo.m_DisplayID);
	}

    public void TimeLobbyUIIn()
    {
        TimeAttendUIClose();
    }

    /// <summary>
    /// Queues energy-popup single offers that are not bought out, have a texture, have not already
    /// been viewed and pass both checks. Each one picked is marked as viewed, so it is offered only
    /// once per run.
    /// </summary>
    public void TimeEnergyBuy()
    {
        m_lstViewSingleData.Clear();
        m_lstViewMonthData.Clear();

        for (int i = 0; i < m_lstLimitSingleItemData.Count; i++)
        {
            if (m_lstLimitSingleItemData[i].pData.m_pBillingInfo.m_eActionType != EUserActionType.EUserActionType_Popup_Energy)
                continue;

            if (m_lstLimitSingleItemData[i].pData.m_bBuy == true)
                continue;

            if (string.IsNullOrEmpty(m_lstLimitSingleItemData[i].pData.m_pBillingInfo.m_pBackTextureID) == true)
                continue;

            if (m_lstLimitSingleItemData[i].m_bView0 == true)
                continue;

            if (CheckLimitedLevel(m_lstLimitSingleItemData[i].pData) == true && CheckLimitedItem(m_lstLimitSingleItemData[i].pData) == true)
            {
                m_lstLimitSingleItemData[i].m_bView0 = true;
                m_lstViewSingleData.Add(m_lstLimitSingleItemData[i]);
            }
        }

        if (m_lstViewMonthData != null && m_lstViewMonthData.Count > 0)
            m_lstViewMonthData.Sort(SortDisplay);
    }

    /// <summary>
    /// Same as `TimeEnergyBuy` for gotcha-popup offers, but it returns early during a visible
    /// tutorial and leaves the view lists as they were.
    /// </summary>
    public void TimeGotchaBuy()
    {
        if (TutorialManager.IsVisible())
            return;

        m_lstViewSingleData.Clear();
        m_lstViewMonthData.Clear();

        for (int i = 0; i < m_lstLimitSingleItemData.Count; i++)
        {
            if (m_lstLimitSingleItemData[i].pData.m_pBillingInfo.m_eActionType != EUserActionType.EUserActionType_Popup_Gotcha)
                continue;

            if (m_lstLimitSingleItemData[i].pData.m_bBuy == true)
                continue;

            if (string.IsNullOrEmpty(m_lstLimitSingleItemData[i].pData.m_pBillingInfo.m_pBackTextureID) == true)
                continue;

            if (m_lstLimitSingleItemData[i].m_bView0 == true)
                continue;

            if (CheckLimitedLevel(m_lstLimitSingleItemData[i].pData) == true && CheckLimitedItem(m_lstLimitSingleItemData[i].pData) == true)
            {
                m_lstLimitSingleItemData[i].m_bView0 = true;
                m_lstViewSingleData.Add(m_lstLimitSingleItemData[i]);
            }
        }

        if (m_lstViewMonthData != null && m_lstViewMonthData.Count > 0)
            m_lstViewMonthData.Sort(SortDisplay);
    }


    /// <summary>
    /// Clears both view lists, so a following `ShowLimitedUI` finds nothing to show and reports
    /// false.
    /// </summary>
    public void TimeGameDefeat()
    {
        m_lstViewSingleData.Clear();
        m_lstViewMonthData.Clear();
    }

    public bool IsView()
    {
        return m_bView;
    }

    /// <summary>
    /// `ShowLimitedUI` sets this to true before opening the screen, and `IsView` reports the value.
    /// </summary>
    public void SetView(bool bView)
    {
        m_bView = bView;
    }
}
