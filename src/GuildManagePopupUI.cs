/*
 * Confirms one of two guild upgrades, and the mode comes from whichever Setting call ran last.
 * SettingBuffUpgrade or SettingGuildLevelUp looks up the cost for the current level and fills the
 * name, level-change and price labels. OK sends the matching request and blocks further clicks
 * until the reply; the reply closes the popup and, only on success, refreshes the guild screen.
 */
using UnityEngine;

/// <summary>
/// Guild management confirm: raise the guild level (paid from guild exp) or a guild skill by one
/// level (paid from guild skill points). Shows the change and its cost; OK sends the request and
/// refreshes the guild screen.
/// </summary>
public class GuildManagePopupUI : UIBase
{
	SkillData m_pSkillData = null;
	int m_iSkillLevel = 0;
	/// <summary>
	/// True after SettingGuildLevelUp and false after SettingBuffUpgrade, so OK sends the request
	/// of the last setup.
	/// </summary>
	bool m_bGuildLevelUp = false;

	/// <summary>
	/// Level up of pSkillData from iLevel to iLevel + 1.
	/// </summary>
	public void SettingBuffUpgrade(SkillData pSkillData, int iLevel)
	{
		m_bGuildLevelUp = false;
		m_pSkillData = pSkillData;
		m_iSkillLevel = iLevel;
		if (pSkillData == null) return;

		// The price row is the skill's base level plus the current level; for example, base 10 and
		// level 2 read row 12, with labels "LV2 > LV3".
		PriceData pPrice = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_GuildSkillLevelUp, pSkillData.iBaseLevel + iLevel);
		SetInfo(pSkillData.pSkillName, DataManager.Instance().GetGameText("Word_LV") + iLevel + " > " + DataManager.Instance().GetGameText("Word_LV") + (iLevel + 1), pPrice.m_Amount);
	}

	public void SettingGuildLevelUp()
	{
		m_bGuildLevelUp = true;
		GuildData pGuild = JCNetworkManager.Instance.m_pMyGuild;
		if (pGuild == null) return;

		PriceData pPrice = DataManager.Instance().GetUserActionPrice(EUserActionType.EUserActionType_GuildLevelUp, pGuild.m_GuildLevel);
		SetInfo(pGuild.m_GuildName, DataManager.Instance().GetGameText("Guild_level01") + pGuild.m_GuildLevel + " > " + (pGuild.m_GuildLevel + 1), pPrice.m_Amount);
	}

	void SetInfo(string strName, string strLevel, int iCost)
	{
		UILabel pLabel = FindChild<UILabel>("NameLabel");
		if (pLabel != null) pLabel.text = strName;
		pLabel = FindChild<UILabel>("LevelLabel");
		if (pLabel != null) pLabel.text = strLevel;
		pLabel = FindChild<UILabel>("PriceLabel");
		if (pLabel != null) pLabel.text = iCost.ToString();
	}

	public override void OnClick(GameObject gs)
	{
		// Set while a request is out, so repeated taps send nothing.
		if (m_bWaitServer) return;

		switch (gs.name)
		{
		case "PopupOKButton":
			m_bWaitServer = true;
			if (m_bGuildLevelUp)
				JCNetworkManager.Instance.SendGuildLevelUpReq(OnGuildLevelUp);
			else if (m_pSkillData != null)
				JCNetworkManager.Instance.SendSetGuildSkill(1, m_pSkillData.iID, OnSkillLevelUp);
			else
				CloseUI();
			break;
		case "PopupCancelButton":
		case "CloseButton":
			CloseUI();
			break;
		}
	}

	public void OnGuildLevelUp(short sError)
	{
		m_bWaitServer = false;
		// The popup closes on any reply; the guild screen is refreshed only when sError is 0.
		CloseUI();
		if (sError != 0) return;

		if (GuildUI.Instance() != null) GuildUI.Instance().RefreshGuildInfo(EGUILDSUMMARY.E_MYGUILD);
	}

	public void OnSkillLevelUp(short sError)
	{
		m_bWaitServer = false;
		CloseUI();
		if (sError != 0) return;

		if (GuildUI.Instance() != null && GuildUI.Instance().m_pGuildBuffPanel != null)
		{
			GuildUI.Instance().m_pGuildBuffPanel.OnSkillLevelUp();
		}
	}

	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("GuildManagePopupUI");
		return true;
	}
}
