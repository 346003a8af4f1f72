/*
 * Shows a popup with one arena player's party: five hero icons (six for explore records), a
 * level-and-nickname label, and either the left or right panel placed at a given position. A
 * caller adds the popup through UIManager and then calls one of the SetPanelPosition overloads.
 * Each overload walks every child transform of m_pParent and fills the objects it finds by name,
 * using SetInfo for each hero icon. A left mouse press anywhere, or the CloseButton, removes the
 * popup by its registered name.
 */
using UnityEngine;

public class ArenaPartyUI : UIBase
{
	/// <summary>
	/// Records which side the last SetPanelPosition call chose.
	/// </summary>
	public bool m_bLeft;
	
	public ArenaPartyUI()
	{
		
	}
	
	public override void Create()
	{
		base.Create();
	}
	
	public override void OnClick(GameObject gs)
	{
		if (gs.name == "CloseButton")
		{
			CloseUI();
		}
	}

	/// <summary>
	/// Returns false on the frame the left mouse button goes down, after removing the popup, so a
	/// click anywhere closes it; otherwise returns true.
	/// </summary>
	public override bool Update()
	{
		if(Input.GetMouseButtonDown(0) )
		{
			CloseUI();
			return false;
		}	
		
		return true;
	}
	
	public override bool CloseUI()
	{
		// The string must match the name under which the popup was added, or the popup stays open.
		UIManager.Instance().RemoveUI("ArenaPartyUI");
		return true;
	}

	/// <summary>
	/// Fills the popup from a ranking entry's defence slots. Children named HeroIcon1 through
	/// HeroIcon5 take slot indices 0 through 4, so HeroIcon3 shows pData.m_DefenseSlot[2]; the slot
	/// array must hold at least five entries.
	/// </summary>
	public void SetPanelPosition(bool bLeft, ARENA_USER_DATA pData, Vector3 vPos)
	{
		m_bLeft = bLeft;
		
		int i = 0;
		int j = 0;
		int iHeroCnt = 5;
		
		// Passing true includes inactive children, so a panel hidden by an earlier call is still
		// found and toggled.
		Transform[] allChildren = m_pParent.GetComponentsInChildren<Transform>(true);	
		for (j = 0 ; j < allChildren.Length ; ++j)
		{
			for (i = 0 ; i < iHeroCnt ; ++i)
			{
				if (allChildren[j].name == "HeroIcon"+(i+1) )
				{
					SetInfo(allChildren[j].gameObject, pData.m_DefenseSlot[i]);
				}
			}
			
			// Exactly one of LeftPanel and RightPanel ends active, and only that one is moved to
			// vPos, which is applied as a local position relative to its parent.
			if ("LeftPanel" == allChildren[j].name)
			{
				if (bLeft)
				{
					allChildren[j].gameObject.SetActive(true);
					allChildren[j].gameObject.transform.localPosition = vPos;
				}
				else
				{
					allChildren[j].gameObject.SetActive(false);
				}
			}
			else if ("RightPanel" == allChildren[j].name)
			{
				if (!bLeft)
				{
					allChildren[j].gameObject.SetActive(true);
					allChildren[j].gameObject.transform.localPosition = vPos;
				}
				else
				{
					allChildren[j].gameObject.SetActive(false);
				}
			}
			
		}
		
		UILabel[] allLabel = m_pParent.GetComponentsInChildren<UILabel>(true);		
		for (j = 0 ; j < allLabel.Length ; ++j)
		{
			if (allLabel[j].name == "UserLabel" )
			{
				// The level word from the game text table comes first, then the number, a space
				// and the nickname, e.g. prefix + 12 + " " + nickname.
				allLabel[j].text = DataManager.Instance().GetGameText("Word_LV") + pData.m_UserLevel + " " + pData.m_NickName;
			}			
		}
	}
	
	/// <summary>
	/// Same layout as the ranking overload, but the hero icons come from the party slots of the
	/// network manager's current arena detail rather than from pData. pData supplies only the level
	/// and nickname, so that detail must already be received.
	/// </summary>
	public void SetPanelPosition(bool bLeft, ARENA_RECORD_DATA pData, Vector3 vPos)
	{
		m_bLeft = bLeft;
		
		int i = 0;
		int j = 0;
		int iHeroCnt = 5;
		
		Transform[] allChildren = m_pParent.GetComponentsInChildren<Transform>(true);	
		for (j = 0 ; j < allChildren.Length ; ++j)
		{
			for (i = 0 ; i < iHeroCnt ; ++i)
			{
				if (allChildren[j].name == "HeroIcon"+(i+1) )
				{
					SetInfo(allChildren[j].gameObject, JCNetworkManager.Instance.m_pArenaInfo.m_ArenaDetail.m_PartySlot[i]);
				}
			}
			
			if ("LeftPanel" == allChildren[j].name)
			{
				if (bLeft)
				{
					allChildren[j].gameObject.SetActive(true);
					allChildren[j].gameObject.transform.localPosition = vPos;
				}
				else
				{
					allChildren[j].gameObject.SetActive(false);
				}
			}
			else if ("RightPanel" == allChildren[j].name)
			{
				if (!bLeft)
				{
					allChildren[j].gameObject.SetActive(true);
					allChildren[j].gameObject.transform.localPosition = vPos;
				}
				else
				{
					allChildren[j].gameObject.SetActive(false);
				}
			}
			
		}
		
		UILabel[] allLabel = m_pParent.GetComponentsInChildren<UILabel>(true);		
		for (j = 0 ; j < allLabel.Length ; ++j)
		{
			if (allLabel[j].name == "UserLabel" )
			{
				allLabel[j].text = DataManager.Instance().GetGameText("Word_LV") + pData.m_UserLevel + " " + pData.m_NickName;
			}			
		}
	}
	
