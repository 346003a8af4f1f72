/*
 * Lists owned equipment that is ready for a forge upgrade step and shows the details of the piece
 * the player picks. Create finds widgets by name under the parent and sets up the drag panel as
 * rows of six buttons. It then filters the list through RefreshEquip and SettingEquipList, sorts
 * it by grade and selects the first entry. A click on a grid button is turned from row and column
 * into a list index for SelectEquipSlot, which fills the detail labels and stores the UID and TID.
 * The choice button passes that UID to the ForgeUI, and closing finishes only after five Update
 * calls count down. The tutorial variants fill the list without filtering and show fixed sample
 * values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ForgeEquipSelectUI : UIBase
{
	/// <summary>
	/// Sort modes handed to the drag panel through m_iSortType; Create sets SORT_GRADE before the
	/// first refresh.
	/// </summary>
	public const int SORT_LEVEL = 0;

	public const int SORT_PART = 1;

	public const int SORT_GRADE = 2;

	public const int SORT_NUMBER = 3;

	public const int SORT_TUTORIAL = 4;

	private UICheckbox m_pSortAll;

	private UICheckbox m_pSortWeapon;

	private UICheckbox m_pSortSubWeapon;

	private UICheckbox m_pSortArmor;

	private UICheckbox m_pSortAcc;

	private UIPanel m_pPanelList;

	private GameObject m_pObjectInfo;

	private UILabel m_pLabelName;

	private UILabel m_pLabelRequiredLevel;

	private UILabel m_pLabelRequiredClass;

	private UILabel m_pLabelEquipParts;

	private UILabel m_pLabelInfo;

	private UILabel m_pLabelNone;

	private Transform m_pLabelLine;

	private UISprite m_pSpriteRank;

	private UITextureInfo m_pTextureInfoDesc;

	private UITexture m_pTextureDesc;

	private UIButton m_pButtonOk;

	/// <summary>
	/// Passed unchanged to ListPanelInven.SortEquipItem on each rebuild of the list.
	/// </summary>
	private int m_iSortType;

	private int m_iItemTID;

	private int m_iItemUID;

	/// <summary>
	/// Position of the selected entry in m_pInfoEquipList; UpdateSelectIcon splits it into row
	/// index/6 and column index%6 every frame.
	/// </summary>
	private int m_iItemIndex;

	private int m_iItemRare;

	/// <summary>
	/// Slot after SelectEquipSlot clamps it; returned by GetSelectItemSlot.
	/// </summary>
	private int m_iSelectSlot;

	private string m_sItemName;

	protected bool m_bDragPanelScrollMode;

	protected float m_bSaveDragPanelPosY;

	protected float m_bSaveDragClipPosY;

	/// <summary>
	/// Close countdown: nonzero means closing is under way, and OnClick and CloseUI ignore input
	/// until Update removes the UI.
	/// </summary>
	protected int m_iCloseCount;

	protected int m_iRType;

	protected int m_iEquipType;

	private bool m_bSendServer;

	/// <summary>
	/// OnRelease and OnClick store Time.realtimeSinceStartup here together with setting
	/// m_bClearTexture to true; OnPress sets the flag back to false.
	/// </summary>
	public float m_fWaitClearTime;

	public bool m_bClearTexture;

	private GameObject m_SelectObject;

	public ListPanelInven m_pDragPanel = new ListPanelInven();

	private UILabel[] m_pLabelStat = new UILabel[3];

	private UILabel[] m_pLabelEnchantSlot = new UILabel[3];

	private UILabel[] m_pLabelAccSkill = new UILabel[2];

	/// <summary>
	/// Extra labels made by SettingLabelLines for accessory skill text; ReleasePlstLabel destroys
	/// them before each refill and on Release.
	/// </summary>
	private List<UILabel> m_plstLabelExpand0 = new List<UILabel>();

	private UISprite[] m_pSpriteExpand = new UISprite[3];

	/// <summary>
	/// Current filtered list; its indices are shared by the drag panel grid, SelectEquipSlot and
	/// GetFindSlot.
	/// </summary>
	protected List<JCItemEquip> m_pInfoEquipList = new List<JCItemEquip>();

	/// <summary>
	/// Filter type of the last rebuild; starting at -1 guarantees the first RefreshEquip call
	/// builds the list.
	/// </summary>
	private int m_iSortEquipType_ = -1;

	protected bool m_bFirstEquip = true;

	public int GetSelectItemTID()
	{
		return this.m_iItemTID;
	}

	public int GetSelectItemUID()
	{
		return this.m_iItemUID;
	}

	public int GetSelectItemSlot()
	{
		return this.m_iSelectSlot;
	}

	/// <summary>
	/// Linear search by UID that returns the list position, or -1 when no entry matches.
	/// </summary>
	public int GetFindSlot(int iID)
	{
		for (int i = 0; i < this.m_pInfoEquipList.Count; i++)
		{
			if (this.m_pInfoEquipList[i].m_UID == iID)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Rebuilds m_pInfoEquipList from the network manager's equipment dictionary, keeping only
	/// items with table data whose level has reached iUpgradeMaxLevel and which have forge upgrade
	/// info. Order follows dictionary enumeration, so RefreshEquip sorts afterwards. Example: an
	/// item at level 10 with max 10, upgrade info present and item type 3 is kept for filter 0 or 3
	/// but dropped for filter 1.
	/// </summary>
	public void SettingEquipList(int iEquipType)
	{
		this.m_pInfoEquipList.Clear();
		Dictionary<int, JCItemEquip> equipItemMaterialDic = JCNetworkManager.Instance.GetEquipItemMaterialDic();
		using (Dictionary<int, JCItemEquip>.ValueCollection.Enumerator enumerator = equipItemMaterialDic.Values.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				JCItemEquip current = enumerator.Current;
				ItemEquipData itemEquipData = DataManager.Instance().GetItemEquipData(current.m_TID);
				if (itemEquipData != null)
				{
					bool flag = false;
					// Items below the upgrade cap never reach the upgrade-info lookup and are
					// skipped.
					if (current.m_Level >= itemEquipData.iUpgradeMaxLevel)
					{
						ForgeBase equipForgeUpgradeInfo = DataManager.Instance().GetEquipForgeUpgradeInfo(itemEquipData);
						if (equipForgeUpgradeInfo != null)
						{
							flag = true;
						}
					}
					if (flag)
					{
						// A filter of 0 keeps every item type; OnActivate passes 1 to 4 for the
						// individual tabs.
						if (iEquipType == 0 || iEquipType == itemEquipData.iItemType)
						{
							this.m_pInfoEquipList.Add(current);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds and re-sorts the list only when the filter type changes, so checking the same tab
	/// again does nothing. The selection is not changed here.
	/// </summary>
	public void RefreshEquip(int iEquipType = 0, bool bReposition = true)
	{
		if (this.m_iSortEquipType_ == iEquipType)
		{
			return;
		}
		this.SettingEquipList(iEquipType);
		// The "none" notice is shown exactly when the filter leaves the list empty.
		this.SetActive(this.m_pLabelNone, this.m_pInfoEquipList.Count <= 0);
		this.m_pDragPanel.SortEquipItem(this.m_pInfoEquipList, null, this.m_iSortType, bReposition, false);
		// Recorded after the sort so the early return in the next call compares against the list
		// actually shown.
		this.m_iSortEquipType_ = iEquipType;
	}

	/// <summary>
	/// Turns on the highlight sprite of the selected button, e.g. index 13 is row 2, column 1. Rows
	/// whose root object is null are skipped. Only sprites named EquipSelectSprite are touched, and
	/// nothing is switched off here.
	/// </summary>
	private void UpdateSelectIcon()
	{
		if (this.m_iItemIndex < 0)
		{
			return;
		}
		PanelItemInfo item = this.m_pDragPanel.GetItem(this.m_iItemIndex / 6);
		if (item != null && item.pPanelRootObj != null)
		{
			UISprite[] componentsInChildren = item.pButtons[this.m_iItemIndex % 6].gameObject.GetComponentsInChildren<UISprite>(true);
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				if (componentsInChildren[i].name == "EquipSelectSprite")
				{
					this.SetActive(componentsInChildren[i], true);
				}
			}
		}
	}

	/// <summary>
	/// Negative slots and an empty list are ignored; a slot past the end is clamped to the last
	/// entry, e.g. slot 9 with four items becomes 3.
	/// </summary>
	public void SelectEquipSlot(int iSlot)
	{
		if (iSlot < 0 || this.m_pInfoEquipList.Count == 0)
		{
			return;
		}
		if (iSlot >= this.m_pInfoEquipList.Count)
		{
			iSlot = this.m_pInfoEquipList.Count - 1;
		}
		// Stored before the data checks, so it keeps the clamped value even when the item's table
		// data is missing.
		this.m_iSelectSlot = iSlot;
		JCItemEquip jCItemEquip = this.m_pInfoEquipList[iSlot];
		ItemEquipData itemEquipData = DataManager.Instance().GetItemEquipData(jCItemEquip.m_TID);
		if (jCItemEquip == null || itemEquipData == null)
		{
			return;
		}
		ItemEquipData itemEquipData2 = DataManager.Instance().GetItemEquipData(jCItemEquip.m_TID);
		int level = jCItemEquip.m_Level;
		DB_EQUIPMENT_OPTION_DATA[] defaultOption = jCItemEquip.m_DefaultOption;
		DB_EQUIPMENT_OPTION_DATA[] expandOption = jCItemEquip.m_ExpandOption;
		// Upgraded items get a coloured "+level" suffix, e.g. level 3 appends " [1FFFFC]+3"; level
		// 0 shows the plain coloured name.
		this.m_pLabelName.text = ((level <= 0) ? itemEquipData.GetItemColorName() : (itemEquipData.GetItemColorName() + " [1FFFFC]+" + level));
		if (itemEquipData.iReqLevel > 0)
		{
			this.m_pLabelRequiredLevel.text = DataManager.Instance().GetGameText("EquipLevel") + " : " + itemEquipData.iReqLevel;
		}
		else
		{
			this.m_pLabelRequiredLevel.text = string.Empty;
		}
		this.m_pLabelRequiredClass.text = DataManager.Instance().GetEquipSubJobString(itemEquipData.iReqSubJob);
		this.m_pLabelEquipParts.text = DataManager.Instance().GetEquipSlotString((EEquipType)itemEquipData.iItemType);
		this.ReleasePlstLabel();
		bool flag = false;
		// Three stat rows and three enchant rows; the default and expand option arrays must have
		// at least three entries.
		for (int i = 0; i < 3; i++)
		{
			if (defaultOption[i].m_Type > 0)
			{
				// Without a per-level bonus, or at level 0, only the base is shown; otherwise the
				// bonus is m_Expand*level, e.g. base 100, expand 5 and level 4 show "100 +20".
				if (defaultOption[i].m_Expand == 0 || level == 0)
				{
					this.m_pLabelStat[i].text = "[FFFFFF]" + DataManager.Instance().GetStatString(defaultOption[i].m_Type) + " : " + defaultOption[i].m_Base;
				}
				else
				{
					this.m_pLabelStat[i].text = string.Concat(new object[]
					{
						"[FFFFFF]",
						DataManager.Instance().GetStatString(defaultOption[i].m_Type),
						" : ",
						defaultOption[i].m_Base,
						" [1FFFFC]+",
						defaultOption[i].m_Expand * level
					});
				}
				this.SetActive(this.m_pLabelStat[i], true);
				// Remembers that at least one stat row is visible, which decides where the
				// accessory skill text goes below.
				flag = true;
			}
			else
			{
				this.SetActive(this.m_pLabelStat[i], false);
			}
			// Item type 4, the type behind the SortAccessory tab, never shows enchant slots.
			if (itemEquipData.iItemType == 4)
			{
				this.SetActive(this.m_pLabelEnchantSlot[i], false);
				this.SetActive(this.m_pSpriteExpand[i], false);
			}
			else if (i < itemEquipData.iExpandOptionCount)
			{
				this.SetActive(this.m_pLabelEnchantSlot[i], true);
				this.SetActive(this.m_pSpriteExpand[i], true);
				if (expandOption[i].m_Type == 0)
				{
					this.m_pLabelEnchantSlot[i].text = DataManager.Instance().GetGameText("EnchantSlot") + (i + 1);
					this.SetColor(this.m_pLabelEnchantSlot[i], new Color32(255, 189, 41, 128));
				}
				else
				{
					this.m_pLabelEnchantSlot[i].text = DataManager.Instance().GetStatString(expandOption[i].m_Type) + " : " + expandOption[i].m_Base;
					this.SetColor(this.m_pLabelEnchantSlot[i], new Color32(255, 189, 41, 255));
				}
			}
			else
			{
				this.SetActive(this.m_pLabelEnchantSlot[i], false);
				this.SetActive(this.m_pSpriteExpand[i], false);
			}
		}
		// Both skill labels are hidden first so a non-accessory selection leaves none behind.
		for (int j = 0; j < this.m_pLabelAccSkill.Length; j++)
		{
			if (this.m_pLabelAccSkill[j] != null)
			{
				this.m_pLabelAccSkill[j].gameObject.SetActive(false);
			}
		}
		// For accessories the skill text goes into the second label, with the divider shown, when
		// stat rows sit above it; otherwise it uses the first label and the divider is hidden.
		if (itemEquipData.iItemType == 4)
		{
			UILabel uILabel = this.m_pLabelAccSkill[0];
			if (flag)
			{
				uILabel = this.m_pLabelAccSkill[1];
				this.SetActive(this.m_pLabelLine, true);
			}
			else
			{
				this.SetActive(this.m_pLabelLine, false);
			}
			SkillData skillData = DataManager.Instance().GetSkillData(itemEquipData.iAddtiveSkill);
			if (skillData != null && uILabel != null)
			{
				this.SetActive(uILabel, true);
				List<string> list = new List<string>();
				// Skill ability text is built for level + 1, so an item at level 0 describes skill
				// level 1.
				TooTip_SkillInfo.AddSkillAbilityText(list, skillData, level + 1, false, true);
				if (!string.IsNullOrEmpty(skillData.pSkillDesc))
				{
					list.Add(skillData.pSkillDesc);
				}
				this.SettingLabelLines(uILabel, this.m_plstLabelExpand0, list);
			}
		}
		else
		{
			this.SetActive(this.m_pLabelLine, true);
		}
		// Grade frame sprite name is "EquipIcon" followed by the grade icon index;
		// MakePixelPerfect then resizes the sprite to that image.
		this.m_pSpriteRank.spriteName = "EquipIcon" + DataManager.Instance().GetGradeIconIndex(itemEquipData.iRare);
		this.m_pSpriteRank.bMakePixelPerfect = true;
		this.m_pSpriteRank.MakePixelPerfect();
		// These values back the public getters and the UID sent by the ChoiceButton.
		this.m_iItemUID = jCItemEquip.m_UID;
		this.m_iItemTID = jCItemEquip.m_TID;
		this.m_iItemIndex = iSlot;
		this.m_sItemName = itemEquipData.GetItemColorName();
		this.m_iItemRare = itemEquipData2.iRare;
		this.m_pDragPanel.SetSelectSlot(this.m_iItemIndex);
		// The info text is only replaced when forge upgrade data exists; otherwise the previous
		// text stays.
		ForgeBase forgeBase = DataManager.Instance().GetForgeUpgrade(itemEquipData);
		if (forgeBase != null)
		{
			this.m_pLabelInfo.text = DataManager.Instance().GetGameText(forgeBase.InfoDesc);
		}
		this.SetIconUI(jCItemEquip.m_TID, this.m_SelectObject, 0, (int)jCItemEquip.m_Grade, (int)jCItemEquip.m_Rare, 0, 1, null, 1f, false);
	}

	/// <summary>
	/// Order matters: widgets are found and the drag panel is configured before InitializeItemInfo,
	/// the first refresh and the first selection, since each of these writes to what the earlier
	/// steps found.
	/// </summary>
	public override void Create()
	{
		base.Create();
		if (this.m_pParent == null)
		{
			return;
		}
		Transform[] componentsInChildren = this.m_pParent.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			// The name is matched exactly as it appears in the hierarchy; InitializeItemInfo also
			// checks it as the parent of ItemIcon. When several objects match, the last one wins.
			if (componentsInChildren[i].name == "SorucePanel")
			{
				this.m_pObjectInfo = componentsInChildren[i].gameObject;
			}
		}
		UIPanel[] componentsInChildren2 = this.m_pParent.GetComponentsInChildren<UIPanel>(true);
		UIPanel[] array = componentsInChildren2;
		for (int j = 0; j < array.Length; j++)
		{
			UIPanel uIPanel = array[j];
			if (uIPanel.name == "ListPanel")
			{
				this.m_pPanelList = uIPanel;
			}
		}
		UICheckbox[] componentsInChildren3 = this.m_pParent.GetComponentsInChildren<UICheckbox>(true);
		UICheckbox[] array2 = componentsInChildren3;
		for (int k = 0; k < array2.Length; k++)
		{
			UICheckbox uICheckbox = array2[k];
			if (uICheckbox.name == "SortAll")
			{
				this.m_pSortAll = uICheckbox;
			}
			else if (uICheckbox.name == "SortWeapon")
			{
				this.m_pSortWeapon = uICheckbox;
			}
			else if (uICheckbox.name == "SortSubWeapon")
			{
				this.m_pSortSubWeapon = uICheckbox;
			}
			else if (uICheckbox.name == "SortArmor")
			{
				this.m_pSortArmor = uICheckbox;
			}
			else if (uICheckbox.name == "SortAccessory")
			{
				this.m_pSortAcc = uICheckbox;
			}
		}
		// Six icons and buttons per row; this count matches the /6 and %6 in UpdateSelectIcon and
		// the GetCol() multiplier in OnClick.
		if (this.m_pPanelList)
		{
			this.m_pDragPanel.Create(this.m_pPanelList.gameObject);
			this.m_pDragPanel.SettingIconCnt(6, "ItemCard");
			this.m_pDragPanel.SettingButtonCnt(6);
			this.m_pDragPanel.SettingButtonInfo(0, "ItemButton1");
			this.m_pDragPanel.SettingButtonInfo(1, "ItemButton2");
			this.m_pDragPanel.SettingButtonInfo(2, "ItemButton3");
			this.m_pDragPanel.SettingButtonInfo(3, "ItemButton4");
			this.m_pDragPanel.SettingButtonInfo(4, "ItemButton5");
			this.m_pDragPanel.SettingButtonInfo(5, "ItemButton6");
		}
		this.InitializeItemInfo();
		// Set before RefreshEquip because RefreshEquip passes it to the sort.
		this.m_iSortType = SORT_GRADE;
		// m_iSortEquipType_ is still -1 here, so this call always builds the list.
		this.RefreshEquip(0, true);
		if (this.m_pInfoEquipList.Count > 0)
		{
			this.SelectEquipSlot(0);
		}
		else
		{
			// With nothing to choose, the info label is hidden and the ChoiceButton is visible
			// only while a tutorial is showing.
			this.SetActive(this.m_pLabelInfo, false);
			for (int l = 0; l < componentsInChildren.Length; l++)
			{
				if (componentsInChildren[l].name == "ChoiceButton")
				{
					if (TutorialManager.IsVisible())
					{
						this.SetActive(componentsInChildren[l].gameObject, true);
					}
					else
					{
						this.SetActive(componentsInChildren[l].gameObject, false);
					}
				}
			}
		}
	}

	/// <summary>
	/// One pass over every child transform. A UISprite is checked first, so an object that has both
	/// a sprite and a label is treated as a sprite only. Objects with neither are matched by name
	/// for the divider and the selection icon.
	/// </summary>
	private void InitializeItemInfo()
	{
		Transform[] componentsInChildren = this.m_pParent.GetComponentsInChildren<Transform>(true);
		Transform[] array = componentsInChildren;
		for (int i = 0; i < array.Length; i++)
		{
			Transform transform = array[i];
			UISprite component;
			if ((component = transform.GetComponent<UISprite>()) != null)
			{
				if (component.name == "BoxSprite")
				{
					this.m_pSpriteRank = component;
				}
				else
				{
					for (int j = 0; j < 3; j++)
					{
						if (component.name == "EnchantSlot" + (j + 1))
						{
							this.m_pSpriteExpand[j] = component;
						}
					}
				}
			}
			else
			{
				UILabel component2;
				if ((component2 = transform.GetComponent<UILabel>()) != null)
				{
					if (component2.name == "TitleLabel")
					{
						// The title text is set here once rather than stored in a field.
						component2.text = DataManager.Instance().GetGameText("Forge_Upgrade_Select01");
					}
					else if (component2.name == "InfoLabel")
					{
						this.m_pLabelInfo = component2;
					}
					else if (component2.name == "NoticeLabel")
					{
						this.m_pLabelNone = component2;
					}
					else if (component2.name == "ItemNameLabel")
					{
						this.m_pLabelName = component2;
					}
					else if (component2.name == "ItemQuantityLabel")
					{
						// This label shows the required level in SelectEquipSlot.
						this.m_pLabelRequiredLevel = component2;
					}
					else if (component2.name == "RequiredClassLabel")
					{
						this.m_pLabelRequiredClass = component2;
					}
					else if (component2.name == "EquipPartsLabel")
					{
						this.m_pLabelEquipParts = component2;
					}
					else if (component2.name == "SkillLabel1")
					{
						this.m_pLabelAccSkill[0] = component2;
					}
					else if (component2.name == "SkillLabel2")
					{
						this.m_pLabelAccSkill[1] = component2;
					}
					else
					{
						for (int k = 0; k < 3; k++)
						{
							if (component2.name == "StatLabel" + (k + 1))
							{
								this.m_pLabelStat[k] = component2;
							}
							if (component2.name == "EnchantStatLabel" + (k + 1))
							{
								this.m_pLabelEnchantSlot[k] = component2;
							}
						}
					}
				}
				else if (transform.name == "BoxInnerSprite")
				{
					this.m_pLabelLine = transform;
				}
				else if (transform.name == "ItemIcon" && transform.parent.name == "SorucePanel")
				{
					this.m_SelectObject = transform.gameObject;
				}
			}
		}
	}

	/// <summary>
	/// Calls made during the countdown return at once, so the ForgeUI is re-enabled only once; the
	/// actual removal happens in Update. Always returns true.
	/// </summary>
	public override bool CloseUI()
	{
		if (this.m_iCloseCount > 0)
		{
			return true;
		}
		this.m_iCloseCount = 5;
		ForgeUI forgeUI = UIManager.Instance().GetUI("ForgeUI") as ForgeUI;
		if (forgeUI != null)
		{
			forgeUI.SetActive(true);
		}
		return true;
	}

	/// <summary>
	/// Checkbox events arrive for both checking and unchecking, and the isChecked test lets only
	/// the newly checked tab refresh with its filter (0 for all, 1 to 4 per type).
	/// </summary>
	public override void OnActivate(GameObject gs)
	{
		if (gs.name == "SortAll" && this.m_pSortAll.isChecked)
		{
			this.RefreshEquip(0, true);
		}
		else if (gs.name == "SortWeapon" && this.m_pSortWeapon.isChecked)
		{
			this.RefreshEquip(1, true);
		}
		else if (gs.name == "SortSubWeapon" && this.m_pSortSubWeapon.isChecked)
		{
			this.RefreshEquip(2, true);
		}
		else if (gs.name == "SortArmor" && this.m_pSortArmor.isChecked)
		{
			this.RefreshEquip(3, true);
		}
		else if (gs.name == "SortAccessory" && this.m_pSortAcc.isChecked)
		{
			this.RefreshEquip(4, true);
		}
	}

	public override void OnRelease(GameObject gs)
	{
		this.m_bClearTexture = true;
		this.m_fWaitClearTime = Time.realtimeSinceStartup;
		base.OnRelease(gs);
	}

	public override void OnPress(GameObject gs)
	{
		this.m_bClearTexture = false;
		base.OnPress(gs);
	}

	/// <summary>
	/// The texture-clear flag and time are set before any guard, so even ignored clicks update
	/// them. Clicks are dropped while a server send is pending, while closing or while a tip is
	/// shown.
	/// </summary>
	public override void OnClick(GameObject gs)
	{
		this.m_bClearTexture = true;
		this.m_fWaitClearTime = Time.realtimeSinceStartup;
		if (gs == null)
		{
			return;
		}
		if (this.m_bSendServer)
		{
			return;
		}
		if (this.m_iCloseCount > 0)
		{
			return;
		}
		if (this.IsTip())
		{
			return;
		}
		if (gs.name == "CloseButton")
		{
			this.CloseUI();
		}
		// Hands the currently stored UID to the ForgeUI and then starts closing.
		if (gs.name == "ChoiceButton")
		{
			ForgeUI forgeUI = (ForgeUI)UIManager.Instance().GetUI("ForgeUI");
			if (forgeUI != null)
			{
				forgeUI.SelectEquipComplete(this.m_iItemUID, false);
			}
			this.CloseUI();
		}
		int num = -1;
		int num2 = -1;
		// Resolves the clicked object to a row (num2) and a column (num); both stay -1 when it is
		// not a grid button.
		this.m_pDragPanel.GetButtonByGO(gs, out num2, out num);
		if (num != -1 && num2 != -1)
		{
			PanelItemInfo panelItemInfo = null;
			panelItemInfo = this.m_pDragPanel.GetItem(num2);
			UIButton uIButton = null;
			if (panelItemInfo != null)
			{
				// Finds the row button whose name matches the column, e.g. column 2 is
				// ItemButton3. The index is used only when that button has the clicked object's
				// name.
				for (int i = 0; i < panelItemInfo.pButtons.Length; i++)
				{
					switch (num)
					{
					case 0:
						if (panelItemInfo.pButtons[i].name == "ItemButton1")
						{
							uIButton = panelItemInfo.pButtons[i];
						}
						break;
					case 1:
						if (panelItemInfo.pButtons[i].name == "ItemButton2")
						{
							uIButton = panelItemInfo.pButtons[i];
						}
						break;
					case 2:
						if (panelItemInfo.pButtons[i].name == "ItemButton3")
						{
							uIButton = panelItemInfo.pButtons[i];
						}
						break;
					case 3:
						if (panelItemInfo.pButtons[i].name == "ItemButton4")
						{
							uIButton = panelItemInfo.pButtons[i];
						}
						break;
					case 4:
						if (panelItemInfo.pButtons[i].name == "ItemButton5")
						{
							uIButton = panelItemInfo.pButtons[i];
						}
						break;
					case 5:
						if (panelItemInfo.pButtons[i].name == "ItemButton6")
						{
							uIButton = panelItemInfo.pButtons[i];
						}
						break;
					}
				}
			}
			if (uIButton != null && uIButton.name == gs.name)
			{
				// With six columns, row 2 and column 3 give list index 15.
				this.SelectEquipSlot(num2 * this.m_pDragPanel.GetCol() + num);
			}
		}
	}

	/// <summary>
	/// During closing the counter drops once per call; on the call that reaches 0, the UI is
	/// removed, textures are cleared, unused assets are unloaded and false is returned with no
	/// panel update.
	/// </summary>
	public override bool Update()
	{
		if (this.m_iCloseCount > 0)
		{
			this.m_iCloseCount--;
			if (this.m_iCloseCount == 0)
			{
				UIManager.Instance().RemoveUI("ForgeEquipSelectUI");
				UIManager.Instance().ClearPieceTexture();
				Resources.UnloadUnusedAssets();
				return false;
			}
		}
		this.m_pDragPanel.Update(this, false);
		this.UpdateSelectIcon();
		return true;
	}

	public override void Release()
	{
		this.ReleasePlstLabel();
		Resources.UnloadUnusedAssets();
		base.Release();
	}

	/// <summary>
	/// Destroys each extra label's GameObject and then empties the list, so the next
	/// SettingLabelLines call starts fresh.
	/// </summary>
	public void ReleasePlstLabel()
	{
		if (this.m_plstLabelExpand0 != null && this.m_plstLabelExpand0.Count > 0)
		{
			for (int i = 0; i < this.m_plstLabelExpand0.Count; i++)
			{
				UnityEngine.Object.Destroy(this.m_plstLabelExpand0[i].gameObject);
				this.m_plstLabelExpand0[i] = null;
			}
			this.m_plstLabelExpand0.Clear();
		}
	}

	/// <summary>
	/// Lists every owned item without the upgrade filter and sorts with the tutorial sort. It still
	/// records iEquipType, so a later RefreshEquip with the same type returns early and keeps this
	/// unfiltered list.
	/// </summary>
	public void RefreshEquipTutorial(int iEquipType = 0, bool bReposition = true)
	{
		Dictionary<int, JCItemEquip> equipItemMaterialDic = JCNetworkManager.Instance.GetEquipItemMaterialDic();
		this.m_pInfoEquipList.Clear();
		using (Dictionary<int, JCItemEquip>.ValueCollection.Enumerator enumerator = equipItemMaterialDic.Values.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				JCItemEquip current = enumerator.Current;
				this.m_pInfoEquipList.Add(current);
			}
		}
		if (this.m_pInfoEquipList.Count == 0)
		{
			this.m_pLabelNone.text = DataManager.Instance().GetGameText("InvenNoneEquipItem");
			this.SetActive(this.m_pLabelNone, true);
		}
		else
		{
			this.SetActive(this.m_pLabelNone, false);
		}
		this.m_pDragPanel.SortEquipItemTutorial(this.m_pInfoEquipList, null, bReposition);
		this.m_iSortEquipType_ = iEquipType;
	}

	/// <summary>
	/// Shows fixed sample details for a table item: always "+9", a single stat line with value 50,
	/// no enchant slots, and an icon drawn with level 9 and grade and rarity 1. Only the TID, name
	/// and rarity fields change; m_iItemUID and m_iItemIndex keep their previous values.
	/// </summary>
	public void SelectEquipSlotTutorial(int iEquipID)
	{
		ItemEquipData itemEquipData = DataManager.Instance().GetItemEquipData(iEquipID);
		if (itemEquipData == null)
		{
			return;
		}
		int num = 9;
		this.m_pLabelName.text = ((num <= 0) ? itemEquipData.GetItemColorName() : (itemEquipData.GetItemColorName() + " [1FFFFC]+" + num));
		if (itemEquipData.iReqLevel > 0)
		{
			this.m_pLabelRequiredLevel.text = DataManager.Instance().GetGameText("EquipLevel") + " : " + itemEquipData.iReqLevel;
		}
		else
		{
			this.m_pLabelRequiredLevel.text = string.Empty;
		}
		this.m_pLabelRequiredClass.text = DataManager.Instance().GetEquipSubJobString(itemEquipData.iReqSubJob);
		this.m_pLabelEquipParts.text = DataManager.Instance().GetEquipSlotString((EEquipType)itemEquipData.iItemType);
		this.ReleasePlstLabel();
		for (int i = 0; i < 3; i++)
		{
			if (i == 0)
			{
				this.m_pLabelStat[i].text = "[FFFFFF]" + DataManager.Instance().GetStatString(2) + " : 50";
				this.SetActive(this.m_pLabelStat[i], true);
			}
			else
			{
				this.SetActive(this.m_pLabelStat[i], false);
			}
			this.SetActive(this.m_pLabelEnchantSlot[i], false);
			this.SetActive(this.m_pSpriteExpand[i], false);
		}
		this.SetActive(this.m_pLabelLine, true);
		this.m_pSpriteRank.spriteName = "EquipIcon" + DataManager.Instance().GetGradeIconIndex(itemEquipData.iRare);
		this.m_pSpriteRank.bMakePixelPerfect = true;
		this.m_pSpriteRank.MakePixelPerfect();
		this.m_iItemTID = itemEquipData.iID;
		this.m_sItemName = itemEquipData.GetItemColorName();
		this.m_iItemRare = itemEquipData.iRare;
		this.m_pDragPanel.SetSelectSlot(this.m_iItemIndex);
		ForgeBase forgeBase = DataManager.Instance().GetForgeUpgrade(itemEquipData);
		if (forgeBase != null)
		{
			this.m_pLabelInfo.text = DataManager.Instance().GetGameText(forgeBase.InfoDesc);
		}
		this.SetIconUI(itemEquipData.iID, this.m_SelectObject, 9, 1, 1, 0, 1, null, 1f, false);
	}
}
