/*
 * Shows patch progress in a popup and waits for the patch to finish. Create binds the title and
 * text labels, a filled progress sprite and a hidden single button by child name.
 * SettingUpdateType attaches a FilePatchManager to the popup's object and starts its first step.
 * Update then polls that manager each frame until asset loading and patching both report done,
 * starts the sound-list coroutine once and reveals the button. SetPercent draws the bar from the
 * percent it is given, and Release restores the menu popup and the frame setting.
 */
using UnityEngine;

public class FileUpdateUI : UIBase {
	UILabel m_TitleLabel;
	UILabel m_TextLabel;

	bool m_bCVUpdate;
	
	protected UISprite m_pPatchPercentSprite;
	protected Transform m_pButtonTransform;

	ePatchFileKind m_eUpdateType = ePatchFileKind.eCVPatch;

	public FileUpdateUI() {}	
	public override void Create() {
		base.Create();
		if(m_pParent == null)
			return;
		
		Transform[] trans = m_pParent.gameObject.GetComponentsInChildren<Transform>(true);
		UILabel label = null;
		UISprite sp = null;
		// Each child is tested for a UILabel first, then a UISprite, then by name, so an object
		// named "OneButton" that also carries a label or sprite is not caught by the last branch.
		for(int i=0;i<trans.Length;++i) {
			label = trans[i].GetComponent<UILabel>();
			if(label != null) {
				if(label.name == "Text")
					m_TextLabel = label;
				else if(label.name == "TitleLabel") {
					m_TitleLabel = label;
				}
			}else {
				sp = trans[i].GetComponent<UISprite>();
				if(sp != null) {
					if(sp.name == "LoadingPercent") {
						m_pPatchPercentSprite = sp;
						m_pPatchPercentSprite.transform.gameObject.SetActive(false);
						// Filled type makes the fillAmount set in SetPercent crop the sprite, so
						// it works as a progress bar.
						m_pPatchPercentSprite.type = UISprite.Type.Filled;
					}
				}else if(trans[i].name == "OneButton") {
					m_pButtonTransform = trans[i];
					trans[i].gameObject.SetActive(false);
				}
			}
		}

		// Paired with DefaultFrame(-1) in Release.
		DataManager.Instance().SetFrame(2);
	}

	public void SettingUpdateType(ePatchFileKind eType) {
		m_eUpdateType = eType;
		DataManager.Instance().m_bCVDataQuest = false;

		// The kind goes through a static field set before AddComponent, so it is already in place
		// when the new component exists and NextStep runs.
		FilePatchManager.m_ePatchFileKind = m_eUpdateType;
		m_pParent.AddComponent<FilePatchManager>();
		FilePatchManager.Instance().NextStep();
	}

	public override void Release() {
		LobbyUI lobbyUI = (UIManager.Instance().GetUI("LobbyUI") as LobbyUI);
		MenuPopupUI menuUI = (UIManager.Instance().GetUI("MenuPopupUI") as MenuPopupUI);
		if(menuUI!= null && lobbyUI != null && lobbyUI.GetActive()) {
			menuUI.SetActive(true);
		}
		DataManager.Instance().DefaultFrame(-1);
		base.Release();
	}

	public override bool CloseUI() {
		// Once the button is showing (patch finished), closing removes this UI and returns false;
		// before that, closing falls through to the base behaviour.
		if(m_pButtonTransform.gameObject.activeSelf == true) {
			UIManager.Instance().RemoveUI("FileUpdateUI");
			return false;
		}
		return base.CloseUI();
	}

	public override bool Update() {

		if( FilePatchManager.Instance().IsAssetLoadEnd() && FilePatchManager.Instance().IsPatchEnd() ) {
			// The latch keeps the sound-list coroutine to a single start, because this branch
			// stays true on every later frame.
			if(m_bCVUpdate == false) {
				DataManager.Instance().StartCoroutine(DataManager.Instance().AccessSoundListFile());
				m_bCVUpdate = true;
			}

			m_pButtonTransform.gameObject.SetActive(true);
		}
		return base.Update();
	}

	public override void OnClick(GameObject gs) {
		if(gs.name == "PopupOKButton") {
			CloseUI();
		}
		base.OnClick(gs);
	}

	public void SetTitle(string strText) {
		if(m_TitleLabel == null)
			return;
		
		if(strText != null && strText != string.Empty) {
			SetActive(m_TitleLabel, true);
			m_TitleLabel.text = strText;
		} else {
			SetActive(m_TitleLabel, false);
		}
	}

	public void SetText(string strText) {
		if(m_TextLabel == null)
			return;
		
		m_TextLabel.text = strText;
	}

	public void SetPercent(int iPercent, ePatchStep eStep) {
		// Clamps to 0..100, e.g. 150 becomes 100 and -5 becomes 0.
		if( iPercent < 0) iPercent = 0;
		else if ( iPercent >= 100) iPercent = 100;
		
		if(m_pPatchPercentSprite == null)	return;

		if( eStep == ePatchStep.ePatchEnd ) {
			iPercent = 100;
		}
		
		// Values 0 and 1 hide the bar; e.g. 45 shows it with fillAmount 0.45, and ePatchEnd always
		// shows it full.
		if( iPercent > 1) {
			m_pPatchPercentSprite.transform.gameObject.SetActive(true);
			m_pPatchPercentSprite.fillDirection = UISprite.FillDirection.Horizontal;
			m_pPatchPercentSprite.fillAmount = ((float)iPercent / 100.0f);
		} else {
			m_pPatchPercentSprite.transform.gameObject.SetActive(false);
		}
	}
}
