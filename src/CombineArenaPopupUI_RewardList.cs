/*
 * Draws the reward table as a scrolling grid with three entries per line, one entry for each item
 * of DataManager's world arena rank reward list. Open builds and sizes the drag panel once.
 * Updata, called from the popup's Update, fills lines as they scroll into view and marks each one
 * so it is drawn only once. SettingSlot draws a single entry.
 */
using System;
using UnityEngine;

public class CombineArenaPopupUI_RewardList
{
	private DragPanel m_pDragPanel;
	/// <summary>
	/// Set by the first Open; SetActive dereferences it, so Open must be called first.
	/// </summary>
	private GameObject m_pParent;

	public void SetActive(bool bActive)
	{
		this.m_pParent.SetActive(bActive);
	}

	public void Open(GameObject pPanel)
	{
		if (this.m_pDragPanel == null)
		{
			// Runs only on the first call; later calls keep the first panel and ignore pPanel.
			this.m_pParent = pPanel;
			this.m_pDragPanel = new DragPanel();
			this.m_pDragPanel.Create(this.m_pParent);
			// Line count is the entry count divided by three, rounded up, e.g. 8 rewards give 2
			// full lines plus 1 for the remainder, 3 in all.
			int iLineCount = DataManager.Instance().m_WorldArenaRankRewardList.Count / 3;
			if (DataManager.Instance().m_WorldArenaRankRewardList.Count % 3 > 0)
			{
				iLineCount++;
			}
			this.m_pDragPanel.ResetUICount(iLineCount, true);
			this.m_pDragPanel.Reposition(true, false, 0f);
		}
		this.Updata();
	}

	public void Updata()
	{
		if (this.m_pDragPanel == null)
		{
			return;
		}
		if (this.m_pDragPanel.GetParent() == null || !this.m_pDragPanel.GetParent().activeSelf)
		{
			return;
		}
		PanelItemInfo panelItemInfo = null;
		int iSlotIndex = 0;
		// Line i covers entries i*3 to i*3+2. iSlotIndex grows by 3 for every line, drawn or
		// skipped, so this mapping holds.
		for (int i = 0; i < this.m_pDragPanel.GetPanelCount(); i++)
		{
			panelItemInfo = this.m_pDragPanel.GetItem(i);
			// Only lines that are inside the clip area, visible and not yet drawn are filled;
			// bSettingUI then keeps them from being redrawn.
			if (this.m_pDragPanel.IsClipIn(panelItemInfo.pPanelRootObj) && panelItemInfo.pHideObj.gameObject.activeSelf && !panelItemInfo.bSettingUI)
			{
				for (int j = 0; j < 3; j++)
				{
					Transform transform = panelItemInfo.pHideObj.Find("list" + (j + 1));
					if (!(transform == null))
					{
						this.SettingSlot(transform, iSlotIndex + j);
					}
				}
				panelItemInfo.bSettingUI = true;
			}
			iSlotIndex += 3;
		}
		this.m_pDragPanel.Update();
	}

