using UnityEngine;

/// <summary>
/// Notice of the permissions the app uses, shown before the logo sequence on Android. The
/// confirm button closes it for good (m_bClose), which lets the logos go on.
/// </summary>
public class AgreementUI : UIBase
{
	public static bool m_bClose = false;

	public override void Create()
	{
		base.Create();

		UILabel pText = FindChild<UILabel>("AgreementLabel");
		if (pText != null)
		{
			pText.text = DataManager.Instance().GetGameText("AgreementUI_Text");
		}
	}

	public override void OnClick(GameObject gs)
	{
		if (gs.name == "ConfirmButton")
		{
			m_bClose = true;
			UIManager.Instance().RemoveUI("AgreementUI");
		}
	}

	// Only the confirm button closes it.
	public override bool IsPossibleClose()
	{
		return false;
	}
}
