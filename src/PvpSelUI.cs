/*
 * PvP selection menu that shows "new" markers and lock sprites for the arena and cross-arena
 * buttons from LobbyUI state, and forwards clicks to LobbyUI with this menu's LevelLockView. Both
 * refreshes run on Create and again on every SetActive. Closing is delayed by a two-frame
 * countdown: CloseUI sets m_iCloseCount to 2, and Update removes the UI when it reaches 0.
 */
#region --- Import Directives

using UnityEngine;

#endregion


#region --- Class - (Type) : PvpSelUI

/// <summary>
/// PvP 선택 UI
/// </summary>
public class PvpSelUI : MenuSelManager
{
	/// <summary>
	/// Zero when no close is pending; a positive value is the number of Update calls left before
	/// removal.
	/// </summary>
	private int m_iCloseCount;



	#region --- Methods - (Public) : Core

	/// <summary>
	/// 초기화
	/// </summary>
	public override void Create()
	{
		base.Create();

		if (m_pParent == null)
			return;

		SettingNewEffect(true);

		// 크로스아레나 잠금
		SettingLockButton();
	}
	#endregion


	#region --- Methods - (Public) : Operations

	/// <summary>
	/// A marker appears only when bActive and the matching LobbyUI check are both true; nothing
	/// changes when LobbyUI is not open.
	/// </summary>
	public void SettingNewEffect(bool bActive)
	{
		LobbyUI lobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
		if (lobbyUI != null)
		{
			foreach (UISprite backlight in m_pParent.GetComponentsInChildren<UISprite>(true))
			{
				switch (backlight.name)
				{
					case "ArenaNew":
						{
							CheckNewUI(backlight, bActive & lobbyUI.IsCheckArenaNew());
						}
						break;
					case "CombinearenaNew":
						{
							CheckNewUI(backlight, bActive & lobbyUI.IsCheckWorldArenaNew());
						}
						break;
				}
			}
		}
	}

	public void SettingLockButton()
	{
		LobbyUI lobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
		if (lobbyUI != null)
		{
			foreach (UIButton button in m_pParent.GetComponentsInChildren<UIButton>(true))
			{
				switch (button.name)
				{
					case "Arena":
						{
							// Lock sprites are shown when CheckLockState returns 0 or less.
							RefreshLockButton(button, lobbyUI.CheckLockState(ELobbyOpenUIType.ARENA) <= 0);
						}
						break;

					case "Combinearena":
						{
							RefreshLockButton(button, lobbyUI.CheckLockState(ELobbyOpenUIType.WORLDARENA) <= 0);
						}
						break;
				}
			}
		}
	}

	public override void SetActive(bool bActive)
	{
		base.SetActive(bActive);

		SettingNewEffect(bActive);
		SettingLockButton();
	}
	#endregion


	#region --- Methods - (Public : Delegate)

	/// <summary>
	/// Unlike ContinentUI, this menu still handles clicks while a close is pending.
	/// </summary>
	public override void OnClick(GameObject gs)
	{
		LobbyUI lobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
		if (lobbyUI != null)
		{
			switch (gs.name)
			{
				case "Arena":
					{
						lobbyUI.OnClickArena(GetLevelLackData());
					}
					break;
				case "Combinearena":
					{
						lobbyUI.OnClickWorldArena(GetLevelLackData());
					}
					break;
				case "CloseButton":
					{
						CloseUI();
					}
					break;
			}
		}

		base.OnClick(gs);
	}
	#endregion


	#region --- Methods - (Public) : Core

	/// <summary>
	/// 업데이트 처리
	/// </summary>
	/// <returns></returns>
	public override bool Update()
	{
        // 일정시간 후 UI 사라짐
		if (this.m_iCloseCount > 0)
		{
			this.m_iCloseCount--;

			// On the second Update after CloseUI the UI is removed and false is returned, which
			// skips base.Update.
			if (this.m_iCloseCount == 0)
			{
				UIManager.Instance().RemoveUI("PvpSelUI");
				return false;
			}
		}

		base.Update();

		return true;
	}
	#endregion


	#region --- Methods - (Public) : Operation

	public override bool CloseUI()
	{
		// Repeated closes during the countdown return true without restarting it or calling
		// base.CloseUI.
		if (this.m_iCloseCount > 0)
			return true;

		m_iCloseCount = 2;

		return base.CloseUI();
	}
	#endregion
}
#endregion
