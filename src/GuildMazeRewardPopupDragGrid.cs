using System;
using UnityEngine;

	 /// <summary>
	 /// Rank reward list in two columns. Each row is one rank bracket from GuildMazeModify, showing
	 /// the first two type-1 rewards, each scaled by its own ratio of that bracket.
	 /// </summary>
	 internal class GuildMazeRewardPopupDragGrid : DragGridUI
	{
		public GuildMazeRewardPopupDragGrid()
		{
		}

		public override void Create(GameObject pParent, int Row = 1)
		{
			// Always two columns, whatever Row the caller passes.
			base.Create(pParent, 2);
			this.SetCount(DataManager.Instance().GetGuildMazeRewardItemListSize());
		}

		protected override void SetColumnInfo(GameObject Object, int Index)
		{
			GuildMazeReward guildMazeReward = null;
			GuildMazeReward guildMazeReward1 = null;
			int num = 0;
			for (int i = 0; i < DataManager.Instance().GetGuildMazeRewardItemListSize(); i++)
			{
				GuildMazeReward guildMazeRewardItem = DataManager.Instance().GetGuildMazeRewardItem(i);
				if (guildMazeRewardItem.GetRewardType() == 1)
				{
					if (num == 0)
					{
						guildMazeReward = guildMazeRewardItem;
					}
					else if (num == 1)
					{
						guildMazeReward1 = guildMazeRewardItem;
						break;
					}
					num++;
				}
			}
			// The row stays unfilled unless at least two type-1 rewards exist.
			if (guildMazeReward == null || guildMazeReward1 == null)
			{
				return;
			}
			// Row Index maps to modify entry Index + 1.
			GuildMazeModify guildMazeModiItem = DataManager.Instance().GetGuildMazeModiItem(Index + 1);
			if (guildMazeModiItem == null)
			{
				return;
			}
			UILabel[] componentsInChildren = Object.GetComponentsInChildren<UILabel>(true);
			for (int j = 0; j < componentsInChildren.Length; j++)
			{
				string name = componentsInChildren[j].name;
				if (name == "RewardRankLabel")
				{
					string str = null;
					if (guildMazeModiItem.GetMinRanking() == guildMazeModiItem.GetMaxRanking())
					{
						str = string.Empty + guildMazeModiItem.GetMinRanking();
					}
					else
					{
						str = string.Concat(guildMazeModiItem.GetMinRanking(), "~", guildMazeModiItem.GetMaxRanking());
					}
					componentsInChildren[j].text = string.Format(DataManager.Instance().GetGameText("Maze_Rank1"), str);
				}
				else if (name == "Reward1Label")
				{
					ItemBase itemData = DataManager.Instance().GetItemData(guildMazeReward.GetItemID());
					// Ratio is in units of 1/10000. For example, 200 items at ratio 5000 gives
					// (int)(200 * 0.5) = 100, with the fraction truncated. The first column uses
					// GetRatio1, the second GetRatio2.
					componentsInChildren[j].text = itemData.pItemName + (int)((float)guildMazeReward.GetItemNum(this.GetMonstLv()) * ((float)guildMazeModiItem.GetRatio1() / 10000f));
				}
				else if (name == "Reward2Label")
				{
					ItemBase itemBase = DataManager.Instance().GetItemData(guildMazeReward1.GetItemID());
					componentsInChildren[j].text = itemBase.pItemName + (int)((float)guildMazeReward1.GetItemNum(this.GetMonstLv()) * ((float)guildMazeModiItem.GetRatio2() / 10000f));
				}
			}
		}

		protected int GetMonstLv()
		{
			return JCNetworkManager.Instance.m_GuildMazeLobbyInfo.m_MazeLevel;
		}
	}
