/*
 * Shows the three clear rewards for one world and theme and lets the player claim each one once
 * enough stars are earned. SetReward looks up the reward entry, fills the three reward slots by
 * walking the child hierarchy, and caches each slot's accept button and claimed marker. Refresh
 * then sets each slot's state from the star count and the network manager's claim records. An
 * accept click sends a claim naming slot 1 to 3, and OpenAcceptUI re-runs Refresh and opens
 * AcceptAllUI listing the claimed item.
 */
using UnityEngine;

public class StageRewardPopupUI : UIBase
{
	private StageClearReward m_pStageClearReward;
	private int m_iWorld;
	private int m_iTheme;
	private int m_iStar;

	private bool m_bServerWait;

	/// <summary>
	/// Indexed 0 to 2 to match the slots RewardButton1 to RewardButton3. SetReward fills both
	/// arrays and Refresh reads them.
	/// </summary>
	private UIButton[] m_pButtonAccept = new UIButton[3];
	private GameObject[] m_pObjectClear = new GameObject[3];

	public override void Create()
	{
		base.Create();
		if (m_pParent == null)
			return;
	}

	public override void Release()
	{
		base.Release();
	}

	public override void OnClick(GameObject gs)
	{
		if (gs == null)
			return;
		// While m_bServerWait is set, every click is ignored, including the close button.
		if (m_bServerWait)
			return;

		if (gs.name == "CloseButton")
		{
			CloseUI();
		}
		else if (gs.name == "AcceptButton")
		{
			// All slots share the accept button's name, so the slot comes from the parent's name.
			// The request sends the 1-based slot number with the stored world and theme, which
			// SetReward must have set first.
			if(gs.transform.parent.name == "RewardButton1")
				JCNetworkManager.Instance.SendStageThemeRewardSetReq(null, m_iWorld, m_iTheme, 1);
			else if (gs.transform.parent.name == "RewardButton2")
				JCNetworkManager.Instance.SendStageThemeRewardSetReq(null, m_iWorld, m_iTheme, 2);
			else if (gs.transform.parent.name == "RewardButton3")
				JCNetworkManager.Instance.SendStageThemeRewardSetReq(null, m_iWorld, m_iTheme, 3);
		}
	}

	public override bool Update()
	{
		return true;
	}

	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("StageRewardPopupUI");
		return true;
	}

	public void SetReward(int iWorld, int iTheme, int iStar)
	{
		// The key combines world and theme: world 2, theme 3 gives 2 * 12 + 3 = 27. If no entry
		// exists, the popup keeps its prefab state and Refresh is never run.
		DataManager.Instance().GetStageClearRewardDic().TryGetValue(iWorld * 12 + iTheme, out m_pStageClearReward);

		if (m_pStageClearReward == null)
			return;

		m_iWorld = iWorld;
		m_iTheme = iTheme;
		m_iStar = iStar;

		// Passing true includes inactive children, so slots hidden in the prefab are still found.
		Transform[] pTransform = m_pParent.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < pTransform.Length; i++)
		{
			if (pTransform[i].name == "RewardIcon" && pTransform[i].parent.name == "RewardButton1")
			{
				SetIconUI(m_pStageClearReward.iRewardID[0],
							pTransform[i].gameObject,
							0, 0, 0, m_pStageClearReward.iRewardCount[0]);
				SetIconTip(m_pStageClearReward.iRewardID[0], pTransform[i].gameObject, 0, 0.5f);
			}
			else if (pTransform[i].name == "RewardIcon" && pTransform[i].parent.name == "RewardButton2")
			{
				SetIconUI(m_pStageClearReward.iRewardID[1],
							pTransform[i].gameObject,
							0, 0, 0, m_pStageClearReward.iRewardCount[1]);
				SetIconTip(m_pStageClearReward.iRewardID[1], pTransform[i].gameObject, 0, 0.5f);
			}
			else if (pTransform[i].name == "RewardIcon" && pTransform[i].parent.name == "RewardButton3")
			{
				SetIconUI(m_pStageClearReward.iRewardID[2],
							pTransform[i].gameObject,
							0, 0, 0, m_pStageClearReward.iRewardCount[2]);
				SetIconTip(m_pStageClearReward.iRewardID[2], pTransform[i].gameObject, 0, 0.5f);
			}
			else if (pTransform[i].name == "AcceptButton" && pTransform[i].parent.name == "RewardButton1")
			{
				m_pButtonAccept[0] = pTransform[i].GetComponent<UIButton>();
			}
			else if (pTransform[i].name == "AcceptButton" && pTransform[i].parent.name == "RewardButton2")
			{
				m_pButtonAccept[1] = pTransform[i].GetComponent<UIButton>();
			}
			else if (pTransform[i].name == "AcceptButton" && pTransform[i].parent.name == "RewardButton3")
			{
				m_pButtonAccept[2] = pTransform[i].GetComponent<UIButton>();
			}
			else if (pTransform[i].name == "RewardClear" && pTransform[i].parent.name == "RewardButton1")
			{
				m_pObjectClear[0] = pTransform[i].gameObject;
			}
			else if (pTransform[i].name == "RewardClear" && pTransform[i].parent.name == "RewardButton2")
			{
				m_pObjectClear[1] = pTransform[i].gameObject;
			}
			else if (pTransform[i].name == "RewardClear" && pTransform[i].parent.name == "RewardButton3")
			{
				m_pObjectClear[2] = pTransform[i].gameObject;
			}
		}

		Refresh();
	}

	public void Refresh()
	{
		for (int i = 0; i < 3; i++)
		{
			// Slot i needs iRewardStar[i] stars, and below that it is locked without touching its
			// claimed marker. Otherwise the claim record decides between claimed and claimable,
			// looked up with 0-based world and theme.
			if(m_iStar < m_pStageClearReward.iRewardStar[i])
			{
				SetEnabled(m_pButtonAccept[i], false);
			}
			else if (JCNetworkManager.Instance.IsStageRewardReceive((m_iWorld - 1), (m_iTheme - 1), i))
			{
				m_pObjectClear[i].SetActive(true);
				SetEnabled(m_pButtonAccept[i], false);
			}
			else
			{
				m_pObjectClear[i].SetActive(false);
				SetEnabled(m_pButtonAccept[i], true);
			}
		}
	}

	public void OpenAcceptUI(int iTID, int iCount)
	{
		// Refresh runs first, so the slot just claimed already shows as claimed behind the new
		// popup.
		Refresh();
		UIManager.Instance().AddUI("AcceptAllUI", delegate (UIBase pUI, int iSel)
		{
			AcceptAllUI pScript = (AcceptAllUI)pUI;

			RewardInfo itemInfo = new RewardInfo();
			itemInfo.m_TID = iTID;
			itemInfo.m_Count = iCount;
			pScript.SetRewardTitle(DataManager.Instance().GetGameText("ClaimReward"));
			pScript.AddItem(itemInfo, false);
		});
	}
}
