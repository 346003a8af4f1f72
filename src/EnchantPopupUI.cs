/*
 * Drives a popup that either applies a magical enchant to a piece of equipment or dismantles
 * equipment into materials. OpenEnchantUI or OpenBreakUI fills the panel from table data and
 * caches the panel, cameras and child objects it toggles later. OnClick checks gold, blocks
 * further clicks and sends the server request, and the callback (OnEnchant or OnBreak) starts an
 * effect. Update then times that effect: the break sequence hides the item, shows the merged
 * result icons from SetBreakItem and re-enables buttons, while the enchant countdown ends in
 * CloseUI, which refreshes the inventory, character or magic screens depending on which flow ran.
 */
using UnityEngine;

public class EnchantPopupUI:UIBase
{
    const int START_INDEX = 2;

    /// <summary>
    /// Panel currently shown, EnchantPanel or BreakPanel; OnClick and Update branch on its name, so
    /// one of the Open methods must run before any click arrives.
    /// </summary>
    GameObject m_pObjectPanel = null;
    /// <summary>
    /// Result, Break and BoxInnerSprite children of BreakPanel, found by OpenBreakUI; the remove
    /// effect is parented to the icon object and Update hides the Break object.
    /// </summary>
    GameObject m_pObjectResult = null;
    GameObject m_pObjectBreak = null;
    GameObject m_pObjectIcon = null;

    /// <summary>
    /// Enchant request target: either a unit plus an equipment slot from 0 to 3, or no unit and an
    /// iTarget used as the key for GetEquipItemInfo; the index picks the enchant grade.
    /// </summary>
    JCItemCharacter m_pEnchantUnit = null;
    int m_iEnchantTarget = 0;
    int m_iEnchantIndex  = 0;

    int m_iEnchantGold = 0;

    /// <summary>
    /// Three fixed material slots bound by button name in OpenEnchantUI; a slot whose button is not
    /// found stays null and is skipped everywhere it is used.
    /// </summary>
    UIButton[] m_pIcons = new UIButton[3];
    /// <summary>
    /// Clones of the Result panel's ItemIcon template, one per merged break material, built by
    /// ResultBreak.
    /// </summary>
    UIButton[] m_pButtonResult = null;

    /// <summary>
    /// Merged dismantle results from SetBreakItem; only the first m_iBreakItemNumber entries are
    /// filled, and the array can be longer than that.
    /// </summary>
    ITEM_BASE_DATA[] m_pBreakItem = null;
    int m_iBreakItemUID=0;
    int m_iBreakItemTID = 0;
    int m_iBreakItemNumber=0;
    int m_iBreakGold = 0;

    protected UI2DEffect m_pEffectRemove=null;

    /// <summary>
    /// m_bRemoveMode runs the timed break sequence in Update, measured from m_fRemoveTimer;
    /// m_bBreakMode and m_bCreateMode make its 0.3 s and 0.5 s steps fire only once.
    /// </summary>
    protected bool m_bRemoveMode=false;
    protected bool m_bCreateMode = false;
    protected bool m_bBreakMode = false;
    protected float m_fRemoveTimer = 0.0f;

	/// <summary>
	/// m_bCreateEnchant marks that the enchant panel was set up, which lets CloseUI refuse to close
	/// while m_fEnchantTime runs; m_bRemoveEnchant marks a successful enchant, so CloseUI expands
	/// the magic UI instead of refreshing the item lists.
	/// </summary>
	bool m_bCreateEnchant= false;
	bool m_bRemoveEnchant= false;

    /// <summary>
    /// Set while a dismantle or enchant request is outstanding; OnClick ignores every click until a
    /// callback or the end of the break sequence clears it.
    /// </summary>
    bool m_bServerWait = false;


