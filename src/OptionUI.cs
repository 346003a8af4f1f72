/*
 * Options screen that finds one panel object per tab by name in Create, in the enum's order, and
 * shows exactly one of them at a time. RefreshOption pushes the current settings into the check
 * boxes, and OnActivate turns the player's toggles back into settings. The m_bSetting flag keeps
 * those two directions apart, so setting boxes from code never writes the settings back. The tabs
 * are check boxes as well: checking one switches the panel.
 */
using UnityEngine;

/// <summary>
/// Options, opened from the menu popup: sound (music, effects), game (push alarm, damage numbers,
/// frame rate, language, credits) and account (nickname, account link). The open panel is picked
/// by SetPanel; closing shows the menu popup again.
/// </summary>
public class OptionUI : UIBase
{
	public enum EOptionUIPanel
	{
		EOptionUIPanel_Game = 0,
		EOptionUIPanel_Sound = 1,
		EOptionUIPanel_Account = 2,
		EOptionUIPanel_Max,
	}

	/// <summary>
	/// Both name arrays are indexed by EOptionUIPanel values, so their order must match the enum:
	/// Game, Sound, Account.
	/// </summary>
	static readonly string[] PANELNAMES = { "GamePanel", "SoundPanel", "AccountPanel" };
	static readonly string[] TABNAMES = { "GameTab", "SoundTab", "AccountTab" };

	EOptionUIPanel m_ePanel = EOptionUIPanel.EOptionUIPanel_Game;
	/// <summary>
	/// Sized by the enum's Max, which is 3, one slot per name in PANELNAMES.
	/// </summary>
	GameObject[] m_pPanels = new GameObject[(int)EOptionUIPanel.EOptionUIPanel_Max];
	bool m_bSetting = false;

	public override void Create()
	{
		base.Create();

		for (int i = 0; i < m_pPanels.Length; i++)
		{
			m_pPanels[i] = FindChild(PANELNAMES[i]);
		}

		UILabel pNick = FindChild<UILabel>("NickNameLabel");
		if (pNick != null) pNick.text = JCNetworkManager.Instance.GetNickName();

		UILabel pAccount = FindChild<UILabel>("AccountLabel");
		// Without account info the label keeps its authored text.
		if (pAccount != null && DataManager.Instance().IsAccountInfo()) pAccount.text = DataManager.Instance().GetAccountInfo().strUserID;

		RefreshOption();
	}

	public void SetPanel(EOptionUIPanel ePanel)
	{
		// An out-of-range panel value falls back to the game panel instead of indexing past the
		// arrays.
		if (ePanel < 0 || ePanel >= EOptionUIPanel.EOptionUIPanel_Max) ePanel = EOptionUIPanel.EOptionUIPanel_Game;
		m_ePanel = ePanel;

		for (int i = 0; i < m_pPanels.Length; i++)
		{
			SetActive(m_pPanels[i], i == (int)m_ePanel);
		}
		RefreshOption();
	}

	/// <summary>
	/// The check boxes show the options as they are.
	/// </summary>
	void RefreshOption()
	{
		// While this flag is set, OnActivate returns at once, so any callback raised by the
		// assignments below cannot write a setting or switch a panel.
		m_bSetting = true;
		SetCheck("BGMCheck", SoundManager.Instance().IsBgmEnable());
		SetCheck("EffectCheck", SoundManager.Instance().IsEffectEnable());
		SetCheck("PushCheck", JCNetworkManager.Instance.GetPushAlaram() == 1);
		SetCheck("DamageFontCheck", DataManager.Instance().m_bDamgeFontView);
		// The box is on when m_iFrame is above 1; the FrameCheck handler stores 2 for on and 1 for
		// off.
		SetCheck("FrameCheck", DataManager.Instance().m_iFrame > 1);
		for (int i = 0; i < TABNAMES.Length; i++) SetCheck(TABNAMES[i], i == (int)m_ePanel);
		m_bSetting = false;
	}

	void SetCheck(string strName, bool bCheck)
	{
		UICheckbox pCheck = FindChild<UICheckbox>(strName);
		if (pCheck != null) pCheck.isChecked = bCheck;
	}

	public override void OnActivate(GameObject gs)
	{
		if (m_bSetting) return;

		UICheckbox pCheck = gs.GetComponent<UICheckbox>();
		if (pCheck == null) return;
		bool bCheck = pCheck.isChecked;

		switch (gs.name)
		{
		case "BGMCheck":
			SoundManager.Instance().SetBGMEnalbe(bCheck);
			break;
		case "EffectCheck":
			SoundManager.Instance().SetEffectEnalbe(bCheck);
			break;
		case "PushCheck":
			// The push alarm is sent to the server as 1 or 0 instead of being saved locally; a
			// refresh reads it back through GetPushAlaram.
			JCNetworkManager.Instance.SendGameOptionReq(bCheck ? 1 : 0);
			break;
		case "DamageFontCheck":
			DataManager.Instance().m_bDamgeFontView = bCheck;
			DataManager.Instance().SaveMyGameOption();
			break;
		case "FrameCheck":
			DataManager.Instance().DefaultFrame(bCheck ? 2 : 1);
			DataManager.Instance().SaveMyGameOption();
			break;
		default:
			for (int i = 0; i < TABNAMES.Length; i++)
			{
				// Only a tab becoming checked switches panels; the previous tab's uncheck is
				// ignored, so SetPanel runs once for each switch.
				if (gs.name == TABNAMES[i] && bCheck) SetPanel((EOptionUIPanel)i);
			}
			break;
		}
	}

	public override void OnClick(GameObject gs)
	{
		switch (gs.name)
		{
		case "CloseButton":
			CloseUI();
			break;
		case "LanguageButton":
			UIManager.Instance().AddUI("LanguageUI", null);
			break;
		case "CreditButton":
			UIManager.Instance().AddUI("CreditUI", null);
			break;
		case "AccountLinkButton":
			UIManager.Instance().AddUI("GuestPopupUI", null);
			break;
		}
	}

	public override bool CloseUI()
	{
		// The screen removes itself first, then shows the menu popup again if that popup still
		// exists.
		UIManager.Instance().RemoveUI("OptionUI");

		MenuPopupUI pMenu = UIManager.Instance().GetUI("MenuPopupUI") as MenuPopupUI;
		if (pMenu != null) pMenu.SetActive(true);
		return true;
	}
}
