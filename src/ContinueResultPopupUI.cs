/*
 * Result popup that shows one item and its count after an automatic run ends. SetItemInfo looks up
 * the item and fills the icon button and labels it finds by name in the popup hierarchy. The OK
 * button closes the popup. On close, UserLevelUpUI is opened if the player's level now exceeds
 * UserLevelUpUI.m_nDefaultLevel, unless it is already open or a tutorial is showing, and the popup
 * then removes itself.
 */
using UnityEngine;




//=====================================================================================

//ContinueResultPopupUI

//=====================================================================================

internal class ContinueResultPopupUI : UIBase {

	// ====================================================================================================

	// Constructors

	// ====================================================================================================

	public void SetItemInfo(int iItemID, int iCount) {

		ItemBase pItem = DataManager.Instance().GetItemData (iItemID);

		// An unknown item ID returns before any UI is touched, leaving the popup's default
		// contents.
		if (pItem == null) {

			return;

		}



		Transform[] pParents = m_pParent.GetComponentsInChildren<Transform>(true);

		UIButton pButton = null;

		UILabel pLabel = null;

		

		for(int i=0; i<pParents.Length; i++) {

			pButton = pParents[i].GetComponent<UIButton>();

			

			if(pButton != null) {

				switch(pButton.name) {

				case "ItemIcon":

					SetItemUI(pButton.gameObject, iItemID, 0, true);

					break;

				}

			}

			else {

				pLabel = pParents[i].GetComponent<UILabel>();



				if(pLabel != null) {

					switch(pLabel.name) {

					case "Text":

						// Name and count labels are filled only when their parent is named
						// "Panel", so same-named labels elsewhere stay unchanged.
						if(pLabel.transform.parent != null && pLabel.transform.parent.name == "Panel") {

							pLabel.text = pItem.pItemName;

						}

						break;

						

					case "ItemCountLabel":

						if(pLabel.transform.parent != null && pLabel.transform.parent.name == "Panel") {

							// Builds the count line from the localized "ItemNumber" text, for
							// example "<that text>: 5" for a count of 5.
							pLabel.text = string.Format("{0}: {1}", DataManager.Instance().GetGameText("ItemNumber"), iCount.ToString());

						}

						break;



					case "AutoHuntResultInfo1":

						pLabel.text = DataManager.Instance().GetGameText("Auto_Hunt_End_Popup_Text_Item");

						break;

					}

				}

				else {

				}

			}

		}

	}

	

	// ====================================================================================================

	// Events

	// ====================================================================================================

	public override void OnClick (GameObject gs)

	{

		switch(gs.name) 

		{

		case "PopupOKButton":

			CloseUI();

			break;

		}

		

		base.OnClick (gs);

	}

	

	public override bool CloseUI ()

	{

		// The level-up screen is added only if it is not already open and no tutorial is visible.
		if (UserLevelUpUI.m_nDefaultLevel < JCNetworkManager.Instance.GetLV ()) 

		{

			UserLevelUpUI pUI = (UserLevelUpUI) UIManager.Instance().GetUI("UserLevelUpUI");

			if(pUI == null)

				if(!TutorialManager.IsVisible())

					UIManager.Instance().AddUI("UserLevelUpUI", null, 0);

		}



		// The popup removes itself using its own ToString() value as the UI name.
		UIManager.Instance().RemoveUI(ToString());



		return base.CloseUI();

	}



	public override void Release ()

	{

		base.Release ();

	}

}
