/*
 * Shows a scrollable popup of daily reset notice texts. Create builds the drag panel, empties it,
 * then fills it with the game texts keyed DailyInitPopup01, DailyInitPopup02 and so on. Closing
 * removes the popup through the manager, and Release re-shows the attendance screen when the lobby
 * is active.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DailyResetUI : UIBase
{
	private DragPanel m_pNoticePanel;

	public override void Create()
	{
		base.Create();
		if (this.m_pParent == null)
		{
			return;
		}
		UIPanel[] componentsInChildren = this.m_pParent.GetComponentsInChildren<UIPanel>();
		// The panel object is always created, but it is attached to the parent only when a child
		// panel named Panel is found.
		this.m_pNoticePanel = new DragPanel();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (componentsInChildren[i].name == "Panel")
			{
				this.m_pNoticePanel.Create(this.m_pParent);
				break;
			}
		}
		this.m_pNoticePanel.ResetUICount(0, true);
		this.SettingMainUI();
	}

	private void SettingRule(List<string> plstText)
	{
		// Resizes the panel to one row per text before each row's ContentLabel is filled.
		this.m_pNoticePanel.ResetUICount(plstText.Count, true);
		UILabel[] componentsInChildren;
		int num;
		for (int i = 0; i < plstText.Count; i++)
		{
			componentsInChildren = this.m_pNoticePanel.GetItem(i).pPanelRootObj.GetComponentsInChildren<UILabel>(true);
			num = 0;
			num = 0;
			while (num < componentsInChildren.Length)
			{
				if (componentsInChildren[num].name == "ContentLabel")
				{
					componentsInChildren[num].text = plstText[i];
					break;
				}
				num++;
			}
		}
		this.m_pNoticePanel.Refresh(true);
	}

	public void SettingMainUI()
	{
		List<string> list = new List<string>();
		string gameText = null;
		int num = 0;
		// Keys are read in order until the first missing one. If 01 to 03 exist and 04 doesn't,
		// three rows are shown, and no key after a gap is ever read.
		while (true)
		{
			num++;
			gameText = DataManager.Instance().GetGameText(string.Format("DailyInitPopup{0:00}", num));
			if (gameText != null)
			{
				list.Add(gameText);
			}
			else
			{
				break;
			}
		}
		this.SettingRule(list);
	}

	public override bool Update()
	{
		return true;
	}

	public override void OnClick(GameObject gs)
	{
		if (gs.name == "PopupCloseButton")
		{
			this.CloseUI();
		}
	}

	public override void Release()
	{
		LobbyUI lobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
		AttendSelUI attendSelUI = UIManager.Instance().GetUI("AttendSelUI") as AttendSelUI;
		if (attendSelUI != null && lobbyUI != null && lobbyUI.GetActive())
		{
			attendSelUI.SetActive(true);
		}
		base.Release();
	}

	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("DailyResetUI");
		return base.CloseUI();
	}
}
