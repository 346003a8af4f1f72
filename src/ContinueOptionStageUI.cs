/*
 * Popup for editing one continue type's auto-continue options. On creation it asks ContinueManager
 * which type applies, or SetExploreType chooses an explore type later. SettingContinue walks the
 * UI hierarchy, binds the checkboxes and count label, and fills them from ContinueManager. When
 * m_pReplayInfo.iSelItem is zero or more, the popup is in item mode and shows the materials count
 * slot; otherwise it shows the battle count slot. The count changes through plus/minus clicks,
 * press-and-hold in Update, or Max. Confirm writes the checkboxes and count back into
 * ContinueManager, saves them, closes the popup and starts the next run. FriendSelUI stays hidden
 * while the popup is open.
 */
using UnityEngine;




//=====================================================================================

//ContinueOptionStageUI

//=====================================================================================

internal class ContinueOptionStageUI : UIBase {



	UICheckbox	m_pUserLevelUpSlotCheck;

	UICheckbox	m_pDefeatSlotCheck;

	UICheckbox	m_pBagSlotCheck;

	UICheckbox	m_pContinentCountSlotCheck;

	UICheckbox	m_pMaterialsCountSlotCheck;



	/// <summary>
	/// Bound only to the LevelLabel of the slot that matches the current mode.
	/// </summary>
	UILabel		m_pCountLabel;

	/// <summary>
	/// Can hold a fraction while a button is held; it is truncated to an integer for display,
	/// saving and change checks.
	/// </summary>
	float		m_fCountValue = 0.0f;

	/// <summary>
	/// Step added on each frame of a hold. It grows by deltaTime/9 per frame and is reset to 0 on
	/// release.
	/// </summary>
	float		m_fCountAddValue;

	/// <summary>
	/// 0 when no button is held, 1 while Minus is held, 2 while Plus is held.
	/// </summary>
	int			m_iAddValueState = 0;

	/// <summary>
	/// Integer count recorded at press time, used to detect whether a hold or click changed the
	/// count.
	/// </summary>
	int			m_ibkCountValue = 0;



	eContinueType	m_eContinueType = eContinueType.NONE;



	// ====================================================================================================

	// Constructors

	// ====================================================================================================



	public override void Create() {

		base.Create();



		// GetContinueType returns only map, mine, dungeon or NONE; explore popups stay unset until
		// SetExploreType is called.
		eContinueType eType = ContinueManager.getInstance().GetContinueType();

		if(eType != eContinueType.NONE) {

			SettingContinue(eType);

		}

	}



