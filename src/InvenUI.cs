/*
 * Drives an inventory screen with four tabs: upgrade materials, summon materials, equipment and
 * other items. Create finds every widget by its hierarchy name and sets up a six-column scrolling
 * list, so it must run before any other method. Each Refresh method reads the player's item
 * dictionaries from JCNetworkManager, keeps the entries that DataManager has master data for, and
 * hands the resulting list to ListPanelInven for sorting and layout. Each Select method fills the
 * detail panel from one list index and stores that item's TID, UID, index, name, count and price.
 * OnClick reads that stored selection to open sell, use, enhance or break popups. OnActivate
 * reacts to tab and sort checkboxes, Update runs the close delay and texture clearing, and the On*
 * server callbacks rebuild the active tab after a reply.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class InvenUI : UIBase
{
    /// <summary>
    /// Tab ids kept in m_iMenuIndex; GetFindSlot, the server callbacks, RefreshItemInfo and the
    /// list-click handler all branch on this value to choose the list and the Select method to use.
    /// </summary>
    public const int       MENU_MATERIAL               = 0;
    public const int       MENU_SUMMON                 = 1;
    public const int       MENU_EQUIP                  = 2;
    public const int       MENU_ITEM                   = 3;

    /// <summary>
    /// Sort ids stored in m_iSortType and forwarded unchanged to the ListPanelInven sort calls;
    /// OnActivate picks one from whichever sort checkbox is checked.
    /// </summary>
    public const int       SORT_LEVEL                  = 0;
    public const int       SORT_PART                   = 1;
    public const int       SORT_GRADE                  = 2;
    public const int       SORT_NUMBER                 = 3;
    public const int       SORT_TUTORIAL               = 4;
    public const int       SORT_EXP                    = 5;

    /// <summary>
    /// Object named "EquipOver" under the equipment tab checkbox; CheckEquipNumber shows it once
    /// the equipment count reaches the level-based limit.
    /// </summary>
    protected GameObject m_pObjectOverEquip    = null;

    /// <summary>
    /// m_pLabelOverEquip always receives "count/limit"; m_pLabelEquip receives the same figures
    /// under the "Equipment" game text, and only when it was found.
    /// </summary>
    protected UILabel        m_pLabelOverEquip   = null;
    protected UILabel        m_pLabelEquip       = null;

    /// <summary>
    /// Panels found by name in Create; the trailing comments give the hierarchy names, including
    /// the "Soruce" spelling that the name lookups depend on.
    /// </summary>
    protected Transform      m_pPanelList        = null;              // ListPanel
    protected Transform      m_pPanelMaterial    = null;              // SorucePanel
    protected Transform      m_pPanelSummon      = null;              // SummonPanel
    protected Transform      m_pPanelEquip       = null;              // EquipPanel
    protected Transform      m_pPanelEtc         = null;
    protected Transform      m_pPanelInfo        = null;              // InfoPanel

    protected Transform      m_pPanelSortSource  = null;              // SoruceMenu
    protected Transform      m_pPanelSortEquip   = null;              // EquipMenu
    protected Transform      m_pPanelSortItem    = null;              // ItemMenu

    /// <summary>
    /// Tab checkboxes; GoEtcMenu and GoEquipMenu only flip these, and OnActivate does the tab
    /// switch when it receives the checkbox object.
    /// </summary>
    protected UICheckbox     m_pCheckMaterial    = null;              // 카드소스
    protected UICheckbox     m_pCheckEtc         = null;              // 기타
    protected UICheckbox     m_pCheckSummon      = null;              // 소환재료
    protected UICheckbox     m_pCheckEquip       = null;              // 장비
    
                                                                        // 정렬 검사
    protected UICheckbox     m_pCheckMaterialNumber = null;              // 카드소스   수량
    /// <summary>
    /// Sort checkboxes read by OnActivate when the player enters a tab, to decide which sort type
    /// to rebuild that tab's list with.
    /// </summary>
    protected UICheckbox     m_pCheckMaterialGrade  = null;              // 카드소스   등급
    protected UICheckbox     m_pCheckMaterialExp    = null;              // 카드소스   EXP
    
    protected UICheckbox     m_pCheckEquipPart   = null;              // 장비       부위
    protected UICheckbox     m_pCheckEquipGrade  = null;              // 장비       등급

    protected UICheckbox     m_pCheckItemNumber  = null;              // 기타       수량
    protected UICheckbox     m_pCheckItemGrade   = null;              // 기타       등급

    /// <summary>
    /// Reassigned by each Select method to the "ItemCard" texture of the shown panel; it receives
    /// the item icon and is also passed to the sell popup.
    /// </summary>
    protected UITexture      m_pTextureDesc      = null;              // 설명아이콘
    /// <summary>
    /// Scrolling list of rows of six buttons, created on the "ListPanel" object in Create; the
    /// Refresh methods feed it data and Update drives it every frame.
    /// </summary>
    public    ListPanelInven m_pDragPanel        = new ListPanelInven();

    /// <summary>
    /// The material panel's "ItemIcon" object, looked up on every SelectMaterialSlot call and used
    /// as the target of SetIconUI and SetIconTip.
    /// </summary>
    protected GameObject     m_pObjectSelect     = null;              // 선택아이템
    /// <summary>
    /// Texture loaded from an icon path built from the item's icon id; it is applied to
    /// m_pTextureDesc only when both are non-null.
    /// </summary>
    protected UITextureInfo  m_pTextureInfoDesc  = null;              // 설명
    
    // 선택목록 정보
    protected UISprite       m_pSprite_Info_PriceBox     = null;      // 선택아이템 - 판매가 박스
    /// <summary>
    /// The price widgets of the info panel; every Refresh method shows all four when its list has
    /// entries and hides them when it is empty.
    /// </summary>
    protected UISprite       m_pSprite_Info_PaymentImg   = null;      // 선택아이템 - 판매가(비용) 이미지. 비용 칸 왼쪽에 그려있는...
    protected UILabel        m_pLabel_Info_PriceLabel    = null;      // 선택아이템 - 판매가
    protected UILabel        m_pLabel_Info_Label         = null;      // 선택아이템 - 판매가 앞에 "비용" 텍스트

    /// <summary>
    /// The "ListNoneLabel"; each Refresh writes that tab's empty-list game text into it and shows
    /// it only when the list has no entries.
    /// </summary>
    protected UILabel        m_pLabelNone        = null;              // 아이템없음
    /// <summary>
    /// Cached the first time SelectEquipSlot meets the "EnhanceButton", then relabelled on each
    /// equipment selection to "Equip_Promote" or "Enhance".
    /// </summary>
    protected UILabel        m_pLabel_EquipEnhance = null;

    /// <summary>
    /// Extra label lines created by SettingLabelLines for a ring's skill text; they are destroyed
    /// at the start of each equipment selection and in Release, so lines from the previous item do
    /// not pile up.
    /// </summary>
    protected List<UILabel>  m_plstLabelExpand0  = new List<UILabel>();

    /// <summary>
    /// m_pInfoMaterialList is shared by the material, summon and item tabs and is cleared and
    /// refilled by each of their Refresh methods, so it holds only the active tab's entries; the
    /// summon and etc lists run parallel to it, index for index.
    /// </summary>
    protected List<JCItemMaterial> m_pInfoMaterialList = new List<JCItemMaterial>();
    protected List<JCItemEquip>    m_pInfoEquipList    = new List<JCItemEquip>();
    protected List<CharacterData>  m_pDataSummonList   = new List<CharacterData>();
    protected List<ItemEtcData>    m_pDataEtcList      = new List<ItemEtcData>();

    /// <summary>
    /// High/low marker sprites for each sort menu; Update shows exactly one of each pair according
    /// to the matching order flag.
    /// </summary>
    protected UISprite       m_pSprite_SoruceMenu_HighSel;             // 장비강화소재 - 차례대로
    protected UISprite       m_pSprite_SoruceMenu_LowSel;              // 장비강화소재 - 차례대로의 반대
    
    protected UISprite       m_pSprite_EquipMenu_HighSel;              // 장비 - 차례대로
    protected UISprite       m_pSprite_EquipMenu_LowSel;               // 장비 - 차례대로의 반대
    
    protected UISprite       m_pSprite_ItemMenu_HighSel;               // 아이템 - 차례대로
    protected UISprite       m_pSprite_ItemMenu_LowSel;                // 아이템 - 차례대로의 반대

    /// <summary>
    /// Buttons found inside the equipment and material sort menus in Create.
    /// </summary>
    protected UIButton       m_pButtonEquipBreakAll  = null;           // 장비분해 전체
    protected UIButton       m_pButtonEquipSellAll   = null;           // 장비판매 전체

    protected UIButton       m_pButtonUpgradeSellAll = null;           // 장비강화 소재 판매 전체

    /// <summary>
    /// "NewImg" badge sprites on each tab checkbox; the Check*New methods show or hide them.
    /// </summary>
    protected UISprite       m_pSpriteUpgradeNew = null;
    protected UISprite       m_pSpriteSummonNew  = null;
    protected UISprite       m_pSpriteEquipNew   = null;
    protected UISprite       m_pSpriteEtcNew     = null;

    /// <summary>
    /// -1 until Create sets the material tab; OnActivate compares against it so re-clicking the
    /// active tab does not rebuild the list.
    /// </summary>
    protected int            m_iMenuIndex        = -1;
    /// <summary>
    /// One sort type shared by all tabs; OnActivate sets it again on every tab switch and sort
    /// toggle, and the Refresh methods pass it through.
    /// </summary>
    protected int            m_iSortType         = 0;
    /// <summary>
    /// Selection state written by the Select methods. m_iItemIndex is the absolute list index, row
    /// * 6 + column. m_iItemUID and m_iItemRare are written only by SelectEquipSlot, so they keep
    /// the last equipment values while another tab is active.
    /// </summary>
    protected int            m_iItemTID          = -1;
    protected int            m_iItemUID          = -1;
    protected int            m_iItemIndex        = -1;
    protected int            m_iItemRare         = -1;                // 장비 희귀도
    protected int            m_iItemNumber       = -1;
    protected int            m_iItemPrice        = -1;
    /// <summary>
    /// The clamped slot of the last Select call, stored before the data lookups so it is set even
    /// if those lookups return early.
    /// </summary>
    protected int            m_iSelectSlot       = -1;
    /// <summary>
    /// Ascending/descending flags per sort menu, true at start; the Refresh methods pass their
    /// negation to the sort, and SortButton clicks flip them.
    /// </summary>
    protected bool           m_bMaterialMenuOrder = true;
    protected bool           m_bEquipMenuOrder    = true;
    protected bool           m_bItemMenuOrder     = true;

    /// <summary>
    /// Colour-tagged display name of the selection, copied into the sell popup data.
    /// </summary>
    protected string         m_sItemName         = null;

    /// <summary>
    /// Set by the tutorial lookups: the first call records the clipped panel's local y and
    /// clip-range y, then the flag stays true so later calls keep those first values.
    /// </summary>
    protected bool           m_bDragPanelScrollMode  = false;
    protected float          m_bSaveDragPanelPosY    = 0f;
    protected float          m_bSaveDragClipPosY     = 0f;

    /// <summary>
    /// Close countdown: CloseUI sets it to 5 and Update decrements it once per call, removing the
    /// UI when it reaches 0. While it is above zero, clicks and repeated CloseUI calls are ignored.
    /// </summary>
    protected int            m_iCloseCount       = 0;
    /// <summary>
    /// While true OnClick ignores all input; OnSell, OnItemUse and OnUpgrade clear it first thing,
    /// even on an error reply.
    /// </summary>
    protected bool           m_bSendServer       = false;

    /// <summary>
    /// Texture-clear timer: release and click store the current real time and arm the flag, press
    /// disarms it, and Update clears textures once more than 3 seconds have passed.
    /// </summary>
    public float             m_fWaitClearTime    = 0f;
    public bool              m_bClearTexture     = false;

    /// <summary>
    /// Set by SelectEquipSlot: true only when the item's level is at or above its upgrade maximum
    /// and a forge upgrade entry exists for it; OnClick then routes EnhanceButton to the forge.
    /// </summary>
    protected bool           m_bItemForgeLevel   = false;   

    /// <summary>
    /// Makes the first "SortLevel" activation only set the sort type and return without rebuilding
    /// the equipment list.
    /// </summary>
    protected bool           m_bFirstEquip       = true;

    /// <summary>
    /// Accessors used by other screens to read the active tab and the current selection.
    /// </summary>
    public int GetMenuIndex() { return m_iMenuIndex; }
    public int GetSelectItemTID() { return m_iItemTID; }
    public int GetSelectItemUID() { return m_iItemUID; }
    public int GetSelectItemSlot() { return m_iSelectSlot; }

    /// <summary>
    /// Maps an item id to its index in the active tab's list: equipment is matched by UID, material
    /// by TID, and the item tab by the etc data iID. It returns the first match, or -1 when nothing
    /// matches or the tab is summon; a -1 passed on to a Select method hides that panel. Example:
    /// if a re-sort moves TID 5 from index 4 to index 0, this returns 0 and the same item stays
    /// selected.
    /// </summary>
    public int GetFindSlot(int iID)
    {
        if (m_iMenuIndex == MENU_EQUIP)
        {
            for (int i = 0; i < m_pInfoEquipList.Count; i++)
            {
                if (m_pInfoEquipList[i].m_UID == iID)
                {
                    return i;
                }
            }
        }
        else if (m_iMenuIndex == MENU_MATERIAL)
        {
            for (int i = 0; i < m_pInfoMaterialList.Count; i++)
            {
                if (m_pInfoMaterialList[i].m_TID == iID)
                {
                    return i;
                }
            }
        }
        else if (m_iMenuIndex == MENU_ITEM)
        {
            for (int i = 0; i < m_pDataEtcList.Count; i++)
            {
                if (m_pDataEtcList[i].iID == iID)
                {
                    return i;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Sets only the check states, selecting the item tab; the actual list rebuild happens in
    /// OnActivate when that checkbox reports activation.
    /// </summary>
    public void GoEtcMenu()
    {
        m_pCheckEquip.isChecked = false;
        m_pCheckMaterial.isChecked = false;
        m_pCheckEtc.isChecked = true;
        m_pCheckSummon.isChecked = false;
    }

    /// <summary>
    /// Same as GoEtcMenu but leaves only the equipment tab checked.
    /// </summary>
    public void GoEquipMenu()
    {
        m_pCheckEquip.isChecked = true;
        m_pCheckMaterial.isChecked = false;
        m_pCheckEtc.isChecked = false;
        m_pCheckSummon.isChecked = false;
    }

    // 카드소스
    protected bool m_bFirstMaterial = true;
    /// <summary>
    /// Shows the material panel and hides the other three, then rebuilds the list from the material
    /// dictionary. Only entries with upgrade requirement data are kept. Sorting and layout are
    /// delegated to SortMaterialItem, which receives the list by ref. With no entries the empty
    /// label is shown and the price widgets are hidden.
    /// </summary>
    public void RefreshMaterial(bool bReposition = true)
    {
        SetActive(m_pPanelMaterial, true);
        SetActive(m_pPanelSummon,   false);
        SetActive(m_pPanelEquip,    false);
        SetActive(m_pPanelEtc,      false);

        // Dictionary value order is not specified, so the display order comes entirely from the
        // sort call below.
        Dictionary<int, JCItemMaterial> pDic = JCNetworkManager.Instance.GetItemMaterialDic();

        m_pInfoMaterialList.Clear();

        foreach (JCItemMaterial pData in pDic.Values)
        {
            ItemUpgradeRequirementData pReqData = DataManager.Instance().GetItemUpgradeRequirementData(pData.m_TID);
            if (pReqData != null)
            {
                m_pInfoMaterialList.Add(pData);
            }
        }

        // This count check runs before the sort, so the empty label reflects the filtered list.
        if (m_pInfoMaterialList.Count <= 0)
        {
            m_pLabelNone.text = DataManager.Instance().GetGameText("InvenNoneUpgradeItem");
            SetActive(m_pLabelNone, true);
        }
        else
        {
            SetActive(m_pLabelNone, false);
        }

        // Passes the negated order flag: with m_bMaterialMenuOrder true the sort receives false.
        m_pDragPanel.SortMaterialItem(ref m_pInfoMaterialList, null, m_iSortType, bReposition, !m_bMaterialMenuOrder);

        // The price widgets are toggled only by whether the list has entries; their contents are
        // written later by SelectMaterialSlot.
        if (m_pInfoMaterialList.Count <= 0)
        {
            SetActive(m_pSprite_Info_PriceBox, false);
            SetActive(m_pSprite_Info_PaymentImg, false);
            SetActive(m_pLabel_Info_PriceLabel, false);
            SetActive(m_pLabel_Info_Label, false);
        }
        else
        {
            SetActive(m_pSprite_Info_PriceBox, true);
            SetActive(m_pSprite_Info_PaymentImg, true);
            SetActive(m_pLabel_Info_PriceLabel, true);
            SetActive(m_pLabel_Info_Label, true);
        }
    }

    // 소환재료(영웅)
    public void RefreshSummon(bool bReposition = true)
    {
        // Summon tab: reuses the material dictionary but keeps only entries that have
        // CharacterData. Unlike the other tabs it lays out the cells itself instead of calling a
        // sort method, so items appear in dictionary order.
        SetActive(m_pPanelMaterial, false);
        SetActive(m_pPanelSummon,   true);
        SetActive(m_pPanelEquip,    false);
        SetActive(m_pPanelEtc,      false);

        // The two lists are filled together, so index n in m_pInfoMaterialList and
        // m_pDataSummonList always describe the same item, which SelectSummonSlot relies on.
        Dictionary<int, JCItemMaterial> pDic = JCNetworkManager.Instance.GetItemMaterialDic();
        m_pInfoMaterialList.Clear();
        m_pDataSummonList.Clear();
        foreach (JCItemMaterial pData in pDic.Values)
        {
            CharacterData pCharData = DataManager.Instance().GetCharacterData(pData.m_TID);
            if (pCharData != null)
            {
                m_pInfoMaterialList.Add(pData);
                m_pDataSummonList.Add(pCharData);
            }
        }

        // Same empty handling as the material tab, with the summon game text.
        if (m_pInfoMaterialList.Count <= 0)
        {
            m_pLabelNone.text = DataManager.Instance().GetGameText("InvenNoneSummonItem");
            SetActive(m_pLabelNone, true);
        }
        else
        {
            SetActive(m_pLabelNone, false);
        }

        // 패널 카운트 정보 설정
        m_pDragPanel.ResetUICount(m_pInfoMaterialList.Count, false);

        // 패널 및 버튼 정보 설정
        for (int i = 0; i < m_pDragPanel.GetPanelCount(); i++)
        {
            // Fills each row's six cells; cells beyond the end of the list are left as
            // ResetUICount set them up.
            for( int j = 0; j < 6; j++ )
            {
                // Absolute index from row and column, e.g. row 2, column 3 gives 2 * 6 + 3 = 15.
                int nIndex = i * 6 + j;
                if (nIndex < m_pInfoMaterialList.Count)
                {
                    JCItemMaterial pInfoMaterial = m_pInfoMaterialList[nIndex];
                    CharacterData pDataSummon    = m_pDataSummonList[nIndex];
                    if (pInfoMaterial != null && pDataSummon != null)
                    {
                        // The icon is keyed by the character data id, with the held count passed
                        // as the last argument.
                        m_pDragPanel.SetIcon(i, j, pDataSummon.iID, 0, 0, 0, pInfoMaterial.m_Count);
                        m_pDragPanel.SetInfo(i, j, pInfoMaterial.m_TID, pInfoMaterial.m_Count);
                    }
                }
            }
        }
        // Refresh is called once, after every cell has been set.
        m_pDragPanel.Refresh(bReposition);


        // 선택된 정보 초기화
        if (m_pInfoMaterialList.Count <= 0)
        {
            SetActive(m_pSprite_Info_PriceBox, false);
            SetActive(m_pSprite_Info_PaymentImg, false);
            SetActive(m_pLabel_Info_PriceLabel, false);
            SetActive(m_pLabel_Info_Label, false);
        }
        else
        {
            SetActive(m_pSprite_Info_PriceBox, true);
            SetActive(m_pSprite_Info_PaymentImg, true);
            SetActive(m_pLabel_Info_PriceLabel, true);
            SetActive(m_pLabel_Info_Label, true);
        }
    }

    // 장비
    public void RefreshEquip(bool bReposition = true)
    {
        // Updates the count/limit label and the overflow marker before the list is rebuilt.
        CheckEquipNumber();
        
        SetActive(m_pPanelMaterial, false);
        SetActive(m_pPanelSummon,   false);
        SetActive(m_pPanelEquip,    true);
        SetActive(m_pPanelEtc,      false);

        // Every non-null equipment entry is listed; unlike the other tabs, no master-data presence
        // is required.
        m_pInfoEquipList.Clear();
        // Equipment comes from a separate dictionary keyed per owned piece; GetFindSlot and
        // OnClick identify these items by m_UID.
        Dictionary<int, JCItemEquip> pDic = JCNetworkManager.Instance.GetEquipItemMaterialDic();
        foreach (JCItemEquip pData in pDic.Values)
        {
            if (pData != null)
            {
                ItemEquipData pDataEquip = DataManager.Instance().GetItemEquipData(pData.m_TID);
                m_pInfoEquipList.Add(pData);
            }
        }

        // Shown when the player owns no equipment, using the equipment empty-list text.
        if (m_pInfoEquipList.Count <= 0)
        {
            m_pLabelNone.text = DataManager.Instance().GetGameText("InvenNoneEquipItem");
            SetActive(m_pLabelNone, true);
        }
        else
        {
            SetActive(m_pLabelNone, false);
        }

        // Passes the list without ref, the shared sort type and the negated equipment order flag.
        m_pDragPanel.SortEquipItem(m_pInfoEquipList, null, m_iSortType, bReposition, !m_bEquipMenuOrder);

        if (m_pInfoEquipList.Count <= 0)
        {
            SetActive(m_pSprite_Info_PriceBox, false);
            SetActive(m_pSprite_Info_PaymentImg, false);
            SetActive(m_pLabel_Info_PriceLabel, false);
            SetActive(m_pLabel_Info_Label, false);
        }
        else
        {
            SetActive(m_pSprite_Info_PriceBox, true);
            SetActive(m_pSprite_Info_PaymentImg, true);
            SetActive(m_pLabel_Info_PriceLabel, true);
            SetActive(m_pLabel_Info_Label, true);
        }
    }
    /// <summary>
    /// Tutorial variant: it forces the equipment tab index and sort panels without touching the
    /// checkboxes, lists every entry without a null check, and uses SortEquipItemTutorial, which
    /// takes neither sort type nor order.
    /// </summary>
    public void RefreshEquipTutorial(bool bReposition = true)
    {
        // The index is set directly here, so a later OnActivate for "SortEquip" sees the tab as
        // already active and does not rebuild the list.
        m_iMenuIndex = MENU_EQUIP;
        m_pPanelSortSource.gameObject.SetActive(false);
        m_pPanelSortEquip.gameObject.SetActive(true);
        m_pPanelSortItem.gameObject.SetActive(false);

        CheckEquipNumber();
        
        SetActive(m_pPanelMaterial, false);
        SetActive(m_pPanelSummon,   false);
        SetActive(m_pPanelEquip,    true);
        SetActive(m_pPanelEtc,      false);

        // The same list and dictionary as RefreshEquip, so GetFindSlot and SelectEquipSlot work on
        // the tutorial ordering.
        m_pInfoEquipList.Clear();
        Dictionary<int, JCItemEquip> pDic = JCNetworkManager.Instance.GetEquipItemMaterialDic();
        foreach (JCItemEquip pData in pDic.Values)
        {
            ItemEquipData pDataEquip = DataManager.Instance().GetItemEquipData(pData.m_TID);
            m_pInfoEquipList.Add(pData);
        }

        if (m_pInfoEquipList.Count <= 0)
        {
            m_pLabelNone.text = DataManager.Instance().GetGameText("InvenNoneEquipItem");
            SetActive(m_pLabelNone, true);
        }
        else
        {
            SetActive(m_pLabelNone, false);
        }

        // Sorted with the tutorial sort; bReposition is the only option forwarded.
        m_pDragPanel.SortEquipItemTutorial(m_pInfoEquipList, null, bReposition);

        if (m_pInfoEquipList.Count <= 0)
        {
            SetActive(m_pSprite_Info_PriceBox, false);
            SetActive(m_pSprite_Info_PaymentImg, false);
            SetActive(m_pLabel_Info_PriceLabel, false);
            SetActive(m_pLabel_Info_Label, false);
        }
        else
        {
            SetActive(m_pSprite_Info_PriceBox, true);
            SetActive(m_pSprite_Info_PaymentImg, true);
            SetActive(m_pLabel_Info_PriceLabel, true);
            SetActive(m_pLabel_Info_Label, true);
        }
    }

    // 아이템
    public void RefreshItem(bool bReposition = true)
    {
        // Item tab: filters the material dictionary through IsInvenViewItemSlot and then requires
        // ItemEtcData, filling m_pInfoMaterialList and m_pDataEtcList in parallel for
        // SelectEtcSlot.
        SetActive(m_pPanelMaterial, false);
        SetActive(m_pPanelSummon, false);
        SetActive(m_pPanelEquip, false);
        SetActive(m_pPanelEtc, true);

        // The same dictionary as the material and summon tabs; only the filters decide which
        // entries belong to this tab.
        Dictionary<int, JCItemMaterial> pDic = JCNetworkManager.Instance.GetItemMaterialDic();
        m_pInfoMaterialList.Clear();
        m_pDataEtcList.Clear();
        foreach (JCItemMaterial pData in pDic.Values)
        {
            // Entries rejected by this check are skipped before any data lookup, so CheckEtcNew
            // applies the same check to stay consistent.
            if (!JCNetworkManager.Instance.IsInvenViewItemSlot(pData.m_TID))
                continue;

            ItemEtcData pItemData = DataManager.Instance().GetItemEtcData(pData.m_TID);
            if (pItemData != null)
            {
                m_pInfoMaterialList.Add(pData);
                m_pDataEtcList.Add(pItemData);
            }
        }

        if (m_pInfoMaterialList.Count <= 0)
        {
            m_pLabelNone.text = DataManager.Instance().GetGameText("InvenNoneUseItem");
            SetActive(m_pLabelNone, true);
        }
        else
        {
            SetActive(m_pLabelNone, false);
        }

        // Both parallel lists are passed to the sort, together with the negated item order flag.
        m_pDragPanel.SortEtcItem(m_pInfoMaterialList, m_pDataEtcList, m_iSortType, bReposition, !m_bItemMenuOrder);

        if (m_pInfoMaterialList.Count <= 0)
        {
            SetActive(m_pSprite_Info_PriceBox, false);
            SetActive(m_pSprite_Info_PaymentImg, false);
            SetActive(m_pLabel_Info_PriceLabel, false);
            SetActive(m_pLabel_Info_Label, false);
        }
        else
        {
            SetActive(m_pSprite_Info_PriceBox, true);
            SetActive(m_pSprite_Info_PaymentImg, true);
            SetActive(m_pLabel_Info_PriceLabel, true);
            SetActive(m_pLabel_Info_Label, true);
        }
    }

    /// <summary>
    /// Runs every Update and switches on the selection sprite inside the selected cell's button.
    /// The row is index / 6 and the column is index % 6, e.g. index 14 gives row 2, button 2. The
    /// sprite name depends on the tab, with material and item sharing "SourceSelectSprite". This
    /// method only ever activates sprites.
    /// </summary>
    private void UpdateSelectIcon()
    {
        // -1 means nothing is selected, which is also the state before the first Select call.
        if (-1 >= m_iItemIndex)
            return;

        // GetItem takes a row index; null rows or rows without a root object are skipped.
        PanelItemInfo pPanelItemInfo = m_pDragPanel.GetItem(m_iItemIndex / 6);
        if (pPanelItemInfo != null && pPanelItemInfo.pPanelRootObj != null)
        {
            // Includes inactive children, so a hidden selection sprite can be found and switched
            // on.
            UISprite[] pResults = pPanelItemInfo.pButtons[m_iItemIndex % 6].gameObject.GetComponentsInChildren<UISprite>(true);
            for (int i = 0; i < pResults.Length; i++)
            {
                // Switching on m_iMenuIndex lets the same button layout serve every tab.
                switch (m_iMenuIndex)
                {
                    case MENU_MATERIAL:
                        if(pResults[i].name == "SourceSelectSprite")
                            SetActive(pResults[i], true);
                        break;
                    case MENU_SUMMON:
                        if (pResults[i].name == "HeroStoneSelectSprite")
                            SetActive(pResults[i], true);
                        break;
                    case MENU_EQUIP:
                        if (pResults[i].name == "EquipSelectSprite")
                            SetActive(pResults[i], true);
                        break;
                    case MENU_ITEM:
                        if (pResults[i].name == "SourceSelectSprite")
                            SetActive(pResults[i], true);
                        break;
                }
            }
        }
    }
    
    // 카드소스
    public void SelectMaterialSlot(int pSlot)
    {
        // A negative slot or an empty list hides the material panel and returns without touching
        // the selection state. A slot past the end is clamped to the last entry, e.g. slot 7 with
        // 5 items becomes 4, which keeps a selection after the last listed item is sold.
        if (0 > pSlot || 0 >= m_pInfoMaterialList.Count)
        {
            SetActive(m_pPanelMaterial, false);
            return;
        }
        else
        {
            // Clamping reaches here only when the list is non-empty, so Count - 1 is at least 0.
            if (pSlot >= m_pInfoMaterialList.Count)
                pSlot = m_pInfoMaterialList.Count - 1;
        }

        // Stored before the lookups below, so it holds the clamped slot even if those lookups
        // return early.
        m_iSelectSlot = pSlot;

        SetActive(m_pPanelMaterial, true);
        SetActive(m_pPanelInfo,     true);
        
        // The list entry is combined with its upgrade requirement data by TID to fill the panel.
        JCItemMaterial          pInfoMaterial   = m_pInfoMaterialList[pSlot] as JCItemMaterial;
        ItemUpgradeRequirementData pDataMaterial = DataManager.Instance().GetItemUpgradeRequirementData(pInfoMaterial.m_TID);
        if(null == pInfoMaterial || null == pDataMaterial)
            return;

        // Labels are found by name on every call, inactive ones included, so a label hidden on one
        // selection can be shown again on the next.
        UILabel[] pResultsLabel = m_pPanelMaterial.gameObject.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < pResultsLabel.Length; i++)
        {
            // Name, count ("ItemNumber : n") and description come from the requirement data and
            // the owned count.
            if (pResultsLabel[i].name == "ItemNameLabel")
            {
                pResultsLabel[i].text = pDataMaterial.GetItemColorName();
            }
            else if (pResultsLabel[i].name == "ItemQuantityLabel")
            {
                pResultsLabel[i].text = DataManager.Instance().GetGameText("ItemNumber") + " : " + pInfoMaterial.m_Count;
            }
            else if (pResultsLabel[i].name == "ItemDescriptionLabel")
            {
                pResultsLabel[i].text = pDataMaterial.pItemDescription;
            }
            else if (pResultsLabel[i].name == "SLabel5")
            {
                // Stat rows 5 and 6 are always hidden for materials; rows 1 to 4 are decided in
                // the loop below.
                SetActive(pResultsLabel[i], false);
            }
            else if (pResultsLabel[i].name == "SLabel6")
            {
                SetActive(pResultsLabel[i], false);
            }

            else if (pResultsLabel[i].name == "StatLabel5")
            {
                SetActive(pResultsLabel[i], false);
            }
            else if (pResultsLabel[i].name == "StatLabel6")
            {
                SetActive(pResultsLabel[i], false);
            }
        }

        // For each label, j from 0 to 3 drives SLabel1..4 and StatLabel1..4 from iStatType[j] and
        // iStatBaseValue[j]; j = 4 hides label 5. A row is shown only when both the type and the
        // base value are non-zero.
        for (int i = 0; i < pResultsLabel.Length; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                // At j = 4 the names tested are "SLabel5" and "StatLabel5", which are always
                // hidden here.
                if (j >= 4)
                {
                    if (pResultsLabel[i].name == "SLabel" + (j + 1))
                    {
                        if (pResultsLabel[i].gameObject.activeSelf == true)
                            SetActive(pResultsLabel[i], false);
                    }
                    else if (pResultsLabel[i].name == "StatLabel" + (j + 1))
                    {
                        if (pResultsLabel[i].gameObject.activeSelf == true)
                            SetActive(pResultsLabel[i], false);
                    }
                }
                else
                {
                    // Example: iStatType[1] = 3 and iStatBaseValue[1] = 12 make SLabel2 show the
                    // stat name and StatLabel2 show "<stat name> +12".
                    if (pResultsLabel[i].name == "SLabel" + (j + 1))
                    {
                        // A zero type or a zero value hides the row, so a stat with value 0 is
                        // never displayed.
                        if (0 == pDataMaterial.iStatType[j] || 0 == pDataMaterial.iStatBaseValue[j])
                        {
                            if (pResultsLabel[i].gameObject.activeSelf == true)
                                SetActive(pResultsLabel[i], false);
                        }
                        else
                        {
                            pResultsLabel[i].text = DataManager.Instance().GetStatString(pDataMaterial.iStatType[j]);
                            if (pResultsLabel[i].gameObject.activeSelf == false)
                                SetActive(pResultsLabel[i], true);
                        }
                    }
                    else if (pResultsLabel[i].name == "StatLabel" + (j + 1))
                    {
                        if (0 == pDataMaterial.iStatType[j] || 0 == pDataMaterial.iStatBaseValue[j])
                        {
                            if (pResultsLabel[i].gameObject.activeSelf == true)
                                SetActive(pResultsLabel[i], false);
                        }
                        else
                        {
                            pResultsLabel[i].text = DataManager.Instance().GetStatString(pDataMaterial.iStatType[j]) + " +" + pDataMaterial.iStatBaseValue[j];
                            if (pResultsLabel[i].gameObject.activeSelf == false)
                                SetActive(pResultsLabel[i], true);
                        }
                    }
                }
            }
        }

        // The last "ItemCard" found becomes m_pTextureDesc, the texture later passed to the sell
        // popup.
        UITexture[] pResultsTexture = m_pPanelMaterial.gameObject.GetComponentsInChildren<UITexture>(true);
        for (int i = 0; i < pResultsTexture.Length; i++)
        {
            if (pResultsTexture[i].name == "ItemCard")
            {
                m_pTextureDesc = pResultsTexture[i];
            }
        }

        // The icon object is looked up again here because panel contents can change between calls.
        Transform[] pResultsObj = m_pPanelMaterial.gameObject.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < pResultsObj.Length; i++)
        {
            if (pResultsObj[i].name == "ItemIcon")
            {
                m_pObjectSelect = pResultsObj[i].gameObject;
            }
        }

        // The sale price is written into the shared info panel from the material's iMoney.
        pResultsLabel = m_pPanelInfo.gameObject.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < pResultsLabel.Length; i++)
        {
            if (pResultsLabel[i].name == "PriceLabel")
            {
                pResultsLabel[i].text = string.Empty + pDataMaterial.iMoney;
            }
        }

        // The grade icon index is derived from iGrade; the tip is attached to the same icon
        // object.
        SetIconUI(pInfoMaterial.m_TID, m_pObjectSelect, 0, DataManager.Instance().GetGradeIconIndex(pDataMaterial.iGrade), 0, 0, 1, null, 1.0f, false);
        SetIconTip(pInfoMaterial.m_TID, m_pObjectSelect, 0, 0.5f);

        // Selection state is stored only after the panel is filled; m_iItemUID and m_iItemRare are
        // left unchanged.
        m_iItemTID     = pInfoMaterial.m_TID;
        m_iItemIndex   = pSlot;
        m_sItemName    = pDataMaterial.GetItemColorName();
        m_iItemNumber  = pInfoMaterial.m_Count;
        m_iItemPrice   = pDataMaterial.iMoney;
        
        // Tells the list which absolute index is selected so the list view can follow the
        // selection.
        m_pDragPanel.SetSelectSlot(m_iItemIndex);
    }

    // 소환재료(영웅)
    public void SelectSummonSlot(int pSlot)
    {
        // Same clamp rule as SelectMaterialSlot, applied to the summon list; an empty list hides
        // the summon panel.
        if (0 > pSlot || 0 >= m_pInfoMaterialList.Count)
        {
            SetActive(m_pPanelSummon, false);
            return;
        }
        else
        {
            if (pSlot >= m_pInfoMaterialList.Count)
                pSlot = m_pInfoMaterialList.Count - 1;
        }

        // Stored before the null checks, like the other Select methods.
        m_iSelectSlot = pSlot;

        SetActive(m_pPanelSummon, true);
        SetActive(m_pPanelInfo,   true);
        
        // Reads the same index from both parallel lists built by RefreshSummon.
        JCItemMaterial pInfoMaterial = m_pInfoMaterialList[pSlot];
        CharacterData  pDataSummon   = m_pDataSummonList[pSlot];
        if(null == pInfoMaterial || null == pDataSummon)
            return;

        // Only name, count and description are shown for summon materials; no stat rows are
        // touched.
        UILabel[] pResultsLabel = m_pPanelSummon.gameObject.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < pResultsLabel.Length; i++)
        {
            if (pResultsLabel[i].name == "ItemNameLabel")
            {
                pResultsLabel[i].text = pDataSummon.GetItemColorName();
            }
            else if (pResultsLabel[i].name == "ItemQuantityLabel")
            {
                pResultsLabel[i].text = DataManager.Instance().GetGameText("ItemNumber") + " : " + pInfoMaterial.m_Count;
            }
            else if (pResultsLabel[i].name == "ItemDescriptionLabel")
            {
                pResultsLabel[i].text = pDataSummon.pItemDescription;
            }
        }
        
        // The sell button is hidden for summon materials on every selection.
        UIButton[] pResultsObj = m_pPanelSummon.gameObject.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < pResultsObj.Length; i++)
        {
            if (pResultsObj[i].name == "SellButton")
            {
                SetActive(pResultsObj[i].gameObject, false);
            }
        }

        // The "ItemCard" found here receives the character icon loaded below.
        UITexture[] pResultsTexture = m_pPanelSummon.gameObject.GetComponentsInChildren<UITexture>(true);
        for (int i = 0; i < pResultsTexture.Length; i++)
        {
            if (pResultsTexture[i].name == "ItemCard")
            {
                m_pTextureDesc = pResultsTexture[i];
            }
        }

        // Hides the info panel's price widgets by name. These are the same objects Create stored
        // in the m_pSprite_Info_* fields, so the next Refresh of a non-empty list shows them
        // again.
        Transform[] pResultsTransform = m_pPanelInfo.gameObject.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < pResultsTransform.Length; i++)
        {
            if(pResultsTransform[i].name == "PriceBoxSprite")
            {
                SetActive(pResultsTransform[i].gameObject, false);
            }
            else if (pResultsTransform[i].name == "PaymentImg")
            {
                SetActive(pResultsTransform[i].gameObject, false);
            }
            else if (pResultsTransform[i].name == "PriceLabel")
            {
                SetActive(pResultsTransform[i].gameObject, false);
            }
            else if (pResultsTransform[i].name == "Label")
            {
                SetActive(pResultsTransform[i].gameObject, false);
            }
        }

        // The icon path is the folder plus the icon id padded to four digits, e.g. iIconID 37
        // gives "charitem/icon_0037".
        m_pTextureInfoDesc = UIManager.Instance().GetUITex("charitem/icon_" + String.Format("{0:0000}", pDataSummon.iIconID));
        if (m_pTextureInfoDesc != null && m_pTextureDesc != null)
        {
            m_pTextureDesc.SetCustomTexture(m_pTextureInfoDesc);
        }
        
        // No price is stored here, so m_iItemPrice keeps the value of the previous selection.
        m_iItemTID     = pInfoMaterial.m_TID;
        m_iItemIndex   = pSlot;
        m_sItemName    = pDataSummon.GetItemColorName();
        m_iItemNumber  = pInfoMaterial.m_Count;
        
        // Marks the selected index in the list, as the other Select methods do.
        m_pDragPanel.SetSelectSlot(m_iItemIndex);
    }

    // 장비
    public void SelectEquipSlot(int iSlot)
    {
        // Fills the equipment detail panel in one pass over its transforms, then lays out enchant
        // slots or a ring skill, stores the selection, and calls RefreshUIPanels last. The forge
        // flag is computed first because both the enhance label text and later OnClick routing
        // depend on it.
        Transform[]         pResultsObj   = null;
        UILabel             pResultLabel  = null;
        UISprite            pResultSprite = null;
        UIButton            pResultButton = null;
        // These arrays are filled during the single pass by widget name and used after it; a name
        // that is not found leaves its entry null.
        UILabel[]           pStatLabels   = new UILabel[3];
        UISprite[]          pStatSprites  = new UISprite[3];
        UILabel[]           pExpandLabel  = new UILabel[2];
        Transform           innerLine     = null;

        // Becomes true when at least one base stat line is shown; a ring then puts its skill text
        // on the second skill label and shows the inner divider line.
        bool bExtraLine = false;

        // Same clamp rule as the other Select methods, applied to the equipment list.
        if (0 > iSlot || 0 >= m_pInfoEquipList.Count)
        {
            SetActive(m_pPanelEquip, false);
            return;
        }
        else
        {
            if(iSlot >= m_pInfoEquipList.Count)
                iSlot = m_pInfoEquipList.Count - 1;
        }

        // Stored before the lookups, like the other Select methods.
        m_iSelectSlot = iSlot;

        // Activation is changed only when needed, so repeated selections do not toggle the panels.
        if(!m_pPanelEquip.gameObject.activeSelf)
            SetActive(m_pPanelEquip, true);
        if (!m_pPanelInfo.gameObject.activeSelf)
            SetActive(m_pPanelInfo, true);

        // The owned piece is combined with its master data by TID.
        JCItemEquip     pInfoEquipData = m_pInfoEquipList[iSlot] as JCItemEquip;
        ItemEquipData   pDataEquip     = DataManager.Instance().GetItemEquipData(pInfoEquipData.m_TID);
        if(null == pInfoEquipData || null == pDataEquip)
            return;

        // 강화 여부를 확인해보자..
        if (pInfoEquipData.m_Level >= pDataEquip.iUpgradeMaxLevel)
        {
            // 만렙 이후 next 아이템 정보가 없으면 강화 불가능
            ForgeBase pForgeInfo = DataManager.Instance().GetEquipForgeUpgradeInfo(pDataEquip);

            // Example: with iUpgradeMaxLevel 10, a level-10 item with a forge entry sets the flag
            // true; a level-9 item sets it false without any lookup.
            m_bItemForgeLevel = pForgeInfo != null ? true : false;
        }
        else
        {
            m_bItemForgeLevel = false;
        }

        // Each transform is tested for a UILabel, then a UISprite, then a UIButton, and only then
        // by name. An object carrying one of these components is therefore never matched by the
        // name tests at the end.
        pResultsObj = m_pPanelEquip.gameObject.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < pResultsObj.Length; i++)
        {
            // The assignment inside the condition keeps the found component for the name checks in
            // the branch.
            if ((pResultLabel = pResultsObj[i].GetComponent<UILabel>()) != null)
            {
                if (pResultLabel.name == "ItemNameLabel")
                {
                    // A level above 0 appends a colour tag and "+level", e.g. level 3 gives the
                    // name followed by " [1FFFFC]+3".
                    if (pInfoEquipData.m_Level > 0)
                    {
                        pResultLabel.text = pDataEquip.GetItemColorName() + " [1FFFFC]+" + pInfoEquipData.m_Level;
                    }
                    else
                    {
                        pResultLabel.text = pDataEquip.GetItemColorName();
                    }
                }
                else if (pResultLabel.name == "RequiredLevelLabel")
                {
                    // A required level of 0 hides the label; otherwise it shows "EquipLevel : n".
                    if (0 == pDataEquip.iReqLevel)
                    {
                        SetActive(pResultLabel.gameObject, false);
                    }
                    else
                    {
                        SetActive(pResultLabel.gameObject, true);
                        pResultLabel.text = DataManager.Instance().GetGameText("EquipLevel") + " : " + pDataEquip.iReqLevel;
                    }
                }
                else if (pResultLabel.name == "RequiredClassLabel")
                {
                    pResultLabel.text = DataManager.Instance().GetEquipSubJobString(pDataEquip.iReqSubJob);
                }
                else if (pResultLabel.name == "ItemDescriptionLabel")
                {
                    pResultLabel.text = pDataEquip.pItemDescription;
                }
                else if (pResultLabel.name == "EquipPartsLabel")
                {
                    // Item types 1 to 4 map to the weapon, sub-weapon, armor and accessory texts;
                    // any other type leaves the label's previous text.
                    if (1 == pDataEquip.iItemType)
                    {
                        pResultLabel.text = DataManager.Instance().GetGameText("Weapon");
                    }
                    else if (3 == pDataEquip.iItemType)
                    {
                        pResultLabel.text = DataManager.Instance().GetGameText("Armor");
                    }
                    else if (2 == pDataEquip.iItemType)
                    {
                        pResultLabel.text = DataManager.Instance().GetGameText("SubWeapon");
                    }
                    else if (4 == pDataEquip.iItemType)
                    {
                        pResultLabel.text = DataManager.Instance().GetGameText("Accessory");
                    }
                }
                else if (pResultLabel.name == "EnchantStatLabel1")
                {
                    pStatLabels[0] = pResultLabel;
                }
                else if (pResultLabel.name == "EnchantStatLabel2")
                {
                    pStatLabels[1] = pResultLabel;
                }
                else if (pResultLabel.name == "EnchantStatLabel3")
                {
                    pStatLabels[2] = pResultLabel;
                }
                else if (pResultLabel.name == "PercentLabel")
                {
                    // This label always shows the fixed text "100%".
                    pResultLabel.text = "100%";
                }
                else if (pResultLabel.name == "SkillLabel1")
                {
                    // Both skill labels are hidden on every selection and stored; the ring branch
                    // below switches one of them back on.
                    pExpandLabel[0] = pResultLabel;
                    SetActive(pExpandLabel[0], false);
                }
                else if (pResultLabel.name == "SkillLabel2")
                {
                    pExpandLabel[1] = pResultLabel;
                    SetActive(pExpandLabel[1], false);
                }
                else if (pResultLabel.name == "PriceLabel")
                {
                    pResultLabel.text = string.Empty + pDataEquip.iMoney;
                }
                else
                {
                    // StatLabel1..3 show m_DefaultOption[0..2]. Type 0 hides the line. Otherwise
                    // the base is shown, with a bonus of m_Expand * m_Level appended only when
                    // both are non-zero.
                    for (int j = 0; j < 3; j++)
                    {
                        if (pResultLabel.name == "StatLabel" + (j + 1))
                        {
                            if (0 == pInfoEquipData.m_DefaultOption[j].m_Type)
                            {
                                if (pResultLabel.gameObject.activeSelf == true)
                                    SetActive(pResultLabel, false);
                            }
                            else
                            {
                                // Example: base 50, expand 4, level 3 gives "<stat> : 50 +12"; at
                                // level 0 the line shows only "<stat> : 50".
                                if (0 == pInfoEquipData.m_DefaultOption[j].m_Expand || 0 == pInfoEquipData.m_Level)
                                {
                                    pResultLabel.text = "[FFFFFF]" + DataManager.Instance().GetStatString(pInfoEquipData.m_DefaultOption[j].m_Type) + " : " + pInfoEquipData.m_DefaultOption[j].m_Base;
                                }
                                else
                                {
                                    pResultLabel.text = string.Format("[FFFFFF]{0} : {1}[1FFFFC] +{2}", DataManager.Instance().GetStatString(pInfoEquipData.m_DefaultOption[j].m_Type), pInfoEquipData.m_DefaultOption[j].m_Base, pInfoEquipData.m_DefaultOption[j].m_Expand * pInfoEquipData.m_Level);
                                }
                                // Any visible base stat line makes the ring layout use the second
                                // skill label.
                                bExtraLine = true;

                                if (pResultLabel.gameObject.activeSelf == false)
                                    SetActive(pResultLabel, true);
                            }
                        }
                    }
                }
            }
            else if ((pResultSprite = pResultsObj[i].GetComponent<UISprite>()) != null)
            {
                // Enchant slot background sprites, shown or hidden after the pass by the slot
                // count.
                if (pResultSprite.name == "EnchantSlot1")
                {
                    pStatSprites[0] = pResultSprite;
                }
                else if (pResultSprite.name == "EnchantSlot2")
                {
                    pStatSprites[1] = pResultSprite;
                }
                else if (pResultSprite.name == "EnchantSlot3")
                {
                    pStatSprites[2] = pResultSprite;
                }
            }
            else if ((pResultButton = pResultsObj[i].GetComponent<UIButton>()) != null)
            {
                if (pResultButton.name == "EnhanceButton")
                {
                    // 인챈트를 지원하는 장비가 아니면 비활성화
                    if (!DataManager.Instance().CheckForgeIn(pDataEquip) && pInfoEquipData.m_Level >= pDataEquip.iUpgradeMaxLevel)
                    {
                        // The button is disabled only when the item cannot go to the forge and has
                        // reached its upgrade maximum; otherwise it stays enabled.
                        pResultButton.EnableButton(false);
                    }
                    else
                    {
                        pResultButton.EnableButton(true);
                    }

                    // Cached once through UnityEngine.Object's boolean conversion; later
                    // selections reuse the same label.
                    if (!m_pLabel_EquipEnhance)
                    {
                        m_pLabel_EquipEnhance = pResultButton.GetComponentInChildren<UILabel>();
                    }
                }
                else if (pResultButton.name == "EnchantButton")
                {
                    // Type 4 items, or an empty magical option list, hide the enchant button.
                    if (4 == pDataEquip.iItemType || (0 == DataManager.Instance().GetEquipmentMagicalListSize()))
                    {
                        SetActive(pResultButton.gameObject, false);
                    }
                    else
                    {
                        SetActive(pResultButton.gameObject, true);
                    }
                }
                else if (pResultButton.name == "OptionChangeButton")
                {
                }
            }
            else if (pResultsObj[i].name == "BoxInnerLine")
            {
                // Divider line whose visibility the ring and non-ring branches below decide.
                innerLine = pResultsObj[i];
            }
            else if (pResultsObj[i].name == "ItemIcon")
            {
                // Draws the equipment icon onto the panel's "ItemIcon" object.
                SetIconUI(pInfoEquipData.m_TID, pResultsObj[i].gameObject, 0, 0, 0, 0, 1, null, 1.0f, false);
            }
        }

        // The shared info panel shows the master-data sale price.
        pResultsObj = m_pPanelInfo.gameObject.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < pResultsObj.Length; i++)
        {
            if ((pResultLabel = pResultsObj[i].GetComponent<UILabel>()) != null)
            {
                if (pResultLabel.name == "PriceLabel")
                {
                    pResultLabel.text = string.Empty + pDataEquip.iMoney;
                }
            }
        }

        // Because m_bItemForgeLevel is set above, the label always matches the route OnClick will
        // take.
        if (m_pLabel_EquipEnhance != null)
        {
            if (m_bItemForgeLevel)
            {
                m_pLabel_EquipEnhance.text = DataManager.Instance().GetGameText("Equip_Promote");
            }
            else
            {
                m_pLabel_EquipEnhance.text = DataManager.Instance().GetGameText("Enhance");
            }
        }

        // Extra lines from the previous ring selection are destroyed before any new ones are made.
        if (m_plstLabelExpand0 != null && m_plstLabelExpand0.Count > 0)
        {
            for (int i = 0; i < m_plstLabelExpand0.Count; ++i)
            {
                Destroy(m_plstLabelExpand0[i].gameObject);
                m_plstLabelExpand0[i] = null;
            }
            m_plstLabelExpand0.Clear();
        }

        // 반지일 경우 특수 스킬이 추가 되므로
        if (4 == pDataEquip.iItemType)
        {
            // Type 4 branch: the enchant stat labels are hidden, and the skill description goes
            // into SkillLabel1, or into SkillLabel2 when base stat lines are present.
            for (int i = 0; i < pStatLabels.Length; ++i)
            {
                SetActive(pStatLabels[i], false);
            }

            // Starts from the first skill label and moves to the second only when base stats
            // occupy the first line.
            UILabel pSkillLabel = pExpandLabel[0];
            if (bExtraLine)
            {
                pSkillLabel = pExpandLabel[1];
                SetActive(innerLine, true);
            }
            else
            {
                SetActive(innerLine, false);
            }
            // The skill comes from the item's iAddtiveSkill; nothing is shown if it or the chosen
            // label is missing.
            SkillData pOptionSkill = DataManager.Instance().GetSkillData(pDataEquip.iAddtiveSkill);
            if (pOptionSkill != null && pSkillLabel)
            {
                SetActive(pSkillLabel, true);

                List<string> listDesc = new List<string>();
                // The skill level passed is the item level + 1, so an unenhanced ring (level 0)
                // shows level 1 abilities.
                TooTip_SkillInfo.AddSkillAbilityText(listDesc, pOptionSkill, pInfoEquipData.m_Level + 1, false, true);

                // A non-empty skill description is appended after the ability lines.
                if (pOptionSkill.pSkillDesc != null &&
                    System.String.IsNullOrEmpty(pOptionSkill.pSkillDesc) == false)
                {
                    listDesc.Add(pOptionSkill.pSkillDesc);
                }


                // Spreads the lines over the label and extra labels, recording the extras in
                // m_plstLabelExpand0 for later destruction.
                SettingLabelLines(pSkillLabel, m_plstLabelExpand0, listDesc);
            }
        }
        else
        {
            // Non-ring branch: the divider is always shown and enchant labels follow the item's
            // expand option count.
            SetActive(innerLine, true);

            // Both branches of the loop increment iMold exactly once, so it always equals i.
            int iMold = 0;
            for (int i = 0; i < 3; i++)
            {
                // Slots at or beyond iExpandOptionCount are hidden, e.g. a count of 2 hides the
                // third label.
                if (iMold >= pDataEquip.iExpandOptionCount)
                {
                    if (pStatLabels[iMold].gameObject.activeSelf == true)
                        SetActive(pStatLabels[iMold], false);

                    ++iMold;
                    continue;
                }
                
                if (pStatLabels[iMold].gameObject.activeSelf == false)
                    SetActive(pStatLabels[iMold], true);

                // An empty slot (type 0) shows "EnchantSlot" plus its number at alpha 128; a
                // filled slot shows the stat and its base at alpha 255.
                if (pInfoEquipData.m_ExpandOption[i].m_Type == 0)
                {
                    // 비어있는 경우
                    pStatLabels[iMold].text = DataManager.Instance().GetGameText("EnchantSlot") + (iMold + 1);
                    // Example: an empty second slot reads "<EnchantSlot text>2" in the same colour
                    // at half opacity.
                    SetColor(pStatLabels[iMold], new Color32(31, 255, 252, 128));
                    ++iMold;
                }
                else
                {
                    pStatLabels[iMold].text = DataManager.Instance().GetStatString(pInfoEquipData.m_ExpandOption[i].m_Type) + " : " + pInfoEquipData.m_ExpandOption[i].m_Base;
                    SetColor(pStatLabels[iMold], new Color32(31, 255, 252, 255));
                    ++iMold;
                }
            }
        }

        // The slot sprites follow the same count rule as the labels, with pos tracking i; null
        // sprites are skipped.
        int pos = 0;
        for( int i = 0; i < 3; i++ )
        {
            if (pos >= pDataEquip.iExpandOptionCount)
            {
                if (pStatSprites[pos] != null && pStatSprites[pos].gameObject.activeSelf == true)
                    SetActive(pStatSprites[pos].gameObject, false);

                ++pos;
            }
            else
            {
                if(pStatSprites[pos] != null && pStatSprites[pos].gameObject.activeSelf == false)
                    SetActive(pStatSprites[pos], true);

                ++pos;
            }
        }

        // Equipment icons use the "equip/icon_" path with a four-digit padded id.
        m_pTextureInfoDesc = UIManager.Instance().GetUITex("equip/icon_" + String.Format("{0:0000}", pDataEquip.iIconID));
        if (m_pTextureInfoDesc != null && m_pTextureDesc != null)
        {
            m_pTextureDesc.SetCustomTexture(m_pTextureInfoDesc);
        }

        // The selection stores UID, rarity and price from master data; each owned equipment entry
        // counts as one item.
        ItemEquipData pData = DataManager.Instance().GetItemEquipData(pInfoEquipData.m_TID);
        m_iItemUID   = pInfoEquipData.m_UID;
        m_iItemTID   = pInfoEquipData.m_TID;
        m_iItemIndex = iSlot;
        m_sItemName  = pDataEquip.GetItemColorName();
        m_iItemRare  = pData.iRare;
        // Fixed at 1, so the sell popup always receives a count of one for equipment.
        m_iItemNumber= 1;
        m_iItemPrice = pData.iMoney;
        
        m_pDragPanel.SetSelectSlot(m_iItemIndex);

        RefreshUIPanels();
    }

    /// <summary>
    /// Re-renders the current equipment index without rebuilding the list; SelectEquipSlot's clamp
    /// covers a shrunk list.
    /// </summary>
    public void EquipItemUpdate()
    {
        SelectEquipSlot (m_iItemIndex);
    }

    /// <summary>
    /// Shows an equipment item from master data by id alone, with no owned instance. Base stats are
    /// replaced by one fixed line, and enchant slots are drawn from the expand option count. No
    /// selection state is stored.
    /// </summary>
    public void SelectEquipSlotTutorial(int iEquipID)
    {
        UILabel[]           pResultsLabel  = null;
        UISprite[]          pResultsSprite = null;
        UIButton[]          pResultsButton = null;
        UITexture[]         pResultsTexture = null;
        UILabel[]           pStatLabels = new UILabel[3];
        UISprite[]          pStatSprites = new UISprite[3];

        // Both panels are shown before the lookup, so they stay open even when the id has no data.
        SetActive(m_pPanelEquip, true);
        SetActive(m_pPanelInfo,  true);

        // Returns without filling anything when no master data exists for the id.
        ItemEquipData pDataEquip     = DataManager.Instance().GetItemEquipData(iEquipID);
        if(null == pDataEquip)
            return;

        // First pass: fills the descriptive labels, hides the three stat lines and the enchant
        // labels, and collects the enchant labels.
        pResultsLabel = m_pPanelEquip.gameObject.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < pResultsLabel.Length; i++)
        {
            if (pResultsLabel[i].name == "ItemNameLabel")
            {
                pResultsLabel[i].text = pDataEquip.GetItemColorName();
            }
            else if (pResultsLabel[i].name == "RequiredLevelLabel")
            {
                if (0 == pDataEquip.iReqLevel)
                {
                    SetActive(pResultsLabel[i].gameObject, false);
                }
                else
                {
                    SetActive(pResultsLabel[i].gameObject, true);
                    pResultsLabel[i].text = DataManager.Instance().GetGameText("EquipLevel") + " : " + pDataEquip.iReqLevel;
                }
            }
            else if (pResultsLabel[i].name == "RequiredClassLabel")
            {
                pResultsLabel[i].text = DataManager.Instance().GetEquipSubJobString(pDataEquip.iReqSubJob);
            }
            else if (pResultsLabel[i].name == "ItemDescriptionLabel")
            {
                pResultsLabel[i].text = pDataEquip.pItemDescription;
            }
            else if (pResultsLabel[i].name == "EquipPartsLabel")
            {
                if (1 == pDataEquip.iItemType)
                {
                    pResultsLabel[i].text = DataManager.Instance().GetGameText("Weapon");
                }
                else if (3 == pDataEquip.iItemType)
                {
                    pResultsLabel[i].text = DataManager.Instance().GetGameText("Armor");
                }
                else if (2 == pDataEquip.iItemType)
                {
                    pResultsLabel[i].text = DataManager.Instance().GetGameText("SubWeapon");
                }
                else if (4 == pDataEquip.iItemType)
                {
                    pResultsLabel[i].text = DataManager.Instance().GetGameText("Accessory");
                }
            }
            else if (pResultsLabel[i].name == "StatLabel1")
            {
                SetActive(pResultsLabel[i], false);
            }
            else if (pResultsLabel[i].name == "StatLabel2")
            {
                SetActive(pResultsLabel[i], false);
            }
            else if (pResultsLabel[i].name == "StatLabel3")
            {
                SetActive(pResultsLabel[i], false);
            }

            else if (pResultsLabel[i].name == "EnchantStatLabel1")
            {
                SetActive(pResultsLabel[i].gameObject, false);
                pStatLabels[0] = pResultsLabel[i];
            }
            else if (pResultsLabel[i].name == "EnchantStatLabel2")
            {
                SetActive(pResultsLabel[i].gameObject, false);
                pStatLabels[1] = pResultsLabel[i];
            }
            else if (pResultsLabel[i].name == "EnchantStatLabel3")
            {
                SetActive(pResultsLabel[i].gameObject, false);
                pStatLabels[2] = pResultsLabel[i];
            }
        }

        // Second pass: StatLabel1 alone is shown, with the fixed text of stat type 2 and value 10,
        // whatever the item.
        for (int i = 0; i < pResultsLabel.Length; i++)
        {
            for(int j = 0; j < 3; j++)
            {
                if (j == 0 && pResultsLabel[i].name == "StatLabel" + (j + 1))
                {
                    // The value 10 is a literal, not read from the item data.
                    pResultsLabel[i].text = "[FFFFFF]" + DataManager.Instance().GetStatString(2) + " : " + 10;
                    SetActive(pResultsLabel[i], true);
                }
            }
        }

        // The enchant labels collected above are hidden again explicitly.
        SetActive(pStatLabels[0], false);
        SetActive(pStatLabels[1], false);
        SetActive(pStatLabels[2], false);

        pResultsTexture = m_pPanelEquip.gameObject.GetComponentsInChildren<UITexture>(true);
        for (int i = 0; i < pResultsTexture.Length; i++)
        {
            if (pResultsTexture[i].name == "ItemCard")
            {
                m_pTextureDesc = pResultsTexture[i];
                break;
            }
        }

        pResultsSprite = m_pPanelEquip.gameObject.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < pResultsSprite.Length; i++)
        {
            if (pResultsSprite[i].name == "BoxSprite")
            {
                // The frame sprite name is "EquipIcon" followed by the grade icon index of iRare.
                pResultsSprite[i].spriteName = "EquipIcon" + DataManager.Instance().GetGradeIconIndex(pDataEquip.iRare);
            }
            else if (pResultsSprite[i].name == "EnchantSlot1")
            {
                SetActive(pResultsSprite[i].gameObject, false);
                pStatSprites[0] = pResultsSprite[i];
            }
            else if (pResultsSprite[i].name == "EnchantSlot2")
            {
                SetActive(pResultsSprite[i].gameObject, false);
                pStatSprites[1] = pResultsSprite[i];
            }
            else if (pResultsSprite[i].name == "EnchantSlot3")
            {
                SetActive(pResultsSprite[i].gameObject, false);
                pStatSprites[2] = pResultsSprite[i];
            }
        }

        SetActive(pStatSprites[0], false);
        SetActive(pStatSprites[1], false);
        SetActive(pStatSprites[2], false);

        // Shows the first iExpandOptionCount slot sprites and stops, e.g. a count of 2 shows slots
        // 1 and 2.
        int pos = 0;
        for( int i = 0; i < 3; i++ )
        {
            if (pos >= pDataEquip.iExpandOptionCount) break;
            SetActive(pStatSprites[pos], true);
            ++pos;
        }

        pResultsLabel = m_pPanelInfo.gameObject.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < pResultsLabel.Length; i++)
        {
            if (pResultsLabel[i].name == "PriceLabel")
            {
                pResultsLabel[i].text = string.Empty + pDataEquip.iMoney;
            }
        }

        m_pTextureInfoDesc = UIManager.Instance().GetUITex("equip/icon_" + String.Format("{0:0000}", pDataEquip.iIconID));
        if (m_pTextureInfoDesc != null && m_pTextureDesc != null)
        {
            m_pTextureDesc.SetCustomTexture(m_pTextureInfoDesc);
        }

        // The enchant button is always hidden in the tutorial view.
        pResultsButton = m_pPanelEquip.gameObject.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < pResultsButton.Length; i++)
        {
            if (pResultsButton[i].name == "EnchantButton")
            {
                pResultsButton[i].gameObject.SetActive(false);
            }
        }
    }
    
    // 기타
    public void SelectEtcSlot(int pSlot)
    {
        // Same clamp rule as the other Select methods, applied to the item tab; an empty list
        // hides the item panel.
        if (0 > pSlot || 0 >= m_pInfoMaterialList.Count)
        {
            SetActive(m_pPanelEtc, false);
            return;
        }
        else
        {
            if (pSlot >= m_pInfoMaterialList.Count)
                pSlot = m_pInfoMaterialList.Count - 1;
        }

        m_iSelectSlot = pSlot;

        SetActive(m_pPanelEtc,  true);
        SetActive(m_pPanelInfo, true);
        
        // Reads the same index from the parallel lists built by RefreshItem.
        JCItemMaterial pInfoItem = m_pInfoMaterialList[pSlot];
        ItemEtcData    pDataEtc  = m_pDataEtcList[pSlot];
        if(null == pInfoItem || null == pDataEtc)
            return;

        // Name, count and description are filled, and all six SLabel and StatLabel rows are hidden
        // for items.
        UILabel[] pResultsLabel = m_pPanelEtc.gameObject.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < pResultsLabel.Length; i++)
        {
            if (pResultsLabel[i].name == "ItemNameLabel")
            {
                pResultsLabel[i].text = pDataEtc.GetItemColorName();
            }
            else if (pResultsLabel[i].name == "ItemQuantityLabel")
            {
                pResultsLabel[i].text = DataManager.Instance().GetGameText("ItemNumber") + " : " + pInfoItem.m_Count;
            }
            else if (pResultsLabel[i].name == "ItemDescriptionLabel")
            {
                pResultsLabel[i].text = pDataEtc.pItemDescription;
            }

            else if (pResultsLabel[i].name == "SLabel1")
            {
                SetActive(pResultsLabel[i], false);
            }
            else if (pResultsLabel[i].name == "SLabel2")
            {
                SetActive(pResultsLabel[i], false);
            }
            else if (pResultsLabel[i].name == "SLabel3")
            {
                SetActive(pResultsLabel[i], false);
            }
            else if (pResultsLabel[i].name == "SLabel4")
            {
                SetActive(pResultsLabel[i], false);
            }
            else if (pResultsLabel[i].name == "SLabel5")
            {
                SetActive(pResultsLabel[i], false);
            }
            else if (pResultsLabel[i].name == "SLabel6")
            {
                SetActive(pResultsLabel[i], false);
            }

            else if (pResultsLabel[i].name == "StatLabel1")
            {
                SetActive(pResultsLabel[i], false);
            }
            else if (pResultsLabel[i].name == "StatLabel2")
            {
                SetActive(pResultsLabel[i], false);
            }
            else if (pResultsLabel[i].name == "StatLabel3")
            {
                SetActive(pResultsLabel[i], false);
            }
            else if (pResultsLabel[i].name == "StatLabel4")
            {
                SetActive(pResultsLabel[i], false);
            }
            else if (pResultsLabel[i].name == "StatLabel5")
            {
                SetActive(pResultsLabel[i], false);
            }
            else if (pResultsLabel[i].name == "StatLabel6")
            {
                SetActive(pResultsLabel[i], false);
            }
        }

        // The frame sprite is "SourceIcon" followed by the grade icon index of iRare.
        UISprite[] pResultsSprite = m_pPanelEtc.gameObject.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < pResultsSprite.Length; i++)
        {
            if (pResultsSprite[i].name == "BoxSprite")
            {
                pResultsSprite[i].spriteName = "SourceIcon" + DataManager.Instance().GetGradeIconIndex(pDataEtc.iRare);
            }
        }

        // The use and sell buttons are enabled or disabled according to the item data.
        UIButton[] pResultsButton = m_pPanelEtc.gameObject.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < pResultsButton.Length; i++)
        {
            if (pResultsButton[i].name == "UseButton")
            {
                // Use is enabled only for these five ids; OnClick opens NickChangeUI for 3661 and
                // InvenExpUI for any other.
                if (3661 == pDataEtc.iID || 2013 == pDataEtc.iID || 2014 == pDataEtc.iID || 2015 == pDataEtc.iID || 2016 == pDataEtc.iID)
                {
                    SetEnabled(pResultsButton[i], true, true);
                }
                else
                {
                    SetEnabled(pResultsButton[i], false, true);
                }
            }
            else if (pResultsButton[i].name == "SellButton")
            {
                // An item with a sell price of 0 or less cannot be sold from here.
                if (0 >= pDataEtc.iSellGold)
                {
                    SetEnabled(pResultsButton[i], false, true);
                }
                else
                {
                    SetEnabled(pResultsButton[i], true, true);
                }
            }
        }

        UITexture[] pResultsTexture = m_pPanelEtc.gameObject.GetComponentsInChildren<UITexture>(true);
        for (int i = 0; i < pResultsTexture.Length; i++)
        {
            if (pResultsTexture[i].name == "ItemCard")
            {
                m_pTextureDesc = pResultsTexture[i];
            }
        }

        // The info panel shows iSellGold, the same value stored as m_iItemPrice.
        pResultsLabel = m_pPanelInfo.gameObject.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < pResultsLabel.Length; i++)
        {
            if (pResultsLabel[i].name == "PriceLabel")
            {
                pResultsLabel[i].text = string.Empty + pDataEtc.iSellGold;
            }
        }

        // Item icons use the "itemetc/icon_" path with a four-digit padded id.
        m_pTextureInfoDesc = UIManager.Instance().GetUITex("itemetc/icon_" + String.Format("{0:0000}", pDataEtc.iIconID));
        if (m_pTextureInfoDesc != null && m_pTextureDesc != null)
        {
            m_pTextureDesc.SetCustomTexture(m_pTextureInfoDesc);
        }
        
        // Unlike the summon tab, the price is stored here, so the sell popup receives the current
        // item's price.
        m_iItemTID      = pInfoItem.m_TID;
        m_iItemIndex    = pSlot;
        m_sItemName     = pDataEtc.GetItemColorName();
        m_iItemNumber   = pInfoItem.m_Count;
        m_iItemPrice    = pDataEtc.iSellGold;
        
        m_pDragPanel.SetSelectSlot(m_iItemIndex);
    }

    /// <summary>
    /// Server reply to a sale: clears the busy flag, logs and stops on an error code, and otherwise
    /// rebuilds the active tab and reselects the same index.
    /// </summary>
    public void OnSell(short sError)
    {
        // Cleared before the error check so an error reply still unblocks OnClick.
        m_bSendServer = false;

        if (0 != sError)
        {
            DataManager.LogError("InvenUI.OnSell() Error : " + sError.ToString());
            return;
        }


        // Reselecting by index relies on the clamp: selling the last listed item moves the
        // selection to the new last entry, and an emptied list hides the panel.
        if (m_iMenuIndex == MENU_MATERIAL)
        {
            RefreshMaterial(true);
            SelectMaterialSlot(m_iItemIndex);
        }
        else if (m_iMenuIndex == MENU_SUMMON)
        {
            RefreshSummon(true);
            SelectSummonSlot(m_iItemIndex);
        }
        else if (m_iMenuIndex == MENU_EQUIP)
        {
            RefreshEquip(true);
            SelectEquipSlot(m_iItemIndex);
        }
        else if (m_iMenuIndex == MENU_ITEM)
        {
            RefreshItem(true);
            SelectEtcSlot(m_iItemIndex);
        }
    }

    /// <summary>
    /// Server reply to item use, handled exactly as OnSell: error logged, otherwise the active tab
    /// is rebuilt at the same index.
    /// </summary>
    public void OnItemUse(short sError)
    {
        m_bSendServer = false;
        
        if (0 != sError)
        {
            DataManager.LogError("InvenUI.OnItemUse() Error : " + sError.ToString());
            return;
        }

        if (m_iMenuIndex == MENU_MATERIAL)
        {
            RefreshMaterial(true);
            SelectMaterialSlot(m_iItemIndex);
        }
        else if (m_iMenuIndex == MENU_SUMMON)
        {
            RefreshSummon(true);
            SelectSummonSlot(m_iItemIndex);
        }
        else if (m_iMenuIndex == MENU_EQUIP)
        {
            RefreshEquip(true);
            SelectEquipSlot(m_iItemIndex);
        }
        else if (m_iMenuIndex == MENU_ITEM)
        {
            RefreshItem(true);
            SelectEtcSlot(m_iItemIndex);
        }
    }

    /// <summary>
    /// Server reply to an upgrade; only the equipment tab is refreshed, and RefreshEquip receives
    /// false for bReposition, unlike the other callbacks.
    /// </summary>
    public void OnUpgrade(short sError)
    {
        m_bSendServer = false;

        if (0 != sError)
        {
            DataManager.LogError("InvenUI.OnUpgrade() Error : " + sError.ToString());
            return;
        }

        if (m_iMenuIndex == MENU_EQUIP)
        {
            // Reselecting the same index updates the level and stat text for the upgraded item.
            RefreshEquip(false);
            SelectEquipSlot(m_iItemIndex);
        }
    }

    /// <summary>
    /// Shows the material tab badge as soon as one upgrade material is not in the saved have-list
    /// with its current count, and stops there; if none is found the badge is hidden.
    /// </summary>
    public void CheckUpgradeNew()
    {
        Dictionary<int, JCItemMaterial> pMaterialDic = JCNetworkManager.Instance.GetItemMaterialDic();

        // Uses the same filter as RefreshMaterial, so the badge covers only items shown in that
        // tab.
        foreach (JCItemMaterial pData in pMaterialDic.Values)
        {
            ItemUpgradeRequirementData pDataMaterial = DataManager.Instance().GetItemUpgradeRequirementData(pData.m_TID);
            if (pDataMaterial != null)
            {
                // 이전 보유 목록에 TID 가 없거나, 수량이 변경 시 new 표시 해줌
                if(DataManager.Instance().IsBeforeHaveItem(pData.m_TID, pData.m_Count) == false)
                {
                    m_pSpriteUpgradeNew.gameObject.SetActive(true);
                    return;
                }
            }
        }

        m_pSpriteUpgradeNew.gameObject.SetActive(false);
    }
    /// <summary>
    /// Same badge rule for entries that have CharacterData, matching RefreshSummon's filter.
    /// </summary>
    public void CheckSummonNew()
    {
        Dictionary<int, JCItemMaterial> pMaterialDic = JCNetworkManager.Instance.GetItemMaterialDic();

        foreach (JCItemMaterial pData in pMaterialDic.Values)
        {
            CharacterData pCharData = DataManager.Instance().GetCharacterData(pData.m_TID);
            if (pCharData != null)
            {
                if (DataManager.Instance().IsBeforeHaveItem(pData.m_TID, pData.m_Count) == false)
                {
                    m_pSpriteSummonNew.gameObject.SetActive(true);
                    return;
                }
            }
        }

        m_pSpriteSummonNew.gameObject.SetActive(false);
    }
    /// <summary>
    /// Equipment badge: matched by UID against the saved equipment list, so counts play no part.
    /// </summary>
    public void CheckEquipNew()
    {
        Dictionary<int, JCItemMaterial> pMaterialDic = JCNetworkManager.Instance.GetItemMaterialDic();
        Dictionary<int, JCItemEquip>    pEquipDic    = JCNetworkManager.Instance.GetEquipItemMaterialDic();

        foreach (JCItemEquip pData in pEquipDic.Values)
        {
            if (pData != null)
            {
                // The first UID not in the saved list shows the badge and ends the scan.
                if (DataManager.Instance().IsBeforeHaveEquip(pData.m_UID) == false)
                {
                    m_pSpriteEquipNew.gameObject.SetActive(true);
                    return;
                }
            }
        }

        m_pSpriteEquipNew.gameObject.SetActive(false);
    }
    /// <summary>
    /// Same badge rule for the item tab, using IsInvenViewItemSlot and ItemEtcData like
    /// RefreshItem.
    /// </summary>
    public void CheckEtcNew()
    {
        Dictionary<int, JCItemMaterial> pMaterialDic = JCNetworkManager.Instance.GetItemMaterialDic();

        foreach (JCItemMaterial pData in pMaterialDic.Values)
        {
            if (!JCNetworkManager.Instance.IsInvenViewItemSlot(pData.m_TID))
                continue;

            ItemEtcData pItemData = DataManager.Instance().GetItemEtcData(pData.m_TID);
            if (pItemData != null)
            {
                if (DataManager.Instance().IsBeforeHaveItem(pData.m_TID, pData.m_Count) == false)
                {
                    m_pSpriteEtcNew.gameObject.SetActive(true);
                    return;
                }
            }
        }

        m_pSpriteEtcNew.gameObject.SetActive(false);
    }

    /// <summary>
    /// Writes "count/limit" for equipment, with the limit taken from Benefit[18] of the user
    /// experience data for the current level. The overflow object is shown when the count reaches
    /// the limit, e.g. 48/50 hides it and 50/50 shows it; missing experience data hides it and
    /// leaves the labels unchanged.
    /// </summary>
    public void CheckEquipNumber()
    {
        // The limit depends on the player's current level, so it is read again on each call.
        UserExpData pExpData = DataManager.Instance().GetUserExpData(JCNetworkManager.Instance.GetLV());
        if (pExpData != null)
        {
            m_pLabelOverEquip.text = JCNetworkManager.Instance.GetEquipItemCount().ToString() + "/" + pExpData.Benefit[18];
            
            if (m_pLabelEquip != null)
                m_pLabelEquip.text = DataManager.Instance().GetGameText("Equipment") + "\n" + JCNetworkManager.Instance.GetEquipItemCount().ToString() + "/" + pExpData.Benefit[18];
        }

        // The comparison is >=, so reaching the limit exactly already counts as full.
        if (pExpData != null && JCNetworkManager.Instance.GetEquipItemCount() >= pExpData.Benefit[18])
        {
            m_pObjectOverEquip.SetActive (true);
        }
        else
        {
            m_pObjectOverEquip.SetActive (false);
        }
    }

    //---------------------------------------------------------------------
    //
    //    Function
    //
    //---------------------------------------------------------------------
    public override void Create()
    {
        // Builds the screen: finds panels, labels, buttons, checkboxes and badges by name, sets up
        // the six-column list, checks badges and the equipment count, then opens the material tab
        // sorted by grade with slot 0 selected.
        base.Create();

        // Without a parent, no widget is found and the rest of the setup is skipped.
        if (m_pParent == null)
            return;

        // Name matching over every transform, inactive ones included; if a name appears twice, the
        // later match wins.
        Transform[] pResults = m_pParent.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < pResults.Length; i++)
        {
            if (pResults[i].name == "SorucePanel")
            {
                m_pPanelMaterial = pResults[i];
            }
            else if (pResults[i].name == "SummonPanel")
            {
                m_pPanelSummon = pResults[i];
            }
            else if (pResults[i].name == "EquipPanel")
            {
                m_pPanelEquip = pResults[i];
            }
            else if (pResults[i].name == "ItemPanel")
            {
                m_pPanelEtc = pResults[i];
            }
            else if (pResults[i].name == "ListPanel")
            {
                m_pPanelList = pResults[i];
            } 
            else if (pResults[i].name == "InfoPanel")
            {
                m_pPanelInfo = pResults[i];
            }

            else if (pResults[i].name == "SoruceMenu")
            {
                m_pPanelSortSource = pResults[i];
            }
            else if (pResults[i].name == "EquipMenu")
            {
                m_pPanelSortEquip = pResults[i];
            }
            else if (pResults[i].name == "ItemMenu")
            {
                m_pPanelSortItem = pResults[i];
            }
        }

        // The empty-list label is searched across the whole screen.
        UILabel[] pResultLabels = m_pParent.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < pResultLabels.Length; i++)
        {
            if (pResultLabels[i].name == "ListNoneLabel")
            {
                m_pLabelNone = pResultLabels[i];
            }
        }

        // Uses m_pPanelInfo found above, so this lookup depends on the panel search finishing
        // first.
        UISprite[] pResultInfoSprites = m_pPanelInfo.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < pResultInfoSprites.Length; i++)
        {
            if (pResultInfoSprites[i].name == "PriceBoxSprite")
            {
                m_pSprite_Info_PriceBox = pResultInfoSprites[i];
            }
            else if (pResultInfoSprites[i].name == "PaymentImg")
            {
                m_pSprite_Info_PaymentImg = pResultInfoSprites[i];
            }
        }

        UILabel[] pResultInfoLabels = m_pPanelInfo.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < pResultInfoLabels.Length; i++)
        {
            if (pResultInfoLabels[i].name == "PriceLabel")
            {
                m_pLabel_Info_PriceLabel = pResultInfoLabels[i];
            }
            else if (pResultInfoLabels[i].name == "Label")
            {
                m_pLabel_Info_Label = pResultInfoLabels[i];
            }
        }

        // The equipment sort menu holds the break-all and sell-all buttons.
        UIButton[] pResults2 = m_pPanelSortEquip.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < pResults2.Length; i++)
        {
            if (pResults2[i].name == "BreakAllButton")
            {
                m_pButtonEquipBreakAll = pResults2[i];
            }
            else if (pResults2[i].name == "SellAllButton")
            {
                m_pButtonEquipSellAll = pResults2[i];
            }
        }

        // The synthesis button is hidden when the hero scroll dictionary is empty; the evolution
        // and option change buttons are always hidden here.
        pResults2 = m_pParent.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < pResults2.Length; i++)
        {
            if (pResults2[i].name == "SynthesisButton")
            {
                if (DataManager.Instance().GetHeroScrollDic().Count == 0)
                {
                    pResults2[i].gameObject.SetActive(false);
                }
            }
            else if (pResults2[i].name == "EvolutionButton")
            {
                pResults2[i].gameObject.SetActive(false);
            }
            else if (pResults2[i].name == "OptionChangeButton")
            {
                pResults2[i].gameObject.SetActive(false);
            }
            else if (pResults2[i].name == "SortButton")
            {
                // Each sort button's high/low sprites are assigned by the button's parent name,
                // one pair per sort menu.
                UISprite[] spriteResult = pResults2[i].GetComponentsInChildren<UISprite>(true);
                for (int a = 0; a < spriteResult.Length; a++)
                {
                    if (spriteResult[a].name == "HighSelSprite")
                    {
                        if (pResults2[i].transform.parent.name == "SoruceMenu")
                        {
                            m_pSprite_SoruceMenu_HighSel = spriteResult[a];
                        }
                        else if (pResults2[i].transform.parent.name == "EquipMenu")
                        {
                            m_pSprite_EquipMenu_HighSel = spriteResult[a];
                        }
                        else if (pResults2[i].transform.parent.name == "ItemMenu")
                        {
                            m_pSprite_ItemMenu_HighSel = spriteResult[a];
                        }
                    }
                    else if (spriteResult[a].name == "LowSelSprite")
                    {
                        if (pResults2[i].transform.parent.name == "SoruceMenu")
                        {
                            m_pSprite_SoruceMenu_LowSel = spriteResult[a];
                        }
                        else if (pResults2[i].transform.parent.name == "EquipMenu")
                        {
                            m_pSprite_EquipMenu_LowSel = spriteResult[a];
                        }
                        else if (pResults2[i].transform.parent.name == "ItemMenu")
                        {
                            m_pSprite_ItemMenu_LowSel = spriteResult[a];
                        }
                    }
                }
            }
        }

        pResults2 = m_pPanelSortSource.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < pResults2.Length; i++)
        {
            if (pResults2[i].name == "SellAllButton")
            {
                m_pButtonUpgradeSellAll = pResults2[i];
            }
        }

        // Independent ifs, so each checkbox is compared against every tab name.
        UICheckbox[] pResults1 = m_pParent.GetComponentsInChildren<UICheckbox>(true);
        for (int i = 0; i < pResults1.Length; i++)
        {
            if (pResults1[i].name == "SortSource")
            {
                m_pCheckMaterial = pResults1[i];
            }
            if (pResults1[i].name == "SortSummon")
            {
                m_pCheckSummon = pResults1[i];
            }
            if (pResults1[i].name == "SortEquip")
            {
                m_pCheckEquip = pResults1[i];

                // The over-limit object and both count labels live under the equipment tab
                // checkbox.
                Transform[]     pResultsChild1 = m_pCheckEquip.gameObject.GetComponentsInChildren<Transform>(true);
                for (int j = 0; j < pResultsChild1.Length; j++)
                {
                    if (pResultsChild1[j].name == "EquipOver")
                    {
                        m_pObjectOverEquip = pResultsChild1[j].gameObject;
                    }
                }

                UILabel[]       pResultslabel = m_pCheckEquip.gameObject.GetComponentsInChildren<UILabel>(true);
                for (int j = 0; j < pResultslabel.Length; j++)
                {
                    if (pResultslabel[j].name == "OverLabel")
                    {
                        m_pLabelOverEquip = pResultslabel[j];
                    }
                }
                
                pResultslabel = m_pCheckEquip.gameObject.GetComponentsInChildren<UILabel>(true);
                for (int j = 0; j < pResultslabel.Length; j++)
                {
                    if (pResultslabel[j].name == "Label")
                    {
                        m_pLabelEquip = pResultslabel[j];
                    }
                }
            }
            if (pResults1[i].name == "SortItem")
            {
                m_pCheckEtc = pResults1[i];
            }
        }

        // "SortGrade" and "SortQuantity" occur in more than one menu, so each menu's checkboxes
        // are searched inside that menu only.
        pResults1 = m_pPanelSortSource.GetComponentsInChildren<UICheckbox>(true);
        for (int i = 0; i < pResults1.Length; i++)
        {
            if (pResults1[i].name == "SortQuantity")
            {
                m_pCheckMaterialNumber = pResults1[i];
            }
            else if (pResults1[i].name == "SortGrade")
            {
                m_pCheckMaterialGrade = pResults1[i];
            }
            else if (pResults1[i].name == "SortExp")
            {
                m_pCheckMaterialExp = pResults1[i];
            }
        }

        pResults1 = m_pPanelSortEquip.GetComponentsInChildren<UICheckbox>(true);
        for (int i = 0; i < pResults1.Length; i++)
        {
            if (pResults1[i].name == "SortPart")
            {
                m_pCheckEquipPart = pResults1[i];
            }
            else if (pResults1[i].name == "SortGrade")
            {
                m_pCheckEquipGrade = pResults1[i];
            }
        }

        pResults1 = m_pPanelSortItem.GetComponentsInChildren<UICheckbox>(true);
        for (int i = 0; i < pResults1.Length; i++)
        {
            if (pResults1[i].name == "SortQuantity")
            {
                m_pCheckItemNumber = pResults1[i];
            }
            else if (pResults1[i].name == "SortGrade")
            {
                m_pCheckItemGrade = pResults1[i];
            }
        }

        // Each tab checkbox carries its own "NewImg" badge.
        UISprite[] pResults3 = m_pCheckMaterial.gameObject.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < pResults3.Length; i++)
        {
            if (pResults3[i].name == "NewImg")
            {
                m_pSpriteUpgradeNew = pResults3[i];
            }
        }
        
        pResults3 = m_pCheckSummon.gameObject.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < pResults3.Length; i++)
        {
            if (pResults3[i].name == "NewImg")
            {
                m_pSpriteSummonNew = pResults3[i];
            }
        }
        
        pResults3 = m_pCheckEquip.gameObject.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < pResults3.Length; i++)
        {
            if (pResults3[i].name == "NewImg")
            {
                m_pSpriteEquipNew = pResults3[i];
            }
        }
        
        pResults3 = m_pCheckEtc.gameObject.GetComponentsInChildren<UISprite>(true);
        for (int i = 0; i < pResults3.Length; i++)
        {
            if (pResults3[i].name == "NewImg")
            {
                m_pSpriteEtcNew = pResults3[i];
            }
        }

        // The list lives in the "ListPanel" object found above.
        m_pDragPanel            .Create(m_pPanelList.gameObject);

        // Six icons and six buttons per row; this six matches the constant used in RefreshSummon
        // and UpdateSelectIcon.
        m_pDragPanel.SettingIconCnt(6, "ItemCard");
        m_pDragPanel.SettingButtonCnt(6);
        m_pDragPanel.SettingButtonInfo(0, "ItemButton1");
        m_pDragPanel.SettingButtonInfo(1, "ItemButton2");
        m_pDragPanel.SettingButtonInfo(2, "ItemButton3");
        m_pDragPanel.SettingButtonInfo(3, "ItemButton4");
        m_pDragPanel.SettingButtonInfo(4, "ItemButton5");
        m_pDragPanel.SettingButtonInfo(5, "ItemButton6");

        // The screen starts on the material tab, with the index set directly rather than through
        // OnActivate.
        m_pCheckMaterial.isChecked =true;
        m_iMenuIndex = MENU_MATERIAL;

        // Badges and the count label are computed once at creation, and again by RefreshItemInfo.
        CheckUpgradeNew();
        CheckSummonNew();
        CheckEquipNew();
        CheckEtcNew();
        CheckEquipNumber();

        // Grade is the starting sort, and the first material is selected.
        m_iSortType = SORT_GRADE;
        RefreshMaterial(true);
        SelectMaterialSlot(0);
    }

    /// <summary>
    /// Popup callback that only plays the "NOTOPEN_BENEFIT" sound.
    /// </summary>
    public void UICallback_NotOpenBenefitPopup(UIBase pUi, int nSel)
    {
        SoundManager.Instance().PlayEffect("NOTOPEN_BENEFIT");
    }

    /// <summary>
    /// Hides this screen and passes the selection value to the newly opened forge screen.
    /// </summary>
    public void OnForgeUI(UIBase pUI,int iSel)
    {
        SetActive(false);
        ((ForgeUI)pUI).SelectEquipComplete(iSel);
    }

    /// <summary>
    /// Hides this screen and sets the main item of the enhance screen from the selection value.
    /// </summary>
    public void OnEquipEnhanceNormalUI(UIBase pUI, int iSel)
    {
        SetActive(false);
        ((EquipEnhanceNormalUI)pUI).SetMainItem(iSel);
    }

    public void OnEquipEnhanceTranscendUI(UIBase pUI, int iSel)
    {
        SetActive(false);
        ((EquipEnhanceTranscendUI)pUI).SetMainItem(iSel);
    }

    /// <summary>
    /// Snapshot of the selection taken when SellButton is clicked; the callback passes it to
    /// InvenSellUI, so the popup shows the values from the moment of the click.
    /// </summary>
    private int         InvelSelUI_iMenuIndex    = -1;
    private int         InvelSelUI_iID           = -1;
    private string      InvelSelUI_sName         = "";               // 이름
    private int         InvelSelUI_iRare         = -1;               // 장비 희귀도
    private int         InvelSelUI_iNumber       = -1;
    private int         InvelSelUI_iSellPrice    = -1;
    private UITexture   InvelSelUI_pTexture      = null;
    /// <summary>
    /// Called once InvenSellUI is created; the cast assumes that popup type.
    /// </summary>
    public void InvelSelUI_Callback(UIBase pUI, int iSel)
    {
        ((InvenSellUI)pUI).SetData(InvelSelUI_iMenuIndex, InvelSelUI_iID, InvelSelUI_sName, InvelSelUI_iRare, InvelSelUI_iNumber, InvelSelUI_iSellPrice, InvelSelUI_pTexture);
    }
    
    /// <summary>
    /// Opens the experience screen with the selection value it received.
    /// </summary>
    public void OnInvenExpUI(UIBase pUI, int iSel)
    {
        ((InvenExpUI)pUI).OpenUI(iSel);
    }

    public void OnOptionChangeUI(UIBase pUI, int iSel)
    {
        ((OptionChagneUI)pUI).SetOptionChange(null, iSel);
    }

    /// <summary>
    /// The break popup receives the stored TID and UID of the current equipment selection.
    /// </summary>
    public void OnBreakUI(UIBase pUI, int iSel)
    {
        ((EnchantPopupUI)pUI).OpenBreakUI(m_iItemTID, m_iItemUID);
    }

    /// <summary>
    /// The sell-all popup receives the active tab, -1 and the current sort type.
    /// </summary>
    public void OnInvenPopupSell(UIBase pUI, int iSel)
    {
        if (m_iMenuIndex == MENU_EQUIP)
            ((InvenPopupUI)pUI).SetSell(m_iMenuIndex, -1, m_iSortType);
        else
            ((InvenPopupUI)pUI).SetSell(m_iMenuIndex, -1, m_iSortType);
    }

    /// <summary>
    /// The break-all popup receives the active tab, -1 and the current sort type.
    /// </summary>
    public void OnInvenPopupBreak(UIBase pUI, int iSel)
    {
        ((InvenPopupUI)pUI).SetBreak(m_iMenuIndex, -1, m_iSortType);
    }
    
    /// <summary>
    /// Starts closing: saves the item have-list, starts the five-update countdown, then reactivates
    /// MapStartUI if present. If ForgeUI is present it returns without reactivating anything;
    /// otherwise it reactivates LobbyUI. It returns true in every case.
    /// </summary>
    public override bool CloseUI()
    {
        // 닫히는 중인가?
        if (m_iCloseCount > 0)
            return true;


        // Saved before the countdown starts, so it runs once per close.
        DataManager.Instance().SaveHaveList (SaveHaveListType.ITEM);

        // The UI is removed by Update when the count reaches 0, not here.
        m_iCloseCount = 5;

        // The first screen found decides the outcome; later ones are not checked.
        UIBase pMapStartUI = UIManager.Instance().GetUI("MapStartUI");
        if (pMapStartUI != null)
        {
            pMapStartUI.SetActive(true);
            return true;
        }

        // With ForgeUI open, neither the map nor the lobby screen is reactivated.
        UIBase pForgeUI = UIManager.Instance().GetUI("ForgeUI");
        if (pForgeUI != null)
        {
            return true;
        }

        // Falls back to the lobby when neither of the other screens exists.
        LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
        if (pLobbyUI != null)
        {
            pLobbyUI.SetActive(true);
        }
 
        return true;
    }

    //---------------------------------------------------------------------
    //
    //    Override
    //
    //---------------------------------------------------------------------

    public override void OnRelease(GameObject gs)
    {
        // Arms texture clearing three seconds after the finger is released.
        m_bClearTexture = true;
        m_fWaitClearTime = Time.realtimeSinceStartup;

        base.OnRelease(gs);
    }
    public override void OnPress(GameObject gs)
    {
        // A new press cancels the pending texture clear.
        m_bClearTexture = false;

        base.OnPress(gs);
    }

    /// <summary>
    /// Arms texture clearing, ignores the click while busy, closing or showing a tip, and
    /// dispatches by the object's name. After the named branches it also checks whether the object
    /// is a list cell button and selects that cell.
    /// </summary>
    public override void OnClick(GameObject gs)
    {
        m_bClearTexture = true;
        m_fWaitClearTime = Time.realtimeSinceStartup;

        // The timer is armed even when the click is ignored by the guards below.
        if (gs == null)
            return;

        if (m_bSendServer == true)
            return;

        if (m_iCloseCount > 0)
            return;

        if (IsTip () == true)
            return;

        // Handled by name; several branches return early and skip the list-cell check at the end.
        if (gs.name == "CloseButton")
        {
            CloseUI();
        }
        else if (gs.name == "SynthesisButton")
        {
            // Synthesis is gated by the player level; a player below it gets the unlock-level text
            // formatted with that level.
            int UserLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_MakingHeroesScroll);
            if (JCNetworkManager.Instance.m_UserLevel < DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_MakingHeroesScroll))
            {
                string sText = DataManager.Instance().GetGameText("OpenContentLevel");
                if (sText != null)
                {
                    sText = string.Format(sText, UserLevel);
                }

                UIManager.Instance().OpenPopup(null, null, sText, ePopupType.ePopup_Basic, ePopupButtonType.eOK);
            }
            else
            {
                UIManager.Instance().AddUI("SynthesisUI", new UICallback(OnSynthesis), 0);
            }
        }
        else if (gs.name == "EvolutionButton")
        {
            UIManager.Instance().AddUI("EvolutionUI", new UICallback(OnEvolutionUI), 0);
        }
        else if (gs.name == "SellButton") //판매
        {
            // Equipment is sold by UID and everything else by TID; the remaining values are copied
            // as the last selection left them.
            InvelSelUI_iMenuIndex   = m_iMenuIndex;
            if (m_iMenuIndex == MENU_EQUIP)
                InvelSelUI_iID = m_iItemUID;
            else
                InvelSelUI_iID          = m_iItemTID;
            InvelSelUI_sName        = m_sItemName;
            InvelSelUI_iRare        = m_iItemRare;
            InvelSelUI_iNumber      = m_iItemNumber;
            InvelSelUI_iSellPrice   = m_iItemPrice;
            InvelSelUI_pTexture     = m_pTextureDesc;

            UIManager.Instance().AddUI("InvenSellUI", new UICallback(InvelSelUI_Callback), 0);
        }
        else if (gs.name == "UseButton") //사용
        {
            // Item 3661 opens NickChangeUI with the TID as its parameter; any other usable item
            // opens InvenExpUI.
            if (m_iItemTID == 3661)
            {
                UIManager.Instance().AddUI("NickChangeUI", null, m_iItemTID);
            }
            else
            {
                UIManager.Instance().AddUI("InvenExpUI", new UICallback(OnInvenExpUI), m_iItemTID);
            }
        }
        else if (gs.name == "OptionChangeButton") //옵션체인지
        {
            UIManager.Instance().AddUI("OptionChangeUI", new UICallback(OnOptionChangeUI), m_iItemUID);
        }
        else if (gs.name == "EnhanceButton") //강화
        {
            // Forge path: the player level must reach the forge unlock level, otherwise an unlock
            // popup is shown instead.
            if (m_bItemForgeLevel == true)
            {
                int        UserLevel   = JCNetworkManager.Instance.GetLV();
                int UserLevelInfo = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_Forge);

                if (UserLevel < UserLevelInfo)
                {
                    string sText = DataManager.Instance().GetGameText("OpenContentLevel");
                    if (sText != null)
                    {
                        sText = string.Format(sText, UserLevelInfo);
                    }
                    UIManager.Instance().OpenPopup(null, UICallback_NotOpenBenefitPopup, sText, ePopupType.ePopup_Basic, ePopupButtonType.eOK);
                    return;
                }
                else
                {
                    UIManager.Instance().AddUI("ForgeUI", new UICallback(OnForgeUI), m_iItemUID);
                    return;
                }
            }
            else
            {
                // Normal enhance: opens only if the equipment still exists, the level requirement
                // is met and master data exists; a low level shows the "ItemOpenUserLevel" popup.
                JCItemEquip pInfoEquip = JCNetworkManager.Instance.GetEquipItemInfo(m_iItemUID);
                if (pInfoEquip != null)
                {
                    int UserLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_EquipmentUpgrade);
                    if (JCNetworkManager.Instance.GetLV() >= UserLevel)
                    {
                        ItemEquipData pEquipData = DataManager.Instance().GetItemEquipData(pInfoEquip.m_TID);
                        if (pEquipData != null)
                        {
                            UIManager.Instance().AddUI("EquipEnhanceNormalUI", new UICallback(OnEquipEnhanceNormalUI), m_iItemUID);
                        }
                    }
                    else
                    {
                        string sFormat = DataManager.Instance().GetGameText("ItemOpenUserLevel");
                        string sTxt = string.Empty;

                        if (sFormat != null)
                        {
                            sTxt = string.Format(sFormat, UserLevel);
                        }

                        UIManager.Instance().OpenPopup(null, UICallback_NotOpenBenefitPopup, sTxt, ePopupType.ePopup_Basic, ePopupButtonType.eOK);
                    }
                }
            }
        }
        else if (gs.name == "EnchantButton") //인챈트
        {
            UIManager.Instance().AddUI("EquipEnhanceMagicUI", new UICallback(OnEquipEnchantUI), 0);
        }
        else if (gs.name == "BreakButton") //분해
        {
            // Break needs the selected equipment to exist; the popup then reads the stored TID and
            // UID through OnBreakUI.
            JCItemEquip pInfoEquip = JCNetworkManager.Instance.GetEquipItemInfo(m_iItemUID);
            if (pInfoEquip == null)
                return;

            ItemEquipData pDataEquip = DataManager.Instance().GetItemEquipData(pInfoEquip.m_TID);

            UIManager.Instance().AddUI("EnchantPopupUI", new UICallback(OnBreakUI), 0);
        }
        else if (gs.name == "BreakAllButton") //일괄분해
        {
            // Break-all works only in the equipment tab with at least one item.
            if(m_iMenuIndex == MENU_EQUIP)
            {
                if(m_pInfoEquipList.Count > 0)
                {
                    UIManager.Instance().AddUI("InvenPopupUI", new UICallback(OnInvenPopupBreak), 0);
                }
            }
        }
        else if (gs.name == "SellAllButton") //일괄판매
        {
            // Sell-all is offered in the material and equipment tabs when their lists are
            // non-empty; other tabs do nothing.
            if (m_iMenuIndex == MENU_MATERIAL && m_pInfoMaterialList.Count > 0)
            {
                UIManager.Instance().AddUI("InvenPopupUI", new UICallback(OnInvenPopupSell), 0);
            }
            else if (m_iMenuIndex == MENU_EQUIP && m_pInfoEquipList.Count > 0)
            {
                UIManager.Instance().AddUI("InvenPopupUI", new UICallback(OnInvenPopupSell), 0);
            }
        }
        else if (gs.name == "SortButton")
        {
            // Flips the order of the menu named by the button's parent, rebuilds that tab, and
            // reselects the same item by id, so the selection follows it to its new position.
            if (gs.transform.parent.name == "SoruceMenu")
            {
                m_bMaterialMenuOrder = !m_bMaterialMenuOrder;

                RefreshMaterial(true);
                SelectMaterialSlot(GetFindSlot(m_iItemTID));
            }
            else if (gs.transform.parent.name == "EquipMenu")
            {
                m_bEquipMenuOrder = !m_bEquipMenuOrder;

                RefreshEquip(true);
                SelectEquipSlot(GetFindSlot(m_iItemUID));
            }
            else if (gs.transform.parent.name == "ItemMenu")
            {
                m_bItemMenuOrder = !m_bItemMenuOrder;

                RefreshItem(true);
                SelectEtcSlot(GetFindSlot(m_iItemTID));
            }
        }

        // List cell check: GetButtonByGO returns the row and column of the clicked object, or
        // leaves them at -1.
        int nSlot = -1;
        int nPos = -1;
        // The button is then looked up by "ItemButton" + (column + 1) and must have the clicked
        // object's name before a cell is selected.
        m_pDragPanel.GetButtonByGO(gs,out nPos,out nSlot);
        if (nSlot != -1 && nPos != -1)
        {
            PanelItemInfo pPanelItemInfo = null;
            pPanelItemInfo = m_pDragPanel.GetItem(nPos);
            UIButton pResultsSprite = null;
            if (pPanelItemInfo != null)
            {
                // Scans the row's buttons for the one whose name matches the clicked column.
                for (int i = 0; i < pPanelItemInfo.pButtons.Length; i++)
                {
                    switch (nSlot)
                    {
                        case 0:
                            if (pPanelItemInfo.pButtons[i].name == "ItemButton1")
                            {
                                pResultsSprite = pPanelItemInfo.pButtons[i];
                            }
                            break;
                        case 1:
                            if (pPanelItemInfo.pButtons[i].name == "ItemButton2")
                            {
                                pResultsSprite = pPanelItemInfo.pButtons[i];
                            }
                            break;
                        case 2:
                            if (pPanelItemInfo.pButtons[i].name == "ItemButton3")
                            {
                                pResultsSprite = pPanelItemInfo.pButtons[i];
                            }
                            break;
                        case 3:
                            if (pPanelItemInfo.pButtons[i].name == "ItemButton4")
                            {
                                pResultsSprite = pPanelItemInfo.pButtons[i];
                            }
                            break;
                        case 4:
                            if (pPanelItemInfo.pButtons[i].name == "ItemButton5")
                            {
                                pResultsSprite = pPanelItemInfo.pButtons[i];
                            }
                            break;
                        case 5:
                            if (pPanelItemInfo.pButtons[i].name == "ItemButton6")
                            {
                                pResultsSprite = pPanelItemInfo.pButtons[i];
                            }
                            break;
                    }
                }
            }

            if (pResultsSprite != null)
            {
                if (pResultsSprite.name == gs.name)
                {
                    if (m_iMenuIndex == MENU_MATERIAL)
                    {
                        // Absolute index is row * GetCol() + column, e.g. row 3, column 1 with six
                        // columns selects 19.
                        SelectMaterialSlot(nPos * m_pDragPanel.GetCol() + nSlot);
                    }
                    else if (m_iMenuIndex == MENU_SUMMON)
                    {
                        SelectSummonSlot(nPos * m_pDragPanel.GetCol() + nSlot);
                    }
                    else if (m_iMenuIndex == MENU_EQUIP)
                    {
                        SelectEquipSlot(nPos * m_pDragPanel.GetCol() + nSlot);
                    }
                    else if (m_iMenuIndex == MENU_ITEM)
                    {
                        SelectEtcSlot(nPos * m_pDragPanel.GetCol() + nSlot);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets the enchant screen's main item to the stored UID and calls SetExpand, then hides this
    /// screen.
    /// </summary>
    public void OnEquipEnchantUI(UIBase pUI,int iSel)
    {
        EquipEnhanceMagicUI pEquipEnhanceMagicUI = pUI as EquipEnhanceMagicUI;
        if (pEquipEnhanceMagicUI != null)
        {
            pEquipEnhanceMagicUI.SetMainItem(m_iItemUID);
            pEquipEnhanceMagicUI.SetExpand();
        }

        this.SetActive(false);
    }

    /// <summary>
    /// Opens synthesis in scroll mode linked to the selected TID, then hides this screen.
    /// </summary>
    public void OnSynthesis(UIBase pBase, int iSel)
    {
        SynthesisUI pSynth = pBase as SynthesisUI;
        if (pSynth != null)
        {
            pSynth.Setting(E_SYNTHESIS_SORT.E_SCROLL);
            pSynth.LinkSynthesisItem(m_iItemTID);
        }
        SetActive(false);
    }

    /// <summary>
    /// Same screen in evolve mode, linked to the selected TID.
    /// </summary>
    public void OnEvolutionUI(UIBase pBase, int iSel)
    {
        SynthesisUI pSynth = pBase as SynthesisUI;
        if (pSynth != null)
        {
            pSynth.Setting(E_SYNTHESIS_SORT.E_EVOLVE);
            pSynth.LinkEvolutionItem(m_iItemTID);
        }
        SetActive(false);
    }

    /// <summary>
    /// Handles tab and sort checkbox activations by name, then forwards to the base. Tab switches
    /// run only when the tab changes. m_iMenuIndex is set after the rebuild and selection, so those
    /// calls run while the previous tab index is still stored.
    /// </summary>
    public override void OnActivate(GameObject gs)
    {
        if (gs.name == "SortSource")    // 카드소스
        {
            // The sort type comes from whichever material sort box is checked; with none checked,
            // the sort type and list are left as they are and only the panels and index change.
            if(m_iMenuIndex != MENU_MATERIAL)
            {
                if( m_pCheckMaterialNumber.isChecked )
                {
                    m_iSortType = SORT_NUMBER;

                    RefreshMaterial(true);
                    SelectMaterialSlot(0);
                }
                else if( m_pCheckMaterialGrade.isChecked )
                {
                    m_iSortType = SORT_GRADE;

                    RefreshMaterial(true);
                    SelectMaterialSlot(0);
                }
                else if (m_pCheckMaterialExp.isChecked)
                {
                    m_iSortType = SORT_EXP;

                    RefreshMaterial(true);
                    SelectMaterialSlot(0);
                }

                // The material sort menu is shown and the others hidden once the tab changes.
                m_pPanelSortSource.gameObject.SetActive(true);
                m_pPanelSortEquip.gameObject.SetActive(false);
                m_pPanelSortItem.gameObject.SetActive(false);
                m_iMenuIndex = MENU_MATERIAL;
            }
        }
        else if (gs.name == "SortSummon")   // 소환재료
        {
            // The summon tab has no sort menu, so all three sort panels are hidden.
            if(m_iMenuIndex != MENU_SUMMON)
            {
                RefreshSummon(true);
                SelectSummonSlot(0);

                m_pPanelSortSource.gameObject.SetActive(false);
                m_pPanelSortEquip.gameObject.SetActive(false);
                m_pPanelSortItem.gameObject.SetActive(false);
                m_iMenuIndex = MENU_SUMMON;
            }
        }
        else if (gs.name == "SortEquip")    // 장비
        {
            if(m_iMenuIndex != MENU_EQUIP)
            {
                // With neither equipment sort checked, grade is checked and used, so the equipment
                // tab always rebuilds with a defined sort.
                if (m_pCheckEquipPart.isChecked)
                {
                    m_iSortType = SORT_PART;

                    RefreshEquip(true);
                    SelectEquipSlot(0);
                }
                else if( m_pCheckEquipGrade.isChecked )
                {
                    m_iSortType = SORT_GRADE;

                    RefreshEquip(true);
                    SelectEquipSlot(0);
                }
                else
                {
                    // With no equipment sort checked, Grade is checked instead, and the list is
                    // rebuilt with the grade sort.
                    m_iSortType = SORT_GRADE;
                    // The index is set early here and set again below; the value is the same.
                    m_iMenuIndex = MENU_EQUIP;
                    m_pCheckEquipGrade.isChecked = true;

                    RefreshEquip(true);
                    SelectEquipSlot(0);
                }

                m_pPanelSortSource.gameObject.SetActive(false);
                m_pPanelSortEquip.gameObject.SetActive(true);
                m_pPanelSortItem.gameObject.SetActive(false);
                m_iMenuIndex = MENU_EQUIP;
            }
        }
        else if (gs.name == "SortItem")     // 기타
        {
            if(m_iMenuIndex != MENU_ITEM)
            {
                if( m_pCheckItemNumber.isChecked )
                {
                    m_iSortType = SORT_NUMBER;

                    RefreshItem(true);
                    SelectEtcSlot(0);
                }
                else if( m_pCheckItemGrade.isChecked )
                {
                    m_iSortType = SORT_GRADE;

                    RefreshItem(true);
                    SelectEtcSlot(0);
                }
                m_pPanelSortSource.gameObject.SetActive(false);
                m_pPanelSortEquip.gameObject.SetActive(false);
                m_pPanelSortItem.gameObject.SetActive(true);
                m_iMenuIndex = MENU_ITEM;
            }
        }
        else if (gs.name == "SortLevel")    //정렬수정
        {
            // The first activation only stores the level sort; later ones rebuild the equipment
            // list and keep the selection by UID.
            m_iSortType = SORT_LEVEL;
            if (m_bFirstEquip)
            {
                m_bFirstEquip = false;
                return;
            }
            else
            {
                RefreshEquip(true);
                SelectEquipSlot(GetFindSlot(m_iItemUID));
            }
        }
        else if( gs.name == "SortPart" )
        {
            m_iSortType = SORT_PART;

            RefreshEquip(true);
            SelectEquipSlot(GetFindSlot(m_iItemUID));
        }
        else if( gs.name == "SortGrade" )
        {
            // Grade sort applies to whichever tab is active, keeping the selection by id; the
            // summon tab is not rebuilt.
            m_iSortType = SORT_GRADE;

            if (m_iMenuIndex == MENU_MATERIAL)
            {
                RefreshMaterial(true);
                SelectMaterialSlot(GetFindSlot(m_iItemTID));
            }
            else if (m_iMenuIndex == MENU_EQUIP)
            {
                RefreshEquip(true);
                SelectEquipSlot(GetFindSlot(m_iItemUID));
            }
            else if (m_iMenuIndex == MENU_ITEM)
            {
                RefreshItem(true);
                SelectEtcSlot(GetFindSlot(m_iItemTID));
            }
        }
        else if( gs.name == "SortQuantity" )
        {
            // Quantity sort applies only to the material and item tabs.
            m_iSortType = SORT_NUMBER;

            if (m_iMenuIndex == MENU_MATERIAL)
            {
                RefreshMaterial(true);
                SelectMaterialSlot(GetFindSlot(m_iItemTID));
            }
            else if (m_iMenuIndex == MENU_ITEM)
            {
                RefreshItem(true);
                SelectEtcSlot(GetFindSlot(m_iItemTID));
            }
        }
        else if (gs.name == "SortExp")
        {
            // Exp sort always rebuilds the material list, whatever tab is active.
            m_iSortType = SORT_EXP;
            RefreshMaterial(true);
            SelectMaterialSlot(GetFindSlot(m_iItemTID));
        }

        // The base handler runs after the tab and sort handling.
        base.OnActivate(gs);
    }

    /// <summary>
    /// Per-frame work: clears textures after the idle delay, runs the close countdown, shows the
    /// order markers, updates the list and the selection sprite. It returns false only on the
    /// update where the close countdown reaches 0.
    /// </summary>
    public override bool Update()
    {
        // Clear Texture
        if (m_bClearTexture == true && (Time.realtimeSinceStartup - m_fWaitClearTime) > 3.0f)
        {
            // While "LimitedEdition" is open, the flag stays set and the clear is retried on later
            // updates.
            if (UIManager.Instance().GetUI("LimitedEdition") == null)
            {
                m_bClearTexture = false;

                UIManager.Instance().ClearPieceTexture();
                Resources.UnloadUnusedAssets();
            }
        }
        
        // 닫힐때 딜레이를 줌
        if (m_iCloseCount > 0)
        {
            // Counts down from 5; at 0 the UI is removed and textures are unloaded.
            m_iCloseCount--;
            if (m_iCloseCount == 0)
            {
                UIManager.Instance().RemoveUI("InvenUI");
                UIManager.Instance().ClearPieceTexture();
                Resources.UnloadUnusedAssets();
                return false;
            }
        }

        // A true order flag shows the LowSel sprite and hides HighSel; false does the opposite.
        if (m_bMaterialMenuOrder == true)
        {
            m_pSprite_SoruceMenu_HighSel.gameObject.SetActive(false);
            m_pSprite_SoruceMenu_LowSel.gameObject.SetActive(true);
        }
        else
        {
            m_pSprite_SoruceMenu_HighSel.gameObject.SetActive(true);
            m_pSprite_SoruceMenu_LowSel.gameObject.SetActive(false);
        }

        if (m_bEquipMenuOrder == true)
        {
            m_pSprite_EquipMenu_HighSel.gameObject.SetActive(false);
            m_pSprite_EquipMenu_LowSel.gameObject.SetActive(true);
        }
        else
        {
            m_pSprite_EquipMenu_HighSel.gameObject.SetActive(true);
            m_pSprite_EquipMenu_LowSel.gameObject.SetActive(false);
        }

        if (m_bItemMenuOrder == true)
        {
            m_pSprite_ItemMenu_HighSel.gameObject.SetActive(false);
            m_pSprite_ItemMenu_LowSel.gameObject.SetActive(true);
        }
        else
        {
            m_pSprite_ItemMenu_HighSel.gameObject.SetActive(true);
            m_pSprite_ItemMenu_LowSel.gameObject.SetActive(false);
        }

        // False here is the normal mode; the tutorial lookups call the same update with true.
        m_pDragPanel.Update(this, false);

        UpdateSelectIcon();

        return true;
    }
    /// <summary>
    /// Destroys any remaining ring skill lines before unloading assets and releasing the base.
    /// </summary>
    public override void Release()
    {
        if (m_plstLabelExpand0 != null && m_plstLabelExpand0.Count > 0)
        {
            for (int i = 0; i < m_plstLabelExpand0.Count; ++i)
            {
                Destroy(m_plstLabelExpand0[i].gameObject);
                m_plstLabelExpand0[i] = null;
            }
            m_plstLabelExpand0.Clear();
        }

        Resources.UnloadUnusedAssets();

        base.Release();
    }

    /// <summary>
    /// Finds the first listed equipment with the given TID and m_EXP of 0, and returns its cell
    /// object plus its position relative to "ListPanel". The scroll position is saved once and the
    /// list is updated in tutorial mode first. It returns null with (0, 0) when nothing matches.
    /// </summary>
    public GameObject GetTutorialObjectEquip(int iTID, out float fX, out float fY)
    {
        UIPanel pPanelDrag = null;
        // Children are looked up by name under the list's parent.
        UIDraggablePanel[] UIDraggablePanels       = m_pDragPanel.GetParent().GetComponentsInChildren<UIDraggablePanel>();
        UIDraggablePanel inner = null;
        UIGrid      inner3 = null;
        for (int i = 0; i < UIDraggablePanels.Length; i++)
        {
            if (UIDraggablePanels[i].name == "Panel(Clipped View)")
            {
                inner = UIDraggablePanels[i];
                break;
            }
        }
        UIGrid[]    obj26  = m_pDragPanel.GetParent().GetComponentsInChildren<UIGrid>();
        for (int j = 0; j < obj26.Length; j++)
        {
            if (obj26[j].name == "UIGrid")
            {
                inner3 = obj26[j];
                break;
            }
        }
        
        UIPanel[] pPanels = m_pDragPanel.GetParent().GetComponentsInChildren<UIPanel>();
        for (int j = 0; j < pPanels.Length; j++)
        {
            if (pPanels[j].name == "Panel(Clipped View)")
            {
                pPanelDrag = pPanels[j];
                break;
            }
        }

        fX = 0f;
        fY = 0f;

        // Only the first call records the panel's y and clip-range y; later calls keep those
        // values.
        if (m_bDragPanelScrollMode == false)
        {
            m_bSaveDragPanelPosY = pPanelDrag.transform.localPosition.y;
            m_bSaveDragClipPosY  = pPanelDrag.clipRange.y;
            
            m_bDragPanelScrollMode = true;
        }
        // Updates the list in tutorial mode before reading cell objects.
        m_pDragPanel.Update(this, true);
        for (int i = 0; i < m_pDragPanel.GetPanelCount(); i++)
        {
            PanelItemInfo pPanelItemInfo = null;
            pPanelItemInfo = m_pDragPanel.GetPanel(i);
            if (pPanelItemInfo != null)
            {
                for (int j = 0; j < m_pDragPanel.GetCol(); j++)
                {
                    // Same row * GetCol() + column index as the click handler; the scan stops at
                    // the end of the list.
                    int nTempPos2 = i * m_pDragPanel.GetCol() + j;
                    if (nTempPos2 >= m_pInfoEquipList.Count)
                    {
                        break;
                    }

                    JCItemEquip pInfoEquipData = m_pInfoEquipList[nTempPos2] as JCItemEquip;
                    // Only entries with zero experience match, so a used item of the same TID is
                    // skipped.
                    if (pInfoEquipData != null && pInfoEquipData.m_TID == iTID && pInfoEquipData.m_EXP == 0)
                    {
                        if (pPanelItemInfo != null && pPanelItemInfo.pPanelRootObj != null)
                        {
                            UIButton[] buttonResults = pPanelItemInfo.pPanelRootObj.GetComponentsInChildren<UIButton>();
                            if (j < buttonResults.Length)
                            {
                                // The button at the column index gives the reported position,
                                // bounds-checked against the row's buttons.
                                Vector3 vTemp = GetUIPos(buttonResults[j].gameObject, "ListPanel");
                                fX = vTemp.x;
                                fY = vTemp.y;

                                return m_pDragPanel.GetItemObject(i, j);
                            }
                        }
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Same search as GetTutorialObjectEquip over the shared material list, matching the first
    /// entry whose TID is one of the four listed ids and has etc data.
    /// </summary>
    public GameObject GetTutorialObjectExp(out float fX, out float fY)
    {
        UIPanel pPanelDrag = null;
        UIDraggablePanel[] UIDraggablePanels  = m_pDragPanel.GetParent().GetComponentsInChildren<UIDraggablePanel>();
        UIDraggablePanel inner = null;
        UIGrid      inner3 = null;
        for (int i = 0; i < UIDraggablePanels.Length; i++)
        {
            if (UIDraggablePanels[i].name == "Panel(Clipped View)")
            {
                inner = UIDraggablePanels[i];
                break;
            }
        }
        UIGrid[] obj26 = m_pDragPanel.GetParent().GetComponentsInChildren<UIGrid>();
        for (int j = 0; j < obj26.Length; j++)
        {
            if (obj26[j].name == "UIGrid")
            {
                inner3 = obj26[j];
                break;
            }
        }
        
        UIPanel[] pPanels = m_pDragPanel.GetParent().GetComponentsInChildren<UIPanel>();
        for (int j = 0; j < pPanels.Length; j++)
        {
            if (pPanels[j].name == "Panel(Clipped View)")
            {
                pPanelDrag = pPanels[j];
                break;
            }
        }

        fX = 0f;
        fY = 0f;

        if (m_bDragPanelScrollMode == false)
        {
            m_bSaveDragPanelPosY = pPanelDrag.transform.localPosition.y;
            m_bSaveDragClipPosY  = pPanelDrag.clipRange.y;
            
            m_bDragPanelScrollMode = true;
        }
        m_pDragPanel.Update(this, true);
        for (int i = 0; i < m_pDragPanel.GetPanelCount(); i++)
        {
            PanelItemInfo pPanelItemInfo = null;
            pPanelItemInfo = m_pDragPanel.GetPanel(i);
            if (pPanelItemInfo != null)
            {
                for (int j = 0; j < m_pDragPanel.GetCol(); j++)
                {
                    int nTempPos2 = i * m_pDragPanel.GetCol() + j;
                    if (nTempPos2 >= m_pInfoMaterialList.Count)
                    {
                        break;
                    }

                    JCItemMaterial pInfoItem = m_pInfoMaterialList[nTempPos2] as JCItemMaterial;
                    if( pInfoItem != null )
                    {	
                        // Only these four ids are searched; the entry must also have ItemEtcData.
                        if( pInfoItem.m_TID == 2013 || pInfoItem.m_TID == 2014 || pInfoItem.m_TID == 2015  || pInfoItem.m_TID == 2016)
                        {
                            ItemEtcData pData = DataManager.Instance().GetItemEtcData(pInfoItem.m_TID);
                            if( pData != null )
                            {
                                UIButton[] buttonResults = pPanelItemInfo.pPanelRootObj.GetComponentsInChildren<UIButton>();
                                Vector3 vTemp = GetUIPos(buttonResults[j].gameObject, "ListPanel");
                                fX = vTemp.x;
                                fY = vTemp.y;

                                return m_pDragPanel.GetItemObject(i, j);
                            }
                        }
                    }
                }
            }
        }
        
        return null;
    }

    /// <summary>
    /// Rebuilds the active tab with its default arguments, reselects the same index (clamped by the
    /// Select method), then recomputes all badges and the equipment count.
    /// </summary>
    public void RefreshItemInfo()
    {
        if (m_iMenuIndex == MENU_MATERIAL)
        {
            RefreshMaterial();
            SelectMaterialSlot(m_iItemIndex);
        }
        else if (m_iMenuIndex == MENU_SUMMON)
        {
            RefreshSummon();
            SelectSummonSlot(m_iItemIndex);
        }
        else if (m_iMenuIndex == MENU_EQUIP)
        {
            RefreshEquip();
            SelectEquipSlot(m_iItemIndex);
        }
        else if (m_iMenuIndex == MENU_ITEM)
        {
            RefreshItem();
            SelectEtcSlot(m_iItemIndex);
        }

        CheckUpgradeNew();
        CheckSummonNew();
        CheckEquipNew();
        CheckEtcNew();
        CheckEquipNumber();
    }
}
