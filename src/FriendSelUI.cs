using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Picks a friend whose leader hero helps in the next battle. The list holds the player's friends
/// (then recommended players) with their leader; a friend can help while m_HelpFlag is set.
/// Opened by the start screens: for a stage or dungeon its start button starts the battle with
/// the picked friend; for a party with a friend slot (explore, conquest guardian, SetModeStart) a
/// pick fills that slot and closes the list.
/// </summary>
public class FriendSelUI : UIBase
{
	ListPanelFriendSel m_pListPanel = new ListPanelFriendSel();
	List<JCFriend> m_lstFriend = new List<JCFriend>();
	JCFriend m_pSelFriend = null;

	UIButton m_pFriendSlot = null;
	ModeStart m_pModeStart = null;

	bool m_bStart = false;
	bool m_bStartEffect = false;
	float m_fStartEffectTime = 0.0f;
	UI2DEffect m_pStartEffect = null;

	public override void Create()
	{
		base.Create();

		foreach (JCFriend pFriend in JCNetworkManager.Instance.m_FriendManager.m_MyFriends.Values) m_lstFriend.Add(pFriend);
		foreach (JCFriend pFriend in JCNetworkManager.Instance.m_FriendManager.m_RecommendFriends.Values) m_lstFriend.Add(pFriend);

		GameObject pPanel = FindChild("FriendPanel");
		if (pPanel != null)
		{
			m_pListPanel.Create(pPanel);
			m_pListPanel.SettingIconCnt(1, "ItemCard");
			m_pListPanel.SettingButtonCnt(1);
			m_pListPanel.SettingButtonInfo(0, "TogetherButton");
			if (m_lstFriend.Count > 0)
			{
				m_pListPanel.ResetUICount(m_lstFriend.Count, true);
				for (int i = 0; i < m_lstFriend.Count; i++)
				{
					DB_CHARACTER_DATA pLeader = m_lstFriend[i].m_LeaderSlot;
					m_pListPanel.SetInfo(i, m_lstFriend[i]);
					m_pListPanel.SetIcon(i, 0, pLeader.m_TID, pLeader.m_Level, pLeader.m_Rare, pLeader.m_Grade, 0, 1);
				}
				m_pListPanel.Refresh(true);
			}
		}

		SetActive(FindChild("NoneLabel"), m_lstFriend.Count == 0);
		RefreshSelect();
	}

	public void SetPayCount(int iPayCount)
	{
		UILabel pLabel = FindChild<UILabel>("PayLabel");
		if (pLabel != null) pLabel.text = iPayCount.ToString();
	}

	/// <summary>
	/// The party's friend slot, which shows the picked friend's leader.
	/// </summary>
	public void SetFriendSlot(UIButton pSlot)
	{
		m_pFriendSlot = pSlot;
	}

	public void SetModeStart(ModeStart pModeStart)
	{
		m_pModeStart = pModeStart;
	}

	/// <summary>
	/// Picks the friend of the tapped row (gs), or pFriend when gs is null; picking the friend
	/// already picked takes the pick back.
	/// </summary>
	public void ClickTogether(GameObject gs, JCFriend pFriend)
	{
		if (gs != null)
		{
			int iRow, iButton;
			if (m_pListPanel.GetButtonByGO(gs, out iRow, out iButton) == false || iRow < 0 || iRow >= m_lstFriend.Count) return;
			pFriend = m_lstFriend[iRow];
			if (pFriend.m_HelpFlag == 0) return;
			if (pFriend == m_pSelFriend) pFriend = null;
		}

		m_pSelFriend = pFriend;
		RefreshSelect();

		if (m_pModeStart == null) return;

		m_pModeStart.SelectFriend(pFriend);
		DB_CHARACTER_DATA pLeader = pFriend != null ? pFriend.m_LeaderSlot : new DB_CHARACTER_DATA();

		ExploreStartUI pExplore = UIManager.Instance().GetUI("ExploreStartUI") as ExploreStartUI;
		NewconquestRaidStartUI pConquest = UIManager.Instance().GetUI("ConquestRaidStartUI") as NewconquestRaidStartUI;
		GameObject pSlot = m_pFriendSlot != null ? m_pFriendSlot.gameObject : null;
		if (pExplore != null && pSlot != null)
			pExplore.SetFriendSlot(pSlot, pLeader, pFriend == null);
		else if (pConquest != null && pSlot != null)
			pConquest.SetFriendSlot(pSlot, pLeader, pFriend == null);
		else
			SetUnitSlot(pSlot, pLeader, 0, 0, false);

		// A pick for a party slot is done once it is made.
		if (gs != null) CloseUI();
	}