	private void SettingContinue(eContinueType eType) {

		// NONE and MaxCnt are not table rows, so they leave the popup unbound.
		if(eType == eContinueType.NONE || eType == eContinueType.MaxCnt) {

			return;

		}



		m_eContinueType = eType;



		UICheckbox pCheck = null;

		UILabel pLabel = null;

		GameObject pResult = null;



		// GetComponentsInChildren(true) also returns inactive objects, so slots hidden below are
		// still found and bound.
		Transform[] pTransforms = m_pParent.GetComponentsInChildren<Transform>(true);

		for(int i=0; i<pTransforms.Length; i++) {

			pCheck = pTransforms[i].GetComponent<UICheckbox>();



			if(pCheck != null) {

				if(pCheck.transform.parent == null) {

					continue;

				}

				// Each checkbox is named "CheckBox" and is identified by its parent slot's name.
				if(pCheck.name == "CheckBox") {

					switch(pCheck.transform.parent.name) {

					case "UserLevelUpSlot":

						m_pUserLevelUpSlotCheck = pCheck;

						// Nonzero means enabled for the flag attributes, while the two count slots
						// below are checked only when the stored count is greater than 0.
						if(ContinueManager.getInstance().GetValue(m_eContinueType, EContinueAttribute.UserLevelUp) != 0) {

							m_pUserLevelUpSlotCheck.isChecked = true;

						}

						else {

							m_pUserLevelUpSlotCheck.isChecked = false;

						}

						

						break;

						

					case "DefeatSlot":

						m_pDefeatSlotCheck = pCheck;

						if(ContinueManager.getInstance().GetValue(m_eContinueType, EContinueAttribute.BattleDefeat) != 0) {

							m_pDefeatSlotCheck.isChecked = true;

						}

						else {

							m_pDefeatSlotCheck.isChecked = false;

						}

						break;

						

					case "BagSlot":

						m_pBagSlotCheck = pCheck;

						if(ContinueManager.getInstance().GetValue(m_eContinueType, EContinueAttribute.BagFull) != 0) {

							m_pBagSlotCheck.isChecked = true;

						}

						else {

							m_pBagSlotCheck.isChecked = false;

						}

						break;

						

					case "ContinentCountSlot":

						m_pContinentCountSlotCheck = pCheck;

						if(ContinueManager.getInstance().GetValue(m_eContinueType, EContinueAttribute.BattleCount) > 0) {

							m_pContinentCountSlotCheck.isChecked = true;

						}

						else {

							m_pContinentCountSlotCheck.isChecked = false;

						}



						break;

						

					case "MaterialsCountSlot":

						m_pMaterialsCountSlotCheck = pCheck;



						if(ContinueManager.getInstance().GetValue(m_eContinueType, EContinueAttribute.GetItemCount) > 0) {

							m_pMaterialsCountSlotCheck.isChecked = true;

						}

						else {

							m_pMaterialsCountSlotCheck.isChecked = false;

						}

						break;

					}

				}

			}

			else {

				pLabel = pTransforms[i].GetComponent<UILabel>();



				if(pLabel != null) {

					if(pLabel.transform.parent == null) {

						continue;

					}



					if(pLabel.name == "LevelLabel") {

						switch(pLabel.transform.parent.name) {

						case "ContinentCountSlot":

							// Only the count slot that matches the mode binds the label and loads
							// the starting count, so m_fCountValue comes from BattleCount or
							// GetItemCount, but not both.
							if(UIManager.Instance().m_pReplayInfo.iSelItem < 0) {

								m_pCountLabel = pLabel;

								m_fCountValue = (float)ContinueManager.getInstance().GetValue(m_eContinueType, EContinueAttribute.BattleCount);

							}

							break;



						case "MaterialsCountSlot":

							if(UIManager.Instance().m_pReplayInfo.iSelItem >= 0) {

								m_pCountLabel = pLabel;

								m_fCountValue = (float)ContinueManager.getInstance().GetValue(m_eContinueType, EContinueAttribute.GetItemCount);

							}

							break;

						}



						// Runs for each LevelLabel found, and clamps the loaded count into range
						// before it is first shown.
						VerifyCount();

					}

				}

				else {

					pResult = pTransforms[i].gameObject;



					switch(pResult.name) {

					// Slot objects themselves carry neither a checkbox nor a label; exactly one of
					// the two count slots stays active, depending on the mode.
					case "ContinentCountSlot":

						if(UIManager.Instance().m_pReplayInfo.iSelItem < 0) {

							pResult.SetActive(true);

						}

						else {

							pResult.SetActive(false);

						}

						break;

						

					case "MaterialsCountSlot":

						if(UIManager.Instance().m_pReplayInfo.iSelItem < 0) {

							pResult.SetActive(false);

						}

						else {

							pResult.SetActive(true);

						}

						break;

						

					case "MaterialsItem":

						// Only the MaterialsItem placed under an "Item" object is filled, with the
						// selected item's icon.
						if(pResult.transform.parent == null || pResult.transform.parent.name != "Item") {

							break;

						}



						if(UIManager.Instance().m_pReplayInfo.iSelItem >= 0) {

							SetItemUI(pResult, UIManager.Instance().m_pReplayInfo.iSelItem, 0, true);

						}

						break;

					}

				}

			}

		}



		// Hides the friend selection screen while the popup is shown; CloseUI shows it again.
		FriendSelUI FriendSel = UIManager.Instance().GetUI("FriendSelUI") as FriendSelUI;

		if(FriendSel != null)

			FriendSel.SetActive(false);

	}



