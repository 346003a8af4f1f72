/*
 * Stage region selection menu that sets lock sprites on region buttons from LobbyUI's lock state
 * and routes clicks to the matching stage or mine-stage screen. SettingLockButton runs on Create
 * and on every SetActive. Closing uses a two-frame countdown: CloseUI sets m_iCloseCount to 2,
 * OnClick ignores input while it is non-zero, and Update removes the UI when it reaches 0.
 */
#region --- Import Directives

using UnityEngine;

#endregion


#region --- Class - (Type) : ContinentUI

/// <summary>
/// 스테이지 대륙 선택 UI
/// </summary>
public class ContinentUI : MenuSelManager
{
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

		SettingLockButton();
	}
	#endregion


	#region --- Methods - (Public) : Operations

	public void SettingLockButton()
	{
		LobbyUI lobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
		if (lobbyUI != null)
		{
			foreach (UIButton button in m_pParent.GetComponentsInChildren<UIButton>(true))
			{
				switch (button.name)
				{
					case "PelionContinent":
						{
							// The Pelion lock is refreshed only when a stage info record for this
							// fixed id exists; otherwise the button's lock sprites keep their
							// previous state.
							StageInfo sinfo = DataManager.Instance().GetStageInfo(361);
							if (sinfo != null)
							{
								// RefreshLockButton receives true, which shows the lock, when
								// CheckLockState returns 0 or less.
								RefreshLockButton(button, lobbyUI.CheckLockState(ELobbyOpenUIType.STAGE2) <= 0);
							}
						}
						break;

					case "GoldDungeon":
						{
							RefreshLockButton(button, lobbyUI.CheckLockState(ELobbyOpenUIType.MINESTAGE) <= 0);
						}
						break;
				}
			}
		}
	}

	public override void SetActive(bool bActive)
	{
		base.SetActive(bActive);

		SettingLockButton();
	}
	#endregion


	#region --- Methods - (Public : Delegate)

	public override void OnClick(GameObject gs)
	{
		// Once a close is pending, every click is ignored, including the close button and the base
		// handling.
		if (m_iCloseCount > 0)
			return;

		LobbyUI lobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
		if (lobbyUI != null)
		{
			switch (gs.name)
			{
				case "FernanContinent":
					{
						// 첫번째 지역
						lobbyUI.OnClickStage(false, Differ.NONE, SeasonMapType.SeasonOneMap, null);
					}
					break;
				case "PelionContinent":
					{
						// 두번째 지역
						lobbyUI.OnClickStage(false, Differ.NONE, SeasonMapType.SeasonTwoMap, GetLevelLackData());
					}
					break;
				case "GoldDungeon":
					{
						// 골드 던전으로 이동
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


	#region --- Methods - (Public) : Core

	/// <summary>
	/// 업데이트 처리
	/// </summary>
	/// <returns></returns>
	public override bool Update()
	{
		if (this.m_iCloseCount > 0)
		{
			this.m_iCloseCount--;

			// Returning false skips base.Update on the frame the UI is removed.
			if (this.m_iCloseCount == 0)
			{
				UIManager.Instance().RemoveUI("ContinentUI");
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
		if (this.m_iCloseCount > 0)
			return true;

		m_iCloseCount = 2;

		return base.CloseUI();
	}
	#endregion
}
#endregion