	void RefreshSelect()
	{
		UILabel pLabel = FindChild<UILabel>("SelectLabel");
		if (pLabel != null) pLabel.text = m_pSelFriend != null ? m_pSelFriend.m_FriendNickName : string.Empty;
		SetEnabled(FindChild<UIButton>("StartButton"), m_bStart == false);
	}

	/// <summary>
	/// Starts the battle of the screen below with the picked friend.
	/// </summary>
	void StartGame()
	{
		if (m_bStart) return;

		long lFriendUID = m_pSelFriend != null ? m_pSelFriend.m_FriendAccountUID : 0;

		MapStartUI pMapStart = UIManager.Instance().GetUI("MapStartUI") as MapStartUI;
		DungeonStartUI pDungeonStart = UIManager.Instance().GetUI("DungeonStartUI") as DungeonStartUI;
		EventStartUI pEventStart = UIManager.Instance().GetUI("EventStartUI") as EventStartUI;

		if (pMapStart != null && pMapStart.GetActive())
		{
			m_bStart = true;
			if (TutorialManager.IsVisible())
				pMapStart.TutorialStartGame(lFriendUID);
			else
				pMapStart.StartGame(lFriendUID);
		}
		else if (pDungeonStart != null && pDungeonStart.GetActive())
		{
			pDungeonStart.StartBattle(false);
		}
		else if (pEventStart != null && pEventStart.GetActive())
		{
			pEventStart.StartGame();
		}
		RefreshSelect();
	}

	/// <summary>
	/// Repeat play was set up (ContinueOptionStageUI): from here on ContinueUI presses the start
	/// buttons, with the first friend free to help when none is picked. A dungeon's start screen
	/// opens ContinueUI itself.
	/// </summary>
	public void ContinueGameStart()
	{
		if (m_pSelFriend == null || m_pSelFriend.m_HelpFlag == 0)
		{
			m_pSelFriend = null;
			for (int i = 0; i < m_lstFriend.Count; i++)
			{
				if (m_lstFriend[i].m_HelpFlag != 0)
				{
					m_pSelFriend = m_lstFriend[i];
					break;
				}
			}
		}
		RefreshSelect();

		DungeonStartUI pDungeonStart = UIManager.Instance().GetUI("DungeonStartUI") as DungeonStartUI;
		if (pDungeonStart != null && pDungeonStart.GetActive())
			pDungeonStart.StartBattle(true);
		else if (UIManager.Instance().GetUI("ContinueUI") == null)
			UIManager.Instance().AddUI("ContinueUI");
	}

	/// <summary>
	/// The start effect once the server let the battle start; the scene changes when it is over.
	/// </summary>
	public void PlayStartEffect()
	{
		m_bStartEffect = true;
		m_fStartEffectTime = Time.realtimeSinceStartup;
		m_pStartEffect = UIManager.Instance().Create2DEffect("FxReadyStart", false);
	}

	public bool IsPlayEffectEnd()
	{
		return m_bStartEffect && Time.realtimeSinceStartup - m_fStartEffectTime > 1.0f;
	}

	/// <summary>
	/// The start failed: the list can be used again.
	/// </summary>
	public void RePlayUI()
	{
		m_bStart = false;
		m_bStartEffect = false;
		if (m_pStartEffect != null)
		{
			UIManager.Instance().Destroy2DEffect(m_pStartEffect);
			m_pStartEffect = null;
		}
		RefreshSelect();
	}

	public override bool Update()
	{
		if (m_lstFriend.Count > 0) m_pListPanel.Update(this, false);
		return true;
	}

	public override void OnClick(GameObject gs)
	{
		if (m_bStart && gs.name != "CloseButton") return;

		switch (gs.name)
		{
		case "TogetherButton":
			ClickTogether(gs, null);
			break;
		case "StartButton":
		case "DungeonStartButton":
			StartGame();
			break;
		case "ContinueButton":
			// the repeat-play limits; that screen hides this list until it closes
			UIManager.Instance().AddUI("ContinueOptionStageUI");
			break;
		case "CloseButton":
			CloseUI();
			break;
		}
	}

	public override bool CloseUI()
	{
		if (m_bStart) return false;
		UIManager.Instance().RemoveUI("FriendSelUI");
		return true;
	}

	public override void Release()
	{
		if (m_pStartEffect != null) UIManager.Instance().Destroy2DEffect(m_pStartEffect);
		m_pStartEffect = null;
		base.Release();
	}
}
