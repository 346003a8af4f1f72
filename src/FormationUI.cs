/*
 * Runs the party formation screen: it lists the player's characters, places or removes them in the
 * slots of the bound ModeStart, and animates a flying icon for each change. Create caches named
 * child objects, and OpenHeroUI must run next because it binds m_pModeStart and m_ePlayType, which
 * nearly every later method reads. A click on a listed unit goes through AddConditionCheck and
 * then ModeStart, and on an add MoveIcon queues an icon in m_FormationMoveDic that Update moves
 * each frame. The auto-party button recomputes a ranked pick list in SlotInfoList and, after
 * confirmation, writes it into the slots. Closing is deferred through m_iCloseCount, which Update
 * counts down before removing the UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FormationUI : UIBase
{
	/// <summary>
	/// Animation state for one flying icon, stored in m_FormationMoveDic under the character TID;
	/// Update interpolates from vStartPos to vEndPos over fMoveTime seconds.
	/// </summary>
	public class FormationMoveController
	{
		public GameObject pIconObj;

		/// <summary>
		/// Last position Update computed; MoveIcon uses it as the new start when it retargets an
		/// icon that is still moving.
		/// </summary>
		public Vector3 vNowPos;

		public Vector3 vStartPos;

		public Vector3 vEndPos;

		/// <summary>
		/// Duration in seconds, set by MoveIcon as the 2D distance divided by FMOVEDISTPERSECOND;
		/// fTime counts up toward it.
		/// </summary>
		public float fMoveTime;

		public float fTime;

		public int iID;

		/// <summary>
		/// True when the icon flies into a slot; only then does Update refresh the target slot when
		/// the icon arrives.
		/// </summary>
		public bool bAdd;
	}

	protected UnitListPanel m_pUnitPanel = new UnitListPanel();

	/// <summary>
	/// Frames left before the UI removes itself; 0 means open. While it is above 0, OnClick,
	/// RemoveUI and CloseUI do nothing.
	/// </summary>
	protected int m_iCloseCount;

	/// <summary>
	/// Job filter passed to the unit list; OnActivate sets it, and SortAll sets it to -1.
	/// </summary>
	protected int m_iRefreshSubJob = -1;

	protected EPlaySlotType m_ePlayType;

	/// <summary>
	/// Added to every widget depth of each new flying icon and then incremented, so each new icon
	/// gets higher depths than earlier ones.
	/// </summary>
	protected int m_iDepth = 1;

	public FormationUI()
	{
	}

	/// <summary>
	/// At most one in-flight icon per character TID; a second move for the same TID retargets the
	/// existing entry.
	/// </summary>
	protected Dictionary<int, FormationUI.FormationMoveController> m_FormationMoveDic = new Dictionary<int, FormationUI.FormationMoveController>();

	private ModeStart m_pModeStart;

	/// <summary>
	/// Hidden template that MoveIcon clones; if Create found no "MoveButton", MoveIcon does
	/// nothing.
	/// </summary>
	private GameObject m_pOriginMoveIcon;

	private GameObject m_pObjectGuildParty;

	public UIButton m_pPartyQuitButton;

	public BoxCollider m_pBoxColliderBottom;

	/// <summary>
	/// Snapshot of each slot's character for this play type, taken by OpenHeroUI when the screen
	/// opens.
	/// </summary>
	private JCItemCharacter[] m_SlotPrevInfo;

	/// <summary>
	/// Icon speed in local units per second; for example, a 300-unit flight takes 300 / 1500 = 0.2
	/// s.
	/// </summary>
	protected static float FMOVEDISTPERSECOND = 1500f;

	public override void Create()
	{
		base.Create();
		// The true argument includes inactive children. Each match overwrites the field, so with
		// duplicate names the last object in hierarchy order wins.
		Transform[] componentsInChildren = this.m_pParent.GetComponentsInChildren<Transform>(true);
		if (componentsInChildren == null)
		{
			return;
		}
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (componentsInChildren[i].name == "MoveButton")
			{
				this.m_pOriginMoveIcon = componentsInChildren[i].gameObject;
				this.m_pOriginMoveIcon.SetActive(false);
			}
			else if (componentsInChildren[i].name == "GuildPartyQuitButton")
			{
				this.m_pObjectGuildParty = componentsInChildren[i].gameObject;
			}
		}
		UIButton[] componentsInChildren2 = this.m_pParent.GetComponentsInChildren<UIButton>(true);
		for (int i = 0; i < componentsInChildren2.Length; i++)
		{
			if (componentsInChildren2[i].name == "PartyQuitButton")
			{
				this.m_pPartyQuitButton = componentsInChildren2[i];
			}
			else if (componentsInChildren2[i].name == "AutoPartyButton")
			{
				UILabel[] componentsInChildren3 = componentsInChildren2[i].GetComponentsInChildren<UILabel>(true);
				for (int j = 0; j < componentsInChildren3.Length; j++)
				{
					if (componentsInChildren3[j].name == "Label")
					{
						componentsInChildren3[j].text = DataManager.Instance().GetGameText("AutoParty_Button");
					}
				}
			}
			else if (componentsInChildren2[i].name == "CloseButton")
			{
				// The close button starts hidden; OpenHeroUI shows it again for every play type.
				this.SetActive(componentsInChildren2[i], false);
			}
		}
		BoxCollider[] componentsInChildren4 = this.m_pParent.GetComponentsInChildren<BoxCollider>(true);
		for (int i = 0; i < componentsInChildren4.Length; i++)
		{
			if (componentsInChildren4[i].name == "BoxColliderBottom")
			{
				this.m_pBoxColliderBottom = componentsInChildren4[i];
			}
		}
	}

	/// <summary>
	/// TIDs chosen by the auto-party logic, in pick order; AutoBastMemberSelect puts entry i into
	/// slot i + 1.
	/// </summary>
	private List<int> SlotInfoList = new List<int>();

	/// <summary>
	/// Builds SlotInfoList with greedy, power-ranked picks by job type through AddBastMember, with
	/// num2 tracking the slots still free. Pass one uses the stage's immune type as an attack-type
	/// filter; pass two repeats with the filter off (num = 0) to fill what is left. Example with 5
	/// slots outside a raid: job 1 takes 1 (4 left), job 2 takes 1 (3 left), the pair target of 2
	/// is met, job 5 takes 1 (2 left), then jobs 3 and 4 take 2 / 2 = 1 each (0 left), and the loop
	/// ends.
	/// </summary>
	private void AddBastSlotInfoList()
	{
		this.SlotInfoList.Clear();
		int num = 0;
		int num2 = this.m_pModeStart.GetSlotCount();
		// Target count of job 1 and job 2 members combined; raids raise it to 3.
		int num3 = 2;
		// Reads the immune type of the selected stage for the current mode; any mode not listed
		// keeps 0, which AddBastMember treats as no attack-type filter.
		switch (this.m_ePlayType)
		{
		case EPlaySlotType.EPlaySlotType_Dungeon1:
		case EPlaySlotType.EPlaySlotType_Dungeon2:
		case EPlaySlotType.EPlaySlotType_Dungeon3:
		{
			DungeonInfo dungeonInfo = DataManager.Instance().GetDungeonInfo(JCNetworkManager.Instance.GetSelStage());
			if (dungeonInfo != null)
			{
				num = dungeonInfo.m_ImmuneType;
			}
			break;
		}
		case EPlaySlotType.EPlaySlotType_Raid1:
		case EPlaySlotType.EPlaySlotType_Raid2:
		case EPlaySlotType.EPlaySlotType_Raid3:
		case EPlaySlotType.EPlaySlotType_Raid4:
		case EPlaySlotType.EPlaySlotType_Raid5:
		case EPlaySlotType.EPlaySlotType_Raid6:
		{
			RaidInfo raidInfo = DataManager.Instance().GetRaidInfo(JCNetworkManager.Instance.GetSelStage());
			if (raidInfo != null)
			{
				num = raidInfo.m_ImmuneType;
			}
			num3 = 3;
			break;
		}
		case EPlaySlotType.EPlaySlotType_DailyDungeon1:
		case EPlaySlotType.EPlaySlotType_DailyDungeon2:
		case EPlaySlotType.EPlaySlotType_DailyDungeon3:
		case EPlaySlotType.EPlaySlotType_DailyDungeon4:
		case EPlaySlotType.EPlaySlotType_DailyDungeon5:
		{
			DungeonInfo dailyDungeonInfo = DataManager.Instance().GetDailyDungeonInfo(JCNetworkManager.Instance.GetSelStage());
			if (dailyDungeonInfo != null)
			{
				num = dailyDungeonInfo.m_ImmuneType;
			}
			break;
		}
		case EPlaySlotType.EPlaySlotType_EventDungeon:
		{
			StageInfo eventStageInfo = DataManager.Instance().GetEventStageInfo(JCNetworkManager.Instance.GetSelStage());
			if (eventStageInfo != null)
			{
				num = eventStageInfo.m_ImmuneType;
			}
			break;
		}
		case EPlaySlotType.EPlaySlotType_Stage:
		{
			StageInfo stageInfo = DataManager.Instance().GetStageInfo(JCNetworkManager.Instance.GetSelStage());
			if (stageInfo != null)
			{
				num = stageInfo.m_ImmuneType;
			}
			break;
		}
		case EPlaySlotType.EPlaySlotType_Conquest:
		{
			ConquestInfo conquestInfo = DataManager.Instance().GetConquestInfo(JCNetworkManager.Instance.GetSelStage());
			if (conquestInfo != null)
			{
				num = conquestInfo.m_ImmuneType;
			}
			break;
		}
		}
		List<int> list = new List<int>();
		int num4 = 0;
		while (true)
		{
			// First pass: fixed quotas per job, with the attack-type filter applied except for job
			// 5.
			if (num4 == 0)
			{
				list.Clear();
				list.Add(1);
				num2 -= this.AddBastMember(list, num, 1);
				list.Clear();
				list.Add(2);
				num2 -= this.AddBastMember(list, num, 1);
				// GetSlotCount() - num2 is the number picked so far. The requested count works out
				// to num3 minus that number; in a 6-slot raid with 2 picked it is 4 - (6 - 3) = 1.
				if (this.m_pModeStart.GetSlotCount() - num2 != num3)
				{
					list.Clear();
					list.Add(1);
					list.Add(2);
					num2 -= this.AddBastMember(list, num, num2 - (this.m_pModeStart.GetSlotCount() - num3));
				}
				list.Clear();
				list.Add(5);
				// Job 5 is picked with immune type 0, so the stage filter never excludes it.
				num2 -= this.AddBastMember(list, 0, 1);
				// The remaining slots are split evenly between jobs 3 and 4; with an odd count the
				// leftover slot goes to the fill step below.
				int addNum = num2 / 2;
				list.Clear();
				list.Add(3);
				num2 -= this.AddBastMember(list, num, addNum);
				list.Clear();
				list.Add(4);
				num2 -= this.AddBastMember(list, num, addNum);
			}
			else
			{
				// Second pass, with no attack-type filter: jobs 1/2, then job 5, each may take
				// every remaining slot.
				list.Clear();
				list.Add(1);
				list.Add(2);
				num2 -= this.AddBastMember(list, num, num2);
				list.Clear();
				list.Add(5);
				num2 -= this.AddBastMember(list, 0, num2);
			}
			// Tops up from jobs 3/4; if nothing is free at this point, the loop stops without
			// starting another pass.
			if (num2 > 0)
			{
				list.Clear();
				list.Add(3);
				list.Add(4);
				num2 -= this.AddBastMember(list, num, num2);
			}
			else
			{
				break;
			}
			if (num4 > 0)
			{
				break;
			}
			num4++;
			// Turns off the attack-type filter for the second pass.
			num = 0;
		}
	}

	/// <summary>
	/// Popup callback; bOK is false when the player cancels, and then nothing changes.
	/// </summary>
	public void AutoBastMemberSelect(bool bOK)
	{
		if (!bOK)
		{
			return;
		}
		this.AddBastSlotInfoList();
		// Empties the current slots so the ranked picks can be written to slots 1..n in order.
		this.m_pModeStart.RemoveUnit();
		for (int i = 0; i < this.SlotInfoList.Count; i++)
		{
			JCItemCharacter jCItemCharacter = JCNetworkManager.Instance.GetItemCData(this.SlotInfoList[i]);
			if (jCItemCharacter != null)
			{
				// Slot numbers passed here are 1-based. A TID with no character item is skipped,
				// which leaves its slot empty.
				JCNetworkManager.Instance.SetPlaySlot(this.m_pModeStart.GetSlotType(), jCItemCharacter, i + 1);
			}
		}
		this.Refresh(true, true);
		this.m_pModeStart.SortUnit();
		this.m_pModeStart.Refresh();
		// Refreshes the guild maze start screen too, if it is open, so it shows the new party.
		GuildMazeStartUI guildMazeStartUI = UIManager.Instance().GetUI("GuildMazeStartUI") as GuildMazeStartUI;
		if (guildMazeStartUI != null)
		{
			guildMazeStartUI.Refresh();
		}
		UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("AutoParty_Complete"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
	}

	private bool IsSlotInfo(int Tid)
	{
		for (int i = 0; i < this.SlotInfoList.Count; i++)
		{
			if (this.SlotInfoList[i] == Tid)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Handler for the auto-party button. It recomputes the best picks and asks for confirmation if
	/// any slot is empty or holds a character outside those picks; otherwise it shows the retry
	/// message. Only membership is compared, not slot order.
	/// </summary>
	public void IsSlotBastState()
	{
		this.AddBastSlotInfoList();
		int slotCount = this.m_pModeStart.GetSlotCount();
		for (int i = 0; i < slotCount; i++)
		{
			// Slot indexes are 0-based here, unlike the 1-based numbers in m_PlaySlot.
			JCItemCharacter jCItemCharacter = JCNetworkManager.Instance.FindSlotCharacter(this.m_pModeStart.GetSlotType(), i);
			if (jCItemCharacter != null)
			{
				if (!this.IsSlotInfo(jCItemCharacter.m_TID))
				{
					// On OK, the popup calls AutoBastMemberSelect, which recomputes the picks and
					// applies them.
					UIManager.Instance().OpenPopup(new PopupCallBack(this.AutoBastMemberSelect), null, DataManager.Instance().GetGameText("AutoParty_Info"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0, string.Empty);
					return;
				}
			}
			else
			{
				UIManager.Instance().OpenPopup(new PopupCallBack(this.AutoBastMemberSelect), null, DataManager.Instance().GetGameText("AutoParty_Info"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0, string.Empty);
				return;
			}
		}
		UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("AutoParty_Retry"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
	}

	/// <summary>
	/// Adds up to AddNum of the strongest owned characters whose job is in JobTypeList, that pass
	/// AddConditionCheck, and whose attack type equals ImmuneType (or any type when ImmuneType is
	/// 0). Characters already in SlotInfoList are skipped. Returns how many were added, which
	/// callers subtract from their free-slot count.
	/// </summary>
	private int AddBastMember(List<int> JobTypeList, int ImmuneType, int AddNum)
	{
		// Returns 0 at once when nothing is requested; a negative AddNum also adds nothing,
		// because the pick loop breaks on its first check.
		if (AddNum == 0)
		{
			return AddNum;
		}
		List<JCItemCharacter> list = new List<JCItemCharacter>();
		int characterCount = JCNetworkManager.Instance.GetCharacterCount();
		for (int i = 0; i < characterCount; i++)
		{
			JCItemCharacter characterItemByCount = JCNetworkManager.Instance.GetCharacterItemByCount(i);
			if (characterItemByCount != null)
			{
				CharacterData characterData = DataManager.Instance().GetCharacterData(characterItemByCount.m_TID);
				if (characterData != null)
				{
					bool flag = false;
					for (int j = 0; j < JobTypeList.Count; j++)
					{
						if (JobTypeList[j] == characterData.iJobType)
						{
							flag = true;
							break;
						}
					}
					if (flag)
					{
						if (this.AddConditionCheck(characterItemByCount))
						{
							// AddConditionCheck runs on every candidate, so a rejected Conquest
							// unit with no HP also plays the fail sound during auto party.
							if (characterData.iAttackkType == ImmuneType || ImmuneType == 0)
							{
								list.Add(characterItemByCount);
							}
						}
					}
				}
			}
		}
		// SortPowerPoint orders by descending CalcPower, so the loop below takes the strongest
		// first.
		list.Sort(new Comparison<JCItemCharacter>(this.SortPowerPoint));
		int num = 0;
		for (int k = 0; k < list.Count; k++)
		{
			if (AddNum <= 0)
			{
				break;
			}
			if (!this.IsSlotInfo(list[k].m_TID))
			{
				this.SlotInfoList.Add(list[k].m_TID);
				AddNum--;
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Compares pSour to pDest, the reverse of the usual order, which gives a descending sort;
	/// CalcPower is recomputed on every comparison.
	/// </summary>
	private int SortPowerPoint(JCItemCharacter pDest, JCItemCharacter pSour)
	{
		return DataManager.Instance().CalcPower(pSour).CompareTo(DataManager.Instance().CalcPower(pDest));
	}

	/// <summary>
	/// Binds the screen to a mode and its ModeStart, builds the unit list with the current job
	/// filter, and shows or hides buttons for that mode. It must run before any click, Update
	/// animation or auto-party call, since those use m_pModeStart.
	/// </summary>
	public void OpenHeroUI(EPlaySlotType eType, ModeStart pStart)
	{
		this.m_pModeStart = pStart;
		this.m_ePlayType = eType;
		this.m_pUnitPanel.Create(this.m_pParent, false, false, true, this.m_iRefreshSubJob, null, 5, this.m_ePlayType);
		// World Arena marks banned units in the list; AddConditionCheck also refuses them.
		if (eType == EPlaySlotType.EPlaySlotType_WorldArena)
		{
			this.m_pUnitPanel.SettingBanUnit(true);
		}
		// Explore modes hide the party-quit button. If the transform lookup returns null, the
		// method returns early, and the button setup and slot snapshot below are skipped.
		if (DataManager.Instance().IsExploreType(this.m_ePlayType))
		{
			Transform[] componentsInChildren = this.m_pParent.GetComponentsInChildren<Transform>(true);
			if (componentsInChildren == null)
			{
				return;
			}
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				if (componentsInChildren[i].name == "PartyQuitButton")
				{
					componentsInChildren[i].gameObject.SetActive(false);
					break;
				}
			}
		}
		// The guild maze helper mode hides the quit and auto-party buttons and keeps only the
		// close button.
		if (eType == EPlaySlotType.EPlaySlotType_GuildMazeHelper)
		{
			UIButton[] componentsInChildren2 = this.m_pParent.GetComponentsInChildren<UIButton>(true);
			for (int j = 0; j < componentsInChildren2.Length; j++)
			{
				if (componentsInChildren2[j].name == "PartyQuitButton")
				{
					componentsInChildren2[j].gameObject.SetActive(false);
				}
				else if (componentsInChildren2[j].name == "AutoPartyButton")
				{
					componentsInChildren2[j].gameObject.SetActive(false);
				}
				else if (componentsInChildren2[j].name == "CloseButton")
				{
					this.SetActive(componentsInChildren2[j], true);
				}
			}
		}
		else
		{
			UIButton[] componentsInChildren3 = this.m_pParent.GetComponentsInChildren<UIButton>(true);
			for (int k = 0; k < componentsInChildren3.Length; k++)
			{
				if (componentsInChildren3[k].name == "CloseButton")
				{
					this.SetActive(componentsInChildren3[k], true);
				}
			}
		}
		// The array is sized from the same slot count used by the loop, so every index is filled;
		// empty slots hold whatever FindSlotCharacter returns for them.
		this.m_SlotPrevInfo = new JCItemCharacter[JCNetworkManager.Instance.GetSlotCount(this.m_ePlayType)];
		for (int l = 0; l < JCNetworkManager.Instance.GetSlotCount(this.m_ePlayType); l++)
		{
			this.m_SlotPrevInfo[l] = JCNetworkManager.Instance.FindSlotCharacter(this.m_ePlayType, l);
		}
	}

	public override void Release()
	{
		base.Release();
	}

	/// <summary>
	/// Per-frame tick: runs the close countdown, then moves every queued icon. Returns false on the
	/// frame the UI removes itself; otherwise it updates the list and the base UI and returns true.
	/// </summary>
	public override bool Update()
	{
		// RemoveUI sets 2, so removal happens on the second Update after the request.
		if (this.m_iCloseCount > 0)
		{
			this.m_iCloseCount--;
			if (this.m_iCloseCount == 0)
			{
				UIManager.Instance().RemoveUI("FormationUI");
				return false;
			}
		}
		// Finished TIDs are collected here and removed after the loop, because changing a
		// Dictionary during foreach throws.
		List<int> list = new List<int>();
		foreach (FormationUI.FormationMoveController current in this.m_FormationMoveDic.Values)
		{
			current.fTime += Time.deltaTime;
			// Progress is clamped to 1, so a zero fMoveTime (positive fTime / 0 gives infinity)
			// snaps the icon to vEndPos and finishes it this frame.
			float num = current.fTime / current.fMoveTime;
			if (num > 1f)
			{
				num = 1f;
			}
			if (!(current.pIconObj == null))
			{
				current.vNowPos = current.vStartPos + (current.vEndPos - current.vStartPos) * num;
				// z is fixed at 1, the same value MoveIcon sets when it creates the icon.
				current.pIconObj.transform.localPosition = new Vector3(current.vNowPos.x, current.vNowPos.y, 1f);
				if (current.fTime >= current.fMoveTime)
				{
					UnityEngine.Object.Destroy(current.pIconObj);
					current.pIconObj = null;
					// The entry stays in the dictionary until after the loop, and with pIconObj
					// now null it is not moved again.
					list.Add(current.iID);
					if (current.bAdd)
					{
						JCItemCharacter characterItemTID = JCNetworkManager.Instance.GetCharacterItemTID(current.iID);
						// m_PlaySlot is indexed by play type and holds a 1-based slot number, with
						// 0 meaning unslotted; the slot is refreshed only if the character still
						// has one when the icon lands.
						if (characterItemTID != null && characterItemTID.m_PlaySlot[(int)this.m_ePlayType] > 0)
						{
							this.m_pModeStart.RefreshSlot(characterItemTID.m_PlaySlot[(int)this.m_ePlayType] - 1);
						}
					}
				}
			}
		}
		for (int i = 0; i < list.Count; i++)
		{
			this.m_FormationMoveDic.Remove(list[i]);
		}
		list.Clear();
		this.m_pUnitPanel.Update();
		base.Update();
		return true;
	}

	public void Refresh(bool bReposition = true, bool bSort = false)
	{
		this.m_pUnitPanel.Refresh(bReposition, this.m_iRefreshSubJob, bSort);
	}

	/// <summary>
	/// Called with whether any slot is filled. With a party (or in explore modes) it either sends
	/// the slot change to the server, when ModeStart reports changes, or just closes; without one
	/// it shows an error popup.
	/// </summary>
	public void PartyQuit(bool IsExistParty)
	{
		if (IsExistParty || DataManager.Instance().IsExploreType(this.m_ePlayType))
		{
			if (this.m_pModeStart != null && this.m_pModeStart.m_bChangeUnit)
			{
				// While a tutorial is visible, the slot change is sent only at the World Arena
				// tutorial step; at other steps nothing happens.
				if (!TutorialManager.IsVisible() || TutorialManager.m_iStep == ETutorialType.ETutorialType_WorldArena)
				{
					this.m_pModeStart.SendChangeSlot(null);
				}
			}
			else
			{
				this.RemoveUI();
			}
		}
		else
		{
			string text = string.Empty;
			if (this.m_ePlayType == EPlaySlotType.EPlaySlotType_WorldArena)
			{
				text = DataManager.Instance().GetGameText("EErrorType_WorldArenaSlot");
			}
			else
			{
				text = DataManager.Instance().GetGameText("NeedOneParty");
			}
			// Falls back to built-in English text when the localized string is missing or empty.
			if (string.IsNullOrEmpty(text))
			{
				text = "Need One More Member.";
			}
			UIManager.Instance().OpenPopup(null, null, text, ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
		}
	}

	/// <summary>
	/// Requests fresh character data from the server, then starts the deferred close.
	/// </summary>
	private void CloseParty()
	{
		JCNetworkManager.Instance.SendCharacterDataReq(null);
		this.RemoveUI();
	}

	/// <summary>
	/// Clicks are ignored while a server reply is pending or the UI is closing. Named buttons go to
	/// their handlers, and every other object is offered to the unit list.
	/// </summary>
	public override void OnClick(GameObject gs)
	{
		if (this.m_bWaitServer)
		{
			return;
		}
		if (gs == null)
		{
			return;
		}
		if (this.m_iCloseCount > 0)
		{
			return;
		}
		if (gs.name == "PartyQuitButton")
		{
			this.ClickPartyQuit();
		}
		else if (gs.name == "CloseButton")
		{
			this.CloseUI();
		}
		else if (gs.name == "AutoPartyButton")
		{
			this.IsSlotBastState();
		}
		else
		{
			UnitSortInfo unitSortInfo = this.m_pUnitPanel.OnClick(gs);
			if (unitSortInfo != null)
			{
				// AddConditionCheck gates removal as well as adding, so a unit that fails it
				// cannot be taken out of a slot from this list.
				if (!this.AddConditionCheck(unitSortInfo.pServerData))
				{
					return;
				}
				// 0 means the unit is not in a slot for this mode; otherwise this is its 1-based
				// slot number.
				int num = unitSortInfo.pServerData.m_PlaySlot[(int)this.m_ePlayType];
				if (num == 0)
				{
					if (this.m_pModeStart.ChangeUnitSlot(unitSortInfo.pServerData.m_TID, true))
					{
						this.Refresh(false, false);
						// The y coordinate is negated before it becomes the icon's start, the same
						// conversion MoveIcon applies to this panel's position.
						Vector3 uIPos = this.GetUIPos(gs, "PartyEditPanel");
						this.MoveIcon(unitSortInfo.pServerData, new Vector3(uIPos.x, -uIPos.y, uIPos.z), true);
						// The add sound name is the unit's resource name plus "_ADD01",
						// upper-cased.
						string text = unitSortInfo.pClientData.pResoureceFileName + "_ADD01";
						text = text.ToUpper();
						SoundManager.Instance().PlayEffect(text, false);
					}
					else
					{
						SoundManager.Instance().PlayEffect("AddUnitFail", false);
					}
				}
				else
				{
					// Removal converts to a 0-based index and starts no icon animation.
					this.m_pModeStart.RemoveUnit(num - 1, true);
					this.Refresh(false, false);
				}
			}
		}
	}

	/// <summary>
	/// Decides whether a character may be used in the current mode. Returns false if it has no HP
	/// in Conquest modes (playing the fail sound), sits in another busy formation, or is banned in
	/// World Arena; otherwise returns true.
	/// </summary>
	private bool AddConditionCheck(JCItemCharacter pServerData)
	{
		if (pServerData.m_ConquestHP <= 0)
		{
			if (this.m_ePlayType == EPlaySlotType.EPlaySlotType_Conquest || this.m_ePlayType == EPlaySlotType.EPlaySlotType_ConquestRaid)
			{
				SoundManager.Instance().PlayEffect("AddUnitFail", false);
				return false;
			}
		}
		int i;
		// Explore modes check five ship entries; ships in state 0 or 1 are skipped, and a
		// character in the formation of any other ship is refused.
		if (DataManager.Instance().IsExploreType(this.m_ePlayType))
		{
			for (i = 0; i < 5; i++)
			{
				MyShipData myShipData = JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[i];
				if (myShipData.m_ShipState != 0)
				{
					if (myShipData.m_ShipState != 1 && pServerData.IsSlotUnit((EPlaySlotType)myShipData.m_PlaySlotType))
					{
						return false;
					}
				}
			}
			// In explore modes, members of the guild maze helper formation are also refused.
			if (pServerData.IsSlotUnit(EPlaySlotType.EPlaySlotType_GuildMazeHelper))
			{
				return false;
			}
		}
		else if (this.m_ePlayType == EPlaySlotType.EPlaySlotType_GuildWar1)
		{
			// The two guild war formations exclude each other: a character may sit in only one.
			if (pServerData.IsSlotUnit(EPlaySlotType.EPlaySlotType_GuildWar2))
			{
				return false;
			}
		}
		else if (this.m_ePlayType == EPlaySlotType.EPlaySlotType_GuildWar2)
		{
			if (pServerData.IsSlotUnit(EPlaySlotType.EPlaySlotType_GuildWar1))
			{
				return false;
			}
		}
		else if (this.m_ePlayType == EPlaySlotType.EPlaySlotType_WorldArena)
		{
			// With no World Arena info loaded, the ban check is skipped.
			if (JCNetworkManager.Instance.m_pWorldArenaInfo != null)
			{
				if (JCNetworkManager.Instance.m_pWorldArenaInfo.IsBanCharacter(pServerData.m_TID))
				{
					return false;
				}
			}
		}
		else if (this.m_ePlayType == EPlaySlotType.EPlaySlotType_GuildMazeHelper)
		{
			// The helper mode runs the same ship check as explore modes, but without the helper
			// exclusion.
			for (i = 0; i < 5; i++)
			{
				MyShipData myShipData2 = JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[i];
				if (myShipData2.m_ShipState != 0)
				{
					if (myShipData2.m_ShipState != 1 && pServerData.IsSlotUnit((EPlaySlotType)myShipData2.m_PlaySlotType))
					{
						return false;
					}
				}
			}
		}
		else if (this.m_ePlayType == EPlaySlotType.EPlaySlotType_GuildMaze)
		{
			for (i = 0; i < 5; i++)
			{
				MyShipData myShipData3 = JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[i];
				if (myShipData3.m_ShipState != 0)
				{
					if (myShipData3.m_ShipState != 1 && pServerData.IsSlotUnit((EPlaySlotType)myShipData3.m_PlaySlotType))
					{
						return false;
					}
				}
			}
			if (pServerData.IsSlotUnit(EPlaySlotType.EPlaySlotType_GuildMazeHelper))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Handles the job filter toggles; if the lobby scene is not found, nothing changes. Any other
	/// name keeps the current filter but still refreshes and re-sorts the list.
	/// </summary>
	public override void OnActivate(GameObject gs)
	{
		LobbyScene lobbyScene = SceneManager.Instance().GetScene(SceneType.EScene_Lobby) as LobbyScene;
		if (lobbyScene == null)
		{
			return;
		}
		if (gs.name == "SortSorcerer")
		{
			this.m_iRefreshSubJob = 4;
		}
		else if (gs.name == "SortCrusader")
		{
			this.m_iRefreshSubJob = 2;
		}
		else if (gs.name == "SortWarrior")
		{
			this.m_iRefreshSubJob = 1;
		}
		else if (gs.name == "SortAssassin")
		{
			this.m_iRefreshSubJob = 3;
		}
		else if (gs.name == "SortPriest")
		{
			this.m_iRefreshSubJob = 5;
		}
		else if (gs.name == "SortAll")
		{
			this.m_iRefreshSubJob = -1;
		}
		this.Refresh(true, true);
	}

	/// <summary>
	/// Starts the two-frame close countdown once; later calls do nothing until Update removes the
	/// UI.
	/// </summary>
	public void RemoveUI()
	{
		if (this.m_iCloseCount > 0)
		{
			return;
		}
		this.m_iCloseCount = 2;
	}

	/// <summary>
	/// Always returns true. In the two guild war modes it closes only when GuildFormationUI is
	/// open, and then notifies that screen after requesting character data; if it is not open,
	/// nothing happens.
	/// </summary>
	public override bool CloseUI()
	{
		if (this.m_iCloseCount > 0)
		{
			return true;
		}
		if (this.m_ePlayType == EPlaySlotType.EPlaySlotType_GuildWar1)
		{
			GuildFormationUI guildFormationUI = UIManager.Instance().GetUI("GuildFormationUI") as GuildFormationUI;
			if (guildFormationUI != null)
			{
				this.CloseParty();
				guildFormationUI.ClickOk1(false);
			}
		}
		else if (this.m_ePlayType == EPlaySlotType.EPlaySlotType_GuildWar2)
		{
			GuildFormationUI guildFormationUI2 = UIManager.Instance().GetUI("GuildFormationUI") as GuildFormationUI;
			if (guildFormationUI2 != null)
			{
				this.CloseParty();
				guildFormationUI2.ClickOk2(false);
			}
		}
		else
		{
			this.CloseParty();
		}
		return true;
	}

	/// <summary>
	/// Blocked while any icon is still flying. Works out whether a party exists and passes that to
	/// PartyQuit.
	/// </summary>
	public void ClickPartyQuit()
	{
		if (this.m_FormationMoveDic.Count > 0)
		{
			return;
		}
		if (this.m_ePlayType == EPlaySlotType.EPlaySlotType_Conquest || this.m_ePlayType == EPlaySlotType.EPlaySlotType_ConquestRaid)
		{
			// In Conquest modes, with no living unit available, the screen just closes instead of
			// checking the slots.
			if (!this.m_pUnitPanel.IsLifeUnit((int)this.m_ePlayType))
			{
				this.RemoveUI();
				return;
			}
		}
		bool flag = false;
		// For guild war, a filled slot in either of the two formations counts as an existing
		// party.
		if (DataManager.Instance().IsGuildWarType(this.m_ePlayType))
		{
			for (int i = 0; i < JCNetworkManager.Instance.GetSlotCount(EPlaySlotType.EPlaySlotType_GuildWar1); i++)
			{
				JCItemCharacter x = null;
				x = JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_GuildWar1, i);
				if (x != null)
				{
					flag = true;
				}
			}
			for (int j = 0; j < JCNetworkManager.Instance.GetSlotCount(EPlaySlotType.EPlaySlotType_GuildWar2); j++)
			{
				JCItemCharacter x2 = null;
				x2 = JCNetworkManager.Instance.FindSlotCharacter(EPlaySlotType.EPlaySlotType_GuildWar2, j);
				if (x2 != null)
				{
					flag = true;
				}
			}
		}
		else
		{
			for (int k = 0; k < JCNetworkManager.Instance.GetSlotCount(this.m_ePlayType); k++)
			{
				JCItemCharacter x3 = null;
				x3 = JCNetworkManager.Instance.FindSlotCharacter(this.m_ePlayType, k);
				if (x3 != null)
				{
					flag = true;
				}
			}
		}
		this.PartyQuit(flag);
	}

	/// <summary>
	/// Starts or retargets the flying icon for a character. An add flies to the character's
	/// assigned slot, so ModeStart must already have placed it; a remove flies toward the list
	/// panel. The move lasts the 2D distance divided by FMOVEDISTPERSECOND.
	/// </summary>
	public void MoveIcon(JCItemCharacter pServerData, Vector3 vStartPos, bool bAdd)
	{
		if (pServerData == null || this.m_pOriginMoveIcon == null)
		{
			return;
		}
		FormationUI.FormationMoveController formationMoveController = null;
		CharacterData characterData = DataManager.Instance().GetCharacterData(pServerData.m_TID);
		// A 1-based slot number; GetSlotPos below takes it as a 0-based index.
		int num = pServerData.m_PlaySlot[(int)this.m_ePlayType];
		Vector3 vector;
		if (bAdd)
		{
			vector = this.m_pModeStart.GetSlotPos(num - 1);
		}
		else
		{
			Vector3 uIPos = this.GetUIPos(null, "PartyEditPanel");
			vector = new Vector3(uIPos.x, -uIPos.y, uIPos.z);
		}
		// Icon already in flight for this TID: two removes in a row are ignored. Otherwise the
		// move restarts from the icon's current position.
		if (this.m_FormationMoveDic.TryGetValue(pServerData.m_TID, out formationMoveController))
		{
			if (!bAdd && !formationMoveController.bAdd)
			{
				return;
			}
			formationMoveController.vStartPos = formationMoveController.vNowPos;
			// A remove that interrupts an add sets both times to 0 and keeps the old end point and
			// bAdd, so the next Update snaps the icon into its slot and finishes it.
			if (!bAdd)
			{
				formationMoveController.fMoveTime = 0f;
				formationMoveController.fTime = 0f;
				return;
			}
		}
		else
		{
			// New icon: cloned from the template under the same parent, so it shares that parent's
			// local coordinate space.
			formationMoveController = new FormationUI.FormationMoveController();
			formationMoveController.pIconObj = (UnityEngine.Object.Instantiate(this.m_pOriginMoveIcon) as GameObject);
			formationMoveController.pIconObj.transform.parent = this.m_pOriginMoveIcon.transform.parent;
			// Icon scale is the template's scale in most modes, 0.64 of it in guild war, and 0.8
			// of it in raids and ConquestRaid.
			if (!DataManager.Instance().IsRaidType(this.m_ePlayType) && !DataManager.Instance().IsGuildWarType(this.m_ePlayType) && this.m_ePlayType != EPlaySlotType.EPlaySlotType_ConquestRaid)
			{
				formationMoveController.pIconObj.transform.localScale = this.m_pOriginMoveIcon.transform.localScale;
			}
			else if (DataManager.Instance().IsGuildWarType(this.m_ePlayType))
			{
				formationMoveController.pIconObj.transform.localScale = this.m_pOriginMoveIcon.transform.localScale * 0.64f;
			}
			else
			{
				formationMoveController.pIconObj.transform.localScale = this.m_pOriginMoveIcon.transform.localScale * 0.8f;
			}
			formationMoveController.pIconObj.transform.localPosition = new Vector3(vStartPos.x, vStartPos.y, 1f);
			formationMoveController.pIconObj.SetActive(true);
			formationMoveController.vStartPos = vStartPos;
			formationMoveController.vNowPos = vStartPos;
			formationMoveController.iID = pServerData.m_TID;
			this.m_FormationMoveDic.Add(pServerData.m_TID, formationMoveController);
			// A new remove icon has no slot target, so it flies 200 units up from where it starts.
			if (!bAdd)
			{
				vector = new Vector3(vStartPos.x, vStartPos.y + 200f, vStartPos.z);
			}
			bool bSlotUnit = false;
			bool bSlotCheck = false;
			bool bSlotCheck2 = false;
			bool bSlotCheck3 = false;
			bool bSlotCheck4 = false;
			if (pServerData != null)
			{
				// These flags tell SetUIInfo how to mark the icon. In explore modes, only ships of
				// other play types whose state is not 1 are checked.
				if (DataManager.Instance().IsExploreType(this.m_ePlayType))
				{
					for (int i = 0; i < 5; i++)
					{
						if ((int)this.m_ePlayType != JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[i].m_PlaySlotType)
						{
							if (JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[i].m_ShipState != 1 && pServerData.IsSlotUnit((EPlaySlotType)JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[i].m_PlaySlotType))
							{
								bSlotUnit = true;
								break;
							}
						}
					}
					bSlotCheck4 = pServerData.IsSlotUnit(EPlaySlotType.EPlaySlotType_GuildMazeHelper);
					if (!bSlotUnit)
					{
						bSlotCheck = pServerData.IsSlotUnit(this.m_ePlayType);
					}
				}
				else if (this.m_ePlayType == EPlaySlotType.EPlaySlotType_GuildWar1)
				{
					bSlotCheck3 = pServerData.IsSlotUnit(EPlaySlotType.EPlaySlotType_GuildWar2);
					if (!bSlotCheck3)
					{
						bSlotCheck = pServerData.IsSlotUnit(this.m_ePlayType);
					}
				}
				else if (this.m_ePlayType == EPlaySlotType.EPlaySlotType_GuildWar2)
				{
					bSlotCheck2 = pServerData.IsSlotUnit(EPlaySlotType.EPlaySlotType_GuildWar1);
					if (!bSlotCheck2)
					{
						bSlotCheck = pServerData.IsSlotUnit(this.m_ePlayType);
					}
				}
				else
				{
					bSlotCheck = pServerData.IsSlotUnit(this.m_ePlayType);
				}
			}
			this.m_pUnitPanel.SetUIInfo(pServerData, bSlotCheck, bSlotUnit, bSlotCheck2, bSlotCheck3, bSlotCheck4, formationMoveController.pIconObj, characterData);
			int iStart = 1;
			UITexture[] componentsInChildren = formationMoveController.pIconObj.GetComponentsInChildren<UITexture>(true);
			UITextureInfo uITex = UIManager.Instance().GetUITex(characterData.GetIconFileName(false, false, iStart));
			for (int j = 0; j < componentsInChildren.Length; j++)
			{
				// If the icon texture is missing, the texture objects are hidden instead of being
				// left with a stale image.
				if (uITex == null)
				{
					componentsInChildren[j].gameObject.SetActive(false);
				}
				else
				{
					componentsInChildren[j].SetCustomTexture(uITex);
				}
			}
			// Raises every widget depth by m_iDepth so this icon draws above earlier ones.
			UIWidget[] componentsInChildren2 = formationMoveController.pIconObj.GetComponentsInChildren<UIWidget>(true);
			for (int k = 0; k < componentsInChildren2.Length; k++)
			{
				componentsInChildren2[k].depth += this.m_iDepth;
			}
			this.m_iDepth++;
		}
		formationMoveController.vEndPos = vector;
		formationMoveController.bAdd = bAdd;
		// The duration is computed from the start, which was already replaced with vNowPos on a
		// retarget. For example, a 750-unit flight lasts 0.5 s.
		formationMoveController.fMoveTime = Vector2.Distance(new Vector2(formationMoveController.vStartPos.x, formationMoveController.vStartPos.y), new Vector2(vector.x, vector.y)) / FormationUI.FMOVEDISTPERSECOND;
		formationMoveController.fTime = 0f;
	}

	/// <summary>
	/// Reshowing the screen refreshes the list in place, without repositioning or sorting.
	/// </summary>
	public override void SetActive(bool bActive)
	{
		base.SetActive(bActive);
		if (bActive)
		{
			this.Refresh(false, false);
		}
	}

	public UnitListPanel GetUnitListPanel()
	{
		return this.m_pUnitPanel;
	}

	public ModeStart GetModeStart()
	{
		return this.m_pModeStart;
	}
}
