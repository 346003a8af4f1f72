using UnityEngine;

/// <summary>
/// A member of the player's own guild on the guild war field: name, level and the two war parties
/// with their heroes' HP and SP, from the profile answer.
/// </summary>
public class GuildWarFriendInfoPopupui : UIBase
{
	public void Refresh()
	{
		GuildWarPlayerData pData = JCNetworkManager.Instance.m_GuildWarPlayerData;

		UILabel pLabel = FindChild<UILabel>("NameLabel");
		if (pLabel != null) pLabel.text = DataManager.Instance().GetGameText("Word_LV") + pData.m_UserLevel + " " + pData.m_NickName;
		pLabel = FindChild<UILabel>("AttackedLabel");
		if (pLabel != null) pLabel.text = pData.m_MyTeamAttekedSlotCount.ToString();

		for (int i = 0; i < pData.m_EnermySlot1.Length; i++)
		{
			SetUnitSlot(FindChild("Party1Hero" + (i + 1)), pData.m_EnermySlot1[i], pData.m_EnemyHP1[i], pData.m_EnemySP1[i], true);
			SetUnitSlot(FindChild("Party2Hero" + (i + 1)), pData.m_EnermySlot2[i], pData.m_EnemyHP2[i], pData.m_EnemySP2[i], true);
		}
	}

	public override void OnClick(GameObject gs)
	{
		if (gs.name == "CloseButton" || gs.name == "OKButton")
		{
			CloseUI();
		}
	}

	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("GuildWarFriendInfoPopupUI");
		return true;
	}
}
