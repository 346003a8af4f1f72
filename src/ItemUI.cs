/*
 * Shows equipment tooltips with up to two panels: a panel for an item a character already wears
 * and, when an inventory item is opened, a cloned comparison panel with a summary of stat changes.
 * It finds labels, sprites, textures and buttons by searching each panel's child objects by name.
 * SetMyItem, FrinedEquipItem or SetMyItemTutorial picks the item data and calls SetMyItemUI once
 * per panel. SetMyItemUI stores widget references and forge flags in shared fields, and later
 * panels overwrite them. OnClick then uses those fields together with m_iItem, m_iEqupSlot and
 * m_pEquipUnit to open popups and send network requests. One of the Set methods must run before
 * any click, and m_bServerWait blocks input until the equip or unequip reply arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class ItemUI : UIBase 
{
    /// <summary>
    /// In equipped mode this is an index into m_pEquipUnit.m_Equipment, and the code only reads it
    /// when it is below 4. Otherwise it is an inventory item ID passed to GetEquipItemInfo and to
    /// the sell, break and equip requests.
    /// </summary>
    protected int                               m_iItem;				    // 들어온 아이디 (서버시트 ID )
    protected bool                              m_bEquipedItem;			// 장착된 아이템인가
    protected int                               m_iDiffItem;				// (사용안함 0으로 쓰세요)
    /// <summary>
    /// Holds the item's iItemType. The code reads m_Equipment[m_iEqupSlot - 1], so the type acts as
    /// a 1-based slot number: type 2 reads m_Equipment[1].
    /// </summary>
    protected int                               m_iEqupSlot;
    protected bool                              m_bItemExpand;
    /// <summary>
    /// Set in SetMyItem from the item being loaded: the inventory item in compare mode, the slot
    /// item in equipped mode. SetMyItemUI reads it to disable every EnhanceButton unless the item
    /// can still go to the forge.
    /// </summary>
    protected bool                              m_bItemMaxLevel;
    /// <summary>
    /// Each of these two flags is set by SetMyItemUI for its own panel: the origin flag when the
    /// panel is named OriginItemPanel, the diff flag otherwise. OnClick uses them to choose between
    /// ForgeUI and the normal enhance UI.
    /// </summary>
    protected bool                              m_bItemOriginForgeLevel;
    protected bool                              m_bItemDiffForgeLevel;
    protected UIButton[,]                       m_pButtonEnchantItem = new UIButton[4, 4];
    protected UIButton                          m_OriginUPButton;
    protected UIButton                          m_OriginEnchantButton;
    protected UIButton                          m_OriginOptionChangeButton;
    protected UIButton                          m_OriginRemoveEquipButton;
    protected UIButton                          m_DiffUPButton;
    protected UIButton                          m_DiffEnchantButton;
    protected UIButton                          m_DiffOptionChangeButton;
    protected UIButton                          m_ButtonRemoveEnchant;
    protected UIButton                          m_ButtonConfirm;
    /// <summary>
    /// Copied skill-text label lines for the accessory skill: list 0 for the origin panel and list
    /// 1 for the comparison panel, so the two panels' copies stay apart. OnSell destroys them
    /// through ReleseCopyLabels.
    /// </summary>
    private List<UILabel>                       m_plstLabelSkillInfo0 = new List<UILabel>();
    private List<UILabel>                       m_plstLabelSkillInfo1 = new List<UILabel>();

    //Not UIBase
    private UILabel[]                           m_pLabelExpand = new UILabel[3];
    /// <summary>
    /// Enchant slot sprites of the panel SetMyItemUI filled last. The array is refilled by name on
    /// each call and keeps old entries when a panel lacks a sprite.
    /// </summary>
    private UISprite[]                          m_pSpriteExpand = new UISprite[3];
    /// <summary>
    /// Index 0 takes the skill line when the panel shows no base stat line. Index 1 takes it when
    /// stat lines are shown above the divider.
    /// </summary>
    private UILabel[]                           m_pLabelAccSkill = new UILabel[2];
    private Transform                           m_pLabelLine;
    /// <summary>
    /// The ItemCard texture of the last filled panel. The sell flow passes it to InvenSellUI, and
    /// the SetActive override keeps it visible.
    /// </summary>
    protected UITexture                         m_pTextureDesc;

    /// <summary>
    /// Index of the first empty enchant option (type 0) of the last filled non-accessory panel, or
    /// -1 when there is none.
    /// </summary>
    protected int                               m_iEnchantEffectSlot;
    /// <summary>
    /// The character whose equipment array is read and sent with equip and unequip requests. When
    /// it is null, EquipButton is disabled and the equip click does nothing.
    /// </summary>
    protected JCItemCharacter                   m_pEquipUnit;           //확장툴팁용
    protected UITextureInfo                     m_pDiffEquipTexInfo;    //장비비교용        
    protected UITextureInfo                     m_pOriginEquipTexInfo;  //장비
    /// <summary>
    /// These seven values are staged by the SellButton click. AddUI's callback receives only the
    /// new UI, so InvelSelUI_Callback reads them back from here.
    /// </summary>
    private int                                 InvelSelUI_iMenuIndex;
    private int                                 InvelSelUI_iID;
    private string                              InvelSelUI_sName;
    private int                                 InvelSelUI_iRare;
    private int                                 InvelSelUI_iNumber;
    private int                                 InvelSelUI_iSellPrice;
    private UITexture                           InvelSelUI_pTexture;

    /// <summary>
    /// The slot record read in SetMyItem's equipped branch. It is the only assignment in this file,
    /// and OnForgeUI wraps it in a JCItemEquip, so the forge path for an equipped item needs
    /// SetMyItem in equipped mode first.
    /// </summary>
    private DB_EQUIPMENT_DATA m_Equipment_Data;
    /// <summary>
    /// Records whether the enchant UI was opened for an equipped slot (true) or an inventory item
    /// (false).
    /// </summary>
    protected bool                              m_bEnchantEquipedItem;
    /// <summary>
    /// Set to true just before an equip or unequip request and cleared in OnEquip or OnUnEquip.
    /// While it is true, OnClick ignores every button, including Close.
    /// </summary>
    protected bool                              m_bServerWait;
    
    // =============================================
    // Method    : Create
    // Base    : UIBase
    // Desc      : 
    // =============================================     
	public override void Create()
    {
        base.Create();

        
    }

    // =============================================
    // Method    : SetMyItem
    // Base    : UIBase
    // Desc      : 설정 
    // =============================================     
	public void SetMyItem(int iItemID, bool bEquipedItem, JCItemCharacter pServer, bool bEnchant)	
	{
        // Passing true includes inactive children, so a panel hidden by an earlier call can still
        // be found and shown again.
        Transform[] Trans = m_pParent.GetComponentsInChildren<Transform>(true);

		m_pEquipUnit = pServer;

        m_iItem = iItemID;
        m_bEquipedItem = bEquipedItem;

        ItemEquipData ItemData = null;
        int iLevel = 0;
        DB_EQUIPMENT_OPTION_DATA[] stDefault = null;
        DB_EQUIPMENT_OPTION_DATA[] stExpand = null;

        ItemEquipData DiffItemData = null;
        int iDiffLevel = 0;
        DB_EQUIPMENT_OPTION_DATA[] stDiffDefault = null;
        DB_EQUIPMENT_OPTION_DATA[] stDiffExpand = null;

        // Compare mode: iItemID is an inventory item that fills the diff panel, and the
        // character's item in the same slot fills the origin panel. In the else branch iItemID is
        // a slot index and only the origin panel is filled.
        if (!m_bEquipedItem)
        {
			JCItemEquip pEquip = JCNetworkManager.Instance.GetEquipItemInfo( iItemID );
            if (pEquip == null)
            {
                // Returns before any panel is touched when the ID is not in the inventory or has
                // no table entry.
                return;
            }
            iDiffLevel = pEquip.m_Level;
            stDiffDefault = pEquip.m_DefaultOption;
            stDiffExpand = pEquip.m_ExpandOption;
            DiffItemData = DataManager.Instance().GetItemEquipData(pEquip.m_TID);
            if (DiffItemData == null)
            {
                return;
            }
            m_bItemMaxLevel = (iDiffLevel >= DiffItemData.iUpgradeMaxLevel);
            m_iEqupSlot = DiffItemData.iItemType;

            if (m_pEquipUnit != null)
            {
                // The slot record is read even when no item data is kept, but then ItemData stays
                // null and the origin panel is hidden. In that case iLevel and the options read
                // here are not shown.
                DB_EQUIPMENT_DATA tmpDB = m_pEquipUnit.m_Equipment[m_iEqupSlot - 1];
                CharacterData Data = DataManager.Instance().GetCharacterData(m_pEquipUnit.m_TID);
                // The origin item is used only when the slot holds an item (TID above 0), the
                // character's data exists and the compared item fits the character's sub job.
                // Otherwise only the diff panel is shown.
                if (Data != null && tmpDB.m_TID > 0 && DataManager.Instance().IsEquipClass(DiffItemData, Data.iSubJobType))
                {
                    ItemData = DataManager.Instance().GetItemEquipData(tmpDB.m_TID);
                }                
                iLevel = tmpDB.m_Level;
                stDefault = tmpDB.m_DefaultOption;
                stExpand = tmpDB.m_ExpandOption;
            }
        }
        else
        {
            // Without a unit, or with an index of 4 or more, ItemData stays null and the origin
            // panel is hidden.
            if (m_pEquipUnit != null && m_iItem < 4)
            {
                DB_EQUIPMENT_DATA MyData = m_pEquipUnit.m_Equipment[iItemID];
                m_Equipment_Data = MyData;
                ItemData = DataManager.Instance().GetItemEquipData(MyData.m_TID);
                if (ItemData == null)
                {
                    return;
                }
                iLevel = MyData.m_Level;
                stDefault = MyData.m_DefaultOption;
                stExpand = MyData.m_ExpandOption;
                m_bItemMaxLevel = (iLevel >= ItemData.iUpgradeMaxLevel);
                m_iEqupSlot = ItemData.iItemType;                
            }

            // Only the first object named OriginItemPanel is filled, then the search stops.
            for (int i = 0; i < Trans.Length; i++)
            {
                if (Trans[i].name == "OriginItemPanel")
                {
                    if (ItemData == null)
                    {
                        Trans[i].gameObject.SetActive(false);
                    }
                    else
                    {
                        SetMyItemUI(Trans[i].gameObject, ItemData, iLevel, stDefault, stExpand, false, bEnchant);
                    }
                    break;
                }
            }
            // Equipped mode never builds a diff panel and never writes the stat change summary.
            return;
        }

        GameObject DiffPanel = null;
        // Collected again because the first list was taken before any panel was shown or hidden.
        Trans = m_pParent.gameObject.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < Trans.Length; i++)
        {
            if (Trans[i].name == "OriginItemPanel")
            {
                // Reuses a DiffPanel left from an earlier call, so repeated calls do not stack
                // clones.
                for (int j = 0; j < Trans.Length; j++)
                {
                    if (Trans[j].name == "DiffPanel")
                    {
                        DiffPanel = Trans[j].gameObject;
                        break;
                    }
                }
                if(DiffPanel == null)
                {
                    DiffPanel = UnityEngine.Object.Instantiate(Trans[i].gameObject);
                    // Assigning transform.parent keeps the world transform, so the local scale is
                    // set back to 1 after reparenting under the origin's parent.
                    DiffPanel.transform.parent = Trans[i].gameObject.transform.parent;
                    DiffPanel.transform.localScale = new Vector3(1, 1, 1);
                }

                if (ItemData == null)
                {
                    Trans[i].gameObject.SetActive(false);
                }
                else
                {
                    SetMyItemUI(Trans[i].gameObject, ItemData, iLevel, stDefault, stExpand, false, bEnchant);
                }

                // With both panels shown, the origin goes to x -885 and the diff panel to x -390.
                // With the origin hidden, the diff panel sits alone at x -885 in enchant mode and
                // at x -640 otherwise.
                if (Trans[i].gameObject.activeSelf)
                {
                    Trans[i].localPosition = new Vector3(-885, 360, -1);
                    DiffPanel.transform.localPosition = new Vector3(-390, 360, -1);
                }
                else
                {
                    if(bEnchant)
                        DiffPanel.transform.localPosition = new Vector3(-885, 360, -1);
                    else
                        DiffPanel.transform.localPosition = new Vector3(-640, 360, -1);
                }

                // Renaming the clone lets the next call find and reuse it. SetMyItemUI also uses
                // the name to tell the panels apart.
                DiffPanel.name = "DiffPanel";
                DiffPanel.SetActive(true);
                // The diff panel is filled last, so the shared widget fields point to its labels,
                // sprites and buttons afterwards.
                SetMyItemUI(DiffPanel, DiffItemData, iDiffLevel, stDiffDefault, stDiffExpand, true, bEnchant);

                // Cleared before the search so a button from another panel is not kept. If several
                // buttons match, the last one wins.
                m_ButtonRemoveEnchant = null;
                UIButton[] Buttons = DiffPanel.GetComponentsInChildren<UIButton>(true);
                for (int j = 0; j < Buttons.Length; j++)
                {
                    if (Buttons[j].name == "EnchantRemoveButton")
                    {
                        m_ButtonRemoveEnchant = Buttons[j];
                    }
                }
                if (m_ButtonRemoveEnchant != null)
                {
                    SetEnabled(m_ButtonRemoveEnchant, m_bItemExpand, true);
                }

                // The origin panel's remove button is turned off whenever a comparison is shown.
                // It was cached by the origin's SetMyItemUI call.
                if (m_OriginRemoveEquipButton != null)
                {
                    SetActive(m_OriginRemoveEquipButton, false);
                }
                // The summary is written only when both panels have item data.
                if (ItemData != null)
                {
                    string Msg = string.Empty;
                    //기존옵션
                    for (int j = 0; j < 3; ++j)
                    {
                        int val;
                        // Each origin option is first counted as a loss of base + expand × level.
                        // Example: base 10, expand 2, level 3 gives -16.
                        if (stDefault[j].m_Expand == 0 || iLevel == 0)
                        {
                            val = -stDefault[j].m_Base;
                        }
                        else
                        {
                            val = -(stDefault[j].m_Base + stDefault[j].m_Expand * iLevel);
                        }
                        //비교할 아이템에 동일옵션인 장비는 차감하지 않는다.
                        for (int k = 0; k < 3; ++k)
                        {
                            // A diff option of the same type adds its own value to the loss. With
                            // the example above and a diff option of base 20 and expand 0, the net
                            // is +4. If no type matches, -16 stays.
                            if (stDefault[j].m_Type == stDiffDefault[k].m_Type)
                            {
                                if (stDiffDefault[k].m_Expand == 0 || iDiffLevel == 0)
                                {
                                    val = stDiffDefault[k].m_Base + val;
                                }
                                else
                                {
                                    val = stDiffDefault[k].m_Base + (stDiffDefault[k].m_Expand * iDiffLevel) + val;
                                }
                            }
                        }

                        // Equal stats cancel to 0 and produce no entry.
                        if (val == 0)
                            continue;

                        string szV1, szV2;
                        // Losses get a red color tag with no sign, because the number already
                        // carries its minus. Gains get a green tag and an explicit plus.
                        if (val < 0)
                        {
                            szV1 = "[ff0000]";
                            szV2 = string.Empty;
                        }
                        else
                        {
                            szV1 = "[00ff00]";
                            szV2 = "+";
                        }

                        // A comma goes before every entry except the first.
                        if (!Msg.Equals(string.Empty))
                        {
                            Msg += ", ";
                        }

                        Msg += string.Format("{0}{1}{2}{3}", szV1, DataManager.Instance().GetStatString(stDefault[j].m_Type), szV2, val);
                    }

                    //비교 아이템 강화 옵션
                    for (int j = 0; j < 3; ++j)
                    {
                        int val;
                        // This pass adds the diff item's options as gains, e.g. base 5, expand 1,
                        // level 4 gives +9.
                        if (stDiffDefault[j].m_Expand == 0 || iDiffLevel == 0)
                        {
                            val = stDiffDefault[j].m_Base;
                        }
                        else
                        {
                            val = stDiffDefault[j].m_Base + (stDiffDefault[j].m_Expand * iDiffLevel);
                        }
                        //비교할 아이템에 동일옵션인 장비는 차감하지 않는다.
                        bool bSameType = false;
                        for (int k = 0; k < 3; ++k)
                        {
                            if (stDefault[k].m_Type == stDiffDefault[j].m_Type)
                            {
                                bSameType = true;
                            }
                        }

                        // Types the origin also has were already netted in the first pass, so they
                        // are skipped here to avoid counting them twice.
                        if (bSameType)
                            continue;

                        if (val == 0)
                            continue;

                        string szV1, szV2;
                        if (val < 0)
                        {
                            szV1 = "[ff0000]";
                            szV2 = string.Empty;
                        }
                        else
                        {
                            szV1 = "[00ff00]";
                            szV2 = "+";
                        }

                        if (!Msg.Equals(string.Empty))
                        {
                            Msg += ", ";
                        }

                        Msg += string.Format("{0}{1}{2}{3}", szV1, DataManager.Instance().GetStatString(stDiffDefault[j].m_Type), szV2, val);                        
                    }                    

                    //악세서리 스킬 표시
                    if (DiffItemData.iItemType == (int)EEquipType.EQUIP_TYPE_ACCESSORY)
                    {
                        SkillData pOrigin = DataManager.Instance().GetSkillData(ItemData.iAddtiveSkill);
                        SkillData pDiff = DataManager.Instance().GetSkillData(DiffItemData.iAddtiveSkill);

                        int iOriginType = 0;
                        int iOriginVal = 0;
                        int iDiffType = 0;
                        int iDiffVal = 0;
                        if (pOrigin != null)
                        {
                            iOriginType = pOrigin.byAbnormalType;
                            // The skill parameter is read at item level + 1, the same level
                            // SetMyItemUI uses for the skill text.
                            iOriginVal = (int)pOrigin.GetActionBaseParam(iLevel + 1);
                        }
                        if (pDiff != null)                            
                        {
                            iDiffType = pDiff.byAbnormalType;
                            iDiffVal = (int)pDiff.GetActionBaseParam(iDiffLevel + 1);                            
                        }

                        // When both skill values are 0 nothing is added. Skills of the same
                        // abnormal type give one net entry: origin 150 and diff 300 give +150,
                        // shown as +1.50%. Different types give a loss for the origin and a gain
                        // for the diff item as separate entries.
                        if (iOriginVal != 0 || iDiffVal != 0)
                        {                             
                            if (iOriginType == iDiffType )
                            {                                
                                Msg += GetAccessoryDiffText(iDiffVal - iOriginVal , iLevel + 1, pOrigin);                                
                            }
                            else
                            {
                                if (iOriginType != 0)
                                {
                                    Msg += GetAccessoryDiffText(-iOriginVal, iLevel + 1, pOrigin);
                                }
                                if (iDiffType != 0)
                                {
                                    if (!Msg.Equals(string.Empty))
                                    {
                                        Msg += ", ";
                                    }
                                    Msg += GetAccessoryDiffText(iDiffVal, iDiffLevel + 1, pDiff);
                                }                                
                            }                            
                        }
                    }

                    // The summary goes into every label named StatChangeLabel1 inside the diff
                    // panel.
                    UILabel[] Texts = DiffPanel.GetComponentsInChildren<UILabel>(true);
                    for (int j = 0; j < Texts.Length; j++)
                    {
                        if (Texts[j].name == "StatChangeLabel1")
                        {
                            Texts[j].text = Msg;
                        }                        
                    }
                }
                // Only the first OriginItemPanel drives the comparison.
                break;
            }
        }
	}

    /// <summary>
    /// Base is in hundredths of a percent: 250 is shown as 2.50% and -75 as -0.75%. It returns
    /// empty for a null skill or a zero value, so callers can append the result unchecked.
    /// </summary>
    private string GetAccessoryDiffText(float Base, int Level, SkillData pSkillData)
    {
        if ( pSkillData == null )            
        {
            return string.Empty;
        }
        if (Base == 0f)
        {
            return string.Empty;
        }

        string szV1, szV2;
        // Losses are red with no sign, gains are green with a plus, like the stat entries.
        if (Base < 0f)
        {
            szV1 = "[ff0000]";
            szV2 = string.Empty;
        }
        else
        {
            szV1 = "[00ff00]";
            szV2 = "+";
        }

        // For ABNORMAL_STATE_NEXT_EXP the colors are swapped: a lower value shows green and a
        // higher one red. The plus sign still follows the gain.
        if (pSkillData.byAbnormalType == (int)SKILL_ABNORMAL_TYPE.ABNORMAL_STATE_NEXT_EXP )
        {
            if (Base < 0f)
            {
                szV1 = "[00ff00]";
                szV2 = string.Empty;
            }
            else
            {
                szV1 = "[ff0000]";
                szV2 = "+";
            }
        }

        List<string> Texts = new List<string>();
        // Only the first ability line is used, with its first 8 characters dropped.
        // AddSkillAbilityText must add at least one line, or Texts[0] throws.
        TooTip_SkillInfo.AddSkillAbilityText(Texts, pSkillData, Level, false, true);

        return string.Format("{0}{1}{2}{3:0.00}%", szV1, Texts[0].Remove(0, 8), szV2, Base / 100f);
    }

    /// <summary>
    /// Shows a character's equipped item as read-only: the origin panel only, with the remove,
    /// enhance and enchant buttons hidden and only the confirm button left.
    /// </summary>
    public void FrinedEquipItem(int iItemID, JCItemCharacter pServer)
    {
        m_pEquipUnit = pServer;

        m_iItem = iItemID;
        m_bEquipedItem = true;

        ItemEquipData ItemData = null;
        int iLevel = 0;
        DB_EQUIPMENT_OPTION_DATA[] stDefault = null;
        DB_EQUIPMENT_OPTION_DATA[] stExpand = null;

        // Same rules as SetMyItem's equipped branch: an index of 4 or more, a null unit or a
        // missing table entry leaves the origin panel hidden.
        if (m_pEquipUnit != null && m_iItem < 4)
        {
            DB_EQUIPMENT_DATA pEquip = m_pEquipUnit.m_Equipment[iItemID]; 
            ItemData = DataManager.Instance().GetItemEquipData(pEquip.m_TID);
            if (ItemData == null)
            {
                return;
            }
            iLevel = pEquip.m_Level;
            stDefault = pEquip.m_DefaultOption;
            stExpand = pEquip.m_ExpandOption;
            
            m_iEqupSlot = ItemData.iItemType;
        }

        Transform[] Trans = m_pParent.gameObject.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < Trans.Length; i++)
        {
            if (Trans[i].name == "OriginItemPanel")
            {
                if (ItemData == null)
                {
                    Trans[i].gameObject.SetActive(false);
                }
                else
                {
                    // Enchant mode is off, so SetMyItemUI runs its normal button setup. That setup
                    // hides ConfirmButton, which is turned back on below.
                    SetMyItemUI(Trans[i].gameObject, ItemData, iLevel, stDefault, stExpand, false, false);
                }
                break;
            }
        }

        // These checks use UnityEngine.Object's boolean conversion, which is false for both null
        // and destroyed objects.
        if (m_OriginRemoveEquipButton)
        {
            SetActive(m_OriginRemoveEquipButton, false);
        }
        if (m_OriginUPButton)
        {
            SetActive(m_OriginUPButton, false);
        }        
        if (m_OriginEnchantButton)
        {
            SetActive(m_OriginEnchantButton, false);
        }
        // This must come after SetMyItemUI, which always hides the confirm button and caches it
        // here.
        if (m_ButtonConfirm)
        {
            SetActive(m_ButtonConfirm, true);
        }
    }

    /// <summary>
    /// Shows the tutorial reinforce item alone in the diff panel at level 0, with freshly allocated
    /// three-element option arrays instead of inventory data.
    /// </summary>
    public void SetMyItemTutorial()
    {
        ItemEquipData ItemData = null;
        int iLevel = 0;
        DB_EQUIPMENT_OPTION_DATA[] stDefault = null;
        DB_EQUIPMENT_OPTION_DATA[] stExpand = null;

        ItemEquipData DiffItemData = null;
        int iDiffLevel = 0;
        DB_EQUIPMENT_OPTION_DATA[] stDiffDefault = new DB_EQUIPMENT_OPTION_DATA[3];
        DB_EQUIPMENT_OPTION_DATA[] stDiffExpand = new DB_EQUIPMENT_OPTION_DATA[3];

        DiffItemData = DataManager.Instance().GetItemEquipData(TutorialManager.TID_REINFORCE_EQUIP);
        if (DiffItemData == null)
        {
            return;
        }
        m_iEqupSlot = DiffItemData.iItemType;        

        Transform[] Trans = m_pParent.gameObject.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < Trans.Length; i++)
        {
            if (Trans[i].name == "OriginItemPanel")
            {
                // ItemData is never set in this method, so the origin panel is always hidden and
                // the diff panel goes to x -640.
                if (ItemData == null)
                {
                    Trans[i].gameObject.SetActive(false);
                }
                else
                {
                    SetMyItemUI(Trans[i].gameObject, ItemData, iLevel, stDefault, stExpand, false, false);
                }
                break;
            }
        }

        GameObject DiffPanel = null;
        Trans = m_pParent.gameObject.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < Trans.Length; i++)
        {
            if (Trans[i].name == "OriginItemPanel")
            {
                for (int j = 0; j < Trans.Length; j++)
                {
                    if (Trans[j].name == "DiffPanel")
                    {
                        DiffPanel = Trans[j].gameObject;
                        break;
                    }
                }
                if (DiffPanel == null)
                {
                    DiffPanel = UnityEngine.Object.Instantiate(Trans[i].gameObject);
                    DiffPanel.transform.parent = Trans[i].gameObject.transform.parent;
                    DiffPanel.transform.localScale = new Vector3(1, 1, 1);
                }

                if (Trans[i].gameObject.activeSelf)
                {
                    Trans[i].localPosition = new Vector3(-885, 360, -1);
                    DiffPanel.transform.localPosition = new Vector3(-390, 360, -1);
                }
                else
                {
                    DiffPanel.transform.localPosition = new Vector3(-640, 360, -1);
                }

                DiffPanel.name = "DiffPanel";
                DiffPanel.SetActive(true);
                SetMyItemUI(DiffPanel, DiffItemData, iDiffLevel, stDiffDefault, stDiffExpand, true, false);

                m_ButtonRemoveEnchant = null;
                UIButton[] Buttons = DiffPanel.GetComponentsInChildren<UIButton>(true);
                for (int j = 0; j < Buttons.Length; j++)
                {
                    if (Buttons[j].name == "EnchantRemoveButton")
                    {
                        m_ButtonRemoveEnchant = Buttons[j];
                    }
                }
                if (m_ButtonRemoveEnchant != null)
                {
                    SetEnabled(m_ButtonRemoveEnchant, m_bItemExpand, true);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Fills one panel's name, level, stats, enchant slots, skill text and buttons. It also stores
    /// many widgets in shared fields, so the panel filled last owns those fields. iDefault must
    /// hold at least three entries. iExpand must hold as many as iExpandOptionCount, up to three.
    /// </summary>
    public void SetMyItemUI(GameObject pPanel, ItemEquipData pData, int iLevel, DB_EQUIPMENT_OPTION_DATA[] iDefault, DB_EQUIPMENT_OPTION_DATA[] iExpand, bool bDiffItem, bool bEnchant)
    {
        Transform[] Trans = pPanel.GetComponentsInChildren<Transform>(true);
        bool bNoExpand = false;

        // The panel name, not bDiffItem, decides which forge flag is set.
        if (pPanel.name == "OriginItemPanel")
        {
            m_bItemOriginForgeLevel = IsExistForgeUpgrade(pData, iLevel);
        }
        else
        {
            m_bItemDiffForgeLevel = IsExistForgeUpgrade(pData, iLevel);
        }

        for (int i = 0; i < Trans.Length; i++)
        {
            // Labels and sprites are taken only from the subtree named Info. Buttons and textures
            // come from the whole panel.
            if (Trans[i].name == "Info")
            {
                Transform[] pTran = Trans[i].gameObject.GetComponentsInChildren<Transform>(true);
                for (int j = 0; j < pTran.Length; j++)
                {
                    if (pTran[j].name == "ItemIcon")
                    {
                        SetIconUI(pData.iID, pTran[j].gameObject);
                    }
                    else if(pTran[j].name == "BoxInnerLine")
                    {
                        m_pLabelLine = pTran[j];                        
                    }
                }                

                UILabel[] Texts = Trans[i].gameObject.GetComponentsInChildren<UILabel>(true);
                for (int j = 0; j < Texts.Length; j++)
                {
                    if (Texts[j].name == "ItemNameLabel")
                    {
                        // A level above 0 adds a colored suffix, e.g. level 5 gives the colored
                        // name followed by +5. Level 0 shows the name alone.
                        if (iLevel > 0)
                        {
                            Texts[j].text = pData.GetItemColorName() + " [1FFFFC]+" + iLevel;
                        }
                        else
                        {
                            Texts[j].text = pData.GetItemColorName();
                        }
                    }
                    else if (Texts[j].name == "RequiredLevelLabel")
                    {
                        // A required level of 0 leaves the label empty.
                        if (pData.iReqLevel > 0)
                        {
                            Texts[j].text = DataManager.Instance().GetGameText("EquipLevel") + " : " + pData.iReqLevel;
                        }
                        else
                        {
                            Texts[j].text = string.Empty;
                        }
                    }
                    else if (Texts[j].name == "RequiredClassLabel")
                    {
                        Texts[j].text = DataManager.Instance().GetEquipSubJobString(pData.iReqSubJob);
                    }
                    else if (Texts[j].name == "ItemDescriptionLabel")
                    {
                        Texts[j].text = pData.pItemDescription;
                    }
                    else if (Texts[j].name == "EquipPartsLabel")
                    {
                        if (pData.iItemType == (int)EEquipType.EQUIP_TYPE_WEAPON)
                        {
                            Texts[j].text = DataManager.Instance().GetGameText("Weapon");
                        }
                        else if (pData.iItemType == (int)EEquipType.EQUIP_TYPE_ARMOR)
                        {
                            Texts[j].text = DataManager.Instance().GetGameText("Armor");
                        }
                        else if (pData.iItemType == (int)EEquipType.EQUIP_TYPE_SUBWEAPON)
                        {
                            Texts[j].text = DataManager.Instance().GetGameText("SubWeapon");
                        }
                        else if (pData.iItemType == (int)EEquipType.EQUIP_TYPE_ACCESSORY)
                        {
                            Texts[j].text = DataManager.Instance().GetGameText("Accessory");
                        }
                    }
                    else if (Texts[j].name == "StatLabel1")
                    {
                        // All three stat labels are hidden here. The loop below shows only the
                        // ones that have a stat type.
                        SetActive(Texts[j], false);
                    }
                    else if (Texts[j].name == "StatLabel2")
                    {
                        SetActive(Texts[j], false);
                    }
                    else if (Texts[j].name == "StatLabel3")
                    {
                        SetActive(Texts[j], false);
                    }
                    else if (Texts[j].name == "EnchantStatLabel1")
                    {
                        SetActive(Texts[j], false);
                        // Each enchant and skill label is cached in its array slot for use after
                        // this loop.
                        m_pLabelExpand[0] = Texts[j];
                    }
                    else if (Texts[j].name == "EnchantStatLabel2")
                    {
                        SetActive(Texts[j], false);
                        m_pLabelExpand[1] = Texts[j];
                    }
                    else if (Texts[j].name == "EnchantStatLabel3")
                    {
                        SetActive(Texts[j], false);
                        m_pLabelExpand[2] = Texts[j];
                    }
                    else if (Texts[j].name == "SkillLabel1")
                    {
                        SetActive(Texts[j], false);
                        m_pLabelAccSkill[0] = Texts[j];
                    }
                    else if (Texts[j].name == "SkillLabel2")
                    {
                        SetActive(Texts[j], false);
                        m_pLabelAccSkill[1] = Texts[j];
                    }
                    else if (Texts[j].name == "PenaltyLabel")
                    {
                        // The penalty note shows only on the origin panel and only when
                        // CheckPenalty holds. For non-accessory items this reads m_pEquipUnit, so
                        // it needs a unit.
                        if ( !bDiffItem && CheckPenalty( pData.iItemType, pData.iRare ) )
                        {
                            Texts[j].gameObject.SetActive(true);
                        }
                        else
                        {
                            Texts[j].gameObject.SetActive(false);
                        }
                    }
                }

                // StatLabelN shows option N-1 as "name : base", or "name : base +bonus" with bonus
                // = expand × level. Example: base 10, expand 2, level 3 gives "name : 10 +6".
                // Options of type EQUIP_STAT_NONE stay hidden.
                bool bExitTextLabel = false;
                for (int j = 0; j < Texts.Length; j++)
                {
                    for (int k = 0; k < 3; k++)
                    {
                        if (Texts[j].name == ("StatLabel" + (k + 1)))
                        {
                            if (iDefault[k].m_Type == (int)EQUIP_ADD_STAT.EQUIP_STAT_NONE)
                            {
                                continue;
                            }

                            if (iDefault[k].m_Expand == 0 || iLevel == 0)
                            {
                                Texts[j].text = "[FFFFFF]" + DataManager.Instance().GetStatString(iDefault[k].m_Type) + " : " + iDefault[k].m_Base;
                            }
                            else
                            {
                                Texts[j].text = "[FFFFFF]" + DataManager.Instance().GetStatString(iDefault[k].m_Type) + " : " + iDefault[k].m_Base + " [1FFFFC]+" +  (iDefault[k].m_Expand * iLevel);
                            }
                            SetActive(Texts[j], true);
                            bExitTextLabel = true;
                        }                        
                    }
                }

                // Reset before the enchant labels are scanned, so -1 remains when no empty slot is
                // found.
                m_iEnchantEffectSlot = -1;

                // 강화옵션 출력
                SetActive(m_pLabelExpand[0], false);
                SetActive(m_pLabelExpand[1], false);
                SetActive(m_pLabelExpand[2], false);

                // 악세서리 스킬 라벨 출력
                for (int j = 0; j < m_pLabelAccSkill.Length; j++)
                {
                    // A panel may lack skill labels, so null entries are skipped.
                    if (m_pLabelAccSkill[j] != null)
                    {
                        m_pLabelAccSkill[j].gameObject.SetActive(false);
                    }
                }

                if (pData.iItemType == (int)EEquipType.EQUIP_TYPE_ACCESSORY)
                {
                    //악세서리 스킬 표시                    
                    UILabel pLabel = m_pLabelAccSkill[0];
                    // The divider line is shown only when stat lines appear above the skill line.
                    if (bExitTextLabel)
                    {
                        pLabel = m_pLabelAccSkill[1];
                        SetActive(m_pLabelLine, true);
                    }
                    else
                    {
                        SetActive(m_pLabelLine, false);
                    }

                    SkillData pSkillData = DataManager.Instance().GetSkillData(pData.iAddtiveSkill);
                    if (pSkillData != null && pLabel != null)
                    {
                        SetActive(pLabel, true);
                        List<string> SkillTexts = new List<string>();
                        // The skill text is built at item level + 1, with the skill description
                        // appended as an extra line when it is not empty.
                        TooTip_SkillInfo.AddSkillAbilityText(SkillTexts, pSkillData, iLevel + 1, false, true);
                        if (!string.IsNullOrEmpty(pSkillData.pSkillDesc))
                        {
                            SkillTexts.Add(pSkillData.pSkillDesc);
                        }

                        // Each panel passes its own copy list, so the origin's and diff's copied
                        // lines do not replace each other.
                        if (!bDiffItem)
                        {
                            SettingLabelLines(pLabel, m_plstLabelSkillInfo0, SkillTexts);
                        }
                        else
                        {
                            SettingLabelLines(pLabel, m_plstLabelSkillInfo1, SkillTexts);                            
                        }                        
                    }
                }
                else
                {
                    SetActive(m_pLabelLine, true);

                    // ExpandCnt rises on both branches, so it always equals j, and the loop shows
                    // min(iExpandOptionCount, 3) labels.
                    int ExpandCnt = 0;
                    //강화 옵션 설정
                    if (pData.iExpandOptionCount > 0)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            if (pData.iExpandOptionCount <= ExpandCnt)
                            {
                                break;
                            }

                            SetActive(m_pLabelExpand[ExpandCnt], true);

                            // Type 0 marks an empty slot, shown as the EnchantSlot text plus its
                            // number at alpha 128. A filled slot shows "name : base" fully opaque.
                            // Example: count 2 with options [stat, empty] gives one stat line,
                            // then "EnchantSlot2", and sets m_iEnchantEffectSlot to 1.
                            if (iExpand[j].m_Type == 0)
                            {
                                if (m_iEnchantEffectSlot < 0)
                                {
                                    m_iEnchantEffectSlot = ExpandCnt;
                                }

                                m_pLabelExpand[ExpandCnt].text = DataManager.Instance().GetGameText("EnchantSlot") + (ExpandCnt + 1);
                                SetColor(m_pLabelExpand[ExpandCnt], new Color32(0x1F, 255, 252, 128));
                                ++ExpandCnt;
                            }
                            else
                            {
                                m_pLabelExpand[ExpandCnt].text = DataManager.Instance().GetStatString(iExpand[j].m_Type) + " : " + iExpand[j].m_Base;
                                SetColor(m_pLabelExpand[ExpandCnt], new Color32(0x1F, 255, 252, 255));
                                ++ExpandCnt;
                            }
                        }
                    }
                }

                // An item with no enchant options later has its panel's enchant button hidden.
                if (pData.iExpandOptionCount == 0)
                {
                    bNoExpand = true;
                }

                // The slot sprites are cached by name and hidden. The array is hidden again below
                // because it may still hold sprites from another panel.
                UISprite[] pSprite = Trans[i].gameObject.GetComponentsInChildren<UISprite>(true);
                for (int j = 0; j < pSprite.Length; j++)
                {
                    if (pSprite[j].name == "EnchantSlot1")
                    {
                        SetActive(pSprite[j].gameObject, false);
                        m_pSpriteExpand[0] = pSprite[j];
                    }
                    else if (pSprite[j].name == "EnchantSlot2")
                    {
                        SetActive(pSprite[j].gameObject, false);
                        m_pSpriteExpand[1] = pSprite[j];
                    }
                    else if (pSprite[j].name == "EnchantSlot3")
                    {
                        SetActive(pSprite[j].gameObject, false);
                        m_pSpriteExpand[2] = pSprite[j];
                    }
                }

                // 강화슬롯 지우기
                SetActive(m_pSpriteExpand[0], false);
                SetActive(m_pSpriteExpand[1], false);
                SetActive(m_pSpriteExpand[2], false);               

                //강화 슬롯 스프라이트 설정
                int ExpandSpriteCnt = 0;
                // One sprite is shown per enchant option, capped at three. A count of 2 shows
                // EnchantSlot1 and EnchantSlot2.
                if (pData.iExpandOptionCount > 0)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        if (pData.iExpandOptionCount <= ExpandSpriteCnt)
                        {
                            break;
                        }
                        SetActive(m_pSpriteExpand[ExpandSpriteCnt], true);
                        ++ExpandSpriteCnt;
                    }
                }
            }
        }

        
        UITexture[] pTexture = pPanel.GetComponentsInChildren<UITexture>(true);
        for (int i = 0; i < pTexture.Length; i++)
        {
            if (pTexture[i].name == "ItemCard")
            {
                // Every ItemCard texture is activated, and the field keeps the last one found.
                m_pTextureDesc = pTexture[i];                
                SetActive(m_pTextureDesc, true);
            }
        }

        // 폰트 라인조정
        UILabel[] pPanelLabels = pPanel.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < pPanelLabels.Length; i++)
        {
            if (pPanelLabels[i].name == "ItemDescriptionLabel")
            {
                // Sets the description width for every matching label in the panel, not only those
                // under Info.
                pPanelLabels[i].lineWidth = 400;                
            }
        }

        UIButton[] pButtons = pPanel.GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < pButtons.Length; i++)
        {
            if(pButtons[i].name == "ConfirmButton")
            {
                // The confirm button is always hidden here. FrinedEquipItem shows it again
                // afterwards.
                m_ButtonConfirm = pButtons[i];
                m_ButtonConfirm.gameObject.SetActive(false);                
            }

            // In enchant mode only EnchantRemoveButton stays visible. The continue skips the rest
            // of the loop, so the button fields below are not updated in that mode.
            if (bEnchant)
            {
                if (pButtons[i].name != "EnchantRemoveButton")
                {
                    pButtons[i].gameObject.SetActive(false);
                }
                else
                {
                    pButtons[i].gameObject.SetActive(true);                    
                }
                continue;
            }
            
            // Equip, sell and break buttons have their parent turned on. They show on the diff
            // panel and hide on the origin panel, which holds the item already worn. Without a
            // unit, EquipButton is disabled instead and its active state is left as it was.
            if (pButtons[i].name == "EquipButton" || pButtons[i].name == "SellButton" || pButtons[i].name == "BreakButton")
            {
                if (!pButtons[i].transform.parent.gameObject.activeSelf)
                {
                    pButtons[i].transform.parent.gameObject.SetActive(true);                    
                }

                if (m_pEquipUnit == null && pButtons[i].name == "EquipButton")
                {
                    pButtons[i].EnableButton(false);
                }
                else if (pPanel.name == "DiffPanel")
                {
                    pButtons[i].gameObject.SetActive(true);                    
                }
                else
                {
                    pButtons[i].gameObject.SetActive(false);                    
                }
            }
            // 성장버튼(강화 버튼)
            else if (pButtons[i].name == "EnhanceButton")
            {
                // The label reads Equip_Promote when the panel's forge flag is set and Enhance
                // otherwise. The button is disabled only when the shared max-level flag is set and
                // CheckForgeIn is false.
                UILabel pLabel = pButtons[i].GetComponentInChildren<UILabel>();
                bool bIsForge = false;
                if (pPanel.name == "OriginItemPanel")
                {
                    m_OriginUPButton = pButtons[i];
                    bIsForge = m_bItemOriginForgeLevel;
                }
                else
                {
                    m_DiffUPButton = pButtons[i];
                    bIsForge = m_bItemDiffForgeLevel;
                }

                if (bIsForge)
                {
                    if (pLabel)
                    {
                        pLabel.text = DataManager.Instance().GetGameText("Equip_Promote");
                    }
                }
                else
                {
                    if (pLabel)
                    {
                        pLabel.text = DataManager.Instance().GetGameText("Enhance");
                    }
                }
                
                bool bEnable = true;
                if (m_bItemMaxLevel && !DataManager.Instance().CheckForgeIn(pData))
                {
                    bEnable = false;
                }
                SetEnabled(pButtons[i], bEnable, true);
            }
            // 마법각인(강화 버튼)
            else if (pButtons[i].name == "EnchantButton")
            {
                // Caching by panel lets OnClick tell which panel's enchant button was pressed.
                if (pPanel.name == "OriginItemPanel")
                {
                    m_OriginEnchantButton = pButtons[i];
                }
                else
                {
                    m_DiffEnchantButton = pButtons[i];
                }
            }
            // 장비 릴리즈 가방없을때 버튼
            else if (pButtons[i].name == "EquipRemoveButton")
            {
                // The remove-equip button is shown only on the origin panel and cached for
                // SetMyItem and FrinedEquipItem to hide later.
                if (pPanel.name == "DiffPanel")
                {
                    pButtons[i].gameObject.SetActive(false);
                }
                else
                {
                    pButtons[i].gameObject.SetActive(true);
                    m_OriginRemoveEquipButton = pButtons[i];
                }
            }
        }

        // Accessories never show EnchantButton. Other items show it here, before the enchant
        // option count is checked below.
        for (int i = 0; i < pButtons.Length; i++)
        {
            if (pButtons[i].name == "EnchantButton")
            {
                if (pData.iItemType == (int)EEquipType.EQUIP_TYPE_ACCESSORY)
                {
                    SetActive(pButtons[i].gameObject, false);
                }
                else
                {
                    SetActive(pButtons[i].gameObject, true);
                }
            }
        }

        // Hides this panel's cached enchant button when the item has no enchant options. The
        // matching field must already be set by a panel that has an EnchantButton.
        if (bDiffItem)
        {
            if(bNoExpand)
            {
                m_DiffEnchantButton.gameObject.SetActive(false);                
            }
            else
            {
                m_DiffEnchantButton.gameObject.SetActive(true);                
            }
        }
        else 
        {
            if(bNoExpand)
            {
                m_OriginEnchantButton.gameObject.SetActive(false);                
            }
            else
            {        
                m_OriginEnchantButton.gameObject.SetActive(true);                
            }
        }
                
        // With an empty magical list, every OptionChangeButton and EnchantButton under the whole
        // UI is hidden, overriding the choices made above.
        if (DataManager.Instance().GetEquipmentMagicalListSize() == 0)
        {
            UIButton[] btnList = m_pParent.GetComponentsInChildren<UIButton>(true);
            for (int i = 0; i < btnList.Length; i++)
            {
                if (btnList[i].name == "OptionChangeButton")
                {
                    btnList[i].gameObject.SetActive(false);                    
                }
                else if (btnList[i].name == "EnchantButton")
                {
                    btnList[i].gameObject.SetActive(false);
                }
            }
        }
        // Called once, after every widget in the panel has been changed.
        RefreshUIPanels();
    }

    // =============================================
    // Method : Update
    // Base    : UIBase
    // Desc   : 업데이트
    // =============================================     
    public override bool Update()
    {	
		// No per-frame work. It always returns true.
		return true;
    }
    
    // =============================================
    // Method : OnPress
    // Base    : UIBase
    // Desc    : UI Input (prees)
    // =============================================    
    public override void OnPress(GameObject gs)
	{	        
    }    
    
    // =============================================
    // Method : OnMouseOut
    // Base    : UIBase
    // Desc    : UI Input (mouseout)
    // =============================================    
    public override void OnMouseOut(GameObject gs)
	{		
	}    

    // =============================================
    // Method    : SetActive
    // Base    : UIBase
    // Desc      : 활성화 설정
    // =============================================   
    public override void SetActive(bool bActive)
    {
        // The item card texture is kept active whatever bActive is.
        base.SetActive(bActive);
        SetActive(m_pTextureDesc, true);
    }

    // =============================================
    // Method    : UICallback_NotOpenBenefitPopup
    // Base    : UIBase
    // Desc      : 팝업에서 기능
    // =============================================    
    public void UICallback_NotOpenBenefitPopup(UIBase pUi, int nSel)
    {
        // Plays the effect for any button the popup reports. nSel is not read.
        SoundManager.Instance().PlayEffect("NOTOPEN_BENEFIT", false);
    }

    // =============================================
    // Method    : EquipYesNoPopup
    // Base    : UIBase
    // Desc      : 해당 아이템으로 착용확인
    // =============================================
    public void EquipYesNoPopup(bool bOk)
    {
        // Only confirmation sends the request. Cancel just lets the popup close.
        if (bOk)
        {
            SendCharacterEquipmentReq();
        }
    }

    public void SendCharacterEquipmentReq()
    {
        // The wait flag is raised before sending and cleared in OnEquip. The request carries the
        // 1-based slot, the character TID and the inventory item ID, so m_pEquipUnit must be set.
        m_bServerWait = true;
        JCNetworkManager.Instance.SendCharacterEquipmentReq(new JCCallbackFunc(OnEquip), m_iEqupSlot, m_pEquipUnit.m_TID, m_iItem);  
    }
    // =============================================
    // Method    : InvelSelUI_Callback
    // Base    : UIBase
    // Desc    : 판매
    // =============================================    
    public void InvelSelUI_Callback(UIBase pUI, int iSel )
    {
        // Copies the values staged by the SellButton click into the sell window. pUI must be an
        // InvenSellUI.
        InvenSellUI pScript = pUI as InvenSellUI;
        pScript.SetData(InvelSelUI_iMenuIndex, InvelSelUI_iID, InvelSelUI_sName, InvelSelUI_iRare, InvelSelUI_iNumber, InvelSelUI_iSellPrice, InvelSelUI_pTexture);
    }

    // =============================================
    // Method    : OnClick
    // Base    : UIBase
    // Desc    : UIbutton 호출 Callback
    // =============================================      
    public override void OnClick(GameObject gs)
	{
		// A null object and any click during a pending server reply are both ignored.
		if( gs == null )
		{
			return;
		}       
        
        if (m_bServerWait)
        {
            return;
        }

		// Close and confirm both just close this UI.
		if( gs.name == "CloseButton" )
		{
			CloseUI();
		}
		else if( gs.name == "ConfirmButton" )
		{   
            CloseUI();
		}
		else if( gs.name == "EquipButton" )
		{
            // Equipping needs the player level to reach the EquipmentSlot benefit level. A slot
            // that already holds an item gets the EquipYesNo text, an empty slot gets
            // Equip_Popup1, and a penalty warning is added on a new line when CheckPenalty holds.
            int GrowBeginLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_EquipmentSlot);
            if (JCNetworkManager.Instance.GetLV() >= GrowBeginLevel)
            {
                if (m_pEquipUnit != null)
                {                    
                    DB_EQUIPMENT_DATA pEquip = m_pEquipUnit.m_Equipment[m_iEqupSlot - 1];
                    string szMsg = string.Empty;
                    if (pEquip.m_TID > 0)
                    {                        
                        szMsg = DataManager.Instance().GetGameText("EquipYesNo");                        
                    }
                    else
                    {
                        szMsg = DataManager.Instance().GetGameText("Equip_Popup1");
                    }
                    JCItemEquip pMyEquip = JCNetworkManager.Instance.GetEquipItemInfo(m_iItem);
                    if (pMyEquip != null)
                    {
                        // GetItemEquipData must return data here, because Data is read without a
                        // null check.
                        ItemEquipData Data = DataManager.Instance().GetItemEquipData(pMyEquip.m_TID);
                        if (CheckPenalty(Data.iItemType, Data.iRare))
                        {
                            szMsg += "\n" + DataManager.Instance().GetGameText("EqiupmentPenalty_Warning");
                        }
                    }
                    UIManager.Instance().OpenPopup(EquipYesNoPopup, null, szMsg, ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel);
                }                
            }
            else
            {
                string szMsg = DataManager.Instance().GetGameText("ItemOpenUserLevel");
                string szMsgPopup = string.Empty;
                // If the text is missing, the popup opens with an empty message instead of calling
                // Format on it.
                if (!string.IsNullOrEmpty(szMsg))
                {
                    szMsgPopup = string.Format(szMsg, GrowBeginLevel);
                }
                UIManager.Instance().OpenPopup(null, UICallback_NotOpenBenefitPopup, szMsgPopup, ePopupType.ePopup_Basic, ePopupButtonType.eOK);
            }
		}
        // 판매 버튼
        else if (gs.name == "SellButton")
        {
			JCItemEquip MyInfo = JCNetworkManager.Instance.GetEquipItemInfo( m_iItem );
            if (MyInfo == null)
            {
                return;
            }
            ItemEquipData pItem = DataManager.Instance().GetItemEquipData(MyInfo.m_TID);
            if(pItem != null)
            {                
                // Menu index 2, a count of 1, the table's iMoney as the price and the current card
                // texture are staged. The sell window reads them when it opens.
                InvelSelUI_iMenuIndex = 2;
                InvelSelUI_iID = m_iItem;
                InvelSelUI_sName = pItem.pItemName;
                InvelSelUI_iRare = pItem.iRare;
                InvelSelUI_iSellPrice = pItem.iMoney;
                InvelSelUI_pTexture = m_pTextureDesc;
                InvelSelUI_iNumber = 1;
                UIManager.Instance().AddUI("InvenSellUI", InvelSelUI_Callback);
            }
        }
        else if (gs.name == "BreakButton")
        {
            // Breaking needs the item to still be in the inventory. OnBreakUI looks it up again
            // when the popup is ready.
            JCItemEquip MyInfo = JCNetworkManager.Instance.GetEquipItemInfo( m_iItem );
            if (MyInfo == null)
            {
                return;
            }
            ItemEquipData pItem = DataManager.Instance().GetItemEquipData(MyInfo.m_TID);
            UIManager.Instance().AddUI("EnchantPopupUI", OnBreakUI);
        }
        // 성장버튼(강화단계)
        else if (gs.name == "EnhanceButton")
        {
            // Defaults to the diff panel's forge flag and switches to the origin's only when the
            // clicked object is the cached origin enhance button.
            bool bForge = m_bItemDiffForgeLevel;
            if (m_OriginUPButton != null && gs == m_OriginUPButton.gameObject)
            {
                bForge = m_bItemOriginForgeLevel;
            }

            if (bForge)
            {
                // GrowBeginLevel holds the player's level here, and GrowEndLevel holds the forge
                // unlock level. Below that level a popup is shown and nothing opens.
                int GrowBeginLevel = JCNetworkManager.Instance.GetLV();
                int GrowEndLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_Forge);
                if (GrowBeginLevel < GrowEndLevel)
                {
                    string sMsg = DataManager.Instance().GetGameText("OpenContentLevel");
                    if (sMsg != null)
                    {
                        sMsg = string.Format(sMsg, GrowEndLevel);
                    }
                    UIManager.Instance().OpenPopup(null, UICallback_NotOpenBenefitPopup, sMsg, ePopupType.ePopup_Basic, ePopupButtonType.eOK);
                    return;
                }

                UIManager.Instance().AddUI("ForgeUI", OnForgeUI);
            }
            else
            {
                // The origin panel opens with the 0-based slot index as an equipped item. Any
                // other enhance button opens with the inventory item ID.
                if (m_OriginUPButton != null && gs == m_OriginUPButton.gameObject)
                {
                    OpenEnhanceUI((m_iEqupSlot - 1), true, false);
                }
                else
                {
                    OpenEnhanceUI(m_iItem, false, false);
                }
            }           
        }
        else if (gs.name == "EnchantButton")
        {
            // Same choice as for enhancing, but the enchant form of the UI is opened.
            if (m_OriginEnchantButton != null && gs == m_OriginEnchantButton.gameObject)
            {
                OpenEnhanceUI((m_iEqupSlot - 1), true, true);
            }
            else
            {             
                OpenEnhanceUI(m_iItem, false, true);
            }
        }
        // 장비해제버튼(가방없을때)
        else if (gs.name == "EquipRemoveButton")
        {
            // Opens the unequip purchase popup. A confirmed purchase continues in
            // OnUnEquipmentTicket.
            UIManager.Instance().OpenBuyPopup( EUserActionType.EUserActionType_UnEquipment, 0, OnUnEquipmentTicket);
        }
	}

    // =============================================
    // Method    : OpenOptionChange
    // Base    : UIBase
    // Desc    : 연성
    // =============================================    
    public void OpenOptionChange(int iItem)
    {   
    }

    // =============================================
    // Method    : OpenEnhanceUI
    // Base    : UIBase
    // Desc    : 강화UI
    // =============================================    
    public void OpenEnhanceUI(int iItem, bool bEquipItem, bool bEnchantMode)
    {
        // loadType 1 opens the UI for an equipped slot and 0 for an inventory item. Enchant mode
        // has no level gate. Normal enhancing needs the EquipmentUpgrade benefit level.
        if (bEnchantMode)
        {
            int loadType = 0;
            if (bEquipItem)
            {
                loadType = 1;
            }
            m_bEnchantEquipedItem = bEquipItem;
            UIManager.Instance().AddUI("EquipEnhanceMagicUI", EquipEnchantUI_Callback, loadType);
        }
        else
        {
            int GrowBeginLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_EquipmentUpgrade);
            if (JCNetworkManager.Instance.GetLV() >= GrowBeginLevel)
            {
                bool bNormal = true;
                if (bEquipItem )
                {
                    // Equipped items are read from the character's slot array by index. Inventory
                    // items are read from the network manager's item list by ID.
                    DB_EQUIPMENT_DATA pEquip = m_pEquipUnit.m_Equipment[iItem];
                    ItemEquipData pItem = DataManager.Instance().GetItemEquipData(pEquip.m_TID);
                }
                else
                {
					JCItemEquip pMyEquip = JCNetworkManager.Instance.GetEquipItemInfo(iItem);
                    if (pMyEquip != null)
                    {
                        ItemEquipData pItem = DataManager.Instance().GetItemEquipData(pMyEquip.m_TID);
                    }
                }
                int loadType = 0;
                if (bEquipItem)
                {
                    loadType = 1;
                }
                if (bNormal)
                {
                    UIManager.Instance().AddUI("EquipEnhanceNormalUI", EquipEnhanceUI_Callback, loadType);
                }
                else
                {
                    UIManager.Instance().AddUI("EquipEnhanceTranscendUI", EquipEnhanceUI_Callback, loadType);
                }
            }
            else
            {
                string sMsg = DataManager.Instance().GetGameText("ItemOpenUserLevel");
                // The unlock level is inserted into the ItemOpenUserLevel text.
                string sMsgPopup = string.Format(sMsg, GrowBeginLevel);
                UIManager.Instance().OpenPopup(null, UICallback_NotOpenBenefitPopup, sMsgPopup, ePopupType.ePopup_Basic, ePopupButtonType.eOK);
            }
        }
    }

    // =============================================
    // Method    : OnUnEquipmentTicket
    // Base    : UIBase
    // Desc    : 장착해제 
    // =============================================
    public void OnUnEquipmentTicket(bool bOk)
    {
        // Only a confirmed purchase sends the request. m_iItem is the 0-based slot index in
        // equipped mode, so +1 gives the same 1-based numbering that the equip request takes from
        // m_iEqupSlot.
        if ( bOk )
        {
            m_bServerWait = true;
            JCNetworkManager.Instance.SendUnequipItemReq(new JCCallbackFunc(OnUnEquip), m_pEquipUnit.m_TID, m_iItem + 1 );
        }
    }

    // =============================================
    // Method    : OnBuyTicket
    // Base    : UIBase
    // Desc    : 
    // =============================================
    public void OnBuyTicket(bool bOk)
    {
    }

    // =============================================
    // Method    : IsExistForgeUpgrade
    // Base    : UIBase
    // Desc    : 강화있는지
    // =============================================
    public bool IsExistForgeUpgrade(ItemEquipData pData, int iLevel)
    {
        // True only when the item is at or above its upgrade cap and forge info exists. With a cap
        // of 10, level 9 returns false without a lookup and level 10 returns whether the lookup
        // finds data.
        if (iLevel >= pData.iUpgradeMaxLevel)
        {
            ForgeBase pForge = DataManager.Instance().GetEquipForgeUpgradeInfo(pData);
            return (pForge != null);
        }
        return false;
    }

    // =============================================
    // Method    : OnForgeUI
    // Base    : UIBase
    // Desc    : 장비강화
    // =============================================
    public void OnForgeUI(UIBase pUI, int iSel)
    {
        // When the character info UI exists, this UI is closed and the character info is hidden
        // before the forge UI is filled.
        CharacterInfoUI CharInfo = UIManager.Instance().GetUI("CharacterInfoUI") as CharacterInfoUI;
        if (CharInfo != null)
        {
            CloseUI();
            CharInfo.SetActive(false);
        }

        ForgeUI pForgeUI = pUI as ForgeUI;

        // An equipped item is passed as the 1-based slot plus a JCItemEquip built from
        // m_Equipment_Data and the character TID. An inventory item is passed by its ID.
        if (m_bEquipedItem)
        {
            DB_EQUIPMENT_DATA MyDB = m_pEquipUnit.m_Equipment[m_iItem];
            pForgeUI.SelectEquipComplete(m_iItem + 1, new JCItemEquip(m_Equipment_Data) , m_pEquipUnit.m_TID );             
        }
        else
        {
            pForgeUI.SelectEquipComplete(m_iItem, false);
        }
    }

    // =============================================
    // Method    : EquipEnhanceUI_Callback
    // Base    : UIBase
    // Desc    : 강화 취소, 성공 시 인벤으로 되돌아감.
    // =============================================
    public void EquipEnhanceUI_Callback(UIBase pUI, int iSel)
    {
        // Exactly one of the two casts succeeds for the enhance UIs opened by OpenEnhanceUI.
        EquipEnhanceNormalUI NormalScript = pUI as EquipEnhanceNormalUI;
        EquipEnhanceTranscendUI TranscendScript = pUI as EquipEnhanceTranscendUI;

        if (NormalScript != null) 
        {
            // iSel 0 loads the inventory item by ID. Any other value loads the worn item at slot
            // index m_iEqupSlot - 1 together with the character.
            if (iSel == 0)
            {                
                NormalScript.SetMainItem(m_iItem, false);
            }
            else
            {
                NormalScript.SetMainItem(m_iEqupSlot - 1, true, m_pEquipUnit);
            }
        }
        else if (TranscendScript != null)
        {
            if (iSel == 0)
            {                
                TranscendScript.SetMainItem(m_iItem, false);
            }
            else
            {
                TranscendScript.SetMainItem(m_iEqupSlot - 1, true, m_pEquipUnit);
            }
        }
        // This UI closes after the handoff in every case, including when neither cast matched.
        CloseUI();
    }

    // =============================================
    // Method    : EquipEnchantUI_Callback
    // Base    : UIBase
    // Desc    : 강화 취소, 성공 시 인벤으로 되돌아감.
    // =============================================
    public void EquipEnchantUI_Callback(UIBase pUI, int iSel)
    {
        EquipEnhanceMagicUI pScript = pUI as EquipEnhanceMagicUI;
        
        if (pScript != null)
        {
            // The same rule as the enhance callback: 0 loads the inventory item, any other value
            // loads the equipped slot.
            if (iSel == 0)
            {
				JCItemEquip MyInfo = JCNetworkManager.Instance.GetEquipItemInfo( m_iItem );
				pScript.SetMainItem(m_iItem, false);
            }
            else
            {
                DB_EQUIPMENT_DATA pEquip = m_pEquipUnit.m_Equipment[m_iEqupSlot - 1];
                pScript.SetMainItem(m_iEqupSlot - 1, true, m_pEquipUnit);

            }
            // SetExpand runs after SetMainItem, once the main item is set.
            pScript.SetExpand();
        }
        CloseUI();
    }
    
    // =============================================
    // Method    : OnOptionChangeUI
    // Base    : UIBase
    // Desc    : 연성 UI Callback
    // =============================================
    public void OnOptionChangeUI(UIBase pUI, int iSel)
    {
        // This UI closes first. iSel 1 loads the equipped slot with the character, iSel 0 loads
        // the inventory item, and other values load nothing.
        CloseUI();

        OptionChagneUI pScript = pUI as OptionChagneUI;
        if (iSel == 1)
        {            
            pScript.SetOptionChange(m_pEquipUnit, m_iEqupSlot - 1);
        }
        else if (iSel == 0)
        {
            pScript.SetOptionChange(null, m_iItem);
        }
    }

    public void OnBreakUI(UIBase pUI, int iSel)
    {
        // Stops when the item has left the inventory. Otherwise the break popup gets the item's
        // TID and its inventory ID.
        JCItemEquip pMyInfo = JCNetworkManager.Instance.GetEquipItemInfo(m_iItem);
        
        if (pMyInfo == null)
        {
            return;
        }
        
        EnchantPopupUI pScript = pUI as EnchantPopupUI;
        pScript.OpenBreakUI(pMyInfo.m_TID, m_iItem);
    }

    // =============================================
    // Method    : OnEquip
    // Base    : UIBase
    // Desc    : 착용 Callback
    // =============================================    
    public void OnEquip(short sError)
    {
        // The wait flag is cleared before the error check, so clicks work again even after a
        // failed equip. On error this UI stays open.
        m_bServerWait = false;

        if (sError != 0)
        {
            return;
        }

        CharacterInfoUI Ui = UIManager.Instance().GetUI("CharacterInfoUI") as CharacterInfoUI;
        if (Ui != null)
        {
            // On success the character info and item list are refreshed and the equip effect plays
            // at the slot index before this UI closes.
            Ui.RefreshNowChInfo(true);
            Ui.RefreshItemList(Ui.m_iEquipSortType);
            Ui.PlayEquipEffect(m_iEqupSlot - 1);
        }

        CloseUI();
    }

    // =============================================
    // Method    : OnUnEquip
    // Base    : UIBase
    // Desc    : 해제 Callback
    // =============================================    
    public void OnUnEquip(short sError)
    {
        // Mirrors OnEquip: input is unblocked first, an error leaves this UI open, and success
        // refreshes the character info and closes.
        m_bServerWait = false;

        if (sError != 0)
        {
            return;
        }

        CharacterInfoUI Ui = UIManager.Instance().GetUI("CharacterInfoUI") as CharacterInfoUI;
        if (Ui != null)
        {
            Ui.RefreshNowChInfo(true);         
            Ui.RefreshItemList(Ui.m_iEquipSortType);
        }
        CloseUI();
    }

    // =============================================
    // Method    : SellPopupFunc
    // Base    : UIBase
    // Desc    : 판매 팝업.
    // =============================================    
    public void SellPopupFunc(bool bOK)
    {        
        // Builds a 50-entry list with the item ID in the first entry. The other entries keep the
        // int default of 0.
        if (bOK)
        {
            int[] stDropList = new int[50];
            stDropList[0] = m_iItem;
            JCNetworkManager.Instance.SendEquipmentSellReq(new JCCallbackFunc(OnSell), stDropList);            
        }
    }

    // 라벨 카피본 삭제 류시구문.
    public void ReleseCopyLabels( List<UILabel> pList )
    {
        // A null or empty list is ignored. Otherwise each label's GameObject is destroyed, then
        // the list is cleared for reuse.
        if (pList != null && pList.Count > 0)
        {
            for (int i = 0; i < pList.Count; i++)
            {
                UnityEngine.Object.Destroy(pList[i].gameObject);
                pList[i] = null;
            }
            pList.Clear();
        }
    }

    // 판매작업 끝
    public void OnSell(short sError)
    {
        // On error nothing changes and this UI stays open. On success the copied skill lines of
        // both panels are destroyed before the lists refresh and this UI closes.
        if (sError != 0)
        {
            return;
        }

        ReleseCopyLabels(m_plstLabelSkillInfo0);
        ReleseCopyLabels(m_plstLabelSkillInfo1);

        CharacterInfoUI Ui = UIManager.Instance().GetUI("CharacterInfoUI") as CharacterInfoUI;
        if (Ui != null)
        {
            Ui.RefreshNowChInfo(true);

            Ui.RefreshItemList(Ui.m_iEquipSortType);
        }

        CloseUI();
    }

    // =============================================
    // Method    : CloseUI
    // Base    : UIBase
    // Desc    : UI닫기
    // =============================================	
	public override bool CloseUI()
    {      
        // 버그 임시 해결
        InvenUI Ui = UIManager.Instance().GetUI("InvenUI") as InvenUI;
        // Before this UI is removed, the inventory reselects its current slot when InvenUI exists.
        if (Ui != null)
        {
            Ui.SelectEquipSlot(Ui.GetSelectItemSlot());                        
        }

		// Removes this UI through the manager by the name "ItemUI" and always reports success.
		UIManager.Instance().RemoveUI( "ItemUI" );    
		
		return true;
	}

    // =============================================
    // Method    : Release
    // Base    : UIBase
    // Desc    : UIBase메모리 해제
    // =============================================	
	public override void Release()
	{
	}

    // =============================================
    // Method    : RefreshTexture
    // Desc    : 텍스쳐  갱신 부분 (얼굴 장식 등)
    // =============================================
    public void RefreshTexture()
    {
    }    

    //  효과를 얻을 수 있는 직업군에 현재 캐릭터가 포함 되지 않은 아이템이면 패널티 표시
    private bool CheckPenalty(int ItemType, int Rare)
    {
        // True only for non-accessory items whose rarity is above the character's grade, e.g.
        // rarity 4 with grade 3. Accessories never get a penalty and do not read m_pEquipUnit.
        // Other items need a unit.
        if (ItemType != (int)EEquipType.EQUIP_TYPE_ACCESSORY && Rare > m_pEquipUnit.m_Grade)
        {
            return true;
        }
        return false;
    }
}
