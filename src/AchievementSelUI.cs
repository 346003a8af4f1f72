/*
 * Sub-menu opened from the lobby that routes its buttons to LobbyUI achievement, mission and bless
 * screens and keeps their new-item markers in step. Create caches the special mission button,
 * rewrites two labels when HaienBlessUI.ShowCheck is false, and lights the markers; SetActive
 * re-evaluates the markers on every show or hide. Closing is deferred: CloseUI arms m_iCloseCount,
 * and Update counts it down and then removes the UI under the name "AchievementSelUI". Update can
 * also open SMissionUI on top of this menu when SMissionUI.m_bMainShow is set, and
 * UICallback_SMission hands it the cached button.
 */
#region --- Import Directives

using UnityEngine;

#endregion


#region --- Class - (Type) : AchievementSelUI

/// <summary>
/// 업적관련 선택 UI
/// </summary>
public class AchievementSelUI : MenuSelManager
{
	/// <summary>
	/// Update calls left before removal; zero means no close is pending. CloseUI sets it to 2, so
	/// Update removes the UI on its second call after closing.
	/// </summary>
	private int m_iCloseCount;
	/// <summary>
	/// Cached in Create from the child button named SpecialMission; if no such button exists it
	/// stays null, which disables both the auto-open in Update and the hand-off in
	/// UICallback_SMission.
	/// </summary>
	private GameObject m_pSmissionButton;



	#region --- Methods - (Public) : Core

	/// <summary>
	/// 초기화
	/// </summary>
	public override void Create()
	{
		base.Create();

		if (m_pParent == null)
			return;

		foreach (UIButton child in m_pParent.GetComponentsInChildren<UIButton>(true))
		{
			switch (child.name)
			{
				case "SpecialMission":
				{
					m_pSmissionButton = child.gameObject;
					break;
				}
			}
		}
		
		foreach (UILabel label in m_pParent.GetComponentsInChildren<UILabel>(true))
		{
			switch (label.name)
			{
				case "HaienblessLabel":
				{
					if(HaienBlessUI.ShowCheck() == false)
						label.text = DataManager.Instance().GetGameText("RakshuHand_Pack_Close_Title");
				}
				break;
				case "InfoLabel":
				{
					// Several labels may share the name InfoLabel, so only the one whose parent is
					// named Haienbless has its text replaced.
					if(HaienBlessUI.ShowCheck() == false
						&& label.transform.parent.name == "Haienbless")
						label.text = DataManager.Instance().GetGameText("RakshuHand_Pack_Close_Info");
				}
				break;
			}
		}

		SettingNewEffect(true);
	}
	#endregion

	#region --- Methods - (Public) : Operations

	/// <summary>
	/// Each marker is shown only when bActive and its own source both report something new; the
	/// non-short-circuit &amp; still calls every check. Passing false hides all markers and frees
	/// their effects through CheckNewUI. Nothing happens when LobbyUI is not open.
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
					case "GoogleAchievementNew":
					{
						CheckNewUI(backlight, bActive & lobbyUI.IsCheckTotalMissionNew());
						break;
					}
					case "DailyAchievementNew":
					{
						CheckNewUI(backlight, bActive & lobbyUI.IsCheckDailyMissionNew());
						break;
					}
					case "SpecialMissionNew":
					{
						CheckNewUI(backlight, bActive & SMissionUI.IsNew(this));
						break;
					}
					case "HaienblessNew":
					{
						CheckNewUI(backlight, bActive & HaienBlessUI.IsNew(0));
						break;
					}
					case "GuildAchievementNew":
					{
						CheckNewUI(backlight, bActive & lobbyUI.IsCheckGuildMissionNew());
						break;
					}
				}
			}
		}
	}

	public override void SetActive(bool bActive)
	{
		base.SetActive(bActive);

		SettingNewEffect(bActive);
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
				case "GoogleAchievement":
					{
						lobbyUI.OnClickAchievement(EAchievementMainType.EAchievementMainType_Total);
					}
					break;
				case "DailyAchievement":
					{
						lobbyUI.OnClickAchievement(EAchievementMainType.EAchievementMainType_Daily);
					}
					break;
				case "SpecialMission":
					{
						lobbyUI.OnClickSMission();
					}
					break;
				// Guild achievements need a guild: a null guild or a guild UID of 0 shows a basic
				// OK popup instead of opening the screen.
				case "GuildAchievement":
					{
						// 길드에 가입하지 않았을 경우
						if (JCNetworkManager.Instance.m_pMyGuild == null || JCNetworkManager.Instance.m_pMyGuild.m_GuildUID == 0)
							UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("GuildNone"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
						else
							lobbyUI.OnClickAchievement(EAchievementMainType.EAchievementMainType_Guild);
					}
					break;
				case "Haienbless":
					{
						lobbyUI.OnClickHaienBless();
					}
					break;
				case "CloseButton":
					{
						CloseUI();
					}
					break;
			}
		}

		// base.OnClick runs for every click, even when LobbyUI is missing or the name matches no
		// case.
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

			// Reached on the second Update after CloseUI. LobbyUI's icons are refreshed once more
			// before removal, and returning false skips base.Update on this frame.
			if (this.m_iCloseCount == 0)
			{
				// 한번 갱신해준다.
				LobbyUI lobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
				if (lobbyUI != null)
				{
					lobbyUI.CheckNewIcon();
				}

				UIManager.Instance().RemoveUI("AchievementSelUI");
				return false;
			}
		}

		// SMissionUI.m_bMainShow works as a one-shot request: it is cleared whether or not a new
		// SMissionUI is opened. It is not acted on while a tutorial is visible.
		if (!TutorialManager.IsVisible() && m_pSmissionButton != null && SMissionUI.m_bMainShow == true)
		{
			// 보여주기전 스몰보기가 열려있다면 닫지 않음
			SMissionUI ui = UIManager.Instance().GetUI("SMissionUI") as SMissionUI;
			if (ui == null)
			{
				SetView("AchievementSelUI", true);
				UIManager.Instance().AddUI("SMissionUI", UICallback_SMission);
			}

			SMissionUI.m_bMainShow = false;
		}

		base.Update();

		return true;
	}
	#endregion


	#region --- Methods - (Private) : Delegate

	/// <summary>
	/// Runs once SMissionUI has been added. This menu is hidden, which also hides its markers, and
	/// the cached button is passed to the new UI.
	/// </summary>
	private void UICallback_SMission(UIBase pUi, int iSel)
	{
		SetActive(false);
		//현재 열려있는 UI상위에 보여지는거니 따로 관리하지는 않겠ㅅ습니다ㅏㅏㅏㅏㅏ

		SMissionUI smissionUI = pUi as SMissionUI;
		if (smissionUI == null)
			return;

		if (m_pSmissionButton != null)
		{
			smissionUI.SetSmissionButton(this, null, m_pSmissionButton);
		}
	}
	#endregion



	#region --- Methods - (Public) : Operation

	public override bool CloseUI()
	{
		LobbyUI lobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
		if (lobbyUI != null)
		{
			lobbyUI.CheckNewIcon();
		}

		// A repeated close while the countdown runs returns true without calling base.CloseUI
		// again.
		if (this.m_iCloseCount > 0)
			return true;

		m_iCloseCount = 2;

		return base.CloseUI();
	}
	#endregion
}
#endregion
