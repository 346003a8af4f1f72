/*
 * Shows the story-clear popup for one difficulty. Create finds the labels and panel and hides or
 * shows fixed child objects. SetData plays the clear effect and fills the two labels, and the
 * close button returns to the story scene. Update plays the open sound once, and Release destroys
 * the effect and clears TutorialManager.m_bNoInput.
 */
using UnityEngine;

public class StoryMessageUI : UIBase
{
	protected GameObject	m_pUserPanel;

	protected UILabel		m_pLabel1;
	protected UILabel		m_pLabel2;

	protected UI2DEffect	m_pFxUserLevelUp;
	protected bool			m_bPopupFxSound = false;

	public override void Create()
	{
		base.Create();
		if (m_pParent == null)
			return;

		// Get UI object
		Transform[] pTransform = m_pParent.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < pTransform.Length; i++)
		{
			if (pTransform[i].name == "UserLevelPanel")
				m_pUserPanel = pTransform[i].gameObject;
			else if (pTransform[i].name == "NewMenuPanel"
				|| pTransform[i].name == "TwoButtons"
				|| pTransform[i].name == "UserLevelUp"
				|| pTransform[i].name == "Sprite")
			{
				pTransform[i].gameObject.SetActive(false);
			}
			else if (pTransform[i].name == "StageClear")
			{
				pTransform[i].gameObject.SetActive(true);
			}
			else if (pTransform[i].name == "CompleteStoryLabel")
			{
				m_pLabel1 = pTransform[i].GetComponent<UILabel>();
			}
			else if (pTransform[i].name == "NextStoryLabel")
			{
				m_pLabel2 = pTransform[i].GetComponent<UILabel>();
			}
		}
	}

	public override void Release()
	{
		if (m_pFxUserLevelUp != null)
		{
			UIManager.Instance().Destroy2DEffect(m_pFxUserLevelUp);
		}
		m_pFxUserLevelUp = null;
		TutorialManager.m_bNoInput = false;

		base.Release();
	}

	public override bool Update()
	{
		if (!m_bPopupFxSound)
		{
			SoundManager.Instance().PlayEffect("POPUPOPEN_LEVELUP");
			// The flag limits the sound to the first Update call.
			m_bPopupFxSound = true;
		}

		return true;
	}

	public override void OnClick(GameObject gs)
	{
		if (gs == null)
			return;
		if (gs.transform.parent == null)
			return;
		if (m_bWaitServer)
			return;

		if(gs.name == "CloseButton")
		{
			// The story selection popup's static visibility flag is raised, and the replay is
			// marked as exited and reset, all before the scene change is requested.
			StorySelPopupUI.SetVisible(true);
			UIManager.Instance().m_pReplayInfo.bExitStage = true;

			{
				SceneManager scene = SceneManager.Instance();
				if (scene != null)
				{
					UIManager.Instance().SetReplayTypeNone();
					scene.ChangeScene(SceneType.EScene_Story);
				}
			}
			UIManager.Instance().RemoveUI("StoryMessageUI");
		}
	}

	public void SetData(Differ eDiffer)
	{
		// Index 0 is empty so that a difficulty value maps by subtracting one. With (int)eDiffer
		// == 2, the effect is FxStageNormalClear, the first label names Normal and the second
		// names Hard. The second lookup uses (int)eDiffer directly, so only values 1 to 3 stay
		// inside the array.
		string[] stageName = { "", "Normal", "Hard", "Nightmare" };
		string sText1 = string.Empty, sText2 = string.Empty;

		m_pFxUserLevelUp = UIManager.Instance().Create2DEffect("FxStage" + stageName[(int)eDiffer - 1] + "Clear", true);
		if (m_pFxUserLevelUp != null)
		{
			// The effect is placed relative to this popup's parent, using the panel's UI position
			// offset by fixed amounts on each axis.
			Vector3 pos = GetUIPos(m_pUserPanel, "userlevelupui(Clone)");
			UIManager.Instance().SetUI2DEffectPos(m_pFxUserLevelUp,
				new Vector3(	(float)m_pParent.transform.position.x + UIManager.Get2DEffectPosX((int)-pos.x - 640),
								(float)m_pParent.transform.position.y + UIManager.Get2DEffectPosY((int)-pos.y - 360),
								(float)m_pParent.transform.localPosition.z));
		}

		string desc1 = DataManager.Instance().GetGameText("StoryInfo_1");
		if (!string.IsNullOrEmpty(desc1))
		{
			sText1 = string.Format(desc1, DataManager.Instance().GetGameText(stageName[(int)eDiffer - 1]));
		}
		string desc2 = DataManager.Instance().GetGameText("StoryInfo_2");
		if (!string.IsNullOrEmpty(desc2))
		{
			sText2 = string.Format(desc2, DataManager.Instance().GetGameText(stageName[(int)eDiffer]));
		}

		m_pLabel1.text = sText1;
		m_pLabel2.text = sText2;
	}
}
