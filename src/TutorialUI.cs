using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// The guide over a screen (the work UI): it shows the script's steps one after another, each a
/// talk line with its voice, and while a step names a target button only a tap on that button
/// goes through (to the work UI) and moves on. When the last step is done the guide is cleared
/// on the server and closed.
/// The script (TutorialManager.m_sTutorialXML) is a list of step elements:
/// &lt;Tutorial&gt;&lt;Step Talk="0" Target="HeroButton" Drag="1"/&gt;...&lt;/Tutorial&gt;
/// Talk is a line of the loaded story (TutorialManager.m_pListStory);
/// Target is the object to tap (none: any tap goes on); Drag marks a step that asks for a skill
/// drag in battle. A script with no steps plays the story lines one per tap.
/// </summary>
public class TutorialUI : UIBase
{
	class TutorialStep
	{
		public string strText = string.Empty;
		public string strAudio = string.Empty;
		public string strTarget = string.Empty;
		public bool bDrag = false;
	}

	static bool m_bDragSkillMode = false;

	UIBase m_pWorkUI = null;
	List<TutorialStep> m_lstStep = new List<TutorialStep>();
	int m_iStep = -1;

	UILabel m_pTalkLabel = null;
	GameObject m_pArrow = null;

	/// <summary>
	/// True while the step asks the player to drag a skill card in battle.
	/// </summary>
	public static bool IsDragSkillMode()
	{
		return m_bDragSkillMode;
	}

	public void SetData(UIBase pWorkUI)
	{
		m_pWorkUI = pWorkUI;
	}

	public override void InitUI()
	{
		base.InitUI();

		m_pTalkLabel = FindChild<UILabel>("TalkLabel");
		m_pArrow = FindChild("ArrowSprite");

		m_lstStep.Clear();
		ReadScript(TutorialManager.m_sTutorialXML);

		// Over a battle the game and the battle wait while the guide is up (TutorialManager.Close
		// lets them go on).
		GameScene pGS = SceneManager.Instance().GetScene(SceneType.EScene_Game) as GameScene;
		if (pGS != null && UIManager.Instance().GetUI("GameUI") != null)
		{
			pGS.PauseGame();
			pGS.PauseGameBattle();
		}

		m_iStep = -1;
		NextStep();
	}

	void ReadScript(string strXML)
	{
		List<StoryData> lstStory = TutorialManager.m_pListStory;

		if (string.IsNullOrEmpty(strXML) == false)
		{
			try
			{
				XmlDocument pDoc = new XmlDocument();
				pDoc.LoadXml(strXML);
				foreach (XmlNode pNode in pDoc.DocumentElement.ChildNodes)
				{
					XmlElement pElem = pNode as XmlElement;
					if (pElem == null) continue;

					TutorialStep pStep = new TutorialStep();
					int iTalk;
					if (int.TryParse(pElem.GetAttribute("Talk"), out iTalk) && lstStory != null && iTalk >= 0 && iTalk < lstStory.Count)
					{
						pStep.strText = DataManager.Instance().GetGameText(lstStory[iTalk].m_sTextID);
						pStep.strAudio = lstStory[iTalk].m_sAudioID;
					}
					pStep.strTarget = pElem.GetAttribute("Target");
					pStep.bDrag = pElem.GetAttribute("Drag") == "1";
					m_lstStep.Add(pStep);
				}
			}
			catch (XmlException e)
			{
				DataManager.LogError("TutorialUI script : " + e.Message);
				m_lstStep.Clear();
			}
		}

		if (m_lstStep.Count == 0 && lstStory != null)
		{
			for (int i = 0; i < lstStory.Count; i++)
			{
				TutorialStep pStep = new TutorialStep();
				pStep.strText = DataManager.Instance().GetGameText(lstStory[i].m_sTextID);
				pStep.strAudio = lstStory[i].m_sAudioID;
				m_lstStep.Add(pStep);
			}
		}
	}

	TutorialStep GetStep()
	{
		if (m_iStep < 0 || m_iStep >= m_lstStep.Count) return null;
		return m_lstStep[m_iStep];
	}

