/*
 * Shows the list of current events and a detail panel for the selected one. Create finds the list,
 * detail and empty-state panels by name. RefreshUI then resizes the row list to JCNetworkManager's
 * event count, cloning the hidden Item1 template or destroying rows from the end, fills each row,
 * and restores the selection by event type. Update selects the first event whenever nothing is
 * selected. SelectEvent fills the detail panel's title, period, description and up to ten item
 * icons, and row i shows event data entry i.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventUI : UIBase
{
	/// <summary>
	/// Holds the widget references for one cloned list row, found by child name.
	/// </summary>
	public class ContentInfoUI
	{
		public UILabel m_EventTitleLabel;

		public UILabel m_RemainTimeLabel;

		public UISprite m_ModeImg;

		public UISprite m_ListBoxSprite;

		public UIButton m_SelButton;

		public GameObject m_pParent;
	}

	/// <summary>
	/// Holds the list panel state: Item1 is the hidden template, and m_pChilds holds the clones in
	/// event order.
	/// </summary>
	public class EventUIContents
	{
		public UIDraggablePanel m_Drag;

		public GameObject m_pOriginItem;

		public GameObject m_pParent;

		public List<ContentInfoUI> m_pChilds = new List<ContentInfoUI>();
	}

	/// <summary>
	/// Holds the detail panel widgets. The button array has ten slots, filled from EventIcon1 to
	/// EventIcon10.
	/// </summary>
	public class EventUIDisplay
	{
		public UIDraggablePanel m_Drag;

		public GameObject m_EventItem;

		public GameObject m_pParent;

		public UILabel m_EventTitleLabel;

		public UILabel m_PeriodLabel;

		public UILabel m_ContentLabel;

		public UIButton[] m_Eventbuttons = new UIButton[10];
	}

	private GameObject m_pNoneObj;

	private EventUIContents m_pContests = new EventUIContents();

	private EventUIDisplay m_pSelDisplay = new EventUIDisplay();

	/// <summary>
	/// Index of the selected row, or -1 when none is selected. While it is -1 and events exist,
	/// Update selects row 0.
	/// </summary>
	private int m_iSelItem = -1;

	/// <summary>
	/// Event type of the last selection. RefreshUI uses it to keep the same event selected after
	/// the list changes.
	/// </summary>
	private int m_iSelType = -1;

	public override void Create()
	{
		base.Create();
		if (!(m_pParent == null))
		{
			Transform[] componentsInChildren = m_pParent.GetComponentsInChildren<Transform>(true);
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				if (componentsInChildren[i].name == "ListPanel")
				{
					SetContentUI(componentsInChildren[i].gameObject);
				}
				if (componentsInChildren[i].name == "ContentPanel")
				{
					SetDisplayUI(componentsInChildren[i].gameObject);
				}
				else if (componentsInChildren[i].name == "EventNonePanel")
				{
					m_pNoneObj = componentsInChildren[i].gameObject;
				}
			}
			// RefreshUI relies on the template and detail widgets found above.
			RefreshUIPanels();
			RefreshUI();
		}
	}

	public void SetContentUI(GameObject pTargetObj)
	{
		if (!(pTargetObj == null))
		{
			UIDraggablePanel[] componentsInChildren = pTargetObj.GetComponentsInChildren<UIDraggablePanel>(true);
			if (componentsInChildren != null && componentsInChildren.Length > 0)
			{
				m_pContests.m_Drag = componentsInChildren[0];
				m_pContests.m_pParent = pTargetObj;
				Transform[] componentsInChildren2 = pTargetObj.GetComponentsInChildren<Transform>(true);
				for (int i = 0; i < componentsInChildren2.Length; i++)
				{
					if (componentsInChildren2[i].name == "Item1")
					{
						m_pContests.m_pOriginItem = componentsInChildren2[i].gameObject;
						// The template is hidden so only its clones appear in the list.
						m_pContests.m_pOriginItem.gameObject.SetActive(false);
					}
				}
			}
		}
	}

	public void AddContentList(int iCount)
	{
		// Indexes outside the current event count are ignored, so a row is only created for an
		// existing event.
		if (iCount >= 0 && iCount < JCNetworkManager.Instance.m_EventCount)
		{
			GameObject gameObject = Object.Instantiate(m_pContests.m_pOriginItem.gameObject);
			ContentInfoUI contentInfoUI = new ContentInfoUI();
			contentInfoUI.m_pParent = gameObject;
			// The clone is named after the event index plus one, so event 0's row is also named
			// Item1, like the template.
			gameObject.name = "Item" + (iCount + 1);
			gameObject.SetActive(true);
			// The clone sits beside the template under the same parent and copies its scale. Its
			// position starts at zero.
			gameObject.transform.parent = m_pContests.m_pOriginItem.transform.parent;
			gameObject.transform.localScale = m_pContests.m_pOriginItem.transform.localScale;
			gameObject.transform.localPosition = Vector3.zero;
			UILabel[] componentsInChildren = gameObject.GetComponentsInChildren<UILabel>(true);
			for (int i = 0; i < componentsInChildren.Length; i++)
			{
				if (componentsInChildren[i].name == "EventTitleLabel")
				{
					contentInfoUI.m_EventTitleLabel = componentsInChildren[i];
					contentInfoUI.m_EventTitleLabel.text = string.Empty;
				}
				else if (componentsInChildren[i].name == "RemainTimeLabel")
				{
					contentInfoUI.m_RemainTimeLabel = componentsInChildren[i];
					contentInfoUI.m_RemainTimeLabel.text = string.Empty;
				}
			}
			UIButton[] componentsInChildren2 = gameObject.GetComponentsInChildren<UIButton>(true);
			for (int j = 0; j < componentsInChildren2.Length; j++)
			{
				if (componentsInChildren2[j].name == "ItemButton1")
				{
					contentInfoUI.m_SelButton = componentsInChildren2[j];
				}
			}
			UISprite[] componentsInChildren3 = gameObject.GetComponentsInChildren<UISprite>(true);
			for (int k = 0; k < componentsInChildren3.Length; k++)
			{
				if (componentsInChildren3[k].name == "ModeImg")
				{
					contentInfoUI.m_ModeImg = componentsInChildren3[k];
				}
				else if (componentsInChildren3[k].name == "ListBoxSprite")
				{
					contentInfoUI.m_ListBoxSprite = componentsInChildren3[k];
				}
			}
			m_pContests.m_pChilds.Add(contentInfoUI);
		}
	}

	public void SetContent(int iCount)
	{
		if (iCount < 0 || iCount >= JCNetworkManager.Instance.m_EventCount)
		{
			return;
		}
		ContentInfoUI contentInfoUI = m_pContests.m_pChilds[iCount];
		if (contentInfoUI.m_ModeImg != null)
		{
			// Event type 0 maps to sprite EventIcon1 and title key Event_GlobalBuff_01_Title; the
			// {0:00} format pads the number to two digits.
			contentInfoUI.m_ModeImg.spriteName = "EventIcon" + (JCNetworkManager.Instance.m_EventData[iCount].m_EventType + 1);
			contentInfoUI.m_ModeImg.bMakePixelPerfect = true;
			contentInfoUI.m_ModeImg.MakePixelPerfect();
		}
		if (contentInfoUI.m_RemainTimeLabel != null)
		{
			SetTimeText(contentInfoUI.m_RemainTimeLabel, iCount);
		}
		if (contentInfoUI.m_EventTitleLabel != null)
		{
			contentInfoUI.m_EventTitleLabel.text = DataManager.Instance().GetGameText(string.Format("Event_GlobalBuff_{0:00}_Title", JCNetworkManager.Instance.m_EventData[iCount].m_EventType + 1));
		}
	}

	/// <summary>
	/// Before the event opens, this counts down to the start date; after it opens, it counts down
	/// to the end date. Over 86400 seconds shows whole days, over 3600 whole hours, and anything
	/// else whole minutes with a floor of one. For example, 90000 gives 1 day, 86400 gives 24 hours
	/// and 59 gives 1 minute. If the text lookup returns null, the label is left unchanged.
	/// </summary>
	public void SetTimeText(UILabel pLabel, int iCount)
	{
		if (iCount >= 0 && iCount < JCNetworkManager.Instance.m_EventCount && !(pLabel == null))
		{
			string text = null;
			if (JCNetworkManager.Instance.m_EventData[iCount].m_Open == 0)
			{
				long num = DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_EventData[iCount].m_StartDate);
				if (num > 86400)
				{
					text = DataManager.Instance().GetGameText("Event_GlobalBuff_Before_01");
					if (text != null)
					{
						text = string.Format(text, num / 86400);
					}
				}
				else if (num > 3600)
				{
					text = DataManager.Instance().GetGameText("Event_GlobalBuff_Before_02");
					if (text != null)
					{
						text = string.Format(text, num / 3600);
					}
				}
				else
				{
					text = DataManager.Instance().GetGameText("Event_GlobalBuff_Before_03");
					if (text != null)
					{
						num /= 60;
						if (num <= 0)
						{
							num = 1L;
						}
						text = string.Format(text, num);
					}
				}
			}
			else
			{
				long num = DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_EventData[iCount].m_EndDate);
				if (num > 86400)
				{
					text = DataManager.Instance().GetGameText("Event_GlobalBuff_Ing_01");
					if (text != null)
					{
						text = string.Format(text, num / 86400);
					}
				}
				else if (num > 3600)
				{
					text = DataManager.Instance().GetGameText("Event_GlobalBuff_Ing_02");
					if (text != null)
					{
						text = string.Format(text, num / 3600);
					}
				}
				else
				{
					text = DataManager.Instance().GetGameText("Event_GlobalBuff_Ing_03");
					if (text != null)
					{
						num /= 60;
						if (num <= 0)
						{
							num = 1L;
						}
						text = string.Format(text, num);
					}
				}
				// An open Arena event replaces the countdown with a fixed text.
				EEventType eEventType = (EEventType)JCNetworkManager.Instance.m_EventData[iCount].m_EventType;
				if (eEventType == EEventType.EEventType_Arena)
				{
					text = DataManager.Instance().GetGameText("Event_GlobalBuff_Arena");
				}
			}
			if (text != null)
			{
				pLabel.text = text;
			}
		}
	}

	public void SetDisplayUI(GameObject pTargetObj)
	{
		if (!(pTargetObj == null))
		{
			UIDraggablePanel[] componentsInChildren = pTargetObj.GetComponentsInChildren<UIDraggablePanel>(true);
			if (componentsInChildren != null && componentsInChildren.Length > 0)
			{
				m_pSelDisplay.m_Drag = componentsInChildren[0];
				m_pSelDisplay.m_pParent = pTargetObj;
				UILabel[] componentsInChildren2 = pTargetObj.GetComponentsInChildren<UILabel>(true);
				for (int i = 0; i < componentsInChildren2.Length; i++)
				{
					if (componentsInChildren2[i].name == "EventTitleLabel")
					{
						m_pSelDisplay.m_EventTitleLabel = componentsInChildren2[i];
						m_pSelDisplay.m_EventTitleLabel.text = string.Empty;
					}
					else if (componentsInChildren2[i].name == "PeriodLabel")
					{
						m_pSelDisplay.m_PeriodLabel = componentsInChildren2[i];
						m_pSelDisplay.m_PeriodLabel.text = string.Empty;
					}
					else if (componentsInChildren2[i].name == "ContentLabel")
					{
						m_pSelDisplay.m_ContentLabel = componentsInChildren2[i];
						m_pSelDisplay.m_ContentLabel.text = string.Empty;
					}
				}
				Transform[] componentsInChildren3 = pTargetObj.GetComponentsInChildren<Transform>(true);
				for (int j = 0; j < componentsInChildren3.Length; j++)
				{
					if (componentsInChildren3[j].name == "EventItem")
					{
						m_pSelDisplay.m_EventItem = componentsInChildren3[j].gameObject;
					}
				}
				int num = 0;
				UIButton[] componentsInChildren4 = pTargetObj.GetComponentsInChildren<UIButton>(true);
				// Each button is tested against all ten names, EventIcon1 to EventIcon10. A match
				// is stored at the name's number minus one and moved to z -1.
				for (int j = 0; j < componentsInChildren4.Length; j++)
				{
					for (num = 0; num < 10; num++)
					{
						// The null check and the store both index by num, the slot number, so the
						// first button found for a slot keeps it.
						if (!(m_pSelDisplay.m_Eventbuttons[num] != null) && componentsInChildren4[j].name == "EventIcon" + (num + 1))
						{
							m_pSelDisplay.m_Eventbuttons[num] = componentsInChildren4[j];
							m_pSelDisplay.m_Eventbuttons[num].transform.localPosition = new Vector3(m_pSelDisplay.m_Eventbuttons[num].transform.localPosition.x, m_pSelDisplay.m_Eventbuttons[num].transform.localPosition.y, -1f);
						}
					}
				}
				// All found icon buttons start hidden, and SelectEvent sets them up per event.
				for (int j = 0; j < 10; j++)
				{
					if (m_pSelDisplay.m_Eventbuttons[j] != null)
					{
						m_pSelDisplay.m_Eventbuttons[j].gameObject.SetActive(false);
					}
				}
			}
		}
	}

	public override void Release()
	{
		LobbyUI lobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
		AttendSelUI attendSelUI = UIManager.Instance().GetUI("AttendSelUI") as AttendSelUI;
		// The attendance selection UI is shown again only when both it and the lobby exist and the
		// lobby is active.
		if (attendSelUI != null && lobbyUI != null && lobbyUI.GetActive())
		{
			attendSelUI.SetActive(true);
		}
		base.Release();
	}

	public override void OnClick(GameObject gs)
	{
		if (!(gs == null))
		{
			if (gs.name == "CloseButton")
			{
				CloseUI();
				return;
			}
			// A click on a row's select button selects that row.
			for (int i = 0; i < m_pContests.m_pChilds.Count; i++)
			{
				if (m_pContests.m_pChilds[i].m_SelButton.gameObject == gs)
				{
					SelectEvent(i);
				}
			}
		}
	}

	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("EventUI");
		return true;
	}

	public override bool Update()
	{
		// This covers the first frame, and also a RefreshUI that found no event of the previously
		// selected type.
		if (m_iSelItem == -1 && JCNetworkManager.Instance.m_EventCount > 0)
		{
			SelectEvent(0);
		}
		return true;
	}

	public void SelectEvent(int iCount)
	{
		if (iCount >= 0 && iCount < JCNetworkManager.Instance.m_EventCount)
		{
			int eventType = JCNetworkManager.Instance.m_EventData[iCount].m_EventType;
			string gameText = DataManager.Instance().GetGameText(string.Format("Event_GlobalBuff_{0:00}_Title", eventType + 1));
			string gameText2 = DataManager.Instance().GetGameText(string.Format("Event_GlobalBuff_{0:00}_Info", eventType + 1));
			m_pSelDisplay.m_EventTitleLabel.text = gameText;
			SetTimeText(m_pSelDisplay.m_PeriodLabel, iCount);
			m_pSelDisplay.m_ContentLabel.text = gameText2;
			if (m_pSelDisplay.m_ContentLabel != null && m_pSelDisplay.m_ContentLabel.font != null)
			{
				// Places the item block below the description at y = -120 + (relativeSize.y - 1) *
				// -fontSize. For example, a height of 3 with font size 20 gives -120 + 2 * -20 =
				// -160.
				m_pSelDisplay.m_EventItem.transform.localPosition = new Vector3(m_pSelDisplay.m_EventItem.transform.localPosition.x, -120f + (m_pSelDisplay.m_ContentLabel.relativeSize.y - 1f) * (0f - m_pSelDisplay.m_ContentLabel.font.size), 1f);
			}
			m_iSelItem = iCount;
			m_iSelType = eventType;
			// The detail panel's scroll is reset before the new content is shown.
			m_pSelDisplay.m_Drag.ResetPosition();
			m_pSelDisplay.m_Drag.relativePositionOnReset = new Vector2(0f, 0f);
			SetSelectSprite();
			int num = 0;
			int num2 = 0;
			// Counts the leading positive item IDs, stopping at the first zero or negative entry
			// or after ten. The item block is hidden when the count is zero.
			for (num = 0; num < 10 && num < 10 && JCNetworkManager.Instance.m_EventData[m_iSelItem].m_EventValue[num] > 0; num++)
			{
				num2++;
			}
			if (num2 == 0)
			{
				m_pSelDisplay.m_EventItem.gameObject.SetActive(false);
			}
			else
			{
				m_pSelDisplay.m_EventItem.gameObject.SetActive(true);
			}
			for (num = 0; num < 10 && num < 10; num++)
			{
				// Only that same leading run of positive IDs gets icons. A slot whose item lookup
				// fails stays hidden.
				if (JCNetworkManager.Instance.m_EventData[m_iSelItem].m_EventValue[num] <= 0)
				{
					break;
				}
				if (!(m_pSelDisplay.m_Eventbuttons[num] == null))
				{
					m_pSelDisplay.m_Eventbuttons[num].gameObject.SetActive(false);
					ItemBase itemData = DataManager.Instance().GetItemData(JCNetworkManager.Instance.m_EventData[m_iSelItem].m_EventValue[num]);
					if (itemData != null)
					{
						SetIconUI(itemData, m_pSelDisplay.m_Eventbuttons[num].gameObject, 0, 0, 0, m_iSelItem);
						SetTip(m_pSelDisplay.m_Eventbuttons[num].gameObject, itemData.pItemName, itemData.pItemDescription);
					}
				}
			}
		}
	}

	/// <summary>
	/// Only sprites named ListBoxDeactive or ListBoxActive are switched: the selected row becomes
	/// active and any other active row becomes inactive. The loop runs over the event count, so the
	/// row list must already match it, which RefreshUI ensures.
	/// </summary>
	public void SetSelectSprite()
	{
		for (int i = 0; i < JCNetworkManager.Instance.m_EventCount; i++)
		{
			if (m_pContests.m_pChilds[i].m_ListBoxSprite.spriteName == "ListBoxDeactive")
			{
				if (m_iSelItem == i)
				{
					m_pContests.m_pChilds[i].m_ListBoxSprite.spriteName = "ListBoxActive";
				}
			}
			else if (m_pContests.m_pChilds[i].m_ListBoxSprite.spriteName == "ListBoxActive" && m_iSelItem != i)
			{
				m_pContests.m_pChilds[i].m_ListBoxSprite.spriteName = "ListBoxDeactive";
			}
		}
	}

	public void RefreshUI()
	{
		int num = 0;
		// Rows are added upward from the current count, so each new row's index equals its event
		// index.
		if (m_pContests.m_pChilds.Count < JCNetworkManager.Instance.m_EventCount)
		{
			num = m_pContests.m_pChilds.Count;
			for (num = m_pContests.m_pChilds.Count; num < JCNetworkManager.Instance.m_EventCount; num++)
			{
				AddContentList(num);
			}
		}
		else if (m_pContests.m_pChilds.Count > JCNetworkManager.Instance.m_EventCount)
		{
			// Extra rows are removed from the end of the list.
			ReleaseContent(m_pContests.m_pChilds.Count - JCNetworkManager.Instance.m_EventCount);
		}
		// The selection is dropped, then restored only if an event of the previous type is still
		// listed. If several match, the last one wins.
		m_iSelItem = -1;
		for (num = 0; num < JCNetworkManager.Instance.m_EventCount; num++)
		{
			SetContent(num);
			if (JCNetworkManager.Instance.m_EventData[num].m_EventType == m_iSelType)
			{
				m_iSelItem = num;
			}
		}
		m_pContests.m_Drag.ResetPosition();
		m_pContests.m_Drag.relativePositionOnReset = new Vector2(0f, 0f);
		// With no events, the empty-state panel replaces the detail panel.
		if (m_pNoneObj != null && JCNetworkManager.Instance.m_EventCount <= 0)
		{
			m_pNoneObj.SetActive(true);
			if (m_pSelDisplay != null)
			{
				m_pSelDisplay.m_pParent.SetActive(false);
			}
		}
		// This runs after m_iSelItem is restored, so the highlight follows the restored selection.
		SetSelectSprite();
	}

	/// <summary>
	/// Destroys the last iCount rows, walking backward so RemoveAt never shifts an index still to
	/// be visited. For example, five rows with iCount 2 remove index 4 and then index 3. An iCount
	/// of 0 removes nothing, and values outside 0 to the row count are ignored.
	/// </summary>
	public void ReleaseContent(int iCount)
	{
		if (iCount >= 0 && iCount <= m_pContests.m_pChilds.Count)
		{
			int num = m_pContests.m_pChilds.Count - iCount;
			int num2 = m_pContests.m_pChilds.Count - 1;
			for (int num3 = num2; num3 >= num; num3--)
			{
				Object.Destroy(m_pContests.m_pChilds[num3].m_pParent);
				m_pContests.m_pChilds.RemoveAt(num3);
			}
		}
	}
}
