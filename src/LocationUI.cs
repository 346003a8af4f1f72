using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Beside the hero screen: the stages where an item (a hero's soul stone: the hero's own id) can
/// be found, up to "StageButton1".."StageButton5" with the stage's name and chapter, grey when
/// not reached yet. A stage, or GoMapUI, leads to that stage on the map; the battle's replay
/// info brings this screen back afterwards.
/// </summary>
public class LocationUI : UIBase
{
	const int STAGEMAX = 5;

	int m_iItemID = 0;
	List<StageInfo> m_lstStage = new List<StageInfo>();
	StageInfo m_pSelStage = null;

	/// <summary>
	/// Stages that drop iItemID, in stage order.
	/// </summary>
	public static List<StageInfo> FindDropStages(int iItemID)
	{
		List<StageInfo> lstStage = new List<StageInfo>();
		Dictionary<int, StageInfo> pDic = DataManager.Instance().GetStageDic();
		if (pDic == null) return lstStage;

		foreach (StageInfo pStage in pDic.Values)
		{
			for (int i = 0; i < pStage.m_DropList.Count; i++)
			{
				if (pStage.m_DropList[i].m_ItemTID == iItemID)
				{
					lstStage.Add(pStage);
					break;
				}
			}
		}
		lstStage.Sort((StageInfo a, StageInfo b) => a.m_Index.CompareTo(b.m_Index));
		return lstStage;
	}

	/// <summary>
	/// A stage can be played once it is cleared or the one before it is; a block's first stage
	/// (stage 1 among them) once the player's level reaches the stage's.
	/// </summary>
	public static bool IsPlayable(StageInfo pStage)
	{
		return JCNetworkManager.Instance.GetStageScore(pStage.m_Index) > 0 || JCNetworkManager.Instance.IsGoNextStage(pStage.m_Index) || ((pStage.m_Index - 1) % 120 == 0 && pStage.m_UserLevel <= JCNetworkManager.Instance.m_UserLevel);
	}

	public void MakeStagePanel(int iItemID)
	{
		m_iItemID = iItemID;
		m_lstStage = FindDropStages(iItemID);
		m_pSelStage = null;

		ItemBase pItem = DataManager.Instance().GetItemData(iItemID);
		UILabel pTitle = FindChild<UILabel>("ItemNameLabel");
		if (pTitle != null && pItem != null) pTitle.text = pItem.GetItemColorName();

		for (int i = 0; i < STAGEMAX; i++)
		{
			GameObject pButton = FindChild("StageButton" + (i + 1));
			if (pButton == null) continue;

			bool bStage = i < m_lstStage.Count;
			pButton.SetActive(bStage);
			if (bStage == false) continue;

			StageInfo pStage = m_lstStage[i];
			Transform t = pButton.transform.Find("StageNameLabel");
			if (t != null) t.GetComponent<UILabel>().text = pStage.m_StageName;
			t = pButton.transform.Find("ChapterLabel");
			if (t != null) t.GetComponent<UILabel>().text = pStage.m_ChapterName;
			SetEnabled(pButton.GetComponent<UIButton>(), IsPlayable(pStage));
		}

		SetActive(FindChild("NoneLabel"), m_lstStage.Count == 0);
	}

	public override void OnClick(GameObject gs)
	{
		for (int i = 0; i < m_lstStage.Count && i < STAGEMAX; i++)
		{
			if (gs.name == "StageButton" + (i + 1))
			{
				if (IsPlayable(m_lstStage[i]) == false) return;
				m_pSelStage = m_lstStage[i];
				GoMapUI();
				return;
			}
		}

		if (gs.name == "CloseButton") CloseUI();
	}

	/// <summary>
	/// To the chosen stage (the replayed one, else the furthest playable one) on the map.
	/// </summary>
	public void GoMapUI()
	{
		StageInfo pStage = m_pSelStage;
		if (pStage == null)
		{
			StageInfo pReplay = DataManager.Instance().GetStageInfo(JCNetworkManager.Instance.GetSelStage());
			if (pReplay != null && m_lstStage.Contains(pReplay)) pStage = pReplay;
		}
		for (int i = m_lstStage.Count - 1; pStage == null && i >= 0; i--)
		{
			if (IsPlayable(m_lstStage[i])) pStage = m_lstStage[i];
		}
		if (pStage == null) return;

		OpenStage(pStage.m_Index, m_iItemID, m_iItemID, null);
		SetActive(false);
	}

	/// <summary>
	/// Opens stage iStage on the map (its start screen over it) with the hero screen kept
	/// behind; the replay info remembers the hero and the item sought (and a recipe).
	/// </summary>
	public static void OpenStage(int iStage, int iUnit, int iItem, int[] iCombine)
	{
		StageInfo pStage = DataManager.Instance().GetStageInfo(iStage);
		if (pStage == null) return;

		CharacterInfoUI pInfo = UIManager.Instance().GetUI("CharacterInfoUI") as CharacterInfoUI;
		if (pInfo != null) pInfo.SetActive(false);

		JCNetworkManager.Instance.m_eStagePlayType = eSelStageType.NormalStage;
		JCNetworkManager.Instance.SetSelStage(iStage);
		MapSelUI.SetDiffer((Differ)pStage.m_World);
		MapSelUI.SetChapterAutoPos(ChapterPos.None);

		UIManager.Instance().AddUI("MapSelUI", delegate(UIBase pUI, int iSel)
		{
			UIManager.Instance().AddUI("MapStartUI", delegate(UIBase pStartUI, int iStartSel)
			{
				ReplayInfo pReplay = UIManager.Instance().m_pReplayInfo;
				pReplay.iSelUnit = iUnit;
				pReplay.iSelItem = iItem;
				if (iCombine != null)
				{
					for (int i = 0; i < pReplay.iSelCombine.Length && i < iCombine.Length; i++) pReplay.iSelCombine[i] = iCombine[i];
				}
				pStartUI.SetActive(true);
				if (pUI != null) pUI.SetActive(false);
			});
		});
	}

	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("LocationUI");
		return true;
	}
}