	public void SetExploreType(int iExploreType) {

		// 1 selects the gold-sea type, 2 the time-mind type; any other value leaves the popup
		// unbound.
		switch(iExploreType) {

		case 1:

			SettingContinue(eContinueType.CONTINUE_EXPLORE_GOLD_SEA);

			break;



		case 2:

			SettingContinue(eContinueType.CONTINUE_EXPLORE_TIME_MIND);

			break;

		}

	}



	public override bool CloseUI ()

	{

		FriendSelUI FriendSel = UIManager.Instance().GetUI("FriendSelUI") as FriendSelUI;

		if(FriendSel != null)

			FriendSel.SetActive(true);

		

		UIManager.Instance().RemoveUI("ContinueOptionStageUI");

		return base.CloseUI ();

	}



	public override void OnActivate (GameObject gs)

	{

		base.OnActivate(gs);

	}



	/// <summary>
	/// Changing the count ticks whichever count checkbox is bound, so an edited count is saved as
	/// enabled.
	/// </summary>
	public void CountSlotCheck()

	{

		if(m_pContinentCountSlotCheck != null && !m_pContinentCountSlotCheck.isChecked)

		{

			m_pContinentCountSlotCheck.isChecked = true;

		}



		if(m_pMaterialsCountSlotCheck != null && !m_pMaterialsCountSlotCheck.isChecked)

		{

			m_pMaterialsCountSlotCheck.isChecked = true;

		}

	}

	public override bool Update ()

	{

		// At 60 fps a hold step grows by about 0.0019 per frame and reaches the cap of
		// deltaTime×60 (about 1 per frame) after roughly 9 seconds.
		if(m_iAddValueState != 0) {

			m_fCountAddValue += Time.deltaTime/9;



			bool bUpdate = false;

			if(m_iAddValueState == 1) {

				SetCount(false, false, m_fCountAddValue);

			}

			else {

				SetCount(true, false, m_fCountAddValue);

			}



			// Compares against the count recorded at press time, so the checkbox is ticked once
			// the hold has moved the count by a whole unit.
			if(m_ibkCountValue != (int)m_fCountValue)

				CountSlotCheck();



			// The cap is applied after the step is used, so on one frame the step can exceed it by
			// one increment.
			if(m_fCountAddValue > Time.deltaTime*60) {

				m_fCountAddValue = Time.deltaTime*60;

			}

		}

		return base.Update ();

	}



	public override void OnPress(GameObject gs) {

		switch(gs.name) {

		case "MinusButton":

			m_iAddValueState = 1;

			// Records the starting count so the following click can tell whether the hold already
			// moved it.
			m_ibkCountValue = (int)m_fCountValue;

			break;



		case "PlusButton":

			m_iAddValueState = 2;

			m_ibkCountValue = (int)m_fCountValue;

			break;

		}



		base.OnPress(gs);

	}



	public override void OnRelease(GameObject gs) {

		m_iAddValueState = 0;

		m_fCountAddValue = 0;

		// Drops the fraction left by a hold so the shown, saved and compared value is a whole
		// number.
		m_fCountValue = (int)m_fCountValue;

		base.OnRelease(gs);

	}



	public override void OnClick (GameObject gs)