	public void SettingSlot(Transform pSelObj, int idx)
	{
		// Slots past the end of the list, such as the last two on a line holding a single leftover
		// entry, are hidden.
		if (DataManager.Instance().m_WorldArenaRankRewardList.Count <= idx)
		{
			pSelObj.gameObject.SetActive(false);
			return;
		}
		pSelObj.gameObject.SetActive(true);
		Transform[] componentsInChildren = pSelObj.GetComponentsInChildren<Transform>(true);
		// Grade is the one-based entry index capped at 9, e.g. idx 0 gives 1 and idx 12 gives 9.
		// It selects the sprite names and the chart text key.
		int iGrade = idx + 1;
		if (iGrade <= 0 || iGrade >= 10)
		{
			iGrade = 9;
		}
		bool bRankMax = false;
		// A nonzero maximum rank selects the Reward3Line layout instead of Reward2Line.
		if (DataManager.Instance().m_WorldArenaRankRewardList[idx].iRankMax != 0)
		{
			bRankMax = true;
		}
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			UISprite sprite;
			UILabel label;
			string text;
			// Each child is handled as a sprite first, then as a label, and only otherwise matched
			// by its plain name.
			if ((sprite = componentsInChildren[i].GetComponent<UISprite>()) != null)
			{
				switch (sprite.name)
				{
				case "RankingSimbolSprite":
					sprite.spriteName = string.Format("GradeIcon{0}", iGrade);
					sprite.MakePixelPerfect();
					break;
				case "GradeTitleLeft":
					sprite.spriteName = string.Format("Rank{0}Header", iGrade);
					break;
				case "GradeTitleRight":
					sprite.spriteName = string.Format("Rank{0}Header", iGrade);
					break;
				case "GradeTitleCenter":
					sprite.spriteName = string.Format("Rank{0}Frame", iGrade);
					break;
				}
			}
			else if ((label = componentsInChildren[i].GetComponent<UILabel>()) != null)
			{
				switch (label.name)
				{
				case "RewardRankLabel":
					text = string.Format("ArenaGradeRewardChart{0}", iGrade);
					label.text = DataManager.Instance().GetGameText(text);
					break;
				case "RankLabel":
					// A minimum of 0 with a nonzero maximum uses the single-bound text with the
					// maximum; every other pair uses the two-bound text with both minimum and
					// maximum.
					if (DataManager.Instance().m_WorldArenaRankRewardList[idx].iRankMin == 0 && DataManager.Instance().m_WorldArenaRankRewardList[idx].iRankMax != 0)
					{
						text = DataManager.Instance().GetGameText("Warofhonor_rewardterms01");
						label.text = string.Format(text, DataManager.Instance().m_WorldArenaRankRewardList[idx].iRankMax);
					}
					else
					{
						text = DataManager.Instance().GetGameText("Warofhonor_rewardterms02");
						label.text = string.Format(text, DataManager.Instance().m_WorldArenaRankRewardList[idx].iRankMin, DataManager.Instance().m_WorldArenaRankRewardList[idx].iRankMax);
					}
					break;
				case "RewardScoreLabel":
					text = DataManager.Instance().GetGameText("Warofhonor_rewardterms03");
					label.text = string.Format(text, DataManager.Instance().m_WorldArenaRankRewardList[idx].iScore);
					break;
				case "RewardLabel":
					text = DataManager.Instance().GetGameText("Warofhonor_seasonreward");
					label.text = string.Format(text, DataManager.Instance().m_WorldArenaRankRewardList[idx].pPrice[0].m_Amount);
					break;
				}
			}
			else
			{
				switch (componentsInChildren[i].name)
				{
				case "Reward2Line":
					if (bRankMax)
					{
						componentsInChildren[i].gameObject.SetActive(false);
					}
					else
					{
						componentsInChildren[i].gameObject.SetActive(true);
					}
					break;
				case "Reward3Line":
					if (bRankMax)
					{
						componentsInChildren[i].gameObject.SetActive(true);
					}
					else
					{
						componentsInChildren[i].gameObject.SetActive(false);
					}
					break;
				case "Item1":
				{
					// Item icons are drawn through the lobby UI; when that UI is not open, the
					// slot is left unchanged. Item1 to Item3 read pPrice[0] to pPrice[2].
					UIBase lobbyUI = UIManager.Instance().GetUI("CombineArenaLobbyUI");
					if (lobbyUI != null)
					{
						lobbyUI.SetItemUI(componentsInChildren[i].gameObject, DataManager.Instance().m_WorldArenaRankRewardList[idx].pPrice[0].GetType1(), DataManager.Instance().m_WorldArenaRankRewardList[idx].pPrice[0].GetAmount1(), true);
					}
					break;
				}
				case "Item2":
				{
					UIBase lobbyUI2 = UIManager.Instance().GetUI("CombineArenaLobbyUI");
					if (lobbyUI2 != null)
					{
						lobbyUI2.SetItemUI(componentsInChildren[i].gameObject, DataManager.Instance().m_WorldArenaRankRewardList[idx].pPrice[1].GetType1(), DataManager.Instance().m_WorldArenaRankRewardList[idx].pPrice[1].GetAmount1(), true);
					}
					break;
				}
				case "Item3":
				{
					UIBase lobbyUI3 = UIManager.Instance().GetUI("CombineArenaLobbyUI");
					if (lobbyUI3 != null)
					{
						lobbyUI3.SetItemUI(componentsInChildren[i].gameObject, DataManager.Instance().m_WorldArenaRankRewardList[idx].pPrice[2].GetType1(), DataManager.Instance().m_WorldArenaRankRewardList[idx].pPrice[2].GetAmount1(), true);
					}
					break;
				}
				}
			}
		}
	}
}
