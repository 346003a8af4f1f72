using UnityEngine;

/// <summary>
/// A friend standing on a conquest tower floor: name, level, the floor reached and the leader
/// hero; the visit button opens the friend's profile (the raid ranker panel's visit and close).
/// </summary>
public class ConquestFriendUI : RaidPartyUI
{
	public void SetInfo(JCFriend pFriend)
	{
		m_strVisitName = string.Empty;
		if (pFriend == null) return;
		m_strVisitName = pFriend.m_FriendNickName;

		UILabel pLabel = FindChild<UILabel>("NameLabel");
		if (pLabel != null) pLabel.text = pFriend.m_FriendNickName;
		pLabel = FindChild<UILabel>("LevelLabel");
		if (pLabel != null) pLabel.text = DataManager.Instance().GetGameText("Word_LV") + pFriend.m_FriendUserLevel;
		pLabel = FindChild<UILabel>("FloorLabel");
		if (pLabel != null) pLabel.text = pFriend.m_ConquestTID.ToString();
		pLabel = FindChild<UILabel>("PowerLabel");
		if (pLabel != null) pLabel.text = DataManager.Instance().CalcPower(pFriend.m_LeaderSlot).ToString();

		SetUnitSlot(FindChild("HeroIcon"), pFriend.m_LeaderSlot, 0, 0, false);
	}
}