	/// <summary>
	/// Explore battle variant: HeroIcon1 to HeroIcon5 take the defence slots and HeroIcon6 takes
	/// the friend slot, while the nickname and level come from the arguments.
	/// </summary>
	public void SetPanelPosition(bool bLeft, EXPLORE_BATTLERECORD_DETAIL pData, string strNick, int iLevel, Vector3 vPos)
	{
		m_bLeft = bLeft;
		
		int i = 0;
		int j = 0;
		int iHeroCnt = 5;
		
		Transform[] allChildren = m_pParent.GetComponentsInChildren<Transform>(true);	
		for (j = 0 ; j < allChildren.Length ; ++j)
		{
			for (i = 0 ; i < iHeroCnt ; ++i)
			{
				if (allChildren[j].name == "HeroIcon"+(i+1) )
				{
					SetInfo(allChildren[j].gameObject, pData.m_DefenseSlot[i]);
				}
			}
			
			if (allChildren[j].name == "HeroIcon6" )
			{
				SetInfo(allChildren[j].gameObject, pData.m_FriendSlot);
			}
			
			if ("LeftPanel" == allChildren[j].name)
			{
				if (bLeft)
				{
					allChildren[j].gameObject.SetActive(true);
					allChildren[j].gameObject.transform.localPosition = vPos;
				}
				else
				{
					allChildren[j].gameObject.SetActive(false);
				}
			}
			else if ("RightPanel" == allChildren[j].name)
			{
				if (!bLeft)
				{
					allChildren[j].gameObject.SetActive(true);
					allChildren[j].gameObject.transform.localPosition = vPos;
				}
				else
				{
					allChildren[j].gameObject.SetActive(false);
				}
			}
		}
		
		UILabel[] allLabel = m_pParent.GetComponentsInChildren<UILabel>(true);		
		for (j = 0 ; j < allLabel.Length ; ++j)
		{
			if (allLabel[j].name == "UserLabel" )
			{
				allLabel[j].text = DataManager.Instance().GetGameText("Word_LV") + iLevel + " " + strNick;
			}			
		}
	}
	
	
	/// <summary>
	/// Fills one hero icon object from a character record. A TID of 0 marks an empty slot: the card
	/// texture is hidden and the level label is set to a single space so it shows nothing.
	/// </summary>
	public void SetInfo(GameObject pObj, DB_CHARACTER_DATA pData)
	{
		UITexture[] allTex = pObj.gameObject.GetComponentsInChildren<UITexture>(true);
		UITextureInfo uiTex = null;
		// Looked up once so the texture and rarity branches share the result; it is null for a TID
		// the table does not know.
		CharacterData pHeroData = DataManager.Instance().GetCharacterData(pData.m_TID);
		
		int i = 0;
		for (i = 0 ; i < allTex.Length ; ++i)
		{
			if (allTex[i].name == "ItemCard" )
			{
				if (pData.m_TID != 0 && pHeroData != null)
				{
					uiTex = UIManager.Instance().GetUITex(GetIconPath(pHeroData.iIconID));
					if (uiTex != null)
					{
						allTex[i].SetCustomTexture(uiTex);
					}
					else
					{
						// Hide the card when the icon texture cannot be loaded, so it does not
						// show an earlier texture.
						allTex[i].gameObject.SetActive(false);	
					}
				}
				else
				{
					allTex[i].gameObject.SetActive(false);	
				}
			}			
		}
		
		UILabel[] allLabel = pObj.gameObject.GetComponentsInChildren<UILabel>(true);		
		for (i = 0 ; i < allLabel.Length ; ++i)
		{
			if (allLabel[i].name == "LevelLabel" )
			{
				if (pData.m_TID == 0)
				{
					allLabel[i].text = " ";
				}
				else
				{
					allLabel[i].text = DataManager.Instance().GetGameText("Word_LV") + pData.m_Level;
				}
			}			
		}
		
		UISprite[] allSprite = pObj.gameObject.GetComponentsInChildren<UISprite>(true);		
		for (i = 0 ; i < allSprite.Length ; ++i)
		{
			if (allSprite[i].name == "RareImg" )
			{
				if (pHeroData == null)
				{
					allSprite[i].gameObject.SetActive(false);	
				}
				else
				{
					// Rarity is resolved from both the TID and the record's stored rare value, and
					// the result picks a sprite such as StarSmall3.
					int iRare = DataManager.Instance().GetCharRare(pData.m_TID, (int)pData.m_Rare);
					allSprite[i].spriteName = "StarSmall" + iRare;
					allSprite[i].MakePixelPerfect();
					allSprite[i].gameObject.SetActive(true);	
				}
			}
			else if (allSprite[i].name == "BoxSprite" )
			{
				// For empty slots the box sprite name is left as it was.
				if (pData.m_TID != 0)
				{
					allSprite[i].spriteName = "HeroIcon" + pData.m_Grade;
				}
			}
		}
	}
}
