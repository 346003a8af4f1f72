using UnityEngine;

/// <summary>
/// A friend standing on a conquest tower floor: name, level, the floor reached and the leader
/// hero; the visit button opens the friend's profile.
/// </summary>
public class ConquestFriendUI : UIBase
{
	JCFriend m_pFriend = null;

	public void SetInfo(JCFriend pFriend)
	{
		m_pFriend = pFriend;
		if (pFriend == null) return;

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

	public override void OnClick(GameObject gs)
	{
		switch (gs.name)
		{
		case "VisitButton":
			if (m_pFriend != null) JCNetworkManager.Instance.SendUserVisiteReq(m_pFriend.m_FriendNickName, OnVisit);
			break;
		case "CloseButton":
			CloseUI();
			break;
		}
	}

	public void OnVisit(short sError)
	{
		if (sError != 0) return;
		CloseUI();
		UIManager.Instance().AddUI("VisitUI", null);
	}

	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("ConquestFriendUI");
		return true;
	}
}
