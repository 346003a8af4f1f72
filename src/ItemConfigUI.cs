/*
 * Works as a filter popup for InvenPopupUI. Create finds the two option panels by name, and
 * SetOption chooses which panel is shown and binds the grade, part and blessing checkboxes under
 * it into fixed array slots by child name. On OK, the checkbox states are copied into
 * InvenPopupUI's filters, the popup is asked to sort, and this UI closes. Closing is deferred:
 * CloseUI arms a countdown that Update runs down before removing the UI. SetOption must follow
 * Create because it uses the panels Create stores.
 */
using UnityEngine;

public class ItemConfigUI : UIBase {
	private int						m_Option = 0;

	/// <summary>
	/// Nonzero means a close is pending. Update decrements it and removes the UI when it reaches
	/// zero.
	/// </summary>
	protected int					m_iCloseCount;				// 창닫을때 

	Transform						m_OptionPanel1;
	Transform						m_OptionPanel2;
	/// <summary>
	/// SetOption maps index 0..7 to GradeE..GradeSR. A slot stays null until a matching child is
	/// found.
	/// </summary>
	private UICheckbox[]			m_pCheckboxGrades		= new UICheckbox[8];
	/// <summary>
	/// SetOption never binds slot 0, so its entry stays false when filters are read.
	/// </summary>
	private UICheckbox[]			m_pCheckboxPart			= new UICheckbox[5];	// 빈거, 무기, 장비, 방어구, 장신구
	private UICheckbox[]			m_pCheckboxBlessing		= new UICheckbox[2];	// 일반, 특별

	public ItemConfigUI() {

	}

