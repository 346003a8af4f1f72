/*
 * Dungeon selection menu with two alternative layouts, a two-window and a three-window group,
 * chosen from the DAILYDUNGEON lock state. SettingWindow picks and activates the layout, stores it
 * in m_MainObject, then sets new markers and lock sprites inside it. SettingNewEffect and
 * SettingLockButton search only m_MainObject, so SettingWindow has to run before them, including
 * before SetActive; Create does no layout work. Clicks are forwarded to LobbyUI's dungeon entry
 * points together with this menu's LevelLockView.
 */
#region --- Import Directives

using UnityEngine;

#endregion


#region --- Class - (Type) : MaterialDungeonselUI

/// <summary>
/// 재료던전 이동 UI
/// </summary>
class MaterialDungeonselUI : MenuSelManager
{

	/// <summary>
	/// The active layout group; only SettingWindow assigns it.
	/// </summary>
	GameObject m_MainObject = null;
	#region --- Methods - (Public) : Core

	/// <summary>
	/// 초기화
	/// </summary>
	public override void Create()
	{
		base.Create();

		if (m_pParent == null)
			return;
	}

	public void SettingWindow()
	{
		int iWindowCnt = 0;

        LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;

        // When CheckLockState for DAILYDUNGEON returns 0 or less, the value that shows a lock
        // elsewhere, the two-window layout is used; any other value selects three windows.
        if (pLobbyUI.CheckLockState(ELobbyOpenUIType.DAILYDUNGEON) <= 0)
        {
        	iWindowCnt = 2;
        }
        else
        {
        	iWindowCnt = 3;
        }

		foreach (Transform trans in m_pParent.GetComponentsInChildren<Transform>(true))
		{
			switch (trans.name)
			{
				case "2Windows":
					{
						if (iWindowCnt == 2)
						{
							m_MainObject = trans.gameObject;
							trans.gameObject.SetActive(true);
						}
						else
							trans.gameObject.SetActive(false);
					}
					break;
				case "3Windows":
					{
						// Any count other than 2 selects the three-window group, so the two groups
						// are always switched opposite to each other.
						if (iWindowCnt != 2)
						{
							m_MainObject = trans.gameObject;
							trans.gameObject.SetActive(true);
						}
						else
							trans.gameObject.SetActive(false);
					}
					break;
				default:
					break;
			}
		}

		SettingNewEffect(true);
		SettingLockButton();
	}

	public void SettingNewEffect (bool bActive)
	{
        LobbyUI lobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
        if (lobbyUI != null)
        {
	        foreach (UISprite backlight in m_MainObject.GetComponentsInChildren<UISprite>(true))
	        {
	            switch (backlight.name)
	            {
					case "AncientDungeonNew":
		        	{
						CheckNewUI(backlight, bActive & lobbyUI.IsCheckDungeonNew());
		        		break;
		        	}
					case "OpalMineNew":
		        	{
						CheckNewUI(backlight, bActive & lobbyUI.IsCheckDailyDungeonNew());
		        		break;
		        	}
					case "GoldDungeonNew":
					{
						CheckNewUI(backlight, bActive & lobbyUI.IsCheckGoldDungeonNew());
						break;
					}
	              }
	          }
        }
	}

	/// <summary>
	/// Returns true without touching the button when LobbyUI is not open. Otherwise it returns the
	/// flag passed to RefreshLockButton, which is true when CheckLockState is 0 or less. Callers in
	/// this file ignore the return value.
	/// </summary>
	private bool SettingLockButton(UIButton pBtn, ELobbyOpenUIType eType)
	{
		bool bFind = false;

		LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
		if (pLobbyUI == null)
			return true;

		bFind = pLobbyUI.CheckLockState(eType) <= 0;
		RefreshLockButton(pBtn, bFind);

		return bFind;
	}

	public void SettingLockButton()
	{
        foreach (UIButton button in m_MainObject.GetComponentsInChildren<UIButton>(true))
        {
            switch (button.name)
            {
				case "AncientDungeon":
				{
					SettingLockButton(button, ELobbyOpenUIType.DUNGEON);
					break;
				}
				case "OpalMine":
				{
					SettingLockButton(button, ELobbyOpenUIType.DAILYDUNGEON);
					break;
				}
				case "GoldDungeon":
				{
					SettingLockButton(button, ELobbyOpenUIType.MINESTAGE);
					break;
				}
            }
        }
	}

	public override void SetActive(bool bActive)
	{
		base.SetActive(bActive);
		// Markers and locks are refreshed on every show and hide; both read m_MainObject.
		SettingNewEffect(bActive);

		SettingLockButton();
	}
	#endregion


	#region --- Methods - (Public : Delegate)

	public override void OnClick(GameObject gs)
	{
		LobbyUI lobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
		if (lobbyUI != null)
		{
			switch (gs.name)
			{
				case "AncientDungeon":
					{
						lobbyUI.OnClickDungeon(GetLevelLackData());
					}
					break;
				case "OpalMine":
					{
						lobbyUI.OnClickDailyDungeon(GetLevelLackData());
					}
					break;
				case "GoldDungeon":
					{
						lobbyUI.OnClickMineStage(false, GetLevelLackData());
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
	/////############################################################################

	#region --- Methods - (Public) : Operation

	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI(this.ToString());

		return base.CloseUI();
	}
	#endregion
}
#endregion
