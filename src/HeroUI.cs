/*
 * Shows the lobby's hero list through a UnitListPanel, filtered by class, and reacts to clicks by
 * opening a hero's detail screen or sending a summon request for a hero that has enough materials.
 * m_pSlots holds a snapshot of the entries that carry server data, and GetBesideUnit uses it to
 * step to the previous or next hero. m_iCloseCount is a per-Update countdown: while it runs,
 * clicks are ignored and CloseUI does nothing, and when it ends the screen is either removed from
 * the lobby scene or only hidden. OpenHeroUI looks up m_pCountLabel, which OnActivate and
 * RefreshUnitSlot later write to.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroUI : UIBase
{
	/// <summary>
	/// Frames left before closing, counted down in Update; any value above zero blocks clicks and
	/// further close requests.
	/// </summary>
	public int m_iCloseCount;

	protected bool m_bChange;

	public UnitListPanel m_pUnitPanel = new UnitListPanel();

	/// <summary>
	/// Class filter passed to the panel's Refresh; -1 shows every class, and OnActivate changes it.
	/// </summary>
	protected int m_iRefreshSubJob = -1;

	protected UILabel m_pCountLabel;

	protected bool m_bCloseWait;

	protected bool m_bRecvSummonHero;

	/// <summary>
	/// Set when a summon request is sent; while true, OnClick ignores all input.
	/// </summary>
	public bool m_bServerWait;

	private bool m_bHaveUnitShow;

	/// <summary>
	/// Copies of panel entries that have server data, built with the filter at -1 so every class is
	/// included.
	/// </summary>
	protected List<UnitSortInfo> m_pSlots = new List<UnitSortInfo>();

	public void OpenHeroUI(int iSelSlot)
	{
		// After the panel is created, the first Refresh uses -1 so the snapshot below sees every
		// class. The later Refresh then applies the current filter again.
		this.m_pUnitPanel.Create(this, false, false, false, this.m_iRefreshSubJob, null, 4, EPlaySlotType.EPlaySlotType_Stage);
		this.m_pUnitPanel.SetHaveUnitShow(this.m_bHaveUnitShow);
		this.m_pUnitPanel.Refresh(true, -1, true);
		// The snapshot is built only once, while the list is empty; later calls keep it unless
		// RefreshUnitSlot rebuilds it.
		if (this.m_pSlots.Count == 0 && iSelSlot == -1)
		{
			int nowSortUnitCount = this.m_pUnitPanel.GetNowSortUnitCount();
			for (int i = 0; i < nowSortUnitCount; i++)
			{
				UnitSortInfo unitSortInfo = this.m_pUnitPanel.GetUnitSortInfo(i);
				if (unitSortInfo != null)
				{
					if (unitSortInfo.pServerData != null)
					{
						// A new wrapper holds the same client and server data references, separate
						// from the panel's own entry object.
						UnitSortInfo unitSortInfo2 = new UnitSortInfo();
						unitSortInfo2.pClientData = unitSortInfo.pClientData;
						unitSortInfo2.pServerData = unitSortInfo.pServerData;
						this.m_pSlots.Add(unitSortInfo2);
					}
				}
			}
		}
		this.m_pUnitPanel.Refresh(true, this.m_iRefreshSubJob, true);
		// The true argument includes inactive children, so the label is found even while hidden.
		// With 12 owned and 30 unowned heroes the label reads "12 / 42".
		UILabel[] componentsInChildren = this.m_pParent.GetComponentsInChildren<UILabel>(true);
		for (int j = 0; j < componentsInChildren.Length; j++)
		{
			if (componentsInChildren[j].name == "QuantityLabel")
			{
				this.m_pCountLabel = componentsInChildren[j];
				this.m_pCountLabel.text = string.Concat(new object[]
				{
					this.m_pUnitPanel.m_iHaveUnitCount,
					" / ",
					this.m_pUnitPanel.m_iHaveUnitCount + this.m_pUnitPanel.m_iNoneHaveUnitCount
				});
			}
		}
		AllBGUI allBGUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if (allBGUI != null)
		{
			allBGUI.SetActiveTopMenu(true);
		}
	}

	/// <summary>
	/// Only hides the given UI; null is ignored.
	/// </summary>
	public void SetBackUI(UIBase pUI)
	{
		if (pUI != null)
		{
			pUI.SetActive(false);
		}
	}

	/// <summary>
	/// When the lobby has a back UI whose ToString differs from pUnRemoveUI, removes the group of
	/// screens tied to that back UI's type. The back UI is cleared afterwards in every case, even
	/// when it matched.
	/// </summary>
	public void CheckBackUI(string pUnRemoveUI)
	{
		LobbyScene lobbyScene = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
		if (lobbyScene.m_pBackUI == null)
		{
			return;
		}
		if (pUnRemoveUI != lobbyScene.m_pBackUI.ToString() && lobbyScene.m_pBackUI is ArenaStartUI)
		{
			UIManager.Instance().RemoveUI("ArenaStartUI");
			UIManager.Instance().RemoveUI("ArenaUI");
		}
		if (pUnRemoveUI != lobbyScene.m_pBackUI.ToString() && lobbyScene.m_pBackUI is ConquestStartUI)
		{
			UIManager.Instance().RemoveUI("ConquestStartUI");
			UIManager.Instance().RemoveUI("NewconquestUI");
			UIManager.Instance().RemoveUI("ConquestPopupUI");
		}
		if (pUnRemoveUI != lobbyScene.m_pBackUI.ToString() && lobbyScene.m_pBackUI is NewconquestRaidStartUI)
		{
			UIManager.Instance().RemoveUI("ConquestRaidStartUI");
			UIManager.Instance().RemoveUI("NewconquestUI");
			UIManager.Instance().RemoveUI("ConquestPopupUI");
		}
		if (pUnRemoveUI != lobbyScene.m_pBackUI.ToString() && lobbyScene.m_pBackUI is DungeonStartUI)
		{
			UIManager.Instance().RemoveUI("DungeonStartUI");
			UIManager.Instance().RemoveUI("DungeonUI");
			UIManager.Instance().RemoveUI("DailyDungeonUI");
		}
		if (pUnRemoveUI != lobbyScene.m_pBackUI.ToString() && lobbyScene.m_pBackUI is RaidStartUI)
		{
			UIManager.Instance().RemoveUI("RaidStartUI");
			UIManager.Instance().RemoveUI("RaidUI");
		}
		if (pUnRemoveUI != lobbyScene.m_pBackUI.ToString() && lobbyScene.m_pBackUI is ExploreStartUI)
		{
			UIManager.Instance().RemoveUI("ExploreStartUI");
			UIManager.Instance().RemoveUI("ExplorePopupUI");
			UIManager.Instance().RemoveUI("ExploreUI");
			// These two are removed only if currently open.
			if (UIManager.Instance().GetUI("FormationUI") != null)
			{
				UIManager.Instance().RemoveUI("FormationUI");
			}
			if (UIManager.Instance().GetUI("FriendSelUI") != null)
			{
				UIManager.Instance().RemoveUI("FriendSelUI");
			}
		}
		if (pUnRemoveUI != lobbyScene.m_pBackUI.ToString() && lobbyScene.m_pBackUI is MapStartUI)
		{
			UIManager.Instance().RemoveUI("MapSelUI");
			UIManager.Instance().RemoveUI("MapStartUI");
		}
		if (pUnRemoveUI != lobbyScene.m_pBackUI.ToString() && lobbyScene.m_pBackUI is EventStartUI)
		{
			UIManager.Instance().RemoveUI("EventStartUI");
		}
		if (pUnRemoveUI != lobbyScene.m_pBackUI.ToString() && lobbyScene.m_pBackUI is CombineArenaStartUI)
		{
			UIManager.Instance().RemoveUI("CombineArenaStartUI");
			UIManager.Instance().RemoveUI("CombineArenaLobbyUI");
		}
		if (pUnRemoveUI != lobbyScene.m_pBackUI.ToString() && lobbyScene.m_pBackUI is GuildMazeStartUI)
		{
			UIManager.Instance().RemoveUI("GuildMazeStartUI");
			UIManager.Instance().RemoveUI("GuildMazeLobbyUI");
			UIManager.Instance().RemoveUI("GuildUI");
		}
		lobbyScene.m_pBackUI = null;
	}

	/// <summary>
	/// Returns false only on the frame the screen removes itself. CloseUI sets the count to 5 with
	/// m_bCloseWait, so removal happens on the fifth Update. DelayCloseUI sets 2 without the flag,
	/// so the screen is only hidden.
	/// </summary>
	public override bool Update()
	{
		if (this.m_iCloseCount > 0)
		{
			this.m_iCloseCount--;
			if (this.m_iCloseCount == 0)
			{
				if (this.m_bCloseWait)
				{
					LobbyScene lobbyScene = (LobbyScene)SceneManager.Instance().GetScene(SceneType.EScene_Lobby);
					lobbyScene.RemoveHeroUI();
					// Piece textures are cleared before Unity unloads assets that are no longer
					// referenced.
					UIManager.Instance().ClearPieceTexture();
					Resources.UnloadUnusedAssets();
					return false;
				}
				this.SetActive(false);
			}
		}
		this.m_pUnitPanel.Update();
		return true;
	}

	public override void SetActive(bool bActive)
	{
		if (bActive)
		{
			ExploreUI exploreUI = UIManager.Instance().GetUI("ExploreUI") as ExploreUI;
			CombineArenaLobbyUI combineArenaLobbyUI = UIManager.Instance().GetUI("CombineArenaLobbyUI") as CombineArenaLobbyUI;
			// The energy display is set only outside mine map mode and when neither the explore
			// screen nor the combined arena lobby is open.
			if (!JCNetworkManager.Instance.m_bMineMapMode && exploreUI == null && combineArenaLobbyUI == null)
			{
				AllBGUI allBGUI = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
				if (allBGUI != null)
				{
					allBGUI.SetPlayCoinLabel(E_PLAYCOINKIND.E_PLAYCOIN_ENERGY);
					allBGUI.ChangePoint(3, JCNetworkManager.Instance.GetEnergy(), true);
					allBGUI.TipSetting(false);
				}
			}
		}
		base.SetActive(bActive);
	}

	public void SetHaveUnitShow(bool bHaveUnitShow, bool bReposition = true)
	{
		this.m_pUnitPanel.SetHaveUnitShow(bHaveUnitShow);
		this.m_pUnitPanel.Refresh(bReposition, this.m_iRefreshSubJob, true);
	}

	public void Refresh(bool bReposition = true)
	{
		this.m_pUnitPanel.Refresh(bReposition, this.m_iRefreshSubJob, true);
	}

	/// <summary>
	/// Callback from AddUI with the hero id. An unknown id removes the popup. If the server reply
	/// has not arrived yet, the popup stays hidden until OnSummonHero shows it. If the reply came
	/// first, the popup stays visible.
	/// </summary>
	public void OnSummonCharacterUI(UIBase pUI, int iSel)
	{
		SummonCharacterUI summonCharacterUI = pUI as SummonCharacterUI;
		if (summonCharacterUI == null)
		{
			return;
		}
		CharacterData characterData = DataManager.Instance().GetCharacterData(iSel);
		if (characterData == null)
		{
			UIManager.Instance().RemoveUI("SummonCharacterUI");
			return;
		}
		summonCharacterUI.UnitIDSetting(iSel, false);
		if (!this.m_bRecvSummonHero)
		{
			summonCharacterUI.SetActive(false);
		}
	}

	public void OnSummonHero(short sError)
	{
		// A nonzero error code leaves all state unchanged.
		if (sError != 0)
		{
			return;
		}
		this.m_bRecvSummonHero = true;
		this.Refresh(true);
		SummonCharacterUI summonCharacterUI = UIManager.Instance().GetUI("SummonCharacterUI") as SummonCharacterUI;
		if (summonCharacterUI != null)
		{
			summonCharacterUI.SetActive(true);
		}
	}

	public override void OnClick(GameObject gs)
	{
		if (gs == null)
		{
			return;
		}
		if (this.m_bServerWait)
		{
			return;
		}
		// Input is ignored while a close countdown is running.
		if (this.m_iCloseCount > 0)
		{
			return;
		}
		if (gs.name == "Division")
		{
			this.m_bHaveUnitShow = !this.m_bHaveUnitShow;
			this.SetHaveUnitShow(this.m_bHaveUnitShow, true);
		}
		else if (gs.name == "CloseButton")
		{
			this.CloseUI();
		}
		else
		{
			UnitSortInfo unitSortInfo = this.m_pUnitPanel.OnClick(gs);
			if (unitSortInfo != null)
			{
				// An entry with client data but no server data is summoned when the material count
				// reaches the first requirement count for its tier. The summon popup and the
				// server request are started together, and the method returns before the detail
				// screen is opened.
				if (unitSortInfo.pClientData != null && unitSortInfo.pServerData == null)
				{
					UpRareCharacterRequirement characterUpRareRequirement = DataManager.Instance().GetCharacterUpRareRequirement(unitSortInfo.pClientData.iTear);
					JCItemMaterial itemMaterialInfo = JCNetworkManager.Instance.GetItemMaterialInfo(unitSortInfo.pClientData.iID);
					if (characterUpRareRequirement != null && itemMaterialInfo != null && characterUpRareRequirement.m_ReqCount[0] <= itemMaterialInfo.m_Count)
					{
						this.m_bServerWait = true;
						this.m_bRecvSummonHero = false;
						UIManager.Instance().AddUI("SummonCharacterUI", new UICallback(this.OnSummonCharacterUI), unitSortInfo.pClientData.iID);
						JCNetworkManager.Instance.SendCharacterRareReq(new JCCallbackFunc(this.OnSummonHero), unitSortInfo.pClientData.iID, default(ITEM_BASE_DATA));
						return;
					}
				}
				// Otherwise the detail screen opens by the client id, with the lobby's current
				// back UI passed along.
				if (unitSortInfo.pServerData != null || unitSortInfo.pClientData != null)
				{
					LobbyScene lobbyScene = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
					if (lobbyScene != null)
					{
						lobbyScene.CreateUI(HSceneUI.CHARSELUI, unitSortInfo.pClientData.iID, lobbyScene.m_pBackUI, 0);
					}
				}
			}
		}
	}

	public override void OnActivate(GameObject gs)
	{
		LobbyScene lobbyScene = (LobbyScene)SceneManager.Instance().GetScene(SceneType.EScene_Lobby);
		if (lobbyScene == null)
		{
			return;
		}
		// -99 marks a button name that maps to no class. Any other value replaces the filter and
		// refreshes, but only if it differs from the current one.
		int num = -99;
		if (gs.name == "SortSorcerer")
		{
			num = 4;
		}
		else if (gs.name == "SortCrusader")
		{
			num = 2;
		}
		else if (gs.name == "SortWarrior")
		{
			num = 1;
		}
		else if (gs.name == "SortAssassin")
		{
			num = 3;
		}
		else if (gs.name == "SortPriest")
		{
			num = 5;
		}
		else if (gs.name == "SortAll")
		{
			num = -1;
		}
		if (num != -99 && this.m_iRefreshSubJob != num)
		{
			this.m_iRefreshSubJob = num;
			this.Refresh(true);
		}
		// Updated on every activation, even if the filter did not change.
		this.m_pCountLabel.text = string.Concat(new object[]
		{
			this.m_pUnitPanel.m_iHaveUnitCount,
			" / ",
			this.m_pUnitPanel.m_iHaveUnitCount + this.m_pUnitPanel.m_iNoneHaveUnitCount
		});
	}

	public override bool CloseUI()
	{
		if (this.m_iCloseCount > 0)
		{
			return true;
		}
		// Both have-lists are saved before the close countdown starts.
		DataManager.Instance().SaveHaveList(SaveHaveListType.UNIT);
		DataManager.Instance().SaveHaveList(SaveHaveListType.SKILL);
		this.m_iCloseCount = 5;
		this.m_bCloseWait = true;
		LobbyScene lobbyScene = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
		// With no back UI, the lobby screen is shown and any open MapSelUI is removed. Otherwise
		// the back UI is reactivated, and the map is reloaded if it is MapSelUI.
		if (lobbyScene.m_pBackUI == null)
		{
			LobbyUI lobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
			if (lobbyUI != null)
			{
				lobbyUI.SetActive(true);
			}
			UIBase ui = UIManager.Instance().GetUI("MapSelUI");
			if (ui != null)
			{
				UIManager.Instance().RemoveUI("MapSelUI");
			}
		}
		else if (lobbyScene.m_pBackUI != null)
		{
			lobbyScene.m_pBackUI.SetActive(true);
			MapSelUI mapSelUI = lobbyScene.m_pBackUI as MapSelUI;
			if (mapSelUI != null)
			{
				mapSelUI.ReloadMap();
			}
			lobbyScene.m_pBackUI = null;
		}
		return true;
	}

	public void OpenCharacterInfoUI()
	{
		// Always uses the entry at sorted index 2.
		UnitSortInfo unitSortInfo = this.m_pUnitPanel.GetUnitSortInfo(2);
		if (unitSortInfo != null)
		{
			if (unitSortInfo.pServerData != null || unitSortInfo.pClientData != null)
			{
				LobbyScene lobbyScene = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
				if (lobbyScene != null)
				{
					lobbyScene.CreateUI(HSceneUI.CHARSELUI, unitSortInfo.pClientData.iID, lobbyScene.m_pBackUI, 0);
				}
			}
		}
	}

	public void DelayCloseUI()
	{
		this.m_iCloseCount = 2;
	}

	/// <summary>
	/// Rebuilds the snapshot from an unfiltered Refresh, then reapplies the current filter and
	/// updates the count label.
	/// </summary>
	public void RefreshUnitSlot()
	{
		this.m_pSlots.Clear();
		this.m_pUnitPanel.Refresh(true, -1, true);
		int unitCount = 0;
		int nowSortUnitCount = this.m_pUnitPanel.GetNowSortUnitCount();
		for (unitCount = 0; unitCount < nowSortUnitCount; unitCount++)
		{
			UnitSortInfo unitSortInfo = this.m_pUnitPanel.GetUnitSortInfo(unitCount);
			if (unitSortInfo != null)
			{
				if (unitSortInfo.pServerData != null)
				{
					UnitSortInfo unitSortInfo2 = new UnitSortInfo();
					unitSortInfo2.pClientData = unitSortInfo.pClientData;
					unitSortInfo2.pServerData = unitSortInfo.pServerData;
					this.m_pSlots.Add(unitSortInfo2);
				}
			}
		}
		this.Refresh(true);
		this.m_pCountLabel.text = string.Concat(new object[]
		{
			this.m_pUnitPanel.m_iHaveUnitCount,
			" / ",
			this.m_pUnitPanel.m_iHaveUnitCount + this.m_pUnitPanel.m_iNoneHaveUnitCount
		});
	}

	/// <summary>
	/// Finds the sorted index whose iTID equals iID, then steps with wraparound, skipping entries
	/// whose iUID is 0. The step stops early if an entry is null. With 4 entries and the current
	/// one at index 3, bNext moves to 0. If iID is not found, the index starts at the count, so
	/// next wraps to 0 and previous goes to count minus 1.
	/// </summary>
	public void GetBesideUnit(bool bNext, int iID, out CharacterData pClientData, out JCItemCharacter pServerData)
	{
		pClientData = null;
		pServerData = null;
		int nowSortUnitCount = this.m_pUnitPanel.GetNowSortUnitCount();
		int num = 0;
		for (; num < nowSortUnitCount; num++)
		{
			UnitSortInfo unitSortInfo = this.m_pUnitPanel.GetUnitSortInfo(num);
			if (unitSortInfo != null && unitSortInfo.iTID == iID)
			{
				break;
			}
		}
		while (true)
		{
			if (bNext)
			{
				num++;
				if (num >= nowSortUnitCount)
				{
					num = 0;
				}
			}
			else
			{
				num--;
				if (num < 0)
				{
					num = nowSortUnitCount - 1;
				}
			}
			UnitSortInfo unitSortInfo2 = this.m_pUnitPanel.GetUnitSortInfo(num);
			if (unitSortInfo2 == null)
			{
				return;
			}
			if (unitSortInfo2.iUID != 0)
			{
				iID = unitSortInfo2.iTID;
				break;
			}
		}
		// The chosen iTID is matched against the snapshot's client ids. The out values stay null
		// when nothing matches.
		num = 0;
		while (num < this.m_pSlots.Count)
		{
			if (this.m_pSlots[num].pClientData != null)
			{
				if (this.m_pSlots[num].pClientData.iID == iID)
				{
					pClientData = this.m_pSlots[num].pClientData;
					pServerData = this.m_pSlots[num].pServerData;
					return;
				}
			}
			num++;
		}
	}

	/// <summary>
	/// Returns the object of the first entry with a matching iTID and its absolute position. If
	/// there is none, it returns null and (0, 0).
	/// </summary>
	public GameObject GetCharXY(int iTID, out float fX, out float fY)
	{
		fX = 0f;
		fY = 0f;
		int nowSortUnitCount = this.m_pUnitPanel.GetNowSortUnitCount();
		for (int i = 0; i < nowSortUnitCount; i++)
		{
			UnitSortInfo unitSortInfo = this.m_pUnitPanel.GetUnitSortInfo(i);
			if (unitSortInfo != null)
			{
				if (unitSortInfo.iTID == iTID)
				{
					Vector3 absoluteXY = base.GetAbsoluteXY(unitSortInfo.pObject);
					fX = absoluteXY.x;
					fY = absoluteXY.y;
					return unitSortInfo.pObject;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Closing is refused while a countdown is running.
	/// </summary>
	public override bool IsPossibleClose()
	{
		if (this.m_iCloseCount > 0)
		{
			return false;
		}
		return true;
	}

	public void RefreshItemInfo()
	{
		this.Refresh(true);
	}
}
