/*
 * Shows up to four dungeons of one daily group as buttons and opens the dungeon start screen for
 * the chosen one. Create finds the slot buttons and hides them all. SetDailyDungeonList is called
 * from the owner's callback with a group index; it fills and re-shows one slot per matching
 * dungeon, then sets the group's name, enemy text and weekday icon. A click records the stage on
 * the network manager and opens or reuses the start screen, whose callback passes it the stored
 * dungeon and closes this screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyDungeonSelUI : UIBase
{
	/// <summary>
	/// Set when a slot is clicked and cleared by DailyDungeonStartUI_Callback. While it is true,
	/// OnClick ignores input and CloseUI returns false.
	/// </summary>
	protected bool m_bWait;
	/// <summary>
	/// Slot count shared by both arrays below; slot k pairs button DungeonButton{k+1} with the
	/// dungeon shown in it.
	/// </summary>
	protected static int MAX_DAILYDUNGEON = 4;
	protected UIButton[] m_pButtons = new UIButton[DailyDungeonSelUI.MAX_DAILYDUNGEON];
	protected DungeonInfo[] m_pDailyDungeon = new DungeonInfo[DailyDungeonSelUI.MAX_DAILYDUNGEON];

	public override void Create()
	{
		base.Create();

		if (this.m_pParent == null)
		{
			return;
		}

		int num = 0;
		int num2 = 0;

		// The true argument includes inactive buttons, so slots hidden earlier are still found.
		// Each button named DungeonButton1 to DungeonButton4 is stored and hidden; a slot is shown
		// again only when SetDailyDungeonList fills it.
		UIButton[] componentsInChildren = this.m_pParent.GetComponentsInChildren<UIButton>(true);
		num2 = 0;
		while (num2 < componentsInChildren.Length)
		{
			num = 0;
			while (num < DailyDungeonSelUI.MAX_DAILYDUNGEON)
			{
				if ("DungeonButton" + (num + 1) == componentsInChildren[num2].name)
				{
					this.m_pButtons[num] = componentsInChildren[num2];
					this.m_pButtons[num].gameObject.SetActive(false);
					break;
				}
				num++;
			}
			num2++;
		}
	}

	public void SetDailyDungeonList(int iGroup)
	{
		int num = 0;
		Dictionary<int, DungeonInfo> dailyDungeonDic = DataManager.Instance().GetDailyDungeonDic();
		// Slots are filled in the dictionary's value order. A group with six dungeons shows only
		// the first four met, and slots past the last match stay hidden from Create.
		foreach (DungeonInfo current in dailyDungeonDic.Values)
		{
			if (iGroup == current.m_Group)
			{
				this.m_pButtons[num].gameObject.SetActive(true);
				this.m_pDailyDungeon[num] = current;
				// num + 1 is the one-based slot number shown after the stage label text.
				this.SetDailyDungeonInfo(this.m_pButtons[num], current, num + 1);
				num++;
			}
			if (num >= DailyDungeonSelUI.MAX_DAILYDUNGEON)
			{
				break;
			}
		}
		UILabel[] componentsInChildren = this.m_pParent.GetComponentsInChildren<UILabel>(true);
		DungeonGroupInfo dailyDungeonGroupInfo = DataManager.Instance().GetDailyDungeonGroupInfo(iGroup);
		int num2 = 0;
		if (dailyDungeonGroupInfo != null)
		{
			num2 = 0;
			while (num2 < componentsInChildren.Length)
			{
				// Only a label named Label under a parent named IconDaily gets the group name. The
				// parent check comes first, so root-level labels are skipped. No labels change
				// when the group has no info.
				if (componentsInChildren[num2].transform.parent != null && componentsInChildren[num2].transform.parent.name == "IconDaily" && componentsInChildren[num2].name == "Label")
				{
					componentsInChildren[num2].text = dailyDungeonGroupInfo.m_Name;
				}
				else
				{
					if (componentsInChildren[num2].name == "DungeonInfoLabel")
					{
						componentsInChildren[num2].text = dailyDungeonGroupInfo.m_EnemyDesc;
					}
				}
				num2++;
			}
		}
		UISprite[] componentsInChildren2 = this.m_pParent.GetComponentsInChildren<UISprite>(true);
		string text = null;
		num2 = 0;
		while (num2 < componentsInChildren2.Length)
		{
			if (componentsInChildren2[num2].transform.parent != null && componentsInChildren2[num2].transform.parent.name == "IconDaily" && componentsInChildren2[num2].name == "Sprite")
			{
				// Groups 0 to 4 map to the Monday to Friday icons; any other group falls back to
				// the Monday icon.
				switch (iGroup)
				{
				case 0:
					text = "Icon_Mon";
					break;
				case 1:
					text = "Icon_Tue";
					break;
				case 2:
					text = "Icon_Wed";
					break;
				case 3:
					text = "Icon_Thu";
					break;
				case 4:
					text = "Icon_Fri";
					break;
				default:
					text = "Icon_Mon";
					break;
				}
				componentsInChildren2[num2].spriteName = text;
			}
			else
			{
				// Both state images of every slot take the same sprite and are resized to its
				// native size; SetDailyDungeonInfo decides which one is visible.
				if (componentsInChildren2[num2].name == "AcitveImg" || componentsInChildren2[num2].name == "DeacitveImg")
				{
					componentsInChildren2[num2].spriteName = "Img_Daily_Btn";
					componentsInChildren2[num2].MakePixelPerfect();
				}
			}
			num2++;
		}
	}

	public void DailyDungeonStartUI_Callback(UIBase pUI, int iSel)
	{
		// iSel is the slot index given to AddUI in OnClick, or passed directly when the start
		// screen already exists.
		if (pUI == null)
		{
			return;
		}
		this.m_bWait = false;
		DungeonStartUI dungeonStartUI = pUI as DungeonStartUI;
		dungeonStartUI.SetInfo(this.m_pDailyDungeon[iSel], true);

		// Hides the daily dungeon list behind the start screen before this selection screen
		// removes itself.
		DailyDungeonUI dailyDungeonUI = UIManager.Instance().GetUI("DailyDungeonUI") as DailyDungeonUI;
		if (dailyDungeonUI != null)
		{
			dailyDungeonUI.SetActive(false);
		}
		this.CloseUI();
	}

	public override bool CloseUI()
	{
		// Returning false tells the caller this screen stayed open.
		if (this.m_bWait)
		{
			return false;
		}
		UIManager.Instance().RemoveUI("DailyDungeonSelUI");
		return true;
	}

	public override void OnClick(GameObject gs)
	{
		if (this.m_bWait)
		{
			return;
		}
		if (gs.name == "CloseButton")
		{
			this.CloseUI();
		}
		else
		{
			int num = 0;
			num = 0;
			while (num < DailyDungeonSelUI.MAX_DAILYDUNGEON)
			{
				if (gs == this.m_pButtons[num].gameObject)
				{
					DungeonStartUI dungeonStartUI = UIManager.Instance().GetUI("DungeonStartUI") as DungeonStartUI;
					// The stage index is recorded before the start screen is shown, so it is set
					// on both the new and the reused path.
					JCNetworkManager.Instance.SetSelStage(this.m_pDailyDungeon[num].m_Index);
					if (dungeonStartUI == null)
					{
						UIManager.Instance().AddUI("DungeonStartUI", new UICallback(this.DailyDungeonStartUI_Callback), num);
					}
					else
					{
						dungeonStartUI.SetActive(true);
						this.DailyDungeonStartUI_Callback(dungeonStartUI, num);
					}
					this.m_bWait = true;
					break;
				}
				num++;
			}
		}
	}

	public void SetDailyDungeonInfo(UIButton pUI, DungeonInfo pInfo, int iNum)
	{
		if (pUI == null || pInfo == null)
		{
			return;
		}
		// A dungeon is locked when its required level is above the player's. With required level
		// 30 and player level 25, the button is disabled and LevelLockLabel reads the Word_LV text
		// followed by 30. LockLabel, LevelLockSprite and DeacitveImg are also shown. At level 30
		// or more, StageLabel and AcitveImg are shown instead.
		if (pInfo.m_UserLevel > JCNetworkManager.Instance.m_UserLevel)
		{
			pUI.EnableButton(false);
		}
		int num = 0;
		UILabel[] componentsInChildren = pUI.GetComponentsInChildren<UILabel>(true);
		UISprite[] componentsInChildren2 = pUI.GetComponentsInChildren<UISprite>(true);
		num = 0;
		while (num < componentsInChildren.Length)
		{
			if (componentsInChildren[num].name == "StageLabel")
			{
				if (pInfo.m_UserLevel <= JCNetworkManager.Instance.m_UserLevel)
				{
					componentsInChildren[num].gameObject.SetActive(true);
					componentsInChildren[num].text = DataManager.Instance().GetGameText("Weekly_DungeonLevel") + " " + iNum.ToString();
				}
				else
				{
					componentsInChildren[num].gameObject.SetActive(false);
				}
			}
			else
			{
				if (componentsInChildren[num].name == "LevelLockLabel")
				{
					if (pInfo.m_UserLevel > JCNetworkManager.Instance.m_UserLevel)
					{
						componentsInChildren[num].gameObject.SetActive(true);
						componentsInChildren[num].text = DataManager.Instance().GetGameText("Word_LV") + pInfo.m_UserLevel.ToString();
					}
					else
					{
						componentsInChildren[num].gameObject.SetActive(false);
					}
				}
				else
				{
					if (componentsInChildren[num].name == "LockLabel")
					{
						if (pInfo.m_UserLevel > JCNetworkManager.Instance.m_UserLevel)
						{
							componentsInChildren[num].gameObject.SetActive(true);
						}
						else
						{
							componentsInChildren[num].gameObject.SetActive(false);
						}
					}
				}
			}
			num++;
		}
		num = 0;
		while (num < componentsInChildren2.Length)
		{
			if (componentsInChildren2[num].name == "AcitveImg")
			{
				if (pInfo.m_UserLevel > JCNetworkManager.Instance.m_UserLevel)
				{
					componentsInChildren2[num].gameObject.SetActive(false);
				}
				else
				{
					componentsInChildren2[num].gameObject.SetActive(true);
				}
			}
			else
			{
				if (componentsInChildren2[num].name == "DeacitveImg")
				{
					if (pInfo.m_UserLevel > JCNetworkManager.Instance.m_UserLevel)
					{
						componentsInChildren2[num].gameObject.SetActive(true);
					}
					else
					{
						componentsInChildren2[num].gameObject.SetActive(false);
					}
				}
				else
				{
					if (componentsInChildren2[num].name == "LevelLockSprite")
					{
						if (pInfo.m_UserLevel > JCNetworkManager.Instance.m_UserLevel)
						{
							componentsInChildren2[num].gameObject.SetActive(true);
						}
						else
						{
							componentsInChildren2[num].gameObject.SetActive(false);
						}
					}
				}
			}
			num++;
		}
	}

	public override bool Update()
	{
		return true;
	}
}