	{

		switch(gs.name) 

		{

		case "PopupCloseButton":

		case "ContinueButton":

			CloseUI();

			break;



		case "ConfirmButton":

			// Writes and saves the options before CloseUI removes the popup.
			SettingContinueOption();

			CloseUI();



			if(m_eContinueType == eContinueType.CONTINUE_EXPLORE_GOLD_SEA || m_eContinueType == eContinueType.CONTINUE_EXPLORE_TIME_MIND) {

				ExploreUI exploreUI = UIManager.Instance().GetUI("ExploreUI") as ExploreUI;

				GameObject pParent = exploreUI.GetParentUI();

				if(pParent != null) {

					UIButton[] pButtons = pParent.GetComponentsInChildren<UIButton>(true);



					for(int i=0; i<pButtons.Length; i++) {

						if(pButtons[i].name == "SearchButton") {

							// The gold-sea search button sits under "Info1"; any other
							// SearchButton is taken as time-mind, and the first match is clicked.
							if((m_eContinueType == eContinueType.CONTINUE_EXPLORE_GOLD_SEA && pButtons[i].transform.parent.name == "Info1") ||

							   (m_eContinueType == eContinueType.CONTINUE_EXPLORE_TIME_MIND && pButtons[i].transform.parent.name != "Info1")) {

								exploreUI.OnClickSearch(pButtons[i].gameObject, true);

								break;

							}

						}

					}

				}

			}

			else {

				// For stage types, FriendSelUI starts the run again with the new settings.
				FriendSelUI FriendSel = UIManager.Instance().GetUI("FriendSelUI") as FriendSelUI;

				if(FriendSel != null)

					FriendSel.ContinueGameStart();

			}

			break;



		case "MinusButton":

			// A single unit step applies only if the count still equals the value recorded at
			// press, so a hold that already moved the count gets no extra step.
			if(m_ibkCountValue == (int)m_fCountValue)

			{

				SetCount(false, false);



				if(m_ibkCountValue != (int)m_fCountValue)

					CountSlotCheck();

			}

			break;



		case "PlusButton":

			if(m_ibkCountValue == (int)m_fCountValue)

			{

				SetCount(true, false);

				

				if(m_ibkCountValue != (int)m_fCountValue)

					CountSlotCheck();

			}

			break;



		case "MaxButton":

			if(m_pContinentCountSlotCheck != null && !m_pContinentCountSlotCheck.isChecked) {

				m_pContinentCountSlotCheck.isChecked = true;

			}



			if(m_pMaterialsCountSlotCheck != null && !m_pMaterialsCountSlotCheck.isChecked) {

				m_pMaterialsCountSlotCheck.isChecked = true;

			}



			// Sets the count to SetCount's cap, which can be lower than the stored value (for
			// example a boss stage's remaining play count).
			SetCount(true, true);

			break;

		}



		base.OnClick (gs);

	}



	/// <summary>
	/// The cap is 999 in item mode and energy divided by the stage's energy cost for a normal
	/// stage; otherwise it is 1. For example, energy 47 and cost 10 give 4, so a stored 7 is shown
	/// as 4.
	/// </summary>
	private void VerifyCount() {

		int iCount = 1;

		if(UIManager.Instance().m_pReplayInfo.iSelItem >= 0) {

			iCount = 999;

		}

		else if(JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.Normal) {

			StageInfo stageInfo = DataManager.Instance().GetStageInfo(JCNetworkManager.Instance.GetSelStage());

			if(stageInfo != null) {

				iCount = JCNetworkManager.Instance.GetEnergy()/(int)(stageInfo.m_Energy);

			}

		}



		// The lower bound wins over a cap of 0, so the count never shows below 1.
		if(m_fCountValue < 1.0f) {

			m_fCountValue =  1.0f;

		}

		else if(m_fCountValue > iCount) {

			m_fCountValue = iCount;

		}



		if(m_pCountLabel != null) {

			m_pCountLabel.text = ((int)m_fCountValue).ToString();

		}

	}

	

