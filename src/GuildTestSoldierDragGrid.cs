/*
 * Lists guild maze helpers in a grid. Each guild member has a row with two helper slots. SetInfo
 * takes the member array, shifts each helper's m_NextUseTime by the current tick count, counts
 * helper slots with a positive TID, redraws the grid and then updates the title and count labels.
 * SetColumnInfo fills a whole row: name, rank sprite, two helper icons and status labels.
 * UpdateColumnUI refreshes only the two status labels. A helper slot counts as registered when its
 * TID resolves to item data.
 */
using UnityEngine;
using System.Collections.Generic;

// 길드 테스트 용병 DragGrid
class GuildTestSoldierDragGrid : DragGridUI
{
	/// <summary>
	/// Both labels are found by name in Create and stay null when they are absent.
	/// </summary>
	UILabel m_TitleLabel = null;
	UILabel m_SoldierNumLabel = null;

	// 메이스 서버 정보
	GUILD_MAZE_GUILD_MEMBER_DATA_SUMMARY[] m_MazeHelperSlot = null;

	/// <summary>
	/// Number of helper slots with a positive TID, added up in SetInfo and shown by SetList.
	/// </summary>
	List<int> test = new List<int>();

	// 용병 수
	int m_SoldierCount = 0;
	
	public GuildTestSoldierDragGrid()
	{

	}

	/// <summary>
	/// Always passes 4 to the base Create, whatever Row is. The label search omits the true
	/// argument, so only active children are found.
	/// </summary>
	public override void Create(GameObject pParent, int Row = 1)
	{
		base.Create(pParent, 4);

		UILabel[] pUIDataLabels = pParent.GetComponentsInChildren<UILabel>();
		for (int i = 0; i < pUIDataLabels.Length; ++i)
		{
			if (pUIDataLabels[i].name == "GuildSoldiertitleLabel")
			{
				m_TitleLabel = pUIDataLabels[i];
			}
			else if (pUIDataLabels[i].name == "QuantityLabel")
			{
				m_SoldierNumLabel = pUIDataLabels[i];
			}
		}
	}

	/// <summary>
	/// The count label shows filled helper slots over twice the member cap, two slots per member.
	/// For example, a cap of 30 gives "n/60". When it runs from Create before SetInfo, the count is
	/// still 0.
	/// </summary>
	public void SetList()
	{
		GuildData Guilddata = JCNetworkManager.Instance.m_pMyGuild;

		SetCount(Guilddata.m_CurrentMemberCount);

		if (m_SoldierNumLabel != null)
		{
			m_SoldierNumLabel.text = string.Format(DataManager.Instance().GetGameText("Maze_GuildSoldierNumber"), m_SoldierCount, Guilddata.m_MaxMemberCount * 2);
		}

		if (m_TitleLabel != null)
		{
			m_TitleLabel.text = string.Format(DataManager.Instance().GetGameText("Maze_GuildSoldierTitle"), Guilddata.m_GuildName);
		}
	}

	/// <summary>
	/// Expects an absolute time, like the ones SetInfo produces. While time remains the label shows
	/// a countdown, and otherwise it shows the waiting text.
	/// </summary>
	void SetHeroStatusLabel(UILabel Label, long Time)
	{
		if (DataManager.Instance().GetRemainTime(Time) > 0)
		{
			Label.text = DataManager.Instance().GetRemainTimeString(Time);
		}
		else
		{
			Label.text = DataManager.Instance().GetGameText("Maze_SoldierWaiting");
		}
	}

