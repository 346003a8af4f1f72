/*
 * Popup for another chat user that offers visit, friend invite and chat block toggling for the
 * name given through SetName. Create caches the title label, the block and unblock labels and the
 * block button background, and disables the visit button unless the lobby UI exists and is active.
 * Network replies only set flags. Update, polled by the UI manager, carries out the visit switch
 * or a delayed removal and returns false on the frame the popup is removed. Blocking edits
 * DataManager's block list, saves it and posts a notice to the chat UI if one is open.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public class ChatPopupUI : UIBase {
	private string		m_Name;
	private bool		m_BlockState;
	private bool		m_bVisit;
	private UILabel		m_LTitle;
	private UILabel		m_LBlack;
	private UILabel		m_LUBlack;
	private UISprite	m_SBlockBack;

	/// <summary>
	/// Countdown of Update calls before the popup removes itself. A nonzero value also means a
	/// close is already pending, so further close requests are ignored.
	/// </summary>
	private int			m_nRemoveCount;

	public ChatPopupUI() {
		
	}
	
	public override void Create() {
		base.Create();
		UILabel[] Labels = m_pParent.GetComponentsInChildren<UILabel>(true);
		for(int i=0; i<Labels.Length; i++) {
			if(Labels[i].name.Equals("TitleLabel") == true) {
				m_LTitle = Labels[i];
			}
			else if(Labels[i].name.Equals("BlockLabel") == true) {
				m_LBlack = Labels[i];
			}
			else if(Labels[i].name.Equals("UnLockLabel") == true) {
				m_LUBlack = Labels[i];
			}
		}
		m_BlockState = false;

		UIButton[] Buttons = m_pParent.GetComponentsInChildren<UIButton>(true);
		for(int i=0; i<Buttons.Length; i++) {
			if(Buttons[i].name.Equals("ChatBlockButton") == true) {
				UISprite[] BackImages = Buttons[i].GetComponentsInChildren<UISprite>(true);
				for(int j=0; j<BackImages.Length; j++) {
					if(BackImages[j].name.Equals("Background") == true) {
						m_SBlockBack = BackImages[j];
						break;
					}
				}

			}
			else if(Buttons[i].name.Equals("VisitButton") == true) { 
				var LobbyTitleUI = UIManager.Instance().GetUI ("LobbyUI")as LobbyUI;
				if(LobbyTitleUI == null || LobbyTitleUI.GetActive() == false) { 
					Buttons[i].EnableButton (false);
				}
			}
		}
	}

	void Start() {

	}

	/// <summary>
	/// A pending visit takes priority: the lobby is hidden, VisitUI is added, and this popup and
	/// the chat UI are both removed in the same frame.
	/// </summary>
	public override bool Update () {
		if (m_bVisit) {
			LobbyUI ui_lobby = UIManager.Instance ().GetUI ("LobbyUI") as LobbyUI;
			ui_lobby.SetActive (false);

			UIManager.Instance ().AddUI ("VisitUI", VisitUI_UICallback);
			UIManager.Instance ().RemoveUI ("ChatPopupUI");

			UIManager.Instance().RemoveUI("ChatUI");

			m_bVisit = false;
			return false;
		}

		// Close requests set the counter to 5, so removal happens on the fifth following Update
		// (5, 4, 3, 2, 1, then 0 removes).
		if (m_nRemoveCount > 0) {
			m_nRemoveCount--;
			if (m_nRemoveCount <= 0) {
				UIManager.Instance().RemoveUI("ChatPopupUI");
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Gives the new VisitUI this popup's ToString() text as its class name.
	/// </summary>
	private void VisitUI_UICallback(UIBase pUi, int iSel) { 
		VisitUI ui = pUi as VisitUI;
		ui.SetClassName(this.ToString());
	}

	public override void OnClick(GameObject gs)
	{
		if(gs.name == "PopupCloseButton") { 
			if (m_nRemoveCount > 0) {
				return;
			}
			m_nRemoveCount = 5;
		}
		else if(gs.name == "VisitButton") { 
			JCNetworkManager.Instance.SendUserVisiteReq (m_Name, JCRecvFunc_SendUserVisiteReq);
		}
		else if(gs.name == "AddButton") {
			JCNetworkManager.Instance.SendFriendInviteReq (m_Name, OnFriendInvite);
		}
		else if(gs.name == "ChatBlockButton") { 
			//차단하기/해제하기. 
			if(m_BlockState == true) { 
				// While blocked, the name is removed from the shared block list, the list is
				// saved, and an unblock notice goes to the chat panel. The else branch does the
				// same for blocking. SetBlockState then flips the flag, so the notice always
				// reflects the state before the click.
				DataManager.Instance().m_BlockUserList.Remove(m_Name);

				Save();

				ChatUI ui_chat = (ChatUI)UIManager.Instance().GetUI ("ChatUI");
				if (ui_chat != null) {
					ChatUI.AddChatInfo (0, string.Empty, string.Format ("[999999]" + DataManager.Instance().GetGameText ("Chatting_Block_Off"), m_Name), EChatType.EChatType_GetItem, ui_chat.GetCHARTUI());
				}
			}
			else {
				DataManager.Instance().m_BlockUserList.Add(m_Name);
				Save();
				ChatUI ui_chat = (ChatUI)UIManager.Instance().GetUI ("ChatUI");
				if (ui_chat != null) {
					ChatUI.AddChatInfo (0, string.Empty, string.Format ("[999999]" + DataManager.Instance().GetGameText ("Chatting_Block_On"), m_Name), EChatType.EChatType_GetItem, ui_chat.GetCHARTUI());
				}
			}
			SetBlockState (!m_BlockState);
		}
	}

	/// <summary>
	/// The blocked state shows the unlock label on background "BtnMenu1". The unblocked state shows
	/// the block label on "BtnMenu2". Both rely on Create having found all three objects.
	/// </summary>
	private void SetBlockState(bool State) {
		m_BlockState = State;

		if(m_BlockState == true) { 
			m_LBlack.gameObject.SetActive(false);
			m_LUBlack.gameObject.SetActive(true);
			m_SBlockBack.spriteName = "BtnMenu1";
		}
		else {
			m_LBlack.gameObject.SetActive(true);
			m_LUBlack.gameObject.SetActive(false);
			m_SBlockBack.spriteName = "BtnMenu2";
		}
	}

	/// <summary>
	/// This method can only set the block state to true, on an exact name match. A popup otherwise
	/// starts unblocked from Create. The title is updated only if Create found it.
	/// </summary>
	public void SetName(string Name) {
		for(int i=0; i<DataManager.Instance().m_BlockUserList.Count; i++) {
			if(DataManager.Instance().m_BlockUserList[i].Equals(Name) == true) {
				SetBlockState(true);
				break;
			}
		}


		m_Name = Name;

		if (m_LTitle != null) {
			m_LTitle.text = m_Name;
		}
	}
	
	private void Save() {
		DataManager.Instance().SaveBlockUserList();
	}

	/// <summary>
	/// On success, shows a basic OK popup with the localised text, or a built-in fallback when the
	/// lookup returns null or empty. An error shows nothing.
	/// </summary>
	public void OnFriendInvite(short sError) {
		if (sError == 0) {
			string sText = DataManager.Instance ().GetGameText ("FriendUI_PopupMsg_VisitFriend");
			if (string.IsNullOrEmpty (sText) == true) {
				sText = "친구를 초청하였습니다(n)";
			}

			UIManager.Instance().OpenPopup(null, null, sText, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
		}
	}

	/// <summary>
	/// Only records success. The screen switch is deferred to the next Update.
	/// </summary>
	public void JCRecvFunc_SendUserVisiteReq(short sError) {
		if (sError != 0) {
			return;
		}

		m_bVisit = true;

	}

	/// <summary>
	/// Closing goes through the same countdown as the close button. A repeat call while a close is
	/// pending returns true without calling the base.
	/// </summary>
	public override bool CloseUI() {
		if (m_nRemoveCount > 0) {
			return true;
		}
		m_nRemoveCount = 5;
		return base.CloseUI();
	}
}