	private void SetCount(bool bAdd, bool bMax, float fAddValue = 1.0f) {

		int iCount = 1;

		if(UIManager.Instance().m_pReplayInfo.iSelItem >= 0) {

			// Item-mode cap here is 100, lower than VerifyCount's 999, so a loaded count of 101 to
			// 999 is pulled down to 100 on the first adjustment.
			iCount = 100;

		}

		else if(JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.Normal) {

			StageInfo stageInfo = DataManager.Instance().GetStageInfo(JCNetworkManager.Instance.GetSelStage());



			bool bBossStage = false;



			// A stage counts as a boss stage if any spawn entry has m_Boss equal to 1.
			for(int i=0;stageInfo != null && i<stageInfo.m_SpawnList.Count;i++)

			{

				if(stageInfo.m_SpawnList[i].m_Boss == 1)

				{

					bBossStage = true;

				}

			}



			if(stageInfo != null) {

				if(bBossStage)

				{

					// For boss stages the cap is the smaller of the energy-based count and
					// GetBossStagePlayCount; for example, energy 50, cost 10 and 3 plays left give
					// 3.
					int count = JCNetworkManager.Instance.GetBossStagePlayCount(stageInfo.m_Index);



					iCount = JCNetworkManager.Instance.GetEnergy()/(int)(stageInfo.m_Energy);



					if(iCount > count)

						iCount = count;

				}

				else

					iCount = JCNetworkManager.Instance.GetEnergy()/(int)(stageInfo.m_Energy);

			}

		}



		int ibkCount = (int)m_fCountValue;



		if(bMax) {

			m_fCountValue = iCount;

		}

		else {

			if(bAdd) {

				m_fCountValue += fAddValue;

			}

			else {

				m_fCountValue -= fAddValue;

			}

		}



		// The cap is applied before the minimum of 1, so a cap of 0 (energy below the cost) still
		// leaves the count at 1.
		if(m_fCountValue > iCount) {

			m_fCountValue = (float)iCount;

		}



		if(m_fCountValue < 1) {

			m_fCountValue =  1;

		}



		if(m_pCountLabel != null) {

			m_pCountLabel.text = ((int)m_fCountValue).ToString();

		}

	}



	private void SettingContinueOption() {

		if(m_pUserLevelUpSlotCheck != null) {

			if(m_pUserLevelUpSlotCheck.isChecked) {

				ContinueManager.getInstance().SetValue(m_eContinueType, EContinueAttribute.UserLevelUp, 1);

			}

			else {

				ContinueManager.getInstance().SetValue(m_eContinueType, EContinueAttribute.UserLevelUp, 0);

			}

		}



		if(m_pDefeatSlotCheck != null) {

			if(m_pDefeatSlotCheck.isChecked) {

				ContinueManager.getInstance().SetValue(m_eContinueType, EContinueAttribute.BattleDefeat, 1);

			}

			else {

				ContinueManager.getInstance().SetValue(m_eContinueType, EContinueAttribute.BattleDefeat, 0);

			}

		}



		if(m_pBagSlotCheck != null) {

			if(m_pBagSlotCheck.isChecked) {

				ContinueManager.getInstance().SetValue(m_eContinueType, EContinueAttribute.BagFull, 1);

			}

			else {

				ContinueManager.getInstance().SetValue(m_eContinueType, EContinueAttribute.BagFull, 0);

			}

		}



		// Item mode saves the count whether or not its checkbox is ticked; battle mode saves 0
		// when the box is unticked or unbound.
		if(UIManager.Instance().m_pReplayInfo.iSelItem >= 0) {

			ContinueManager.getInstance().SetValue(m_eContinueType, EContinueAttribute.GetItemCount, (int)m_fCountValue);

		}

		else if(m_pContinentCountSlotCheck != null) {

			if(!m_pContinentCountSlotCheck.isChecked) {

				ContinueManager.getInstance().SetValue(m_eContinueType, EContinueAttribute.BattleCount, 0);

			}

			else {

				ContinueManager.getInstance().SetValue(m_eContinueType, EContinueAttribute.BattleCount, (int)m_fCountValue);

			}

		}

		else {

			ContinueManager.getInstance().SetValue(m_eContinueType, EContinueAttribute.BattleCount, 0);

		}



		// Saves the whole table, including other continue types, to continueAtb.json.
		ContinueManager.getInstance().SaveContinueAtb();

	}

}
