/*
 * Runs a screen for choosing upgrade materials for one equipped item. SetMainItem loads the item
 * and its earlier picks into ten slots. The drag panel lists owned materials whose upgrade type
 * matches the item. Taps, or press-and-hold, move one unit at a time between a panel cell and a
 * slot, and every change calls ProcEnchance to total the experience against the required gauge. OK
 * sends the packed slots to ForgeUI; Close restores the saved copy and starts a five-frame
 * countdown in Update that removes this UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class ForgeMaterialSelectUI : UIBase
{
	// 최대 합성 갯수.
	protected const int MAX_SACRIFICE_COUNT = 999;

	// 최대 합성 아이템 수..
	protected const int MAX_SACRIFICEITEM = 10;

	// 대상 아이템..
	protected int m_iItemTID;

	// 연동되는 장착 아이템 인포.
	protected JCItemEquip m_pEquipInfo;
	/// <summary>
	/// Table row looked up from m_pEquipInfo.m_TID in SetMainItem; it supplies the icon, rarity,
	/// upgrade type and max level used below.
	/// </summary>
	protected ItemEquipData m_pEquipData;

	// 메인액션 버튼..
	protected UIButton m_pMainItem;

	// 합성 액션 버튼..
	protected UIButton m_pButtonEnhance;

	// 합성을 위한 필요게이지.
	protected int m_iUpgradeGauge;

	// 기본 게이지 스프라이트.
	protected UISprite m_pSpriteDefaultGuage;
	/// <summary>
	/// Shown in place of the default bar once the experience fills the gauge.
	/// </summary>
	protected UISprite m_pSpriteNextGuage;

	// 강화 카운트 라벨..
	protected UILabel m_pEnchaneCountLabel;

	// 슬롯 아이템 설명 라벨..
	protected UILabel m_pSlotItemLabel;



	// 희생 아이템 버튼 리스트..
	public UIButton[] m_pSacrificeItems = new UIButton[MAX_SACRIFICEITEM];
	// 합성 리스트.
	protected int[] m_iSacrificeItemsID = new int[MAX_SACRIFICEITEM];
	// 합성 리스트..
	protected int[] m_iSacrificeNumber = new int[MAX_SACRIFICEITEM];

	/// <summary>
	/// Saved copies written by SetMainItem and the OK button and read back by the close button, so
	/// closing drops edits made since the last save.
	/// </summary>
	protected int[] m_iSaveSacrificeItemsID = new int[MAX_SACRIFICEITEM];
	protected int[] m_iSaveSacrificeNumber = new int[MAX_SACRIFICEITEM];

	// 드래그 패널.
	protected ListPanelEquipEnhance m_pSacrificeDragPanel;
	protected bool m_bDragPanelScrollMode = false;
	protected float m_bSaveDragPanelPosY = 0f;
	protected float m_bSaveDragClipPosY = 0f;

	/// <summary>
	/// Effect placed over the slot that a tap has just filled.
	/// </summary>
	private UI2DEffect m_pEffectSourceSlot = null;
	private UI2DEffect[] m_pEffectSourceAbsorb = new UI2DEffect[MAX_SACRIFICEITEM];

	/// <summary>
	/// Screen position where the current press began; Update cancels the hold when the pointer
	/// moves more than 16 pixels from it and sets both to -10000 on release.
	/// </summary>
	private float m_fPressX = -10000.0f;
	private float m_fPressY = 10000.0f;

	/// <summary>
	/// Time.time when a hold started or last repeated; Update compares it against 0.5 s to start
	/// repeating and 0.1 s between repeats.
	/// </summary>
	private float m_fTimerAdd;
	private float m_fTimerRemove;
	/// <summary>
	/// A press mode becomes the matching auto mode after 0.5 s of holding; auto modes repeat until
	/// release or movement.
	/// </summary>
	private bool m_bPressAddMode = false;
	private bool m_bPressRemoveMode = false;
	private bool m_bAutoAddMode = false;
	private bool m_bAutoRemoveMode = false;
	/// <summary>
	/// Slot drained by a held remove, plus the panel line and column holding the same material,
	/// whose use count goes down alongside it.
	/// </summary>
	private int m_iRemoveSlot;
	private int m_iRemoveSelLine;
	private int m_iRemoveSelIndex;
	/// <summary>
	/// Panel cell that a held add keeps drawing from.
	/// </summary>
	private int m_iAddSelLine;
	private int m_iAddSelIndex;
	/// <summary>
	/// Set by ProcEnchance when the experience reaches the gauge; while set, adding is refused.
	/// </summary>
	private bool m_bEquipMaxLevel = false;
	
	/// <summary>
	/// Listed materials in display order, indexed by line*6+column; m_pUpSacrificeList holds their
	/// table rows at the same indices.
	/// </summary>
	protected List<JCItemMaterial> m_pSacrificeList = new List<JCItemMaterial>();
	protected List<ItemUpgradeRequirementData> m_pUpSacrificeList = new List<ItemUpgradeRequirementData>();
	/// <summary>
	/// Sort key passed to SortMaterial.Sort (OnActivate sets 2, 3 or 5); m_Order flips with
	/// SortButton and is passed negated.
	/// </summary>
	private int m_SortType = 2;
	private bool m_Order = true;
	/// <summary>
	/// Frames left before this UI removes itself; while nonzero, CloseUI and OnClick do nothing.
	/// </summary>
	private int m_iCloseCount = 0;
	/// <summary>
	/// Units moved in the current hold; each repeat moves m_TransNum/10+1 units. The first ten
	/// repeats move 1 each, then at 10 moved a repeat moves 2, and at 20 it moves 3.
	/// </summary>
	private int m_TransNum = 0;

	/// <summary>
	/// Show the sort direction; m_Order true shows the low sprite.
	/// </summary>
	private UISprite m_HighSelSprite;
	private UISprite m_LowSelSprite;

	/// <summary>
	/// Only arms a hold: the first unit is moved by OnClick. A filled slot records the panel cell
	/// with the same material and starts the remove timer; a panel cell starts the add timer only
	/// if GetEmptySacrificeSlot finds a slot. Zeroing m_TransNum restarts the repeat speed-up.
	/// </summary>
	public override void OnPress(GameObject gs)
	{
		m_TransNum = 0;
		for( int i = 0; i < MAX_SACRIFICEITEM; ++i )
		{
			if(m_pSacrificeItems[i].gameObject == gs)
			{
				if(m_iSacrificeItemsID[i] > 0)
				{
					bool bFind = false;
					// Scans every panel cell for the slot's material id so a held remove can
					// return units to that cell.
					for(int r = 0; r < m_pSacrificeDragPanel.GetPanelCount(); ++r)
					{
						for(int c = 0; c < m_pSacrificeDragPanel.GetCol(); ++c)
						{
							if(m_pSacrificeDragPanel.GetItemTID(r, c) == m_iSacrificeItemsID[i])
							{
								m_iRemoveSelLine = r;
								m_iRemoveSelIndex = c;
								bFind = true;
								break;
							}
						}
						if(bFind == true)
							break;
					}
				}
				// Only the first OnPress of a hold records time and position, so repeated calls
				// don't restart the 0.5 s wait.
				if(m_bPressRemoveMode == false)
				{
					m_bPressRemoveMode = true;
					m_fTimerRemove = Time.time;
					m_iRemoveSlot = i;
					m_fPressX = Input.mousePosition.x;
					m_fPressY = Input.mousePosition.y;
				}
				// Slot presses return before base.OnPress; panel presses fall through to it.
				return;
			}
		}

		int iLine = 0;
		int iIndex = 0;

		if(m_pSacrificeDragPanel.GetButtonByGO(gs, out iLine, out iIndex))
		{
			int iSel = iLine*6 + iIndex;
			int iSlot = GetEmptySacrificeSlot(m_pSacrificeList[iSel]);
			if(iSlot >= 0)
			{
				if(m_bPressAddMode == false)
				{
					m_bPressAddMode = true;
					m_fTimerAdd = Time.time;
					m_iAddSelLine = iLine;
					m_iAddSelIndex = iIndex;
					m_fPressX = Input.mousePosition.x;
					m_fPressY = Input.mousePosition.y;
					m_pSacrificeDragPanel.SetSelectSlot(iSel);
				}
			}
		}
		base.OnPress(gs);
	}

	//-----------------------------------------------------
	public void DeactiveUI()
	{
		ForgeUI pForgeUI = UIManager.Instance().GetUI("ForgeUI") as ForgeUI;
		if(pForgeUI != null)
		{
			pForgeUI.SetActive(true);
		}

		SetActive(false);		
	}

	//-----------------------------------------------
	public override void Create()
	{
		// Binds child widgets by name under m_pParent and sets their starting state; later methods
		// use these fields, so Create runs before them.
		base.Create();

		UILabel[] labels = m_pParent.GetComponentsInChildren<UILabel>();
		
		for( int i = 0; i < labels.Length; i++ )
		{
			if(labels[i].name == "EnhanceCountLabel")
			{
				m_pEnchaneCountLabel = labels[i];
				// Slot-count text until ProcEnchance rewrites the label as experience/gauge.
				m_pEnchaneCountLabel.text = "0/" + MAX_SACRIFICEITEM + " (0%)";
			}
			else if(labels[i].name == "SlotItemLabel")
			{
				m_pSlotItemLabel = labels[i];
			}
		}

		UISprite[] sprites = m_pParent.GetComponentsInChildren<UISprite>();

		for( int i = 0; i < sprites.Length; i++ )
		{
			if(sprites[i].name == "EnhanceBar1")
			{
				m_pSpriteDefaultGuage = sprites[i];
				SetActive( m_pSpriteDefaultGuage , true );
			}
			else if(sprites[i].name == "EnhanceBar2")
			{
				// EnhanceBar2 is hidden and not kept.
				sprites[i].gameObject.SetActive(false);
			}
			else if(sprites[i].name == "EnhanceBar3")
			{
				m_pSpriteNextGuage = sprites[i];
				SetActive( m_pSpriteNextGuage , false ) ;
			}
			else if(sprites[i].name == "HighSelSprite")
			{
				m_HighSelSprite = sprites[i];
			}
			else if(sprites[i].name == "LowSelSprite")
			{
				m_LowSelSprite = sprites[i];
			}
		}

		UIButton[] buttons = m_pParent.GetComponentsInChildren<UIButton>();
		for( int i = 0; i < buttons.Length; i++ )
		{
			for( int s = 0; s < MAX_SACRIFICEITEM; s++ )
			{
				// Buttons SlotItem1 to SlotItem10 fill slots 0 to 9.
				if("SlotItem" + (s+1) == buttons[i].name)
				{
					m_pSacrificeItems[s] = buttons[i];
				}
			}

			if(buttons[i].name == "SlotIcon")
				m_pMainItem = buttons[i];

			if(buttons[i].name == "MaterialOkButton")
			{
				m_pButtonEnhance = buttons[i];
				// OK starts disabled; ProcEnchance enables it only when the gauge is full.
				SetEnabled(m_pButtonEnhance, false, true);
			}
		}

		if(m_Order == true)
		{
			SetActive(m_HighSelSprite, false);
			SetActive(m_LowSelSprite, true);
		}
		else
		{
			SetActive(m_HighSelSprite, true);
			SetActive(m_LowSelSprite, false);
		}
	}

	//---------------------------------------
	public override bool CloseUI()
	{
		// A second call while the countdown runs returns true and does nothing. Setting the
		// counter to 5 makes Update remove this UI five frames later; ForgeUI is shown at once.
		if(m_iCloseCount > 0)
			return true;
		
		m_iCloseCount = 5;

		ForgeUI pForgeUI = UIManager.Instance().GetUI("ForgeUI") as ForgeUI;
		if(pForgeUI != null)
		{
			pForgeUI.SetActive(true);
		}

		return true;
	}

	//---------------------------------------
	public override void SetActive(bool bActive)
	{
		// On activation, redraws slots whose id has table data, rebuilds the panel and redraws the
		// main slot. Slots with no table data keep their previous look.
		base.SetActive(bActive);

		if(bActive)
		{
			for(int i=0; i<MAX_SACRIFICEITEM; ++i)
			{
				ItemUpgradeRequirementData pItemUpRequireData = DataManager.Instance().GetItemUpgradeRequirementData(m_iSacrificeItemsID[i]);
				if (pItemUpRequireData == null)
					continue;

				RefreshButton(m_pSacrificeItems[i], null, pItemUpRequireData, m_iSacrificeNumber[i]);
			}
			RefreshSacrificeDragPanel(true);

			// 메인슬롯
			RefreshButton(m_pMainItem, m_pEquipData, null, 0);
		}
	}

	//-----------------------------------------------
	public override void OnClick(GameObject gs)
	{
		// Clicks are ignored during the close countdown. Close restores saved picks, OK saves and
		// hands them to ForgeUI, SortButton flips the order, and any other object is treated as a
		// slot or panel tap.
		if(gs == null)
			return;

		if(m_iCloseCount > 0)
			return;

		if(gs.name == "CloseButton")
		{
			for(int i = 0; i < MAX_SACRIFICEITEM; ++i)
			{
				m_iSacrificeItemsID[i] = m_iSaveSacrificeItemsID[i];
				m_iSacrificeNumber[i] = m_iSaveSacrificeNumber[i];
			}
			ForgeUI pForgeUI = (ForgeUI)UIManager.Instance().GetUI("ForgeUI");
			CloseUI();
		}
		else if(gs.name == "MaterialOkButton")
		{
			for(int i = 0; i < MAX_SACRIFICEITEM; ++i)
			{
				m_iSaveSacrificeItemsID[i] = m_iSacrificeItemsID[i];
				m_iSaveSacrificeNumber[i] = m_iSacrificeNumber[i];
			}

			// Packs non-empty slots to the front: ids in slots 0 and 3 become entries 0 and 1, and
			// the rest stay 0.
			int[] iSacID = new int[MAX_SACRIFICEITEM];
			int[] iSacNum = new int[MAX_SACRIFICEITEM];
			int t = 0;
			for(int i=0; i<m_iSacrificeItemsID.Length; ++i)
			{
				if(m_iSacrificeItemsID[i] > 0)
				{
					iSacID[t] = m_iSacrificeItemsID[i];
					iSacNum[t] = m_iSacrificeNumber[i];
					t++;
				}
			}

			ForgeUI pForgeUI = (ForgeUI)UIManager.Instance().GetUI("ForgeUI");
			if(pForgeUI != null)
			{
				pForgeUI.SelectMaterialComplete(iSacID, iSacNum);
			}

			DeactiveUI();
		}
		else if(gs.name == "SortButton")
		{
			m_Order = !m_Order;

			if(m_Order == true)
			{
				SetActive(m_HighSelSprite, false);
				SetActive(m_LowSelSprite, true);
			}
			else
			{
				SetActive(m_HighSelSprite, true);
				SetActive(m_LowSelSprite, false);
			}
			Sort();
		}
		else
		{
			// During an auto remove the repeat does the removing, so slot taps are skipped.
			if(m_bAutoRemoveMode == false)
			{
				for(int i = 0; i < MAX_SACRIFICEITEM; ++i)
				{
					if(m_pSacrificeItems[i].gameObject == gs)
					{
						if(m_iSacrificeItemsID[i] > 0)
						{
							bool bFind = false;
							for(int r = 0; r < m_pSacrificeDragPanel.GetPanelCount(); ++r)
							{
								for(int c = 0; c < m_pSacrificeDragPanel.GetCol(); ++c)
								{
									if(m_pSacrificeDragPanel.GetItemTID(r, c) == m_iSacrificeItemsID[i])
									{
										// Returns one unit to the panel cell before
										// RemoveSacrifice takes one from the slot, so both counts
										// stay equal.
										m_pSacrificeDragPanel.UnuseItem(r, c);
										m_iRemoveSelLine = r;
										m_iRemoveSelIndex = c;
										bFind = true;
										break;
									}
								}
								if(bFind == true)
									break;
							}
						}
						m_iRemoveSlot = i;
						m_fPressX = Input.mousePosition.x;
						m_fPressY = Input.mousePosition.y;
						RemoveSacrifice(i);
						return;
					}
				}
			}

			int iLine = 0;
			int iIndex = 0;

			if(m_bAutoAddMode == false && m_pSacrificeDragPanel.GetButtonByGO(gs, out iLine, out iIndex))
			{
				if(m_bEquipMaxLevel)
				{
					return;
				}

				int iSel = iLine*6 + iIndex;
				// AddSacrifice gives the slot used, or -1 when the slot holds every owned unit, is
				// at the cap, or all slots are taken.
				int iSlot = AddSacrifice(m_pSacrificeList[iSel]);

				if(iSlot >= 0)
				{
					m_iAddSelLine = iLine;
					m_iAddSelIndex = iIndex;
					m_fPressX = Input.mousePosition.x;
					m_fPressY = Input.mousePosition.y;

					m_pEffectSourceSlot = UIManager.Instance().Create2DEffect("FxSourceSlotIn", false);
					if(m_pEffectSourceSlot != null)
					{
						UIManager.Instance().SetUI2DEffectPos(m_pEffectSourceSlot, m_pSacrificeItems[iSlot].transform.position);
					}
					SoundManager.Instance().PlayEffect("addeenhance");
					m_pSacrificeDragPanel.SetSelectSlot(iSel);
					// Marks one unit used in the cell to match the unit just slotted.
					m_pSacrificeDragPanel.UseItem(iLine, iIndex, 1);
				}
			}
		}
	}

	//-----------------------------------------------------
	public void SetMainItem(JCItemEquip EquipInfo, int[] iMaterialTID, int[] iMaterialNumber, int iRequiredGuage)
	{
		// Must run before the screen is used, since ProcEnchance and the panel read m_pEquipInfo
		// and m_pEquipData. On a null item or missing table row it returns early and leaves
		// earlier state. Both arrays are read for ten entries.
		m_pEquipInfo = EquipInfo;
		if(m_pEquipInfo == null)
			return;

		m_pEquipData = DataManager.Instance().GetItemEquipData(m_pEquipInfo.m_TID);
		if(m_pEquipData == null)
			return;

		m_iItemTID = m_pEquipData.iID;

		ForgeBase pForgeUpgradeInfo = DataManager.Instance().GetEquipForgeUpgradeInfo(m_pEquipData);
		if(pForgeUpgradeInfo != null)
		{
			// The gauge changes only when forge upgrade info exists; otherwise the previous value
			// stays.
			m_iUpgradeGauge = iRequiredGuage;
		}

		// Fills the live and saved arrays, so closing later returns to exactly these picks.
		for(int i = 0; i < MAX_SACRIFICEITEM; ++i)
		{
			m_iSacrificeItemsID[i] = iMaterialTID[i];
			m_iSacrificeNumber[i] = iMaterialNumber[i];
			m_iSaveSacrificeItemsID[i] = m_iSacrificeItemsID[i];
			m_iSaveSacrificeNumber[i] = m_iSacrificeNumber[i];
		}

		if(m_pEnchaneCountLabel != null)
		{
			m_pEnchaneCountLabel.text = "0/" + MAX_SACRIFICEITEM + " (0%)";
		}
		
		if(m_pSlotItemLabel != null)
		{
			m_pSlotItemLabel.text = m_pEquipData.GetItemColorName() + " [1FFFFC]+" + m_pEquipInfo.m_Level;
		}

		for(int i=0; i<MAX_SACRIFICEITEM; ++i)
		{
			ItemUpgradeRequirementData pItemUpRequireData = DataManager.Instance().GetItemUpgradeRequirementData(m_iSacrificeItemsID[i]);
			RefreshButton(m_pSacrificeItems[i], null, pItemUpRequireData, m_iSacrificeNumber[i]);
		}
		RefreshButton(m_pMainItem, m_pEquipData, null, 0);
		// Runs before the panel refresh so the label, bar, OK state and max flag match the loaded
		// picks.
		ProcEnchance();
		RefreshSacrificeDragPanel(true);
	}

	//-----------------------------------------------------
	public void RefreshSacrificeDragPanel(bool bRefreshCount = false)
	{
		// Builds the panel with six columns on first use; every call then rebuilds its contents
		// through Sort.
		if(m_pSacrificeDragPanel == null)
		{
			m_pSacrificeDragPanel = new ListPanelEquipEnhance();
			m_pSacrificeDragPanel.Create(m_pParent);
			m_pSacrificeDragPanel.SettingIconCnt(6, "ItemCard");	// 6은 아래 SettingButtonInfo에서 버튼의 갯수와 같아야 한다.
			m_pSacrificeDragPanel.SettingButtonCnt(6);
			m_pSacrificeDragPanel.SettingButtonInfo(0, "ItemButton1");
			m_pSacrificeDragPanel.SettingButtonInfo(1, "ItemButton2");
			m_pSacrificeDragPanel.SettingButtonInfo(2, "ItemButton3");
			m_pSacrificeDragPanel.SettingButtonInfo(3, "ItemButton4");
			m_pSacrificeDragPanel.SettingButtonInfo(4, "ItemButton5");
			m_pSacrificeDragPanel.SettingButtonInfo(5, "ItemButton6");
		}

		Sort();

		// Passing true includes inactive labels.
		UILabel[] labels = m_pParent.GetComponentsInChildren<UILabel>(true);
		
		for( int i = 0; i < labels.Length; i++ )
		{
			if(labels[i].name == "SlotItemLabel")
			{
				labels[i].text = m_pEquipData.GetItemColorName() + " [1FFFFC]+" + m_pEquipInfo.m_Level;
			}
		}
	}

	//-----------------------------------------------
	public override bool Update()
	{

		// Release ends all holds; moving more than 16 pixels from the press point also ends them.
		if(Input.GetMouseButtonUp(0))
		{
			m_fPressX = -10000;
			m_fPressY = -10000;
			m_bPressRemoveMode = false;
			m_bAutoRemoveMode = false;
			m_bPressAddMode = false;
			m_bAutoAddMode = false;
		}
		else if(m_fPressX >= 0 && m_fPressY >= 0 && 
			System.Math.Abs(Input.mousePosition.x - m_fPressX) > 16 || 
			System.Math.Abs(Input.mousePosition.y - m_fPressY) > 16)
		{
			m_fPressX = -10000;
			m_fPressY = -10000;
			m_bPressRemoveMode = false;
			m_bAutoRemoveMode = false;
			m_bPressAddMode = false;
			m_bAutoAddMode = false;
		}


		// After 0.5 s of holding, the press turns into a repeat every 0.1 s.
		if(m_bPressRemoveMode && Time.time - m_fTimerRemove > 0.5f)
		{
			m_bPressRemoveMode = false;
			m_bAutoRemoveMode = true;
			m_fTimerRemove = Time.time;
		}
		if(m_bAutoRemoveMode && Time.time - m_fTimerRemove > 0.1f)
		{
			m_fTimerRemove = Time.time;
			int trans = m_TransNum/MAX_SACRIFICEITEM + 1;
			for(int i=0; i<trans; ++i)
			{
				// Stops when the slot is empty; RemoveSacrifice clears the id at zero.
				if(m_iSacrificeNumber[m_iRemoveSlot] <= 0)
					break;
				RemoveSacrifice(m_iRemoveSlot);
				m_pSacrificeDragPanel.UnuseItem(m_iRemoveSelLine, m_iRemoveSelIndex);
			}
			m_TransNum += trans;
		}

		if(m_bPressAddMode && Time.time - m_fTimerAdd > 0.5f)
		{
			m_bPressAddMode = false;
			m_bAutoAddMode = true;
			m_fTimerAdd = Time.time;
		}
		if(m_bAutoAddMode && Time.time - m_fTimerAdd > 0.1f)
		{
			int trans = m_TransNum/MAX_SACRIFICEITEM + 1;
			for(int i=0; i<trans; ++i)
			{
				// Stops once the gauge is full; returning here skips the rest of this frame's
				// Update, including the close countdown and base.Update.
				if(m_bEquipMaxLevel)
				{
					m_bPressAddMode = false;
					m_bAutoAddMode = false;					
					return true;
				}

				m_fTimerAdd = Time.time;
				int iSel = m_iAddSelLine*6 + m_iAddSelIndex;
				int iSlot = AddSacrifice(m_pSacrificeList[iSel]);
				
				if(iSlot >= 0)
				{
					m_pSacrificeDragPanel.UseItem(m_iAddSelLine, m_iAddSelIndex, 1);
					if(i==0)
					SoundManager.Instance().PlayEffect("addeenhance");
				}
			}
			m_TransNum += trans;
		}

		if(m_pSacrificeDragPanel != null)
		{
			m_pSacrificeDragPanel.Update(this, false);
		}

		if(m_pSpriteDefaultGuage != null)
		{
			m_pSpriteDefaultGuage.gameObject.GetComponent<UIProgress>();
		}

		// On the last frame of the countdown, removes this UI, clears piece textures, unloads
		// unused assets and returns false instead of true.
		if(m_iCloseCount > 0)
		{
			m_iCloseCount--;
			if(m_iCloseCount == 0)
			{
				UIManager.Instance().RemoveUI("ForgeMaterialSelectUI");
				UIManager.Instance().ClearPieceTexture();
				Resources.UnloadUnusedAssets();
				
				return false;
			}	
		}

		base.Update();

		return true;
	}

	//-----------------------------------------------
	public void RefreshButton(UIButton pButton, ItemEquipData pEquipData, ItemUpgradeRequirementData pUpData, int iNumber)
	{
		// Draws a slot button. Equip data gives the equip icon and rarity frame; upgrade data
		// gives the material icon and grade frame. With no equip data and a zero count, the icon
		// is hidden and the default frame is shown. The quantity label shows only for counts above
		// zero.
		if(pButton == null)
			return;

		int i = 0;
		UITexture[] textures = pButton.GetComponentsInChildren<UITexture>(true);
		UITextureInfo pTexInfo = null;

		for( i = 0; i < textures.Length; i++ )
		{
			if(textures[i].name == "ItemCard")
			{
				// When both data are null and the count is above zero, the icon and frame keep
				// what they had and only the quantity changes; RemoveSacrifice relies on this.
				if(pEquipData == null && iNumber == 0)
				{
					textures[i].gameObject.SetActive(false);
				}
				else
				{
					if(pEquipData != null)
					{
						// The icon id is padded to four digits, so id 7 loads "equip/icon_0007".
						pTexInfo = UIManager.Instance().GetUITex("equip/icon_" + string.Format("{0:0000}", pEquipData.iIconID));
						if(pTexInfo != null)
						{
							textures[i].gameObject.SetActive(true);
							textures[i].SetCustomTexture(pTexInfo);
						}
						
						UISprite[] sprites = pButton.gameObject.GetComponentsInChildren<UISprite>(true);
						for( int s = 0; s < sprites.Length; s++ )
						{
							if(sprites[s].name == "BoxSprite")
							{
								sprites[s].spriteName = "EquipIcon" + DataManager.Instance().GetGradeIconIndex(pEquipData.iRare);
							}
						}
					}
					else if(pUpData != null)
					{
						pTexInfo = UIManager.Instance().GetUITex("item/icon_" + string.Format("{0:0000}", pUpData.iIconID));
						if(pTexInfo != null)
						{
							textures[i].gameObject.SetActive(true);
							textures[i].SetCustomTexture(pTexInfo);
						}
					}
				}
			}
		}

		UISprite[] sprites1 = pButton.GetComponentsInChildren<UISprite>(true);
		for( i = 0; i < sprites1.Length; i++ )
		{
			if(sprites1[i].name == "BoxSprite")
			{
				if(pEquipData == null && iNumber == 0)
				{
					sprites1[i].spriteName = "SourceIcon1";
				}
				else
				{
					// In this frame pass upgrade data is checked first, while the icon pass checks
					// equip data first.
					if(pUpData != null)
					{
						sprites1[i].spriteName = "SourceIcon" + DataManager.Instance().GetGradeIconIndex(pUpData.iGrade);
					}
					else if(pEquipData != null)
					{
						sprites1[i].spriteName = "EquipIcon" + DataManager.Instance().GetGradeIconIndex(pEquipData.iRare);
					}
				}
			}
		}

		UILabel[] labels = pButton.GetComponentsInChildren<UILabel>(true);
		for( i = 0; i < labels.Length; i++ )
		{
			if(labels[i].name == "QuantityLabel")
			{
				labels[i].text = iNumber.ToString();
				if(iNumber > 0)
				{
					labels[i].gameObject.SetActive(true);
				}
				else
				{
					labels[i].gameObject.SetActive(false);
				}
			}
		}
	}

	//---------------------------------------
	public int GetEmptySacrificeSlot(JCItemMaterial pMat)
	{
		// Finds a slot without changing anything: the slot already holding this material, else the
		// first empty slot, else -1. Unlike AddSacrifice, it still returns the matching slot when
		// that slot holds every owned unit.
		int iEmpty = -1;
		
		if(pMat == null)
			return iEmpty;
		
		ItemUpgradeRequirementData pData = DataManager.Instance().GetItemUpgradeRequirementData(pMat.m_TID);
		
		if(pData == null)
			return iEmpty;
		
		for(int k = 0; k < MAX_SACRIFICEITEM; ++k)
		{
			if(m_iSacrificeItemsID[k] == pMat.m_TID)
			{
				if(m_iSacrificeNumber[k] < pMat.m_Count)
				{
					if(m_iSacrificeNumber[k] >= MAX_SACRIFICE_COUNT)
						return -1;
				}
				return k;
			}
		}
		
		for(int k = 0; k < MAX_SACRIFICEITEM; ++k)
		{
			if(m_iSacrificeItemsID[k] == 0)
			{
				iEmpty = k;
				break;
			}
		}
		
		return iEmpty;
	}

	//---------------------------------------
	public int AddSacrifice(JCItemMaterial pMat)
	{
		// Uses the first slot already holding this material, else puts one unit in the first empty
		// slot. On success it redraws the slot and reruns ProcEnchance.
		int iEmpty = -1;

		if(pMat == null)
			return iEmpty;

		ItemUpgradeRequirementData pData = DataManager.Instance().GetItemUpgradeRequirementData(pMat.m_TID);

		if(pData == null)
			return iEmpty;

		for(int i = 0; i < MAX_SACRIFICEITEM; ++i)
		{
			if(m_iSacrificeItemsID[i] == pMat.m_TID)
			{
				// Adds no more than the player owns (m_Count) and no more than MAX_SACRIFICE_COUNT
				// per slot. When the inventory limit is reached, it returns -1 without
				// adding anything.
				if(m_iSacrificeNumber[i] < pMat.m_Count)
				{
					if(m_iSacrificeNumber[i] >= MAX_SACRIFICE_COUNT)
						return -1;
					
					m_iSacrificeNumber[i]++;
					RefreshButton(m_pSacrificeItems[i], null, pData, m_iSacrificeNumber[i]);
				}
				else
					return -1;
				ProcEnchance();
				return i;
			}
		}

		for(int i = 0; i < MAX_SACRIFICEITEM; ++i)
		{
			if(m_iSacrificeItemsID[i] == 0)
			{
				m_iSacrificeItemsID[i] = pMat.m_TID;
				m_iSacrificeNumber[i] = 1;
				RefreshButton(m_pSacrificeItems[i], null, pData, m_iSacrificeNumber[i]);
				iEmpty = i;
				break;
			}
		}

		if(iEmpty != -1)
		{
			ProcEnchance();
		}

		return iEmpty;
	}

	//-----------------------------------------------
	public void RemoveSacrifice(int iSlot)
	{
		// Takes one unit from the slot and clears its id at zero. Callers pass a slot from 0 to 9.
		if(iSlot >= MAX_SACRIFICEITEM && iSlot < 0)
			return;

		m_iSacrificeNumber[iSlot]--;
		if(m_iSacrificeNumber[iSlot] <= 0)
		{
			m_iSacrificeNumber[iSlot] = 0;
			m_iSacrificeItemsID[iSlot] = 0;
		}

		RefreshButton(m_pSacrificeItems[iSlot], null, null, m_iSacrificeNumber[iSlot]);
		ProcEnchance();
	}

	//-----------------------------------------------
	public void ClearSacrifice(int iSlot)
	{
		// Empties the slot whatever its count, and leaves the panel use counts alone.
		if(iSlot >= MAX_SACRIFICEITEM && iSlot < 0)
			return;
		
		m_iSacrificeNumber[iSlot] = 0;
		m_iSacrificeItemsID[iSlot] = 0;
		RefreshButton(m_pSacrificeItems[iSlot], null, null, m_iSacrificeNumber[iSlot]);
		ProcEnchance();
	}

	//-----------------------------------------------------
	public void ProcEnchance()
	{
		// Experience is the sum of iEXP times the count over slots with table data: 3 units worth
		// 50 plus 2 worth 100 give 350. With a gauge of 1000 that shows "350/1000 (35%)" and a bar
		// of 0.35.
		JCEquipmentLevelData pLevelData = DataManager.Instance().GetEquipmentLevelData(m_pEquipInfo.m_Level);
		int iCoin = 0;
		int iExp = 0;
		int iNumber = 0;

		for(int i = 0; i < MAX_SACRIFICEITEM; ++i)
		{
			if(m_iSacrificeItemsID[i] != 0)
			{
				ItemUpgradeRequirementData pSacrifice = DataManager.Instance().GetItemUpgradeRequirementData(m_iSacrificeItemsID[i]);
				if(pSacrifice != null)
				{
					iExp += pSacrifice.iEXP * m_iSacrificeNumber[i];
					iNumber++;
				}
			}
		}

		JCEquipmentLevelData pBeforeData = DataManager.Instance().GetEquipmentLevelData(m_pEquipInfo.m_Level - 1);
		if(pBeforeData == null)
		{
			pBeforeData = new JCEquipmentLevelData(m_pEquipInfo.m_Level - 1);
		}

		JCEquipmentLevelData pNextData = DataManager.Instance().GetEquipmentLevelData(m_pEquipInfo.m_Level);
		if(pNextData == null)
		{
			pNextData = new JCEquipmentLevelData(m_pEquipInfo.m_Level);
		}

		m_bEquipMaxLevel = false;
		JCEquipmentLevelData pMaxLevelData = DataManager.Instance().GetEquipmentLevelData(m_pEquipData.iUpgradeMaxLevel);
		// Experience above the required gauge is capped to the gauge. Reaching it sets the
		// max flag, which turns on the OK button and blocks further adding.
		if(pMaxLevelData != null && iExp >= m_iUpgradeGauge)
		{
			iExp = m_iUpgradeGauge;
			m_bEquipMaxLevel = true;
		}

		SetEnabled(m_pButtonEnhance, m_bEquipMaxLevel, true);

		UILabel[] labels = m_pParent.GetComponentsInChildren<UILabel>(true);
		
		for( int i = 0; i < labels.Length; i++ )
		{
			if(labels[i].name == "EnhanceCountLabel") 
			{
				// Integer division truncates, so 333/1000 shows 33%.
				int percent = (iExp * 100) / m_iUpgradeGauge;
				labels[i].text = iExp + "/" + m_iUpgradeGauge + " (" + percent + "%)"; 
			}
			else if(labels[i].name == "EnhanceLabel") 
			{
				if(iExp > 0)
				{
					labels[i].text = "+" + iExp.ToString();
				}
				else
				if(iExp == 0)
				{
					labels[i].text = "0";
				}
				else
				{
					labels[i].text = string.Empty;
				}
			}
		}

		// Below the gauge the default bar shows the fraction; at the gauge the other bar is shown
		// full.
		float fProgressBar = (float)iExp / (float)m_iUpgradeGauge;
		if(iExp < m_iUpgradeGauge)
		{
			m_pSpriteDefaultGuage.gameObject.SetActive(true);
			m_pSpriteNextGuage.gameObject.SetActive(false);

			SetProgress(false, m_pSpriteDefaultGuage, fProgressBar, false, 0.02f);
		}
		else
		{
			m_pSpriteDefaultGuage.gameObject.SetActive(false);
			m_pSpriteNextGuage.gameObject.SetActive(true);
			
			SetProgress(false, m_pSpriteNextGuage, 100f, false, 0.02f);
		}
	}
	//-----------------------------------------------
	private void Sort()
	{
		// Rebuilds the list from the network material dictionary, keeping materials with table
		// data, positive experience and the item's upgrade type. It then sorts them, refills the
		// panel icons, replays each slot's count as UseItem calls and restores the selection by
		// material id, since positions may change.
		int iSelIndex = m_pSacrificeDragPanel.GetSelectSlot();
		int iSelTID = 0;
		// Remembers the selected material's id before the list is cleared.
		if(iSelIndex >= 0 && iSelIndex < m_pSacrificeList.Count && m_pSacrificeList[iSelIndex] != null)
		{
			iSelTID = m_pSacrificeList[iSelIndex].m_TID;
		}
		
		Dictionary<int, JCItemMaterial> dic = JCNetworkManager.Instance.GetItemMaterialDic();
		m_pSacrificeList.Clear();
		m_pUpSacrificeList.Clear();
		
		foreach(JCItemMaterial item in dic.Values)
		{
			ItemUpgradeRequirementData pData = DataManager.Instance().GetItemUpgradeRequirementData(item.m_TID);
			
			if(pData != null && pData.iEXP > 0 && m_pEquipData.iUpgradeType == pData.iUpgradeType)
			{
				m_pSacrificeList.Add(item);
			}
		}
		m_pSacrificeList = SortMaterial.Sort(m_pSacrificeList, m_SortType, !m_Order);
		
		
		for(int i=0; i<m_pSacrificeList.Count; ++i)
		{
			m_pUpSacrificeList.Add(DataManager.Instance().GetItemUpgradeRequirementData(m_pSacrificeList[i].m_TID));
		}
		
		int iCount = m_pSacrificeList.Count;
		int iPanelCount = iCount/6;
		if(((int)iCount)%6 > 0)
			++iPanelCount;
		
		// Sizes the panel to the new list.
		m_pSacrificeDragPanel.ResetUICount(m_pSacrificeList.Count, false);
		
		for(int r = 0; r < m_pSacrificeDragPanel.GetPanelCount(); ++r)
		{
			for(int c = 0; c < m_pSacrificeDragPanel.GetCol(); ++c)
			{
				int iIndex = r*m_pSacrificeDragPanel.GetCol() + c;
				JCItemMaterial pMat = null;
				ItemUpgradeRequirementData pUpData = null;
				
				// Cells past the end of the list get no icon.
				if(iIndex < iCount)
				{
					pMat = m_pSacrificeList[iIndex];
					pUpData = m_pUpSacrificeList[iIndex];
				}
				
				if(pUpData != null && pMat != null)
				{
					m_pSacrificeDragPanel.SetIcon(r, c, pUpData.iID, 0, 0, DataManager.Instance().GetGradeIconIndex(pUpData.iGrade), pMat.m_Count, true);
					
					for(int k = 0; k < MAX_SACRIFICEITEM; ++k)
					{
						if(m_iSacrificeItemsID[k] == pMat.m_TID)
						{
							break;
						}
					}
				}
			}
		}
		
		for(int m = 0; m < m_iSacrificeItemsID.Length; ++m)
		{
			for(int n = 0; n < m_pSacrificeList.Count; ++n) 
			{
				if(m_pSacrificeList[n].m_TID==m_iSacrificeItemsID[m])
				{
					for(int t = 0; t < m_iSacrificeNumber[m]; ++t)
						m_pSacrificeDragPanel.UseItem(n/m_pSacrificeDragPanel.GetColCount(), n%m_pSacrificeDragPanel.GetColCount(), 1);
				}
			}
		}
		
		// If the selected material is no longer listed, the selection is left as it was.
		for(int m = 0; m < m_pSacrificeList.Count; ++m)
		{
			if(m_pSacrificeList[m].m_TID == iSelTID)
			{
				m_pSacrificeDragPanel.SetSelectSlot(m);
				break;
			}
		}
	}

	/// <summary>
	/// Each sort tab sets its key and rebuilds the panel at once.
	/// </summary>
	public override void OnActivate(GameObject gs)
	{
		if(gs.name == "SortGrade")
		{
			m_SortType = 2;
			Sort();
		}
		else if(gs.name == "SortQuantity")
		{
			m_SortType = 3;
			Sort();
		}
		else if(gs.name == "SortExp")
		{
			m_SortType = 5;
			Sort();
		}
	}
}
