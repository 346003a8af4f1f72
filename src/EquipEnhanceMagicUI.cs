/*
 * Drives the magic-enchant tab of the equipment enhance screen for one item, which is either an
 * inventory item or a slot on a character's equipment. SetMainItem records which item is shown,
 * fills the item panel through SetMyItemUI, and then fills the four enchant rows through
 * SetEnchantItem. SetMyItemUI also caches the three enchant-slot labels, delete buttons and slot
 * sprites, and SetExpand, PlayEnchantEffect and the remove flow later redraw or read those cached
 * widgets. OnClick opens the enchant popup, the slot-removal popup, or the sibling enhance and
 * transcend screens. Removal sets m_bServerWait until the server callback arrives, and OnClick
 * ignores clicks while it is set.
 */
using UnityEngine;

public class EquipEnhanceMagicUI : UIBase {
	/// <summary>
	/// Offset between an enchant row index and the enchant level it sends: row i opens the popup
	/// with i + 2. It is also the highest expand slot index scanned in PlayEnchantEffect.
	/// </summary>
	const int				SETTING_INDEX = 2;
	/// <summary>
	/// When m_bEquipedItem is false this holds the inventory item id passed to GetEquipItemInfo.
	/// When it is true it is an index into m_pEquipUnit.m_Equipment, and only values below 4 are
	/// read.
	/// </summary>
	protected int			m_iItem;
	/// <summary>
	/// Set from the item data's iItemType. The equipped-item paths subtract one from it to index
	/// m_Equipment, so type 3 reads m_Equipment[2].
	/// </summary>
	protected int			m_iEqupSlot;
	protected bool			m_bEquipedItem;
	protected int			m_iItemTID;
	/// <summary>
	/// Zero-based expand slot chosen by DelButton1 to DelButton3. It is sent to the server as a
	/// one-based value.
	/// </summary>
	protected int			m_iRemoveSlot;
	protected UIButton		m_EnchantButton;
	protected UIButton      m_pButtonNormal;
	protected UIButton      m_pButtonTranscendence;
	protected GameObject	m_pObjectIcon;
	protected GameObject	m_pOriginPanel;
	protected GameObject	m_pEnchantPanel;
	protected ItemEquipData	m_pItemData;
	protected UITexture		m_pTextureDesc;
	protected JCItemCharacter	m_pEquipUnit;
	/// <summary>
	/// Set when a cancel request is sent and cleared by OnRemove or OnEnchant. While it is true,
	/// OnClick ignores every click.
	/// </summary>
	protected bool				m_bServerWait;
	/// <summary>
	/// Rows 0 to 3 come from the children named Enchant2 to Enchant5. Columns 0 to 2 hold the
	/// material icons and column 3 holds that row's EnchantStartButton.
	/// </summary>
	protected UIButton[,]		m_pButtonEnchantItem = new UIButton[4, 4];
	/// <summary>
	/// The three arrays hold the per-slot delete buttons, stat labels and slot sprites. SetMyItemUI
	/// fills them, so SetExpand and PlayEnchantEffect only work after it has run.
	/// </summary>
	protected UIButton[]		m_pButtonDelete = new UIButton[3];
	UILabel[]					m_pLabelExpand = new UILabel[3];
	UISprite[]					m_pSpriteExpand = new UISprite[3];
	/// <summary>
	/// Create
	/// </summary>
	public override void Create() {
		base.Create();
		// Searches the hierarchy including inactive children, so buttons that start hidden are
		// still found. The transcendence button is hidden here.
		UIButton[] pButton = m_pParent.GetComponentsInChildren<UIButton>(true);
		for(int i = 0; i < pButton.Length; i++) {
			if(pButton[i].name == "EnhanceButton") {
				m_pButtonNormal = pButton[i];
			}
			else if(pButton[i].name == "TranscendenceButton") {
				m_pButtonTranscendence = pButton[i];
				m_pButtonTranscendence.gameObject.SetActive(false);
			}
		}
		Transform[] pFrom = m_pParent.GetComponentsInChildren<Transform>(true);
		for(int i = 0; i < pFrom.Length; i++) {
			if(pFrom[i].name == "EnchantPanel") {
				m_pEnchantPanel = pFrom[i].gameObject;
			}
		}
		// Whichever sibling enhance screen already exists decides which tab button is disabled.
		// Its "Label" text is recoloured to the dimmed tone used throughout this class.
		if(UIManager.Instance().GetUI("EquipEnhanceNormalUI") != null) {
			m_pButtonTranscendence.EnableButton(false);
			UILabel[] pTextTranscendence = m_pButtonTranscendence.GetComponentsInChildren<UILabel>(true);
			for(int i=0; i<pTextTranscendence.Length; i++) {
				if(pTextTranscendence[i].name == "Label") {
					pTextTranscendence[i].color = new Color32(107,87,39,255);
				}
			}
		}
		else if(UIManager.Instance().GetUI("EquipEnhanceTranscendUI") != null) {
			m_pButtonNormal.EnableButton(false);
			UILabel[] pTextNormal = m_pButtonNormal.GetComponentsInChildren<UILabel>(true);
			for(int i=0; i<pTextNormal.Length; i++) {
				if(pTextNormal[i].name == "Label") {
					pTextNormal[i].color = new Color32(107,87,39,255);
				}
			}
		}
	}
	/// <summary>
	/// Close
	/// </summary>
	public override bool CloseUI() {
		// Closing removes both sibling enhance screens and this one. It then restores the
		// inventory and character info screens that were hidden behind them.
		UIManager.Instance().RemoveUI("EquipEnhanceNormalUI");
		UIManager.Instance().RemoveUI("EquipEnhanceTranscendUI");
		UIManager.Instance().RemoveUI("EquipEnhanceMagicUI");
		InvenUI pInvenUi = (InvenUI)UIManager.Instance().GetUI("InvenUI");
		if(pInvenUi != null) {
			pInvenUi.SetActive(true);
			pInvenUi.RefreshEquip ();
			// If the previously selected item's UID no longer maps to a slot, GetFindSlot returns
			// a negative value and the first slot is selected instead.
			int iSlot = pInvenUi.GetFindSlot (pInvenUi.GetSelectItemUID ());
			if (iSlot < 0) {
				iSlot = 0;
			}
			pInvenUi.SelectEquipSlot (iSlot);
		}
		CharacterInfoUI pCiUI = (CharacterInfoUI)UIManager.Instance().GetUI("CharacterInfoUI");
		if(pCiUI != null) {
			pCiUI.RefreshItemList(pCiUI.m_iEquipSortType, false, null);
		}
    	CharacterInfoUI pInfoUI = (CharacterInfoUI)UIManager.Instance().GetUI("CharacterInfoUI");
		if(pInfoUI != null) {
			pInfoUI.SetActive(true);
        }
        return true;
    }
	/// <summary>
	/// Called at the end of SetMainItem. Leaves the normal button enabled, disables the
	/// transcendence button, and dims the transcendence label.
	/// </summary>
	public void EnableNormalTab() {
		m_pButtonNormal.EnableButton(true);
		m_pButtonTranscendence.EnableButton(false);
		m_pButtonTranscendence.EnableButton(false);
		UILabel[] pTextTranscendence = m_pButtonTranscendence.GetComponentsInChildren<UILabel>(true);
		for(int i=0; i<pTextTranscendence.Length; i++) {
			if(pTextTranscendence[i].name == "Label") {
				pTextTranscendence[i].color = new Color32(107,87,39,255);
			}
		}
	}
	/// <summary>
	/// Mirror of EnableNormalTab: enables transcendence, disables the normal button, and dims the
	/// normal label.
	/// </summary>
	public void EnableTranscendTab() {
		m_pButtonNormal.EnableButton(false);
		m_pButtonTranscendence.EnableButton(true);
		UILabel[] pTextNormal = m_pButtonNormal.GetComponentsInChildren<UILabel>(true);
		for(int i=0; i<pTextNormal.Length; i++) {
			if(pTextNormal[i].name == "Label") {
				pTextNormal[i].color = new Color32(107,87,39,255);
			}
		}
	}
	/// <summary>
	/// Redraws the material rows and the slot labels first, so the effect lands on current data. It
	/// then plays one effect on the newest filled slot and one on the item icon.
	/// </summary>
	public void PlayEnchantEffect() {
		ItemEquipData			pData = null;
		DB_EQUIPMENT_OPTION_DATA[] pExpand = null;
		int						iEquipSlot = 0;
		// set expand UI
		SetEnchantItem();
		SetExpand();
		if(m_bEquipedItem == false) {
			JCItemEquip pItem = JCNetworkManager.Instance.GetEquipItemInfo(m_iItem);
			if(pItem == null) {
				return ;
			}
			pExpand=pItem.m_ExpandOption;
			pData = DataManager.Instance().GetItemEquipData(m_iItemTID);
			if(pData == null) {
				return ;
			}
		}
		else if(m_pEquipUnit != null && m_iItem < 4) {
			DB_EQUIPMENT_DATA pEquip = m_pEquipUnit.m_Equipment[m_iItem];
			pData = DataManager.Instance().GetItemEquipData(pEquip.m_TID);
			if(pData == null) {
				return ;
			}
			pExpand=pEquip.m_ExpandOption;
		}
		// Walks from slot 2 down to the first slot whose option type is non-zero. Types [5,7,0]
		// pick slot 1. If no slot is filled, iEquipSlot stays 0.
		for(int i=SETTING_INDEX; i>=0; i--) {
			if(pExpand[i].m_Type > 0) {
				iEquipSlot = i;
				break;
			}
		}
		UI2DEffect pEffect = UIManager.Instance().Create2DEffect("FxEquipEnchant");
		UIManager.Instance().SetUI2DEffectParent(pEffect, m_pSpriteExpand[iEquipSlot].gameObject);
		UIManager.Instance().SetUI2DEffectPos(pEffect, Vector3.zero);
		UI2DEffect pEffect2 = UIManager.Instance().Create2DEffect("FxEquipEnchantItem");
		UIManager.Instance().SetUI2DEffectParent(pEffect2, m_pObjectIcon);
		UIManager.Instance().SetUI2DEffectPos(pEffect2, Vector3.zero);
		// The item-icon effect is scaled to 360 by 360 so that it covers the icon.
		UIManager.Instance().SetUI2DEffectScale(pEffect2, new Vector3(360, 360, 1));
	}
	/// <summary>
	/// Rebinds the four enchant rows on each call by rescanning the whole hierarchy. It shows each
	/// row's materials with owned and required counts, and enables a row's start button only when
	/// every listed material is sufficient.
	/// </summary>
	public void SetEnchantItem() {
		GameObject				pItemOwener1 = null;
		Transform[]				pAllTransform = m_pParent.gameObject.GetComponentsInChildren<Transform>(true);
		for(int i = 0; i < pAllTransform.Length; i++) {

			if(pAllTransform[i].name == "OriginItemPanel") {
				pItemOwener1 = pAllTransform[i].gameObject;
			}
			else {
				for(int j = 0; j < 4; j++) {
					// Child "Enchant" + (j + 2) fills row j, so Enchant2 is row 0 and Enchant5 is
					// row 3.
					if(pAllTransform[i].name == "Enchant" + (j + 2)) {
						UIButton[] pButton = pAllTransform[i].gameObject.GetComponentsInChildren<UIButton>(true);
						for(int k = 0; k < pButton.Length; k++) {
							if(pButton[k].name == "ItemIcon1") {
								m_pButtonEnchantItem[j, 0] = pButton[k];
							}
							else if(pButton[k].name == "ItemIcon2") {
								m_pButtonEnchantItem[j, 1] = pButton[k];
							}
							else if(pButton[k].name == "ItemIcon3") {
								m_pButtonEnchantItem[j, 2] = pButton[k];
							}
							else if(pButton[k].name == "EnchantStartButton") {
								m_pButtonEnchantItem[j, 3] = pButton[k];
							}
						}
					}
				}
			}
		}
		ItemEquipData pData = DataManager.Instance().GetItemEquipData(m_iItemTID);
		if(pData == null) {
			return ;
		}
		// Row i asks for magical info at level i + 2 for this equipment type. A row with no data
		// has its start button disabled and its materials left untouched.
		for(int i=0; i<4; i++) {
			EquipmentMagicalInfo pMagicalInfo = DataManager.Instance().GetEquipmentMagicalInfo(i+2, pData.EquipmentType);
			if(pMagicalInfo == null) {
				SetEnabled(m_pButtonEnchantItem[i, 3], false, true);
				continue;
			}
			bool bEnough = true;
			for(int j=0; j<3; j++) {
				if(m_pButtonEnchantItem[i, j] == null) {
					continue;
				}
				// Material slots with no bound button are skipped and cannot mark the row as
				// short. The counts and tooltip are set only when SetIconUI reports success.
				bool bIcon = SetIconUI(pMagicalInfo.m_ReqMaterial[j].m_ItemTID, m_pButtonEnchantItem[i, j].gameObject);
				if(bIcon == true) {
					UILabel[] pLabel = m_pButtonEnchantItem[i, j].gameObject.GetComponentsInChildren<UILabel>(true);
					for(int k=0; k<pLabel.Length; k++) {
						if(pLabel[k].name == "QuantityLabel") {
							int iQuantity = 0;
							JCItemMaterial pItem = JCNetworkManager.Instance.GetItemMaterialInfo(pMagicalInfo.m_ReqMaterial[j].m_ItemTID);
							if(pItem != null) {
								iQuantity = pItem.m_Count;
							}
							// The label reads owned/required. Owning 3 of 5 shows "3/5" and clears
							// bEnough. An item missing from the material list counts as 0.
							pLabel[k].text = iQuantity + "/" + pMagicalInfo.m_ReqMaterial[j].m_ItemCount;
							pLabel[k].gameObject.SetActive(true);
							if(iQuantity < pMagicalInfo.m_ReqMaterial[j].m_ItemCount) {
								bEnough = false;
							}
						}
					}
					SetIconTip(pMagicalInfo.m_ReqMaterial[j].m_ItemTID, m_pButtonEnchantItem[i, j].gameObject);
				}
			}
			// Column 3 is the row's start button, enabled only if no material fell short.
			SetEnabled(m_pButtonEnchantItem[i, 3], bEnough, true);
		}
		// The removal button inside the original item panel is always hidden on this tab.
		if(pItemOwener1 != null) {
			UIButton[] pButton = pItemOwener1.GetComponentsInChildren<UIButton>(true);
			for(int k=0; k<pButton.Length; k++) {
				if(pButton[k].name == "EnchantRemoveButton") {
					pButton[k].gameObject.SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// Reloads the item's expand options and rewrites the three cached slot labels and delete
	/// buttons. It is used after enchant and removal results. It returns early if the item or its
	/// data cannot be found.
	/// </summary>
	public void SetExpand() {
		ItemEquipData			pData = null;
		int						iLevel = 0;
		DB_EQUIPMENT_OPTION_DATA[] pExpand = null;
		if(m_bEquipedItem == false) {
			JCItemEquip pItem = JCNetworkManager.Instance.GetEquipItemInfo(m_iItem);
			if(pItem == null) {
				return ;
			}
			iLevel = pItem.m_Level;
			m_iItemTID = pItem.m_TID;
			pExpand=pItem.m_ExpandOption;
			pData = DataManager.Instance().GetItemEquipData(m_iItemTID);
			if(pData == null) {
				return ;
			}
			m_iEqupSlot = pData.iItemType;
		}
		else if(m_pEquipUnit != null && m_iItem < 4) {
			DB_EQUIPMENT_DATA pEquip = m_pEquipUnit.m_Equipment[m_iItem];
			pData = DataManager.Instance().GetItemEquipData(pEquip.m_TID);
			if(pData == null) {
				return ;
			}
			pExpand=pEquip.m_ExpandOption;
		}
		if(pExpand == null) {
			return ;
		}
		int iSlot = 0;
		// iSlot advances every pass, so it always equals i. With iExpandOptionCount 2, slots 0 and
		// 1 are drawn, and on the third pass slot 2 is hidden and the loop stops.
		for(int i=0; i<3; i++) {
			if(iSlot >= pData.iExpandOptionCount) {
				SetActive(m_pLabelExpand[iSlot], false);
				SetActive(m_pButtonDelete[iSlot], false);
				break;
			}
			else {
				SetActive(m_pLabelExpand[iSlot], true);
				SetActive(m_pButtonDelete[iSlot], true);
			}
			string str = null;
			// An option type of 0 means an empty slot. It shows the numbered "EnchantSlot" text at
			// half alpha with its delete button disabled. A filled slot shows stat and value at
			// full alpha with delete enabled.
			if(pExpand[i].m_Type == 0) {
				str = DataManager.Instance().GetGameText("EnchantSlot") +  (iSlot+1);
				m_pLabelExpand[iSlot].text = str;
				SetColor(m_pLabelExpand[iSlot], new Color32(31,255,252,128));
				SetEnabled(m_pButtonDelete[iSlot], false, true);
				++iSlot;
			}
			else {
				str = DataManager.Instance().GetStatString(pExpand[i].m_Type) + " : " + pExpand[i].m_Base;	
				m_pLabelExpand[iSlot].text = str;
				SetColor(m_pLabelExpand[iSlot], new Color32(31,255,252,255));
				SetEnabled(m_pButtonDelete[iSlot], true, true);
				++iSlot;
			}
		}
	}
	/// <summary>
	/// Returns false as soon as a slot within the item's expand count has type 0. It returns true
	/// when all such slots are filled, when the item has no expand slots, or when the item or its
	/// data is missing. OnClick treats true as "no room to enchant".
	/// </summary>
	public bool IsEmptyEnchantSlot() {
		ItemEquipData			pData = null;
		DB_EQUIPMENT_OPTION_DATA[] pExpand = null;
		if(m_bEquipedItem == false) {
			JCItemEquip pItem = JCNetworkManager.Instance.GetEquipItemInfo(m_iItem);
			if(pItem == null) {
				return true;
			}
			pExpand=pItem.m_ExpandOption;
			pData = DataManager.Instance().GetItemEquipData(m_iItemTID);
			if(pData == null) {
				return true;
			}
		}
		else {
			DB_EQUIPMENT_DATA pEquip = m_pEquipUnit.m_Equipment[m_iItem];
			pData = DataManager.Instance().GetItemEquipData(pEquip.m_TID);
			if(pData == null) {
				return true;
			}
			pExpand=pEquip.m_ExpandOption;
		}
		if(pData.iExpandOptionCount == 0) {
			return true;
		}
		for(int i=0; i<pData.iExpandOptionCount; i++) {
			if(pExpand[i].m_Type == 0) {
				return false;
			}
		}
		return true;
	}
	/// <summary>
	/// Fills the "Info" child of pPanel with the item's icon, name, level, class, part,
	/// description, base stats and expand slots. It caches the slot widgets the rest of the class
	/// uses, and stores pData for RefreshEnchantPanel. If no "Info" child exists, it returns before
	/// anything is cached.
	/// </summary>
	public void SetMyItemUI(GameObject pPanel, ItemEquipData pData, int iLevel, DB_EQUIPMENT_OPTION_DATA[] iDefault, DB_EQUIPMENT_OPTION_DATA[] iExpand) {
		Transform[]		pAllTransform = pPanel.GetComponentsInChildren<Transform>(true);
		UILabel[]		pLabel;
		UISprite[]      pSprite;
		UIButton[]		pButton;
		GameObject		pInfoOwener = null;
		m_pItemData = pData;
		for(int i = 0; i < pAllTransform.Length; i++) {
			if(pAllTransform[i].name == "Info") {
				pInfoOwener = pAllTransform[i].gameObject;
				break;
			}
		}
		if(pInfoOwener == null) {
			return ;
		}
		Transform[]		pAllTransform1 = pInfoOwener.gameObject.GetComponentsInChildren<Transform>(true);
		for(int i = 0; i < pAllTransform1.Length; i++) {
			// The icon object is also kept in m_pObjectIcon as the anchor for the item enchant
			// effect.
			if(pAllTransform1[i].name == "ItemIcon") {
				m_pObjectIcon = pAllTransform1[i].gameObject;
				SetIconUI(pData.iID, m_pObjectIcon);				
			}
		}		
		pLabel = pInfoOwener.gameObject.GetComponentsInChildren<UILabel>(true);
		for(int i = 0; i < pLabel.Length; i++) {
			if(pLabel[i].name == "ItemNameLabel") {
				if(iLevel > 0) {
					// The enhancement level is appended in NGUI colour markup, so level 3 shows
					// the name followed by "+3".
					pLabel[i].text = pData.GetItemColorName() + " [1FFFFC]+" + iLevel;
				}
				else {
					pLabel[i].text = pData.GetItemColorName();
				}
			}
			else if(pLabel[i].name == "RequiredLevelLabel") {
				if(pData.iReqLevel > 0) {
					pLabel[i].text = DataManager.Instance().GetGameText("EquipLevel") + " : " + pData.iReqLevel;
				}
				else {
					pLabel[i].text = string.Empty;
				}
			}
			else if(pLabel[i].name == "RequiredClassLabel") {
				pLabel[i].text = DataManager.Instance().GetEquipSubJobString(pData.iReqSubJob);
			}
			else if(pLabel[i].name == "ItemDescriptionLabel") {
				pLabel[i].text = pData.pItemDescription;
			}
			else if(pLabel[i].name == "EquipPartsLabel") {
				// Part codes map 1 to Weapon, 2 to SubWeapon, 3 to Armor and 4 to Accessory. Any
				// other code leaves the label text as it was.
				if(pData.iItemType == 1) {
					pLabel[i].text = DataManager.Instance().GetGameText("Weapon");
				}
				else if(pData.iItemType == 3) {
					pLabel[i].text = DataManager.Instance().GetGameText("Armor");
				}
				else if(pData.iItemType == 2) {
					pLabel[i].text = DataManager.Instance().GetGameText("SubWeapon");
				}
				else if(pData.iItemType == 4) {
					pLabel[i].text =  DataManager.Instance().GetGameText("Accessory");
				}
			}
			else if(pLabel[i].name == "StatLabel1") {
				SetActive(pLabel[i], false);
			}
			else if(pLabel[i].name == "StatLabel2") {
				SetActive(pLabel[i], false);
			}
			else if(pLabel[i].name == "StatLabel3") {
				SetActive(pLabel[i], false);
			}			
			else if(pLabel[i].name == "EnchantStatLabel1") {
				SetActive(pLabel[i], false);
				m_pLabelExpand[0] = pLabel[i];
			}
			else if(pLabel[i].name == "EnchantStatLabel2") {
				SetActive(pLabel[i], false);
				m_pLabelExpand[1] = pLabel[i];
			}
			else if(pLabel[i].name == "EnchantStatLabel3") {
				SetActive(pLabel[i], false);
				m_pLabelExpand[2] = pLabel[i];
			}
		}
		pButton = pInfoOwener.gameObject.GetComponentsInChildren<UIButton>(true);
		for(int i = 0; i < pButton.Length; i++) {
			if(pButton[i].name == "DelButton1") {
				m_pButtonDelete[0] = pButton[i];
			}
			else if(pButton[i].name == "DelButton2") {
				m_pButtonDelete[1] = pButton[i];
			}
			else if(pButton[i].name == "DelButton3") {
				m_pButtonDelete[2] = pButton[i];
			}
		}
		// Base stat j goes to "StatLabel" + (j + 1) and stays hidden if its type is 0. The
		// per-level bonus is m_Expand * iLevel, so base 10, expand 2 at level 3 shows "10 +6".
		// With no expand value or level 0, only the base is shown.
		for(int i = 0; i < pLabel.Length; i++) {
			for(int j = 0; j < 3; j++) {
				if(pLabel[i].name == "StatLabel" + (j + 1)) {
					if(iDefault[j].m_Type == 0) {
						continue;
					}
					if(iDefault[j].m_Expand == 0 || iLevel == 0) {
						pLabel[i].text = "[FFFFFF]" + DataManager.Instance().GetStatString(iDefault[j].m_Type) + " : " + (iDefault[j].m_Base);
					}
					else {
						pLabel[i].text = "[FFFFFF]" + DataManager.Instance().GetStatString(iDefault[j].m_Type) + " : " + (iDefault[j].m_Base) + " [1FFFFC]+" + (iDefault[j].m_Expand * iLevel);
					}
					SetActive(pLabel[i], true);
				}
			}
		}
		// All slot widgets are hidden first, so slots beyond iExpandOptionCount stay hidden when
		// the loop below stops early.
		SetActive(m_pLabelExpand[0], false);
		SetActive(m_pLabelExpand[1], false);
		SetActive(m_pLabelExpand[2], false);
		SetActive(m_pButtonDelete[0], false);
		SetActive(m_pButtonDelete[1], false);
		SetActive(m_pButtonDelete[2], false);
		int iSlot = 0;
		for(int i=0; i<3; i++) {
			if(iSlot >= pData.iExpandOptionCount) {
				break;
			}
			SetActive(m_pLabelExpand[iSlot], true);
			SetActive(m_pButtonDelete[iSlot], true);
			string str = null;
			if(iExpand[i].m_Type == 0) {
				str = DataManager.Instance().GetGameText("EnchantSlot") +  (iSlot+1);
				m_pLabelExpand[iSlot].text = str;
				SetColor(m_pLabelExpand[iSlot], new Color32(31,255,252,128));
				SetEnabled(m_pButtonDelete[iSlot], false, true);
				++iSlot;
			}
			else {
				str = DataManager.Instance().GetStatString(iExpand[i].m_Type) + " : " + iExpand[i].m_Base;
				m_pLabelExpand[iSlot].text = str;
				SetColor(m_pLabelExpand[iSlot], new Color32(31,255,252,255));
				SetEnabled(m_pButtonDelete[iSlot], true, true);
				++iSlot;
			}
		}
		// The slot sprites follow the same pattern: cache, hide all, then show one sprite per
		// available expand slot.
		pSprite = pInfoOwener.gameObject.GetComponentsInChildren<UISprite>(true);
		for(int i = 0; i < pSprite.Length; i++) {
			if(pSprite[i].name == "EnchantSlot1") {
				SetActive(pSprite[i].gameObject, false);
				m_pSpriteExpand[0] = pSprite[i];
			}
			else if(pSprite[i].name == "EnchantSlot2") {
				SetActive(pSprite[i].gameObject, false);
				m_pSpriteExpand[1] = pSprite[i];
			}
			else if(pSprite[i].name == "EnchantSlot3") {
				SetActive(pSprite[i].gameObject, false);
				m_pSpriteExpand[2] = pSprite[i];
			}
		}
		SetActive(m_pSpriteExpand[0], false);
		SetActive(m_pSpriteExpand[1], false);
		SetActive(m_pSpriteExpand[2], false);
		iSlot = 0;
		for(int i=0; i<3; i++) {
			if(iSlot >= pData.iExpandOptionCount) {
				break;
			}
			SetActive(m_pSpriteExpand[iSlot], true);
			++iSlot;
		}

		// This pass searches the whole panel, not just "Info", so every description label under it
		// gets the 400 line width.
		pLabel = pPanel.GetComponentsInChildren<UILabel>(true);
		for(int i=0; i<pLabel.Length; i++) {
			if(pLabel[i].name == "ItemDescriptionLabel") {
				pLabel[i].lineWidth = 400;
			}
		}
	}
	/// <summary>
	/// Entry point for showing an item. It records the item context that every other method reads,
	/// then fills the origin panel and the enchant rows, and finally selects the normal tab. It
	/// returns before touching the UI if the item or its data cannot be found.
	/// </summary>
	public void SetMainItem(int iItemID, bool bEquipedItem = false, JCItemCharacter pServer = null) {
		bool bInit = true;
		m_pEquipUnit = pServer;
		m_iItem = iItemID;
		m_bEquipedItem = bEquipedItem;
		ItemEquipData			pData = null;
		int						iLevel = 0;
		DB_EQUIPMENT_OPTION_DATA[] pDefault = null;
		DB_EQUIPMENT_OPTION_DATA[] pExpand = null;
		// An inventory item is looked up by id in the network manager's item list. An equipped
		// item is read from the character's equipment array.
		if(m_bEquipedItem == false) {
			JCItemEquip pItem = JCNetworkManager.Instance.GetEquipItemInfo(iItemID);
			if(pItem == null) {
				return ;
			}
			iLevel = pItem.m_Level;
			m_iItemTID = pItem.m_TID;
			pDefault = pItem.m_DefaultOption;
			pExpand=pItem.m_ExpandOption;
			pData = DataManager.Instance().GetItemEquipData(m_iItemTID);
			if(pData == null) {
				return ;
			}
			if(pItem != null) {
				ItemEquipData pEquip = DataManager.Instance().GetItemEquipData(pItem.m_TID);
				if(pEquip != null) {
					if(pEquip.iRare >= 17) {
						// 무한의 장비 레벨업 불가함.
						bInit = false;
					}
				}
			}
			// m_iItemTID and m_iEqupSlot are set here for later use by SetEnchantItem, the removal
			// request and the enchant popup callbacks.
			m_iEqupSlot = pData.iItemType;
		}
		else if(m_pEquipUnit != null && m_iItem < 4) {
			DB_EQUIPMENT_DATA pEquip = m_pEquipUnit.m_Equipment[iItemID];
			pData = DataManager.Instance().GetItemEquipData(pEquip.m_TID);
			if(pData == null) {
				return ;
			}
			iLevel = pEquip.m_Level;
			pDefault = pEquip.m_DefaultOption;
			pExpand=pEquip.m_ExpandOption;
			m_iEqupSlot = pData.iItemType;
			m_iItemTID = pEquip.m_TID;
			iLevel = pEquip.m_Level;
			ItemEquipData pEquipData = DataManager.Instance().GetItemEquipData(pEquip.m_TID);
			if(pEquipData != null) {
				if(pEquipData.iRare >= 17) {
					// 무한의 장비 레벨업 불가함.
					bInit = false;
				}
			}
		}
		int i=0;
		// If more than one "OriginItemPanel" exists, the last one found is used. m_pOriginPanel is
		// assigned only here.
		Transform[]		pAllTransform = m_pParent.gameObject.GetComponentsInChildren<Transform>(true);
		for(i = 0; i < pAllTransform.Length; i++) {
			if(pAllTransform[i].name == "OriginItemPanel") {
				m_pOriginPanel = pAllTransform[i].gameObject;
			}
		}
		// SetMyItemUI must run before SetEnchantItem and the tab switch, because it binds the slot
		// widgets that later calls rely on.
		SetMyItemUI(m_pOriginPanel, pData, iLevel, pDefault, pExpand);
		SetEnchantItem();
		EnableNormalTab();
	}
	/// <summary>
	/// Caches the first texture under the enchant panel the first time it is called. It then shows
	/// the current item's icon on it and rebinds the material rows. It reads m_pItemData, so
	/// SetMyItemUI must have run first.
	/// </summary>
	public void RefreshEnchantPanel() {
		UITexture[] pTexture = m_pEnchantPanel.GetComponentsInChildren<UITexture>(true);
		if(m_pTextureDesc == null && pTexture.Length > 0) {
			m_pTextureDesc = pTexture[0];
		}
		// The icon id is zero-padded to four digits, so id 37 loads "equip/icon_0037".
		UITextureInfo pTextureInfo = UIManager.Instance().GetUITex("equip/icon_" + string.Format("{0:0000}", m_pItemData.iIconID));
		if(pTextureInfo != null && m_pTextureDesc != null) {
			m_pTextureDesc.m_OriginColor = Color.white;
			m_pTextureDesc.SetCustomTexture(pTextureInfo);
		}
		SetEnchantItem();
	}
	/// <summary>
	/// Shows the tutorial equipment at level 0 in the origin panel. It uses m_pOriginPanel, which
	/// only SetMainItem assigns, so SetMainItem must have run before this.
	/// </summary>
	public void SetMyItemTutorial() {					
		ItemEquipData			pData = null;
		int						iLevel = 0;
		DB_EQUIPMENT_OPTION_DATA[] pDefault = null;
		DB_EQUIPMENT_OPTION_DATA[] pExpand = null;
		// 마법부여 아템 튜토리얼 아이템
		ItemEquipData pTutorial = null;
		// Both arrays have three entries because SetMyItemUI reads indices 0 to 2 of each.
		DB_EQUIPMENT_OPTION_DATA[] pStat = new DB_EQUIPMENT_OPTION_DATA[3];
		DB_EQUIPMENT_OPTION_DATA[] pStat1 = new DB_EQUIPMENT_OPTION_DATA[3];
		pTutorial = DataManager.Instance().GetItemEquipData(TutorialManager.TID_REINFORCE_EQUIP);
		if(pTutorial == null) {
			return ;
		}
		m_iEqupSlot = pTutorial.iItemType;
		pData = pTutorial;
		pDefault = pStat;
		pExpand = pStat1;
		// The tutorial item is shown with empty default and expand options.
		SetMyItemUI(m_pOriginPanel, pData, iLevel, pDefault, pExpand);
	}
	/// <summary>
	/// Update
	/// </summary>
	public override bool Update() {
		// No per-frame work is done.
		return true;
	}
	/// <summary>
	/// On Active
	/// </summary>
	override public void SetActive(bool bActive) {
		base.SetActive(bActive);
	}
	/// <summary>
	/// On Click
	/// </summary>
	public override void OnClick(GameObject gs) {
		// Clicks are dropped while a tooltip is open or a server reply is pending.
		if(gs == null) {
			return ;
		}
		if(IsTip()) {
			return ;
		}
		if(m_bServerWait) {
			return ;
		}

		if(gs.name == "CloseButton") {
			CloseUI();
		}
		else if(gs.name == "EnchantStartButton") {
			// The clicked object is matched against each row's start button to find its row index.
			// That index is passed to the popup callback, which adds SETTING_INDEX.
			for(int i=0; i<4; i++) {
				if(gs == m_pButtonEnchantItem[i, 3].gameObject) {
					// When IsEmptyEnchantSlot returns true there is no free slot, so an error
					// popup replaces the enchant popup.
					if(IsEmptyEnchantSlot()) {
						UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EErrorType_EquipmentMagicalOver"));
						return ;
					}
					// set ui
					if(m_bEquipedItem == true) {
						if(m_pEquipUnit != null) {
							// The equipped path opens the popup only when a character is set.
							// Otherwise the click does nothing.
							UIManager.Instance().AddUI("EnchantPopupUI", OnEnchantEquipedUI, i);
						}
					}
					else {
						UIManager.Instance().AddUI("EnchantPopupUI", OnEnchantInvenUI, i);
					}
				}
			}
		}
		else if(gs.name == "DelButton1" || gs.name == "DelButton2"|| gs.name == "DelButton3") {
			// DelButton1 to DelButton3 map to slots 0 to 2.
			if(gs.name == "DelButton1") {
				m_iRemoveSlot = 0;
			}
			else if(gs.name == "DelButton2") {
				m_iRemoveSlot = 1;
			}
			else if(gs.name == "DelButton3") {
				m_iRemoveSlot = 2;
			}
			// Opens a confirm popup. OnRemovePopupUI fills its text when it opens, and
			// SlotRemoveYesNoPopup receives the answer.
			UIManager.Instance().OpenBuyPopup(EUserActionType.EUserActionType_EquipmentCancel, 0, SlotRemoveYesNoPopup, OnRemovePopupUI, null);
		}
		else if(gs.name == "EnhanceButton") {
			// If the normal enhance screen already exists, it is shown again instead of being
			// created. Otherwise it is created only when the user level has reached the upgrade
			// benefit's start level.
			EquipEnhanceNormalUI pEnhanceUI = (EquipEnhanceNormalUI)UIManager.Instance().GetUI("EquipEnhanceNormalUI");
			if(pEnhanceUI != null){
				pEnhanceUI.SetActive(true);
				pEnhanceUI.RestoreTexture();
				SetActive(false);
			}
			else {
				int iOpenLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_EquipmentUpgrade);
				if(JCNetworkManager.Instance.GetLV() >= iOpenLevel)
					UIManager.Instance().AddUI("EquipEnhanceNormalUI", OnEquipEnhanceNormalUI);
				else {
					string str = DataManager.Instance().GetGameText("ItemOpenUserLevel");
					string strPop = string.Empty;
					if(str != null)
						strPop = string.Format(str, iOpenLevel);
					UIManager.Instance().OpenPopup(null, UICallback_NotOpenBenefitPopup, strPop);
				}
			}
		}
        else if(gs.name == "TranscendenceButton") {
			// Same flow as EnhanceButton for the transcend screen, gated on the same benefit
			// level.
			EquipEnhanceTranscendUI pTranscendUI = (EquipEnhanceTranscendUI)UIManager.Instance().GetUI("EquipEnhanceTranscendUI");
			if(pTranscendUI != null){
				pTranscendUI.SetActive(true);
				pTranscendUI.Refresh();
				SetActive(false);
			}
			else {
				int iOpenLevel = DataManager.Instance().GetUserBenefitStartLevel(EUserBenefitType.EUserBenefitType_EquipmentUpgrade);
				if(JCNetworkManager.Instance.GetLV() >= iOpenLevel)
					UIManager.Instance().AddUI("EquipEnhanceTranscendUI", OnEquipEnhanceTranscendUI);
				else {
					string str = DataManager.Instance().GetGameText("ItemOpenUserLevel");
					string strPop = string.Empty;
					if(str != null)
						strPop = string.Format(str, iOpenLevel);
					UIManager.Instance().OpenPopup(null, UICallback_NotOpenBenefitPopup, strPop);
				}
			}
		}
	}
	public void UICallback_NotOpenBenefitPopup(UIBase pUi, int nSel) {
		SoundManager.Instance().PlayEffect("NOTOPEN_BENEFIT", false);
	}
	/// <summary>
	/// On confirm, sends the cancel request and blocks clicks until OnRemove runs. The slot is sent
	/// one-based, so DelButton2 sends 2. For an inventory item the id is sent with 0 as the first
	/// value. For an equipped item the character's TID and the part code are sent.
	/// </summary>
	public void SlotRemoveYesNoPopup(bool bOk) {
		if(bOk) {
			if(m_pEquipUnit == null) {
				m_bServerWait = true;
				JCNetworkManager.Instance.SendEquipmentCancelReq(OnRemove, 0, m_iItem, m_iRemoveSlot + 1);
			}
			else {
				m_bServerWait = true;
				JCNetworkManager.Instance.SendEquipmentCancelReq(OnRemove, m_pEquipUnit.m_TID, m_iEqupSlot, m_iRemoveSlot + 1);
			}
		}
	}
	/// <summary>
	/// Fills the popup's "EnchantLabel" with the stat and value of the slot about to be removed.
	/// For an equipped item the options come from m_Equipment[m_iEqupSlot - 1].
	/// </summary>
	public void OnRemovePopupUI(UIBase pUI, int iSel) {
		PopupUI pUiBase = (PopupUI)pUI;
		if(pUiBase == null) {
			return ;
		}
		DB_EQUIPMENT_OPTION_DATA[] pExpand = null;
		GameObject pOwner = pUiBase.GetParentUI();
		UISprite pPaySprite = null;
		UILabel pPriceLabel = null;
		if(m_bEquipedItem == false) {
			JCItemEquip pItem = JCNetworkManager.Instance.GetEquipItemInfo(m_iItem);
			if(pItem == null) {
				return ;
			}
			pExpand=pItem.m_ExpandOption;
		}
		else if(m_pEquipUnit != null && m_iEqupSlot < 4) {
			DB_EQUIPMENT_DATA pEquip = m_pEquipUnit.m_Equipment[m_iEqupSlot - 1];
			pExpand = pEquip.m_ExpandOption;
		}
		if(pExpand == null) {
			return ;
		}
		UILabel[] pLabel = pOwner.GetComponentsInChildren<UILabel>(true);
		for(int i=0; i<pLabel.Length; i++) {
			if(pLabel[i].name == "EnchantLabel") {
				pLabel[i].text = DataManager.Instance().GetStatString(pExpand[m_iRemoveSlot].m_Type) + " +" + pExpand[m_iRemoveSlot].m_Base;
				pLabel[i].gameObject.SetActive(true);
			}
			else if(pLabel[i].name == "PriceLabel") {
				pPriceLabel = pLabel[i];
			}
		}
		UISprite[] pSprite = pOwner.GetComponentsInChildren<UISprite>(true);
		for(int i=0; i<pSprite.Length; i++) {
			if(pSprite[i].name == "PaymentImg") {
				pPaySprite = pSprite[i];
			}
		}
	}
	/// <summary>
	/// Always clears the wait flag, even on error. Only a successful result redraws the slot labels
	/// and refreshes the character info screen.
	/// </summary>
	public void OnRemove(short sError) {
		m_bServerWait = false;
		if(sError != (int)JCNetworkErrorCode.eNetResult_OK)
			return;
			
		SetExpand();
		
		CharacterInfoUI pCharacterInfoUi = null;
		pCharacterInfoUi = UIManager.Instance().GetUI("CharacterInfoUI") as CharacterInfoUI;
		if(pCharacterInfoUi != null)
		{	
			pCharacterInfoUi.RefreshNowChInfo(true);
		}
	}
	
	/// <summary>
	/// Callback run once the normal enhance screen is created. It hands over the same item context
	/// and hides this screen.
	/// </summary>
	public void OnEquipEnhanceNormalUI(UIBase pUI, int iSel) {
		EquipEnhanceNormalUI pUIB = (EquipEnhanceNormalUI)pUI;
		pUIB.SetMainItem(m_iItem, m_bEquipedItem, m_pEquipUnit);
		SetActive(false);
	}
	/// <summary>
	/// Same as OnEquipEnhanceNormalUI for the transcend screen, with an extra Refresh after the
	/// item is set.
	/// </summary>
	public void OnEquipEnhanceTranscendUI(UIBase pUI, int iSel) {
		EquipEnhanceTranscendUI pUIB = (EquipEnhanceTranscendUI)pUI;
		if(pUIB != null)
		{
			pUIB.SetMainItem(m_iItem, m_bEquipedItem, m_pEquipUnit);
			pUIB.Refresh();
		}
		SetActive(false);
	}
	/// <summary>
	/// The equipped path passes the part code minus one as the equipment index. Row 1 opens enchant
	/// level 3.
	/// </summary>
	public void OnEnchantEquipedUI(UIBase pUI, int iSel) {
		((EnchantPopupUI)pUI).OpenEnchantUI(m_pEquipUnit, m_iEqupSlot - 1, iSel + SETTING_INDEX);
	}
	/// <summary>
	/// The inventory path passes no character and uses the item id instead.
	/// </summary>
	public void OnEnchantInvenUI(UIBase pUI, int iSel) {
		((EnchantPopupUI)pUI).OpenEnchantUI(null, m_iItem, iSel + SETTING_INDEX);
	}
	/// <summary>
	/// Clears the wait flag. On success it re-evaluates the material rows, because owned counts may
	/// have changed.
	/// </summary>
	public void OnEnchant(short sError) {
		m_bServerWait = false;
		if(sError != (int)JCNetworkErrorCode.eNetResult_OK)
			return;
		SetEnchantItem();
	}
}
