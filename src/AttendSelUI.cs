/*
 * Attendance sub-menu that enables its attendance and event buttons from network-side flags, shows
 * a live countdown to the content reset, and forwards clicks to LobbyUI. Update rewrites the reset
 * label every frame, and CloseUI removes the UI at once rather than through a countdown.
 */
#region --- Import Directives

using UnityEngine;

#endregion


#region --- Class - (Type) : AttendSelUI

/// <summary>
/// 출석관련 선택 UI
/// </summary>
public class AttendSelUI : MenuSelManager
{
	private UILabel m_pResetTimeLabel;



	#region --- Methods - (Public) : Core

	/// <summary>
	/// 초기화
	/// </summary>
	public override void Create()
	{
		base.Create();

		if (m_pParent == null)
			return;

		foreach (UILabel label in m_pParent.GetComponentsInChildren<UILabel>(true))
		{
			switch (label.name)
			{
				case "DailyResetTimeLabel":
					{
						m_pResetTimeLabel = label;
					}
					break;
			}
		}

		// 출석 버튼인지 이벤트 버튼인지 확인
		foreach (UIButton btn in m_pParent.GetComponentsInChildren<UIButton>(true))
		{
			if (btn.name == "AttendButton")
			{
				// A value of 0 disables the button and any other value enables it; the EventButton
				// branch below follows the same rule with m_iSevenDayAttendType.
				if (JCNetworkManager.Instance.m_iAttendanceType == 0)
				{
					SetEnabled(btn, false);
				}
				else
				{
					SetEnabled(btn, true);
				}
			}
			else if (btn.name == "EventButton")
			{
				if (JCNetworkManager.Instance.m_iSevenDayAttendType == 0)
				{
					SetEnabled(btn, false);
				}
				else
				{
					SetEnabled(btn, true);
				}
			}
		}
	}
	/// <summary>
	/// 업데이트 처리
	/// </summary>
	/// <returns></returns>
	public override bool Update()
	{
		if (m_pResetTimeLabel != null)
			m_pResetTimeLabel.text = DataManager.Instance().GetRemainTimeString(JCNetworkManager.Instance.m_ContentResetTime);

		return base.Update();
	}
	#endregion


	#region --- Methods - (Public) : Delegate

	public override void OnClick(GameObject gs)
	{
		LobbyUI lobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
		if (lobbyUI != null)
		{
			switch (gs.name)
			{
				// Both buttons open the same attendance screen. AttendUI.m_bFirstViewEvent is set
				// just before the call and selects whether the event view is shown first.
				case "AttendButton":
					{
						AttendUI.m_bFirstViewEvent = false;
						lobbyUI.OnClickAttend();
					}
					break;
				case "EventButton":
					{
						AttendUI.m_bFirstViewEvent = true;
						lobbyUI.OnClickAttend();
					}
					break;
				case "DailyResetButton":
					{
						lobbyUI.OnClickDailyReset();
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

	#region --- Methods - (Public) : Operation

	public override bool CloseUI()
	{
		// Removes itself under the name returned by ToString() before the base close runs.
		UIManager.Instance().RemoveUI(this.ToString());

		return base.CloseUI();
	}
	#endregion
}
#endregion