	void NextStep()
	{
		m_iStep++;
		TutorialStep pStep = GetStep();
		if (pStep == null)
		{
			Finish();
			return;
		}

		m_bDragSkillMode = pStep.bDrag;
		if (m_pTalkLabel != null) m_pTalkLabel.text = pStep.strText;

		SoundManager.Instance().StopStory();
		if (string.IsNullOrEmpty(pStep.strAudio) == false)
		{
			SoundManager.Instance().PlayStory(JCNetworkManager.Instance.m_iStoryCount, JCNetworkManager.Instance.m_eCurrStory, pStep.strAudio);
		}

		// The arrow points at the target of the step.
		GameObject pTarget = FindTarget(pStep.strTarget);
		SetActive(m_pArrow, pTarget != null);
		if (pTarget != null && m_pArrow != null)
		{
			m_pArrow.transform.position = pTarget.transform.position;
		}
	}

	GameObject FindTarget(string strTarget)
	{
		if (string.IsNullOrEmpty(strTarget) || m_pWorkUI == null || m_pWorkUI.GetParentUI() == null) return null;

		Transform[] pChildren = m_pWorkUI.GetParentUI().GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < pChildren.Length; i++)
		{
			if (pChildren[i].name == strTarget) return pChildren[i].gameObject;
		}
		return null;
	}

	/// <summary>
	/// The guide's own buttons: skip ends it (replays and stage talks only), any other one moves on
	/// when the step waits for no target.
	/// </summary>
	bool OnTutorialClick(GameObject gs)
	{
		if (gs.transform.root != GetRootTransform()) return false;

		if (gs.name == "SkipButton")
		{
			if (TutorialManager.IsReplayMode() || TutorialManager.IsStageTalkMode()) Finish();
			return true;
		}

		TutorialStep pStep = GetStep();
		if (pStep != null && string.IsNullOrEmpty(pStep.strTarget)) NextStep();
		return true;
	}

	/// <summary>
	/// A tap on the step's target goes on to the work UI and moves the guide on.
	/// </summary>
	bool OnTargetClick(GameObject gs)
	{
		TutorialStep pStep = GetStep();
		if (pStep == null || string.IsNullOrEmpty(pStep.strTarget) || gs.name != pStep.strTarget) return false;

		if (m_pWorkUI != null) m_pWorkUI.OnClick(gs);
		NextStep();
		return true;
	}

	public void OnMenuClick(GameObject gs)
	{
		if (OnTutorialClick(gs)) return;
		OnTargetClick(gs);
	}

	public void OnGameClick(GameObject gs)
	{
		if (OnTutorialClick(gs)) return;
		OnTargetClick(gs);
	}

	public override void OnPress(GameObject gs)
	{
		TutorialStep pStep = GetStep();
		if (pStep != null && gs.name == pStep.strTarget && m_pWorkUI != null) m_pWorkUI.OnPress(gs);
	}

	/// <summary>
	/// In battle a drag ends with the release: the work UI gets it, and a drag step is done.
	/// </summary>
	public void OnGameRelease(GameObject gs)
	{
		TutorialStep pStep = GetStep();
		if (pStep == null) return;

		if (m_pWorkUI != null && (pStep.bDrag || gs.name == pStep.strTarget)) m_pWorkUI.OnRelease(gs);
		if (pStep.bDrag) NextStep();
	}

	void Finish()
	{
		m_bDragSkillMode = false;
		m_iStep = m_lstStep.Count;

		// A replay only shows the script again, and a stage talk is no guide; a guide's first run is
		// recorded as done, here at once and on the server. The lobby's skill guide only leads to the
		// heroes: its bit is the hero screen's skill guide's (TutorialManager.ExecuteSkill), recorded there.
		bool bLobbySkill = TutorialManager.m_iStep == ETutorialType.ETutorialType_Skill && m_pWorkUI is LobbyUI;
		if (TutorialManager.IsReplayMode() == false && TutorialManager.IsStageTalkMode() == false && TutorialManager.m_bIntroTalkMode == false && bLobbySkill == false)
		{
			JCNetworkManager.Instance.m_Tutorial |= (int)TutorialManager.m_iStep;
			JCNetworkManager.Instance.SendTutorialClearReq(TutorialManager.m_iStep, null);
			// a forced guide (the first battle's, StorySelPopupUI) is forced for its one run
			if (TutorialManager.IsForceMode() == TutorialManager.m_iStep)
				TutorialManager.ClearForceMode();
		}
		TutorialManager.Close();
	}

	// The guide takes no back key.
	public override bool IsPossibleClose()
	{
		return false;
	}

	public override void Release()
	{
		m_bDragSkillMode = false;
		base.Release();
	}
}
