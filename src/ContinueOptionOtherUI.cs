



//=====================================================================================

//ContinueOptionOtherUI

//=====================================================================================

internal class ContinueOptionOtherUI : ContinueOptionStageUI {

	// ====================================================================================================

	// Constructors

	// ====================================================================================================

	public override bool CloseUI ()

	{

		// Shows FriendSelUI again, since the stage option popup hid it when it opened.
		FriendSelUI FriendSel = UIManager.Instance().GetUI("FriendSelUI") as FriendSelUI;

		if(FriendSel != null)

			FriendSel.SetActive(true);

		

		// Removes itself under its own name before base.CloseUI, which also removes
		// "ContinueOptionStageUI" and shows FriendSelUI again.
		UIManager.Instance().RemoveUI("ContinueOptionOtherUI");



		return base.CloseUI ();

	}

}
