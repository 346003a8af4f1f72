using UnityEngine;

/// <summary>
/// The current special mission (JCNetworkManager.m_iSpecialEventPlayID): its name, description,
/// reward and how many plays are left (m_iSpecialEventPlayCount, 0 when done). Once it is done
/// the complete button takes the reward. m_bMainShow asks the screen with the mission button to
/// open this window after a mission was completed elsewhere.
/// </summary>
public class SMissionUI : UIBase
{
	public static bool m_bMainShow = false;

	UIBase m_pOwnerUI = null;
	GameObject m_pInfoObject = null;
	GameObject m_pSmissionButton = null;

	/// <summary>
	/// 0 when mission iIdx is done: with counts, when it just went from iBeforeCount (plays left)
	/// to iNowCount; with -1 for all three, for the current mission. -1 otherwise.
	/// </summary>
	public static int IsCompletSMission(int iIdx, int iBeforeCount, int iNowCount)
	{
		JCNetworkManager pNet = JCNetworkManager.Instance;
		if (iIdx < 0)
		{
			iIdx = pNet.m_iSpecialEventPlayID;
			iNowCount = pNet.m_iSpecialEventPlayCount;
			iBeforeCount = 1;
		}

		if (iIdx == 0 || DataManager.Instance().GetSpecialMission(iIdx) == null) return -1;
		if (iNowCount <= 0 && iBeforeCount > 0) return 0;
		return -1;
	}

	/// <summary>
	/// Whether the current mission's reward waits (the new mark of the mission button). A given
	/// info object ("SmissionInfo") shows the mission's name and the plays left.
	/// </summary>
	public static bool IsNew(UIBase pUI, GameObject pInfoObject = null)
	{
		SpecialMission pData = DataManager.Instance().GetSpecialMission(JCNetworkManager.Instance.m_iSpecialEventPlayID);

		if (pInfoObject != null)
		{
			pInfoObject.SetActive(pData != null);
			if (pData != null)
			{
				UILabel[] pLabels = pInfoObject.GetComponentsInChildren<UILabel>(true);
				for (int i = 0; i < pLabels.Length; i++)
				{
					if (pLabels[i].name == "SmissionNameLabel") pLabels[i].text = pData.m_MissionName;
					else if (pLabels[i].name == "SmissionCountLabel") pLabels[i].text = Mathf.Max(0, JCNetworkManager.Instance.m_iSpecialEventPlayCount).ToString();
				}
			}
		}

		return IsCompletSMission(-1, -1, -1) >= 0;
	}

	/// <summary>
	/// Shows mission pData in the mission window.
	/// </summary>
	public static void GoMission(SpecialMission pData)
	{
		if (pData == null) return;

		SMissionUI pUI = UIManager.Instance().GetUI("SMissionUI") as SMissionUI;
		if (pUI != null)
		{
			pUI.SetActive(true);
			pUI.Refresh();
			return;
		}
		UIManager.Instance().AddUI("SMissionUI", null);
	}

	public override void Create()
	{
		base.Create();
		Refresh();
	}

	/// <summary>
	/// pButton (of pOwnerUI) gets its new mark again when this window changes.
	/// </summary>
	public void SetSmissionButton(UIBase pOwnerUI, GameObject pInfoObject, GameObject pButton)
	{
		m_pOwnerUI = pOwnerUI;
		m_pInfoObject = pInfoObject;
		m_pSmissionButton = pButton;
		RefreshButton();
	}

	void RefreshButton()
	{
		if (m_pSmissionButton != null) SetNewIcon(m_pSmissionButton, "NewImg", IsNew(m_pOwnerUI, m_pInfoObject));
	}

	public void Refresh()
	{
		JCNetworkManager pNet = JCNetworkManager.Instance;
		SpecialMission pData = DataManager.Instance().GetSpecialMission(pNet.m_iSpecialEventPlayID);

		SetActive(FindChild("MissionPanel"), pData != null);
		SetActive(FindChild("NoneLabel"), pData == null);
		if (pData != null)
		{
			UILabel pLabel = FindChild<UILabel>("MissionNameLabel");
			if (pLabel != null) pLabel.text = pData.m_MissionName;
			pLabel = FindChild<UILabel>("MissionDescLabel");
			if (pLabel != null) pLabel.text = pData.m_MissionDesc;
			pLabel = FindChild<UILabel>("CountLabel");
			if (pLabel != null) pLabel.text = Mathf.Max(0, pNet.m_iSpecialEventPlayCount).ToString();

			GameObject pIcon = FindChild("RewardIcon");
			if (pData.m_iItemID != 0)
			{
				SetIconUI(pData.m_iItemID, pIcon, 0, 0, 0, pData.m_iItemCount);
				SetIconTip(pData.m_iItemID, pIcon, pData.m_iItemCount);
			}
			else
			{
				SetActive(pIcon, false);
			}
		}

		SetEnabled(FindChild<UIButton>("CompleteButton"), IsCompletSMission(-1, -1, -1) >= 0);
		RefreshButton();
	}

	public override void OnClick(GameObject gs)
	{
		if (m_bWaitServer) return;

		switch (gs.name)
		{
		case "CompleteButton":
			if (IsCompletSMission(-1, -1, -1) >= 0)
			{
				m_bWaitServer = true;
				JCNetworkManager.Instance.SendSpecialMissionRewardReq(OnReward, JCNetworkManager.Instance.m_iSpecialEventPlayID);
			}
			break;
		case "CloseButton":
			CloseUI();
			break;
		}
	}

	public void OnReward(short sError)
	{
		m_bWaitServer = false;
		Refresh();
	}

	public override bool CloseUI()
	{
		RefreshButton();
		UIManager.Instance().RemoveUI("SMissionUI");

		// The menu that opened it comes back.
		if (m_pOwnerUI != null && m_pOwnerUI.GetParentUI() != null) m_pOwnerUI.SetActive(true);
		return true;
	}
}