	protected GameObject	m_pCamera		= null;
    protected GameObject    m_pIconCamera   = null;
	protected GameObject	m_pFxCamera		= null;

	
	/// <summary>
	/// Remaining seconds of the enchant effect, counted down in Update; zero means no effect is
	/// running.
	/// </summary>
	protected float m_fEnchantTime = 0.0f;

//-----------------------------------------------------------------------------
    public void PlayRemoveEffect()
    {
        // Starts the timed break sequence. The effect is attached to the cached icon object, so
        // OpenBreakUI must have found BoxInnerSprite first, and the timestamp is what Update
        // measures its 0.3, 0.5 and 2 second steps from.
        m_pEffectRemove = UIManager.Instance().Create2DEffect("FxEquipBreak", false);
        m_fRemoveTimer = Time.time;
        m_bRemoveMode = true;
        UIManager.Instance().SetUI2DEffectParent(m_pEffectRemove, m_pObjectIcon);
        UIManager.Instance().SetUI2DEffectPos(m_pEffectRemove, new Vector3(0.0f, -0.64f, 0.0f));
    }
//-----------------------------------------------------------------------------
    public void OpenEnchantUI(JCItemCharacter pUnit, int iTarget, int iIndex)
    {
        // The item template ID comes from the owned equipment record when no unit is given,
        // otherwise from the unit's equipment slot iTarget, which must lie between 0 and 3.
        int iItemTID = 0;
        m_iEnchantGold = 0;
        if(pUnit==null)
        {
            JCItemEquip pEquipItem = JCNetworkManager.Instance.GetEquipItemInfo(iTarget);
            if(pEquipItem==null)
            {
                return;
            }
            iItemTID = pEquipItem.m_TID;
        }
        else
        {
            if(iTarget<0||iTarget>=4)
            {
                return;
            }
            iItemTID = pUnit.m_Equipment[iTarget].m_TID;
        }

        int iLoop=0;
        // Cameras are cached by name; m_pIconCamera is read below for the grade label, and
        // m_pCamera and m_pFxCamera are switched later by PlayEnchantEffect.
        Transform[] pTargets = m_pParent.GetComponentsInChildren<Transform>(true);
        for (iLoop = 0; iLoop < pTargets.Length; iLoop++)
        {
            if (pTargets[iLoop].name == "Camera")
            {
                m_pCamera = pTargets[iLoop].gameObject;
            }
            else if (pTargets[iLoop].name == "ItemCamera")
            {
                m_pIconCamera = pTargets[iLoop].gameObject;
            }
            else if (pTargets[iLoop].name == "FxCamera")
            {
                m_pFxCamera = pTargets[iLoop].gameObject;
            }
        }
        ItemEquipData pEquipItemData = DataManager.Instance().GetItemEquipData(iItemTID);
        if(pEquipItemData==null)
        {
            return;
        }
        EquipmentMagicalInfo pEnchantInfo;
        // Enchant cost and materials depend on both the grade index and the equipment type of the
        // item.
        pEnchantInfo = DataManager.Instance().GetEquipmentMagicalInfo(iIndex, pEquipItemData.EquipmentType);
        
        // Icons are bound before the null check below, so a missing enchant entry leaves them
        // cached but unfilled, with the gold still at 0.
        UIButton[] pButtons = m_pParent.GetComponentsInChildren<UIButton>(true);
        for (iLoop = 0; iLoop < pButtons.Length; iLoop++)
        {
            if (pButtons[iLoop].name == "ItemIcon1")
            {
                m_pIcons[0] = pButtons[iLoop];
            }
            else if (pButtons[iLoop].name == "ItemIcon2")
            {
                m_pIcons[1] = pButtons[iLoop];
            }
            else if (pButtons[iLoop].name == "ItemIcon3")
            {
                m_pIcons[2] = pButtons[iLoop];
            }
        }

        if(pEnchantInfo==null)
        {
            return;
        }
        m_iEnchantGold = pEnchantInfo.m_GamePoint;

        UIPanel[] pPanels = m_pParent.GetComponentsInChildren<UIPanel>(true);
        for (iLoop = 0; iLoop < pPanels.Length; iLoop++)
        {
            if (pPanels[iLoop].name == "EnchantPanel")
            {
                m_pObjectPanel = pPanels[iLoop].gameObject;
            }
        }

        // Counts material slots with a nonzero template ID; the count is used below to re-centre
        // the layout when only two materials are needed.
        int iItemCount = 0;
        for (iLoop = 0; iLoop < 3; iLoop++)
        {
            if(m_pIcons[iLoop]==null)
            {
                continue;
            }

            // Each slot reads m_ReqMaterial at the same index, so the loop reads three requirement
            // entries from the table.
            SetIconUI(pEnchantInfo.m_ReqMaterial[iLoop].m_ItemTID, m_pIcons[iLoop].gameObject);
            SetIconTip(pEnchantInfo.m_ReqMaterial[iLoop].m_ItemTID, m_pIcons[iLoop].gameObject);

            if ( pEnchantInfo.m_ReqMaterial[iLoop].m_ItemTID > 0 )
            {
                iItemCount++;
            }

            UILabel[] pLabels = m_pIcons[iLoop].gameObject.GetComponentsInChildren<UILabel>(true);
            for (int iLoop2 = 0; iLoop2 < pLabels.Length; iLoop2++)
            {
                if (pLabels[iLoop2].name == "QuantityLabel")
                {
                    // Shows owned over required: 3 owned of 5 needed gives "3/5", and with no
                    // material record the owned part is 0, as in "0/5".
                    JCItemMaterial pCurItemMaterial = JCNetworkManager.Instance.GetItemMaterialInfo(pEnchantInfo.m_ReqMaterial[iLoop].m_ItemTID);
                    if (pCurItemMaterial != null)
                    {
                        pLabels[iLoop2].text = pCurItemMaterial.m_Count + "/" + pEnchantInfo.m_ReqMaterial[iLoop].m_ItemCount;
                    }
                    else
                    {
                        pLabels[iLoop2].text = "0/" + pEnchantInfo.m_ReqMaterial[iLoop].m_ItemCount;
                    }

                    pLabels[iLoop2].gameObject.SetActive(true);
                }
            }
        }

		// Grade index 1 to 5 picks the start text for EnchantLabel; any other index leaves the
		// label text unchanged.
		UILabel[] pLabelsIcon = m_pIconCamera.GetComponentsInChildren<UILabel>(true);
        for (iLoop = 0; iLoop < pLabelsIcon.Length; iLoop++)
        {
            if (pLabelsIcon[iLoop].name == "EnchantLabel")
            {
                if( iIndex == 1 )
                {
                    pLabelsIcon[iLoop].text = DataManager.Instance().GetGameText("EnchantLowStart");
                }
                else if( iIndex == 2 )
                {
                    pLabelsIcon[iLoop].text = DataManager.Instance().GetGameText("EnchantMidStart");
                }
                else if( iIndex == 3 )
                {
                    pLabelsIcon[iLoop].text = DataManager.Instance().GetGameText("EnchantHighStart");
                }
                else if( iIndex == 4 )
                {
                    pLabelsIcon[iLoop].text = DataManager.Instance().GetGameText("EnchantHighestStart");
                }
                else if( iIndex == 5 )
                {
                    pLabelsIcon[iLoop].text = DataManager.Instance().GetGameText("EnchantLegendStart");
                }
            }
        }
		
        UILabel[] pLabels2 = m_pObjectPanel.GetComponentsInChildren<UILabel>(true);
        for (iLoop = 0; iLoop < pLabels2.Length; iLoop++)
        {
            if (pLabels2[iLoop].name == "PriceLabel")
            {
                pLabels2[iLoop].text = "" + pEnchantInfo.m_GamePoint;
                // Gold is taken again from the same table value, so the later affordability check
                // matches the price shown.
                m_iEnchantGold = pEnchantInfo.m_GamePoint;
            }
        }   
        
        // With exactly two materials the first two icons are placed at x -50 and 50, keeping their
        // y and z; the third slot stays where it was.
        if(iItemCount==2)
        {
            for (iLoop = 0; iLoop < 2; iLoop++)
            {
                if (m_pIcons[iLoop] == null)
                {
                    continue;
                }

                m_pIcons[iLoop].gameObject.transform.localPosition = new Vector3(-50 + iLoop * 100, m_pIcons[iLoop].gameObject.transform.localPosition.y, m_pIcons[iLoop].gameObject.transform.localPosition.z);
            }   
        }

        // Stored only after all lookups succeed; OnClick uses these values to build the enchant
        // request.
        m_pEnchantUnit = pUnit;
        m_iEnchantTarget = iTarget;
        m_iEnchantIndex  = iIndex;

        if (m_pIconCamera != null)
        {
            m_pIconCamera.SetActive(true);
        }

		// From here on CloseUI refuses to close while an enchant effect timer is running.
		m_bCreateEnchant = true;
    }
//-------------------------------------------------------------------------------
    public void OnEnchant(short sError)
    {
		// The wait flag is cleared even on error so the popup accepts clicks again; a nonzero code
		// plays no effect and changes no other state.
		m_bServerWait = false;
        if(sError!=0)
        {
            return;
        }

		// Switches to the effect camera and starts the 3.3 second countdown that Update turns into
		// the final close; the flag below makes that close expand the magic UI.
		PlayEnchantEffect();        

		m_bRemoveEnchant = true;
    }
//-------------------------------------------------------------------------------
    public void SetBreakItem(ITEM_BASE_DATA[] pData, int pDataCount)
    {
        // Merges entries with the same template ID into one entry with the summed count, keeps
        // first-seen order and skips zero IDs. For input A×2, B×1, A×3 the result is A×5 then B×1,
        // with m_iBreakItemNumber 2. The caller's array is changed: each merged duplicate is set
        // to ID 0 and count 0.
        m_pBreakItem = new ITEM_BASE_DATA[pDataCount];
        m_iBreakItemNumber = 0;

        if(pDataCount==0)
        {
            return;
        }

        for (int iLoop = 0; iLoop < pDataCount; iLoop++)
        {
            if (pData[iLoop].m_ItemTID == 0)
            {
                continue;
            }

            m_pBreakItem[m_iBreakItemNumber] = pData[iLoop];

            int iCount = pData[iLoop].m_ItemCount;
            for (int iLoop2 = iLoop + 1; iLoop2 < pDataCount; iLoop2++)
            {
                if (pData[iLoop].m_ItemTID == pData[iLoop2].m_ItemTID)
                {
                    iCount += pData[iLoop2].m_ItemCount;

                    pData[iLoop2].m_ItemTID = 0;
                    pData[iLoop2].m_ItemCount = 0;
                }
            }
            m_pBreakItem[m_iBreakItemNumber].m_ItemTID = pData[iLoop].m_ItemTID;
            m_pBreakItem[m_iBreakItemNumber].m_ItemCount = iCount;

            m_iBreakItemNumber++;
        }

    }
//-------------------------------------------------------------------------------
    public void OpenBreakUI(int iItemTID,int iItemUID)
    {
        // The UID is what the dismantle request sends; the TID drives the icon, the price lookup
        // and the CloseUI branch that refreshes the inventory.
        m_iBreakItemTID = iItemTID;
        m_iBreakItemUID = iItemUID;

        m_iBreakGold = 0;

        // Hides the enchant views and shows BreakPanel, caching its Result, Break and icon
        // children for the timed sequence in Update.
        Transform[] pTargets = m_pParent.GetComponentsInChildren<Transform>(true);
        for (int iLoop = 0; iLoop < pTargets.Length; iLoop++)
        {
            if (pTargets[iLoop].name == "ItemCamera")
            {
                pTargets[iLoop].gameObject.SetActive(false);
            }
        }

        UIPanel[] pPanels = m_pParent.GetComponentsInChildren<UIPanel>(true);
        for (int iLoop = 0; iLoop < pPanels.Length; iLoop++)
        {
            if (pPanels[iLoop].name == "EnchantPanel")
            {
                pPanels[iLoop].gameObject.SetActive(false);
            }
            else if (pPanels[iLoop].name == "EnchantRemovePanel")
            {
                pPanels[iLoop].gameObject.SetActive(false);
            }
            else if (pPanels[iLoop].name == "BreakPanel")
            {
                pPanels[iLoop].gameObject.SetActive(true);
                m_pObjectPanel = pPanels[iLoop].gameObject;

                Transform[] pTargets2 = m_pObjectPanel.GetComponentsInChildren<Transform>(true);
                for(int iLoop2=0;iLoop2 < pTargets2.Length;iLoop2++)
                {
                    if (pTargets2[iLoop2].name == "Result")
                    {
                        m_pObjectResult = pTargets2[iLoop2].gameObject;
                    }
                    else if (pTargets2[iLoop2].name == "Break")
                    {
                        m_pObjectBreak = pTargets2[iLoop2].gameObject;
                    }
                    else if (pTargets2[iLoop2].name == "BoxInnerSprite")
                    {
                        m_pObjectIcon = pTargets2[iLoop2].gameObject;
                    }
                    else if (pTargets2[iLoop2].name == "ItemIcon")
                    {
                        SetIconUI(iItemTID, pTargets2[iLoop2].gameObject);
                    }
                }
            }
        }

        ItemEquipData pEquipItemData = DataManager.Instance().GetItemEquipData(iItemTID);
        if(pEquipItemData==null)
        {
            return;
        }

        UILabel[] pLabels2 = m_pObjectPanel.GetComponentsInChildren<UILabel>(true);
        for (int iLoop = 0; iLoop < pLabels2.Length; iLoop++)
        {
            if (pLabels2[iLoop].name == "PriceLabel")
            {
                // Dismantle price depends on item rarity and required level; without a table entry
                // the label keeps its text and m_iBreakGold stays 0.
                EquipmentDismantleInfo pDismantleInfo = DataManager.Instance().GetEquipmentDismantleInfo(pEquipItemData.iRare, pEquipItemData.iReqLevel);
                if (pDismantleInfo != null)
                {
                    pLabels2[iLoop].text = "" + pDismantleInfo.m_GamePoint;
                    m_iBreakGold = pDismantleInfo.m_GamePoint;
                }
            }
        }   
    }
//-------------------------------------------------------------------------------
    public void TutorialBreak()
    {
        // Builds a fixed tutorial result of two materials with two of each, then runs the same
        // sound, effect and ItemUI removal as a successful OnBreak, without any server request.
        ITEM_BASE_DATA[] pData = new ITEM_BASE_DATA[2];
        pData[0].m_ItemTID = TutorialManager.TID_BREAK_MATERIAL1;
        pData[0].m_ItemCount = 2;
        pData[1].m_ItemTID = TutorialManager.TID_BREAK_MATERIAL2;
        pData[1].m_ItemCount = 2;        

        // The popup is looked up through UIManager rather than used as this instance, and
        // InvenBreakAllUI gets the same data when it is open.
        EnchantPopupUI pEnchant = UIManager.Instance().GetUI("EnchantPopupUI") as EnchantPopupUI;
        if (pEnchant != null)
        {
            pEnchant.SetBreakItem(pData, 2);
        }

        InvenBreakAllUI pInvenBreak = UIManager.Instance().GetUI("InvenBreakAllUI") as InvenBreakAllUI;
        if (pInvenBreak != null)
        {
            pInvenBreak.SetData(pData, 2);
        }

        SoundManager.Instance().PlayEffect("ITEM_RESOLVE", false);
        PlayRemoveEffect();
        UIManager.Instance().RemoveUI("ItemUI");
    }
//-------------------------------------------------------------------------------
    public void OnBreak(short sError)
    {
        m_bServerWait = false;
        // On failure the panel buttons are re-enabled, because OnClick disabled them before
        // sending, and the break sequence does not start.
        if(sError!=0)
        {
            if (m_pObjectPanel != null)
            {
                UIButton[] pBTNAry3 = m_pObjectPanel.gameObject.GetComponentsInChildren<UIButton>(true);
                for (int iLoop = 0; iLoop < pBTNAry3.Length;  iLoop++                )
                {
                    if (pBTNAry3[iLoop].name == "PopupCancelButton" || pBTNAry3[iLoop].name == "PopupOKButton" || pBTNAry3[iLoop].name == "PopupCloseButton")
                    {
                        SetEnabled(pBTNAry3[iLoop], true, true);
                    }
                }

                RefreshUIPanels();
            }

            return;
        }

        // Success starts the timed break sequence; the buttons stay disabled until its 2 second
        // step in Update.
        SoundManager.Instance().PlayEffect("ITEM_RESOLVE", false);
        PlayRemoveEffect();
        UIManager.Instance().RemoveUI("ItemUI");
    }
//-------------------------------------------------------------------------------
    public void ResultBreak()
    {  
        // Icons are spaced 110 apart, or 92 apart when there are five or more, centred on x 640 by
        // 640 - (n-1)*slot/2 + i*slot; three items give 530, 640, 750 and five give 456, 548, 640,
        // 732, 824.
        int iSlot = 110;
        if (m_iBreakItemNumber >= 5)
        {
            iSlot = 92;
        }

        m_pObjectResult.SetActive(true);

        UIButton[] pObjects = m_pObjectResult.gameObject.GetComponentsInChildren<UIButton>(true);
        for (int iLoop = 0; iLoop < pObjects.Length; iLoop++)
        {
            if (pObjects[iLoop].name == "ItemIcon")
            {
                // The template button is cloned once per merged material and then hidden, so only
                // the clones remain visible.
                m_pButtonResult = new UIButton[m_iBreakItemNumber];
                for (int i = 0; i < m_iBreakItemNumber; i++)
                {
                    m_pButtonResult[i] = CopyButton(pObjects[iLoop], m_pObjectResult);
                    m_pButtonResult[i].gameObject.SetActive(true);
                    SetXY(m_pButtonResult[i], 640 - ((m_iBreakItemNumber - 1) * iSlot / 2) + i * iSlot, m_pButtonResult[i].transform.localPosition.y);
                    SetIconUI(m_pBreakItem[i].m_ItemTID, m_pButtonResult[i].gameObject, 0, 0, 0, m_pBreakItem[i].m_ItemCount);
                    SetIconTip(m_pBreakItem[i].m_ItemTID, m_pButtonResult[i].gameObject);

                    UI2DEffect pEffect = UIManager.Instance().Create2DEffect("FxEquipBreakItem", false);
                    UIManager.Instance().SetUI2DEffectParent(pEffect, m_pButtonResult[i].gameObject);
                    UIManager.Instance().SetUI2DEffectPos(pEffect, new Vector3(0.0f, -0.12f, 0.0f));
                    UIManager.Instance().SetUI2DEffectScale(pEffect, new Vector3(360.0f, 360.0f, 1.0f));

                }

                pObjects[iLoop].gameObject.SetActive(false);
            }
        }
    }
//-------------------------------------------------------------------------------
    public override void Create()
    {
        base.Create();
        // Cleared on creation so the popup expands the magic UI on close only after an enchant
        // succeeds.
        m_bRemoveEnchant = false;
    }
//-------------------------------------------------------------------------------
    public override bool CloseUI()
    {
		// While the enchant effect is still counting down, the close is refused but true is still
		// returned; Update calls this again once the timer reaches zero.
		if(m_bCreateEnchant)
			if(m_fEnchantTime>0.0f)
			{
				return true;
			}
        // One follow-up runs: magic UI expansion after a successful enchant, a list and new-mark
        // refresh after a break, or otherwise a list and character refresh with the slot
        // reselected by item UID.
        if (m_bRemoveEnchant)
        {
            EquipEnhanceMagicUI pMagic = UIManager.Instance().GetUI("EquipEnhanceMagicUI") as EquipEnhanceMagicUI;
            if (pMagic != null)
            {
                pMagic.SetExpand();
            }
        }
        else if (m_iBreakItemTID > 0)
        {
            CharacterInfoUI pChar = UIManager.Instance().GetUI("CharacterInfoUI") as CharacterInfoUI;
            if (pChar != null)
            {
                pChar.RefreshItemList(pChar.m_iEquipSortType, false, null);
            }

            InvenUI pInven = UIManager.Instance().GetUI("InvenUI") as InvenUI;
            if (pInven != null)
            {
                pInven.RefreshEquip(false);
                pInven.SelectEquipSlot(pInven.GetSelectItemSlot());
                pInven.CheckEquipNew();
                pInven.CheckEtcNew();
                pInven.CheckUpgradeNew();
            }
        }
        else
        {
            CharacterInfoUI pChar = UIManager.Instance().GetUI("CharacterInfoUI") as CharacterInfoUI;
            if (pChar != null)
            {
                pChar.RefreshItemList(pChar.m_iEquipSortType, false, null);
                pChar.RefreshNowChInfo(true);
            }

            InvenUI pInven = UIManager.Instance().GetUI("InvenUI") as InvenUI;
            if (pInven != null)
            {
                pInven.RefreshEquip(false);
                pInven.SelectEquipSlot(pInven.GetFindSlot(pInven.GetSelectItemUID()));
            }

        }

        UIManager.Instance().RemoveUI("EnchantPopupUI");

        return true;
    }
//-------------------------------------------------------------------------------
 	public void             PlayEnchantEffect()
    {
		// Hides the normal and icon cameras and activates every object under the effect camera;
		// the 3.3 second timer decides when Update finishes the enchant.
		m_pIconCamera.SetActive(false);
		m_pCamera.SetActive(false);
		m_pFxCamera.SetActive(true);
		
		int iLoop = 0;
        Transform[] pTargets = m_pFxCamera.GetComponentsInChildren<Transform>(true);
        for (iLoop = 0; iLoop < pTargets.Length; iLoop++)
        {
            pTargets[iLoop].gameObject.SetActive(true);
        }

		m_fEnchantTime = 3.300f;

        SoundManager.Instance().PlayEffect("MAGIC_SEAL", false);
    }
//-------------------------------------------------------------------------------
    public override void OnClick( GameObject gs ) 
    {
        if (gs == null)
        {
            return;
        }

        if (m_bServerWait)
        {
            return;
        }

        // The open panel decides what OK means, so m_pObjectPanel must have been set by an Open
        // method.
        if (m_pObjectPanel.name == "BreakPanel")
        {
            if (gs.name == "PopupOKButton")
            {
                // While the Break object is still visible, OK starts the dismantle; once the
                // sequence has hidden it, OK only closes the popup.
                if (m_pObjectBreak.activeSelf == true)
                {
                    if (!UIManager.Instance().IsBuyCheck(GAME_PAY.eGP_GAMEPOINT, m_iBreakGold, true))
                    {
                        return;
                    }

                    // Buttons are disabled before the request and re-enabled by OnBreak on error
                    // or by Update after the break sequence.
                    UIButton[] pBTNAry3 = m_pObjectPanel.gameObject.GetComponentsInChildren<UIButton>(true);
                    for (int iLoop = 0; iLoop < pBTNAry3.Length; iLoop++)
                    {
                        if (pBTNAry3[iLoop].name == "PopupCancelButton" || pBTNAry3[iLoop].name == "PopupOKButton" || pBTNAry3[iLoop].name == "PopupCloseButton")
                        {
                            SetEnabled(pBTNAry3[iLoop], false, true);
                        }
                    }

                    m_bServerWait = true;

                    // The dismantle request takes a 50-element array with the item UID in the
                    // first slot and zeros in the rest.
                    int[] pValue = new int[50];

                    pValue[0] = m_iBreakItemUID;
                    JCNetworkManager.Instance.SendEquipmentDismantleReq(OnBreak, pValue);
                }
                else
                {
                    m_bRemoveEnchant = false;
                    CloseUI();
                    
                    return;
                }
            }
        }
        else if (m_pObjectPanel.name == "EnchantPanel")
        {
            if (gs.name == "PopupOKButton")
            {
				if( !UIManager.Instance().IsBuyCheck( GAME_PAY.eGP_GAMEPOINT, m_iEnchantGold, true ) )
				{
					return;
				}
				
                m_bServerWait = true;

                // With a unit, slot 0 to 3 is sent as 1 to 4 together with the unit TID; without
                // one, the unit argument is 0 and iTarget is sent unchanged.
                if(m_pEnchantUnit!=null)
                {
                    JCNetworkManager.Instance.SendEquipmentMagicalReq(OnEnchant, m_pEnchantUnit.m_TID, m_iEnchantTarget + 1, m_iEnchantIndex);
                }
                else
                {
                    JCNetworkManager.Instance.SendEquipmentMagicalReq(OnEnchant, 0, m_iEnchantTarget , m_iEnchantIndex);
                }
            }
        }

        // Cancel and Close are ignored during the break sequence; otherwise m_bRemoveEnchant is
        // cleared so CloseUI takes a refresh branch.
        if (gs.name == "PopupCancelButton" || gs.name == "PopupCloseButton")
        {
            if (!m_bRemoveMode)
            {
				m_bRemoveEnchant = false;
                CloseUI();
            }

            return;
        }
    }
//-------------------------------------------------------------------------------
    public override bool Update()
    {
        // The else-if chain is ordered by threshold: after 0.3 s the Break object hides once,
        // after 0.5 s the results appear once, and after 2 s the sequence ends with only OK and
        // Close re-enabled while Cancel stays disabled.
        if (m_bRemoveMode)
        {
            if (Time.time - m_fRemoveTimer > 2.0f)
            {
                m_bRemoveMode = false;
                m_bServerWait = false;

                if (m_pObjectPanel.name == "BreakPanel")
                {
                    UIButton[] pBTNAry3 = m_pObjectPanel.gameObject.GetComponentsInChildren<UIButton>(true);
                    for (int iLoop = 0; iLoop < pBTNAry3.Length; iLoop++)
                    {
                        if (pBTNAry3[iLoop].name == "PopupOKButton" || pBTNAry3[iLoop].name == "PopupCloseButton")
                        {
                            SetEnabled(pBTNAry3[iLoop], true, true);
                        }
                    }
                }
            }
            else if (Time.time - m_fRemoveTimer > 0.3f && !m_bBreakMode)
            {
                m_bBreakMode = true;
                m_pObjectBreak.SetActive(false);
            }
            else if (Time.time - m_fRemoveTimer > 0.5f && !m_bCreateMode)
            {
                m_bCreateMode = true;
                ResultBreak();
            }
        }

		// The enchant countdown ends by playing the magic UI's effect and the carving sound, then
		// closing, and on that frame Update returns false instead of true.
		if(m_fEnchantTime>0.0f)
		{
            m_fEnchantTime -= Time.deltaTime;
            if (m_fEnchantTime <= 0.0f)
			{
				m_fEnchantTime = 0.0f;

                EquipEnhanceMagicUI pMagic = UIManager.Instance().GetUI("EquipEnhanceMagicUI") as EquipEnhanceMagicUI;
                if (pMagic != null)
                {
                    pMagic.PlayEnchantEffect();
                }

                SoundManager.Instance().PlayEffect("MAGIC_CARVING", false);

                CloseUI();
                return false;
			}
        }

        return true;
    }
//-------------------------------------------------------------------------------
    void OnNeedGold(bool bOk)
    {
        // Closes without the magic UI expansion when bOk is true.
        if(bOk)
        {
        	m_bRemoveEnchant = false;
            CloseUI();
        }
    }
}
