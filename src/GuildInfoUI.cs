/*
 * Shows one guild's details and up to thirty member rows, all filled once by Init from the
 * GuildData and member list it is given, which later clicks read back. The join button sends a
 * join request; m_bWaitServer stays set until OnJoin answers. A free guild is then fetched as the
 * player's own guild, and this screen closes while GuildUI switches to its member panel; any other
 * guild gets a popup saying the request was sent. A visit opens VisitUI once the server answers.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A guild's details, from a guild list (EGuildNone tab it was opened from) or a player's profile:
/// name, level, members, master, greeting, and the members ("Member1".."Member30": level, name,
/// visit button). From a list of guilds to join, the join button asks to join.
/// </summary>
public class GuildInfoUI : UIBase
{
	/// <summary>
	/// Members past this count get no row, and the visit lookup stops here too.
	/// </summary>
	const int MEMBERMAX = 30;

	EGuildNone m_eSel = EGuildNone.E_GuildNoneCnt;
	GuildData m_pGuild = null;
	List<GuildMemberData> m_lstMember = null;

	public void Init(EGuildNone eSel, GuildData pGuild, List<GuildMemberData> lstMember)
	{
		m_eSel = eSel;
		m_pGuild = pGuild;
		m_lstMember = lstMember;
		// With no guild, only the fields are stored; labels, rows and the join button keep
		// whatever they showed before.
		if (pGuild == null) return;

		SetLabel("GuildNameLabel", pGuild.m_GuildName);
		SetLabel("GuildLevelLabel", DataManager.Instance().GetGameText("Guild_level01") + pGuild.m_GuildLevel);
		SetLabel("GuildMemberLabel", pGuild.m_CurrentMemberCount + "/" + pGuild.m_MaxMemberCount);
		SetLabel("GuildMasterLabel", pGuild.m_MasterNickName);
		SetLabel("GuildGreetingLabel", DataManager.Instance().FilteringChattingMessage(pGuild.m_GuildGreeting));
		SetLabel("GuildPointLabel", pGuild.m_GuildExp.ToString());

		UITexture pFlag = FindChild<UITexture>("GuildFlag");
		if (pFlag != null)
		{
			// The banner name pads the mark to four digits, e.g. mark 7 gives
			// "guildbanner/flag_0007".
			UITextureInfo pTex = UIManager.Instance().GetUITex(string.Format("guildbanner/flag_{0:0000}", pGuild.m_GuildMark));
			if (pTex != null) pFlag.SetCustomTexture(pTex);
		}

		for (int i = 0; i < MEMBERMAX; i++)
		{
			GameObject pRow = FindChild("Member" + (i + 1));
			if (pRow == null) continue;

			// Rows past the list's end are hidden, so a shorter list leaves no old rows from an
			// earlier Init.
			bool bMember = lstMember != null && i < lstMember.Count;
			pRow.SetActive(bMember);
			if (bMember == false) continue;

			GuildMemberData pMember = lstMember[i];
			SetRowLabel(pRow, "LevelLabel", DataManager.Instance().GetGameText("Word_LV") + pMember.m_Level);
			SetRowLabel(pRow, "NameLabel", pMember.m_NickName);
			SetRowLabel(pRow, "LoginLabel", DataManager.Instance().GetLastLoingTime(pMember.m_LastLoginTime));
			Transform pVisit = pRow.transform.Find("VisitButton");
			// The player's own row, matched by nickname, gets no visit button.
			if (pVisit != null) pVisit.gameObject.SetActive(pMember.m_NickName != JCNetworkManager.Instance.GetNickName());
		}

		// Only a player without a guild, looking at the lists of guilds, can ask to join.
		bool bJoin = (eSel == EGuildNone.E_SortRecommend || eSel == EGuildNone.E_SortRanking || eSel == EGuildNone.E_SortAccept) && JCNetworkManager.Instance.m_pMyGuild == null;
		SetActive(FindChild("JoinButton"), bJoin);
	}

	void SetLabel(string strName, string strText)
	{
		UILabel pLabel = FindChild<UILabel>(strName);
		if (pLabel != null) pLabel.text = strText;
	}

	void SetRowLabel(GameObject pRow, string strName, string strText)
	{
		Transform t = pRow.transform.Find(strName);
		if (t != null) t.GetComponent<UILabel>().text = strText;
	}

	public override void OnClick(GameObject gs)
	{
		// While a join request is pending, every click is ignored, the close button included.
		if (m_bWaitServer) return;

		switch (gs.name)
		{
		case "JoinButton":
			if (m_pGuild != null)
			{
				m_bWaitServer = true;
				JCNetworkManager.Instance.SendJoinGuildReq(m_pGuild.m_GuildName, (byte)EGuildJoinReqType.EGuildJoinReqType_JoinReq, OnJoin);
			}
			return;
		case "CloseButton":
			CloseUI();
			return;
		case "VisitButton":
			if (gs.transform.parent != null && m_lstMember != null)
			{
				// A row named "MemberN" maps back to list index N-1, e.g. "Member3" gives index 2.
				for (int i = 0; i < m_lstMember.Count && i < MEMBERMAX; i++)
				{
					if (gs.transform.parent.name == "Member" + (i + 1))
					{
						JCNetworkManager.Instance.SendUserVisiteReq(m_lstMember[i].m_NickName, OnVisit);
						return;
					}
				}
			}
			return;
		}
	}

	/// <summary>
	/// A free guild takes the player in at once (the guild screen then shows it); otherwise the
	/// request waits for the master.
	/// </summary>
	public void OnJoin(short sError)
	{
		m_bWaitServer = false;
		// The waiting flag is cleared first, so after an error the join can be tried again.
		if (sError != 0) return;

		// m_pGuild is set here, since the request is only sent when it is.
		EGuildJoinType eType = (EGuildJoinType)m_pGuild.m_GuildJoinType;
		if (eType == EGuildJoinType.EGuildJoinType_Free || eType == EGuildJoinType.EGuildJoinType_PrivateFree)
		{
			JCNetworkManager.Instance.SendGetMyGuildReq(OnGetMyGuild);
			return;
		}
		UIManager.Instance().OpenPopup(null, null, string.Format(DataManager.Instance().GetGameText("GuildUI_PopupRequest"), m_pGuild.m_GuildName), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
		CloseUI();
	}

	public void OnGetMyGuild(short sError)
	{
		// If the player's guild is still unknown, the screen stays open.
		if (sError != 0 || JCNetworkManager.Instance.m_pMyGuild == null) return;

		CloseUI();
		if (GuildUI.Instance() != null) GuildUI.Instance().SetGuild(EGuildUIPanel.E_GuildMemberPanel);
	}

	public void OnVisit(short sError)
	{
		if (sError != 0) return;
		// This screen is hidden, not removed, so it keeps its state.
		SetActive(false);
		UIManager.Instance().AddUI("VisitUI", null);
	}

	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("GuildInfoUI");
		return true;
	}
}
