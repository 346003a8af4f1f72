/*
 * Fills a popup with one player's party: hero icons, a level and nickname label, and a left or
 * right panel placed at a given position. It then lets the user close the popup or visit that
 * player. One of the three SetPanelPosition overloads must run first, because each stores the
 * nickname that the visit request in OnClick sends. Every overload passes each HeroIcon child to
 * SetInfo, which draws a single slot. m_bWaitFriendUI links OnClick and CloseUI: while the visit
 * screen is being opened, close requests are refused, and the visit callback clears the flag and
 * closes the popup itself.
 */
using UnityEngine;

public class CombineArenaPartyUI : UIBase
{
	public bool m_bLeft;
	/// <summary>
	/// True from a successful visit reply until the VisitUI callback runs; CloseUI returns false
	/// while it is set.
	/// </summary>
	public bool m_bWaitFriendUI;
	/// <summary>
	/// Nickname of the shown player, copied by SetPanelPosition and sent with the visit request.
	/// </summary>
	private string m_sNickName;

	public override void Create()
	{
		base.Create();
		// Searches inactive children too, and gives a UIButton to every object named BoxCollider,
		// the same name OnClick treats as a close request.
		Transform[] componentsInChildren = this.m_pParent.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (componentsInChildren[i].name == "BoxCollider")
			{
				componentsInChildren[i].gameObject.AddComponent<UIButton>();
			}
		}
	}

	public override void OnClick(GameObject gs)
	{
		if (gs.name == "CloseButton" || gs.name == "BoxCollider")
		{
			this.CloseUI();
		}
		else if (gs.name == "VisitButton")
		{
			JCNetworkManager.Instance.SendUserVisiteReq(this.m_sNickName, delegate(short sError)
			{
				// On a nonzero error the popup stays open and m_bWaitFriendUI is left untouched.
				if (sError != 0)
				{
					DataManager.Log("CombineArenaPopupUI.SendUserVisiteReq " + sError);
					return;
				}
				// Set before AddUI so that a close request arriving while VisitUI is being added
				// is refused.
				this.m_bWaitFriendUI = true;
				UIManager.Instance().AddUI("VisitUI", delegate(UIBase pUI, int iValue)
				{
					VisitUI visitUI = (VisitUI)pUI;
					if (visitUI != null)
					{
						// int.Parse throws if the stored server code is not a decimal number.
						// Invite is disabled when no user is selected or when the selected user's
						// world code differs from this server, e.g. selected world 12 against
						// local code 7.
						int iServerCode = int.Parse(DataManager.Instance().GetMyInfo().strServerCode);
						if (JCNetworkManager.Instance.m_pWorldArenaInfo.m_SelectUser == null)
						{
							visitUI.SetDisableInvite();
						}
						else if (JCNetworkManager.Instance.m_pWorldArenaInfo.m_SelectUser.m_WorldCode != iServerCode)
						{
							visitUI.SetDisableInvite();
						}
					}
					// Cleared before CloseUI; otherwise CloseUI would return false and the popup
					// would stay open.
					this.m_bWaitFriendUI = false;
					this.CloseUI();
				}, 0);
			});
		}
	}

	public override bool Update()
	{
		return true;
	}

	public override bool CloseUI()
	{
		// A refusal is reported only through the false return value; the UI is not removed.
		if (this.m_bWaitFriendUI)
		{
			return false;
		}
		UIManager.Instance().RemoveUI("CombineArenaPartyUI");
		return true;
	}

	public void SetPanelPosition(bool bLeft, CWorldArenaPlayerData pData, Vector3 vPos)
	{
		this.m_bLeft = bLeft;
		int i = 0;
		int index = 0;
		int slotCount = 6;
		this.m_sNickName = pData.m_NickName;
		// Each child is compared against HeroIcon1 to HeroIcon6, so slot i is read only when a
		// child named HeroIcon(i+1) exists; m_ArenaSlot must then hold at least that many entries.
		Transform[] componentsInChildren = this.m_pParent.GetComponentsInChildren<Transform>(true);
		index = 0;
		while (index < componentsInChildren.Length)
		{
			i = 0;
			while (i < slotCount)
			{
				if (componentsInChildren[index].name == "HeroIcon" + (i + 1))
				{
					this.SetInfo(componentsInChildren[index].gameObject, pData.m_ArenaSlot[i]);
				}
				i++;
			}
			// Only the panel matching bLeft is shown and moved to vPos, and the other is hidden,
			// so reusing the popup for the other side swaps them.
			if ("LeftPanel" == componentsInChildren[index].name)
			{
				if (bLeft)
				{
					componentsInChildren[index].gameObject.SetActive(true);
					componentsInChildren[index].transform.localPosition = vPos;
				}
				else
				{
					componentsInChildren[index].gameObject.SetActive(false);
				}
			}
			else if ("RightPanel" == componentsInChildren[index].name)
			{
				if (!bLeft)
				{
					componentsInChildren[index].gameObject.SetActive(true);
					componentsInChildren[index].transform.localPosition = vPos;
				}
				else
				{
					componentsInChildren[index].gameObject.SetActive(false);
				}
			}
			index++;
		}
		UILabel[] componentsInChildren2 = this.m_pParent.GetComponentsInChildren<UILabel>(true);
		index = 0;
		while (index < componentsInChildren2.Length)
		{
			if (componentsInChildren2[index].name == "UserLabel")
			{
				// Text is the localized level word, the level number, a space and the nickname,
				// e.g. level 35 and nickname Ann give the LV text followed by 35 Ann.
				componentsInChildren2[index].text = string.Concat(new object[]
				{
					DataManager.Instance().GetGameText("Word_LV"),
					pData.m_UserLevel,
					" ",
					pData.m_NickName
				});
			}
			index++;
		}
	}

	/// <summary>
	/// Same layout with five slots. The hero slots come from the arena detail held by
	/// JCNetworkManager, not from pData; only the nickname and level are taken from pData.
	/// </summary>
	public void SetPanelPosition(bool bLeft, ARENA_RECORD_DATA pData, Vector3 vPos)
	{
		this.m_bLeft = bLeft;
		int i = 0;
		int index = 0;
		int slotCount = 5;
		this.m_sNickName = pData.m_NickName;
		Transform[] componentsInChildren = this.m_pParent.GetComponentsInChildren<Transform>(true);
		index = 0;
		while (index < componentsInChildren.Length)
		{
			i = 0;
			while (i < slotCount)
			{
				if (componentsInChildren[index].name == "HeroIcon" + (i + 1))
				{
					this.SetInfo(componentsInChildren[index].gameObject, JCNetworkManager.Instance.m_pArenaInfo.m_ArenaDetail.m_PartySlot[i]);
				}
				i++;
			}
			if ("LeftPanel" == componentsInChildren[index].name)
			{
				if (bLeft)
				{
					componentsInChildren[index].gameObject.SetActive(true);
					componentsInChildren[index].gameObject.transform.localPosition = vPos;
				}
				else
				{
					componentsInChildren[index].gameObject.SetActive(false);
				}
			}
			else if ("RightPanel" == componentsInChildren[index].name)
			{
				if (!bLeft)
				{
					componentsInChildren[index].gameObject.SetActive(true);
					componentsInChildren[index].gameObject.transform.localPosition = vPos;
				}
				else
				{
					componentsInChildren[index].gameObject.SetActive(false);
				}
			}
			index++;
		}
		UILabel[] componentsInChildren2 = this.m_pParent.GetComponentsInChildren<UILabel>(true);
		index = 0;
		while (index < componentsInChildren2.Length)
		{
			if (componentsInChildren2[index].name == "UserLabel")
			{
				componentsInChildren2[index].text = string.Concat(new object[]
				{
					DataManager.Instance().GetGameText("Word_LV"),
					pData.m_UserLevel,
					" ",
					pData.m_NickName
				});
			}
			index++;
		}
	}

	/// <summary>
	/// Five defense slots fill HeroIcon1 to HeroIcon5 and the friend slot fills HeroIcon6. The
	/// nickname and level come from the arguments rather than from pData.
	/// </summary>
	public void SetPanelPosition(bool bLeft, EXPLORE_BATTLERECORD_DETAIL pData, string strNick, int iLevel, Vector3 vPos)
	{
		this.m_bLeft = bLeft;
		this.m_sNickName = strNick;
		int i = 0;
		int index = 0;
		Transform[] componentsInChildren = this.m_pParent.GetComponentsInChildren<Transform>(true);
		index = 0;
		while (index < componentsInChildren.Length)
		{
			i = 0;
			while (i < 5)
			{
				if (componentsInChildren[index].name == "HeroIcon" + (i + 1))
				{
					this.SetInfo(componentsInChildren[index].gameObject, pData.m_DefenseSlot[i]);
				}
				i++;
			}
			if (componentsInChildren[index].name == "HeroIcon6")
			{
				this.SetInfo(componentsInChildren[index].gameObject, pData.m_FriendSlot);
			}
			if ("LeftPanel" == componentsInChildren[index].name)
			{
				if (bLeft)
				{
					componentsInChildren[index].gameObject.SetActive(true);
					componentsInChildren[index].gameObject.transform.localPosition = vPos;
				}
				else
				{
					componentsInChildren[index].gameObject.SetActive(false);
				}
			}
			else if ("RightPanel" == componentsInChildren[index].name)
			{
				if (!bLeft)
				{
					componentsInChildren[index].gameObject.SetActive(true);
					componentsInChildren[index].gameObject.transform.localPosition = vPos;
				}
				else
				{
					componentsInChildren[index].gameObject.SetActive(false);
				}
			}
			index++;
		}
		UILabel[] componentsInChildren2 = this.m_pParent.GetComponentsInChildren<UILabel>(true);
		index = 0;
		while (index < componentsInChildren2.Length)
		{
			if (componentsInChildren2[index].name == "UserLabel")
			{
				componentsInChildren2[index].text = DataManager.Instance().GetGameText("Word_LV") + iLevel + " " + strNick;
			}
			index++;
		}
	}

	/// <summary>
	/// Draws one hero slot inside pObj. A TID of 0 marks an empty slot: the card image is hidden,
	/// the level label becomes a single space, and the frame sprite keeps whatever it showed
	/// before.
	/// </summary>
	public void SetInfo(GameObject pObj, DB_CHARACTER_DATA pData)
	{
		UITexture[] componentsInChildren = pObj.gameObject.GetComponentsInChildren<UITexture>(true);
		UITextureInfo uITextureInfo = null;
		CharacterData characterData = DataManager.Instance().GetCharacterData(pData.m_TID);
		int i = 0;
		i = 0;
		while (i < componentsInChildren.Length)
		{
			if (componentsInChildren[i].name == "ItemCard")
			{
				// The card is hidden when the slot is empty, when the character has no table
				// entry, or when the icon texture cannot be fetched.
				if (pData.m_TID != 0 && characterData != null)
				{
					uITextureInfo = UIManager.Instance().GetUITex(UIBase.GetIconPath(characterData.iIconID));
					if (uITextureInfo != null)
					{
						componentsInChildren[i].SetCustomTexture(uITextureInfo);
					}
					else
					{
						componentsInChildren[i].gameObject.SetActive(false);
					}
				}
				else
				{
					componentsInChildren[i].gameObject.SetActive(false);
				}
			}
			i++;
		}
		UILabel[] componentsInChildren2 = pObj.gameObject.GetComponentsInChildren<UILabel>(true);
		i = 0;
		while (i < componentsInChildren2.Length)
		{
			if (componentsInChildren2[i].name == "LevelLabel")
			{
				componentsInChildren2[i].text = ((pData.m_TID != 0) ? (DataManager.Instance().GetGameText("Word_LV") + pData.m_Level) : " ");
			}
			i++;
		}
		UISprite[] componentsInChildren3 = pObj.gameObject.GetComponentsInChildren<UISprite>(true);
		i = 0;
		while (i < componentsInChildren3.Length)
		{
			if (componentsInChildren3[i].name == "RareImg")
			{
				// Star visibility depends only on whether the character table has an entry, not on
				// TID. Rarity is derived from TID and the stored rare value; a result of 3 selects
				// the sprite StarSmall3.
				if (characterData == null)
				{
					componentsInChildren3[i].gameObject.SetActive(false);
				}
				else
				{
					int charRare = DataManager.Instance().GetCharRare(pData.m_TID, (int)pData.m_Rare);
					componentsInChildren3[i].spriteName = "StarSmall" + charRare;
					componentsInChildren3[i].MakePixelPerfect();
					componentsInChildren3[i].gameObject.SetActive(true);
				}
			}
			else if (componentsInChildren3[i].name == "BoxSprite" && pData.m_TID != 0)
			{
				// The frame sprite name follows the grade, e.g. grade 2 gives HeroIcon2.
				componentsInChildren3[i].spriteName = "HeroIcon" + pData.m_Grade;
			}
			i++;
		}
	}
}