	public override void Create() {
		base.Create();

		if (m_pParent == null) {
			return;
		}

		// Passing true includes inactive children, so hidden panels are still found.
		Transform[] pAllChild = m_pParent.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < pAllChild.Length; ++i) {
			if (pAllChild[i].name == "Option1") {
				// Panel 1 is shown for option 0 and panel 2 for option 2. Any other value hides
				// both.
				if (m_Option == 0) {
					pAllChild[i].gameObject.SetActive(true);
				} else {
					pAllChild[i].gameObject.SetActive(false);
				}
				m_OptionPanel1 = pAllChild[i];
			} else if (pAllChild[i].name == "Option2") {
				if (m_Option == 2) {
					pAllChild[i].gameObject.SetActive(true);
				} else {
					pAllChild[i].gameObject.SetActive(false);
				}
				m_OptionPanel2 = pAllChild[i];
			}
		}
	}

	public override void OnClick( GameObject gs ) {
		// Clicks are ignored while a close is pending, so OK cannot apply the filters twice.
		if (m_iCloseCount > 0) {
			return;
		}
		if (gs == null) {
			return;
		}
		if (gs.name == "PopupCloseButton") {
			CloseUI();
		} else if (gs.name == "PopupOKButton") {
			InvenPopupUI pInvenPopupUI = UIManager.Instance().GetUI("InvenPopupUI") as InvenPopupUI;
			
			// Grade slots are read without a null check, so SetOption must have bound all eight.
			bool[] Rares = new bool[8];
			for (int i = 0; i < 8; i++) {
				Rares[i] = m_pCheckboxGrades[i].isChecked;
			}
			pInvenPopupUI.SetRareFilter(Rares);

			// Part and blessing filters are sent only for option 2.
			if (m_Option == 2) { // 장비하기 상자
				bool[] Parts = new bool[5];
				for (int i = 0; i < 5; i++) {
					if (m_pCheckboxPart[i] == null) {
						continue;
					}
					Parts[i] = m_pCheckboxPart[i].isChecked;
				}
				pInvenPopupUI.SetPartFilter(Parts);

				bool[] Blessing = new bool[2];
				for (int i = 0; i < 2; i++) {
					if (m_pCheckboxBlessing[i] == null) {
						continue;
					}
					Blessing[i] = m_pCheckboxBlessing[i].isChecked;
				}
				pInvenPopupUI.SetBlessingFilter(Blessing);
			}

			pInvenPopupUI.Sort();
			CloseUI();
		}
	}

	public void SetOption (int num) {
		m_Option = num;

		if (m_Option == 0) { // 판매상자
			m_OptionPanel1.gameObject.SetActive(true);
			// For option 0, the grade slots point at panel 1's checkboxes. Option 2 rebinds the
			// same slots from panel 2.
			UICheckbox[] pAllChild = m_OptionPanel1.gameObject.GetComponentsInChildren<UICheckbox>(true);
			for (int i = 0; i < pAllChild.Length; ++i) {
				if (pAllChild[i].name == "GradeSR") {
					m_pCheckboxGrades[7] = pAllChild[i];
				} else if (pAllChild[i].name == "GradeR") {
					m_pCheckboxGrades[6] = pAllChild[i];
				} else if (pAllChild[i].name == "GradeS") {
					m_pCheckboxGrades[5] = pAllChild[i];
				} else if (pAllChild[i].name == "GradeA") {
					m_pCheckboxGrades[4] = pAllChild[i];
				} else if (pAllChild[i].name == "GradeB") {
					m_pCheckboxGrades[3] = pAllChild[i];
				} else if (pAllChild[i].name == "GradeC") {
					m_pCheckboxGrades[2] = pAllChild[i];
				} else if (pAllChild[i].name == "GradeD") {
					m_pCheckboxGrades[1] = pAllChild[i];
				} else if (pAllChild[i].name == "GradeE") {
					m_pCheckboxGrades[0] = pAllChild[i];
				}
			}
		} else {
			m_OptionPanel1.gameObject.SetActive(false);
		}

		if (m_Option == 2) { // 착용상자
			m_OptionPanel2.gameObject.SetActive(true);
			UICheckbox[] pAllChild = m_OptionPanel2.gameObject.GetComponentsInChildren<UICheckbox>(true);
			for (int i = 0; i < pAllChild.Length; ++i) {
				if (pAllChild[i].name == "GradeSR") {
					m_pCheckboxGrades[7] = pAllChild[i];
				} else if (pAllChild[i].name == "GradeR") {
					m_pCheckboxGrades[6] = pAllChild[i];
				} else if (pAllChild[i].name == "GradeS") {
					m_pCheckboxGrades[5] = pAllChild[i];
				} else if (pAllChild[i].name == "GradeA") {
					m_pCheckboxGrades[4] = pAllChild[i];
				} else if (pAllChild[i].name == "GradeB") {
					m_pCheckboxGrades[3] = pAllChild[i];
				} else if (pAllChild[i].name == "GradeC") {
					m_pCheckboxGrades[2] = pAllChild[i];
				} else if (pAllChild[i].name == "GradeD") {
					m_pCheckboxGrades[1] = pAllChild[i];
				} else if (pAllChild[i].name == "GradeE") {
					m_pCheckboxGrades[0] = pAllChild[i];
				}
				// These are separate if chains, so each child name is tested against the grade,
				// part and blessing groups.
				if (pAllChild[i].name == "EquipWeapon") {
					m_pCheckboxPart[1] = pAllChild[i];
				} else if (pAllChild[i].name == "EquipHand") {
					m_pCheckboxPart[2] = pAllChild[i];
				} else if (pAllChild[i].name == "EquipArmor") {
					m_pCheckboxPart[3] = pAllChild[i];
				} else if (pAllChild[i].name == "EquipAccessory") {
					m_pCheckboxPart[4] = pAllChild[i];
				}
				if (pAllChild[i].name == "NomalEquip") {
					m_pCheckboxBlessing[0] = pAllChild[i];
				} else if (pAllChild[i].name == "SpecialEquip") {
					m_pCheckboxBlessing[1] = pAllChild[i];
				}
			}
		} else {
			m_OptionPanel2.gameObject.SetActive(false);
		}
	}

	public override bool CloseUI() {
		if (m_iCloseCount > 0) {
			return true;
		}
		// With 2, the first Update goes 2→1 and keeps the UI. The second goes 1→0 and removes it.
		m_iCloseCount = 2;
		
		return true;
	}
	
	public override bool Update() {
		if (m_iCloseCount > 0) {
			m_iCloseCount--;
			if (m_iCloseCount == 0) {
				UIManager.Instance().RemoveUI("ItemConfigUI");
				UIManager.Instance().ClearPieceTexture();
				Resources.UnloadUnusedAssets();
				// Returns false only on the tick that removes the UI.
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Rares must hold at least 8 entries, in the same index order the OK handler reads.
	/// </summary>
	public void SetRareFilter (bool[] Rares) {
		for (int i = 0; i < 8; i++) {
			m_pCheckboxGrades[i].isChecked = Rares[i];
		}
	}

	public void SetPartFilter (bool[] Parts) {
		for (int i = 0; i < 5; i++) {
			if (m_pCheckboxPart[i] == null) {
				continue;
			}
			m_pCheckboxPart[i].isChecked = Parts[i];
		}
	}

	/// <summary>
	/// Here Parts carries the blessing flags: index 0 is normal, index 1 is special.
	/// </summary>
	public void SetBlessingFilter (bool[] Parts) {
		for (int i = 0; i < 2; i++) {
			if (m_pCheckboxBlessing[i] == null) {
				continue;
			}
			m_pCheckboxBlessing[i].isChecked = Parts[i];
		}
	}
}