	/// <summary>
	/// A slot is registered only if its TID resolves to item data. Before SetInfo this returns
	/// false.
	/// </summary>
	bool GetHeroAction(int Index, int HeroIndex)
	{
		if (m_MazeHelperSlot == null)
		{
			return false;
		}

		ItemBase data = DataManager.Instance().GetItemData(m_MazeHelperSlot[Index].m_HelperData[HeroIndex].m_TID);
		if (data == null)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// DeActiveSprite is shown exactly when RareImg and ItemCard are hidden. ComebackImg shows
	/// while the helper's cooldown is running. The base five-argument SetHeroIcon then draws the
	/// icon.
	/// </summary>
	void SetHeroIcon(GameObject obj, int Index, int HeroIndex)
	{
		GUILD_MAZE_HELPER_DATA_SUMMARY data = m_MazeHelperSlot[Index].m_HelperData[HeroIndex];

		// 픽처 처리
		Transform[] pPanelTransforms = obj.GetComponentsInChildren<Transform>(true);
		for (int j = 0; j < pPanelTransforms.Length; ++j)
		{
			if (pPanelTransforms[j].name == "DeActiveSprite")
			{
				pPanelTransforms[j].gameObject.SetActive(!GetHeroAction(Index, HeroIndex));
			}
			else if (pPanelTransforms[j].name == "RareImg")
			{
				pPanelTransforms[j].gameObject.SetActive(GetHeroAction(Index, HeroIndex));
			}
			else if (pPanelTransforms[j].name == "ItemCard")
			{
				pPanelTransforms[j].gameObject.SetActive(GetHeroAction(Index, HeroIndex));
			}
			else if (pPanelTransforms[j].name == "ComebackImg")
			{
				if (DataManager.Instance().GetRemainTime(data.m_NextUseTime) > 0)
				{
					pPanelTransforms[j].gameObject.SetActive(true);
				}
				else
				{
					pPanelTransforms[j].gameObject.SetActive(false);
				}
			}
		}

		SetHeroIcon(obj, data.m_TID, data.m_Grade, data.m_Rare, data.m_Level);
	}

	/// <summary>
	/// Rows past the member array, or any row before SetInfo, are left untouched. Member type 3
	/// shows the master sprite and 4 the sub-master sprite, and other types hide it. Both helper
	/// icons are made active even when their slots are empty.
	/// </summary>
	protected override void SetColumnInfo(GameObject Object, int Index)
	{
		if (m_MazeHelperSlot == null)
		{
			return;
		}

		if (Index >= m_MazeHelperSlot.Length)
		{
			return;
		}

		UILabel[] m_ObjectLabel = Object.GetComponentsInChildren<UILabel>(true);
		for (int i = 0; i < m_ObjectLabel.Length; ++i)
		{
			// 길드원 이름
			if (m_ObjectLabel[i].name == "NameLabel")
			{
				if (m_MazeHelperSlot[Index].m_NickName != null)
				{
					m_ObjectLabel[i].text = m_MazeHelperSlot[Index].m_NickName;
				}
				else
				{
					m_ObjectLabel[i].text = "-";
				}
			}
			// 용병1 상태 라벨
			else if (m_ObjectLabel[i].name == "Hero1StatusLabel")
			{
				if (GetHeroAction(Index, 0))
				{
					long HeroTime = m_MazeHelperSlot[Index].m_HelperData[0].m_NextUseTime;
					SetHeroStatusLabel(m_ObjectLabel[i], HeroTime);
				}
				else
				{
					m_ObjectLabel[i].text = DataManager.Instance().GetGameText("NotRegist");
				}
			}
			// 용병2 상태 라벨
			else if (m_ObjectLabel[i].name == "Hero2StatusLabel")
			{
				if (GetHeroAction(Index, 1))
				{
					long HeroTime = m_MazeHelperSlot[Index].m_HelperData[1].m_NextUseTime;
					SetHeroStatusLabel(m_ObjectLabel[i], HeroTime);
				}
				else
				{
					m_ObjectLabel[i].text = DataManager.Instance().GetGameText("NotRegist");
				}
			}
			// 용병 탐색 중
			else if (m_ObjectLabel[i].name == "ExploringLabel")
			{
				m_ObjectLabel[i].text = DataManager.Instance().GetGameText("Maze_ReturnButton");
			}
		}

		// 픽처 처리
		UISprite[] m_ObjectSprites = Object.GetComponentsInChildren<UISprite>();
		for (int i = 0; i < m_ObjectSprites.Length; ++i)
		{
			if (m_ObjectSprites[i].name == "ClassSprite")
			{
				// 길드장
				if (m_MazeHelperSlot[Index].m_MemberType == 3)
				{
					m_ObjectSprites[i].gameObject.SetActive(true);
					m_ObjectSprites[i].spriteName = "GuildMasterIcon";
				}
				// 부길드장
                else if (m_MazeHelperSlot[Index].m_MemberType == 4)
				{
					m_ObjectSprites[i].gameObject.SetActive(true);
					m_ObjectSprites[i].spriteName = "SecondMastaer";
				}
				else
				{
					m_ObjectSprites[i].gameObject.SetActive(false);
				}
			}
		}

		// 픽처 처리
		Transform[] m_ObjectTransformss = Object.GetComponentsInChildren<Transform>();
		for (int i = 0; i < m_ObjectTransformss.Length; ++i)
		{
			if (m_ObjectTransformss[i].name == "HeroIcon1")
			{
				SetHeroIcon(m_ObjectTransformss[i].gameObject, Index, 0);
				m_ObjectTransformss[i].gameObject.SetActive(true);
			}
			else if (m_ObjectTransformss[i].name == "HeroIcon2")
			{
				SetHeroIcon(m_ObjectTransformss[i].gameObject, Index, 1);
				m_ObjectTransformss[i].gameObject.SetActive(true);
			}
		}
	}

	// 상위에서 호출됨
	public void SetInfo(GUILD_MAZE_GUILD_MEMBER_DATA_SUMMARY[] MazeHelperSlot)
	{
		m_MazeHelperSlot = MazeHelperSlot;

		// Adjusts the passed array in place. It turns each relative m_NextUseTime into an absolute
		// tick value, so 600 becomes now+600. Each slot with a positive TID adds one to
		// m_SoldierCount, so a member with both slots filled adds two.
		for (int i = 0; i < m_MazeHelperSlot.Length; ++i)
		{
			m_MazeHelperSlot[i].m_HelperData[0].m_NextUseTime += JCNetworkManager.Instance.GetNowTicks();
			m_MazeHelperSlot[i].m_HelperData[1].m_NextUseTime += JCNetworkManager.Instance.GetNowTicks();

			if (0 < m_MazeHelperSlot[i].m_HelperData[0].m_TID)
			{
				m_SoldierCount++;
			}

			if (0 < m_MazeHelperSlot[i].m_HelperData[1].m_TID)
			{
				m_SoldierCount++;
			}
		}

		// Redraws the rows first and then updates the title and count labels from the new total.
		Refresh();

		SetList();
	}

	/// <summary>
	/// Refreshes only the two status labels, so the countdowns tick without rebuilding the row.
	/// Inactive labels are not searched.
	/// </summary>
	protected override void UpdateColumnUI(GameObject Object, int Index)
	{
		if (m_MazeHelperSlot == null || Index >= m_MazeHelperSlot.Length)
		{
			return;
		}

		UILabel[] m_ObjectLabel = Object.GetComponentsInChildren<UILabel>();
		for (int i = 0; i < m_ObjectLabel.Length; ++i)
		{
			if(m_ObjectLabel[i].name == "Hero1StatusLabel")
			{
				if (GetHeroAction(Index, 0))
				{
					long HeroTime = m_MazeHelperSlot[Index].m_HelperData[0].m_NextUseTime;
					SetHeroStatusLabel(m_ObjectLabel[i], HeroTime);
				}
				else
				{
					m_ObjectLabel[i].text = DataManager.Instance().GetGameText("NotRegist");
				}
			}
			else if(m_ObjectLabel[i].name == "Hero2StatusLabel")
			{
				if (GetHeroAction(Index, 1))
				{
					long HeroTime = m_MazeHelperSlot[Index].m_HelperData[1].m_NextUseTime;
					SetHeroStatusLabel(m_ObjectLabel[i], HeroTime);
				}
				else
				{
					m_ObjectLabel[i].text = DataManager.Instance().GetGameText("NotRegist");
				}
			}
		}
	}
}
