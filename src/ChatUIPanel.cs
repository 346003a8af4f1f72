/*
 * Runs one scrolling chat or battle-log list: a capped list of ChatInfo entries and a matching
 * list of row objects cloned from a hidden "Item1" template. Adding entries or clearing only sets
 * a two-frame refresh counter. Update then rewrites the row text on the first tick, and on the
 * next tick resets the scroll position and resizes the name-button colliders. Row i shows
 * m_ChatInfo[i], so ResetCollider and ButtonCheck both rely on rows and entries keeping the same
 * order. Clicking another user's name opens ChatPopupUI for that name.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ChatInfo {
	public int			leaderID;
	public string		strName;
	public string		strChat;
	public EChatType	eType;

	public bool		RemoveState;
	public float	RemoveTime;
}

public class ChatUIPanel {
	public GameObject						m_pPanel;

	public List<ChatInfo>					m_ChatInfo = new List<ChatInfo>();
	public List<GameObject>					m_pChatUIS = new List<GameObject>();

	/// <summary>
	/// Frames left until refresh. At 2, the next Update rebuilds the rows, and the Update after
	/// that repositions them and resizes the colliders.
	/// </summary>
	public int								m_iRefresh;

	public UIInput							m_pChatInput;
	public ChatUIGrid						m_pGrid;
	public string							m_pTalk_IDColor;
	public string							m_pTalk_InfoColor;
	/// <summary>
	/// Set when the grid's Reposition returns false. It makes ResetChatUIPosition reset to relative
	/// position (1,1) instead of (0,0).
	/// </summary>
	public bool								m_bScrol;
	private bool							m_bClear;

	private string							m_SelectName;

	private GameObject						m_BaseLineObject;


	/// <summary>
	/// Only flags the clear. Rows and entries are destroyed in the next RefreshChatUI.
	/// </summary>
	public void Clear() {
		m_bClear = true;
		m_iRefresh = 2;
	}

	/// <summary>
	/// Takes the first input and the first grid found under the panel. "BattleLogPanel" uses font
	/// size 20 and a label scale of 20. The template row is hidden and blanked so it never shows as
	/// a message.
	/// </summary>
	public void Create() {
		UIInput[] inputs = m_pPanel.GetComponentsInChildren<UIInput>(true);
		if(inputs != null) {
			m_pChatInput = inputs[0];
		}

		ChatUIGrid[] grids = m_pPanel.GetComponentsInChildren<ChatUIGrid>(true);
		if(grids != null) {
			m_pGrid = grids[0];
			grids[0].Reposition();

			if(m_pPanel.name == "BattleLogPanel") {
				m_pGrid.SetFontSize(20);
			}
		}

		Transform[] trans = m_pPanel.GetComponentsInChildren<Transform>(true);
		if(trans != null) {
			for(int i=0; i<trans.Length; i++) {
				if(trans[i].name == "Item1") {
					//라인 CLONE 생성용
					m_BaseLineObject = trans[i].gameObject;
					
					trans[i].gameObject.SetActive(false);
					var labels = trans[i].GetComponentsInChildren<UILabel>(true);
					if(labels == null) {
						continue;
					}
					for(int j=0; j<labels.Length; j++) {
						labels[j].text = string.Empty;

						if(m_pPanel.name == "BattleLogPanel") {
							labels[j].transform.localScale = new Vector3(20, 20, 1);
						}
					}
				}
			}
		
		}
		if(m_ChatInfo.Count > 0) {
			RefreshChatUI ();

			m_iRefresh = 2;
		}
	}

	/// <summary>
	/// Once a panel is set, repeat calls return the cached input without rebuilding.
	/// </summary>
	public void Create(GameObject pPanel, ECHARTUI eChartUI, out UIInput pChatInput) {
		if (m_pPanel != null) {
			pChatInput = m_pChatInput;
			return;
		}

		m_pPanel = pPanel;
		Create ();
		pChatInput = m_pChatInput;
	}

	public void Update() {
		if(m_iRefresh > 0) { 
			m_iRefresh--;
			// Starting from 2, the first Update lowers the counter to 1 and refreshes the text.
			// The second lowers it to 0, resets the position and resizes the colliders.
			if(m_iRefresh == 1) {
				RefreshChatUI ();//데이터 갱신.
			} 
			if(m_iRefresh == 0) {
				ResetChatUIPosition ();//위치 갱신.
			} 
			if(m_iRefresh == 0) {
				ResetCollider ();
			}
		}
	}

	public void ResetCollider() {
		for(int i=0; i<m_pChatUIS.Count; i++) { 
			UILabel[] label = m_pChatUIS[i].GetComponentsInChildren<UILabel>();
			for(int j=0; j<label.Length; j++) {
				UIButton[] btn = m_pChatUIS[i].GetComponentsInChildren<UIButton>();
				for(int k=0; k<btn.Length; k++) {
					if(btn[k].name.Equals("NameButton")) {
						BoxCollider pBoxCollider = btn[k].GetComponent<BoxCollider>();
						if(pBoxCollider != null) {
							float oldY = pBoxCollider.center.y;
							float oldZ = pBoxCollider.center.z;
							float oldsizeY = pBoxCollider.size.y;
							float oldsizeZ = pBoxCollider.size.z;
							// The collider width is the sender name measured at unlimited line
							// width: relativeSize.x times the font size, with a minimum of 80. For
							// example, 3.5 times 20 gives 70, raised to 80, with the centre at 40.
							// The label then gets back its chat text and original line width.
							if(m_ChatInfo != null && i < m_ChatInfo.Count && m_ChatInfo[i] != null && !string.IsNullOrEmpty(m_ChatInfo[i].strName) && label[j].font != null) {
								label[j].text = m_ChatInfo[i].strName;
								int oldLineWidth = label[j].lineWidth;
								label[j].lineWidth = 0;
								Vector2 size = label[j].relativeSize;
								float len = label[j].font.size;
								float newX = size.x * len;
								newX = Mathf.Max(newX, 80);
								pBoxCollider.center = new Vector3 (newX / 2, oldY, oldZ);
								pBoxCollider.size = new Vector3(newX, oldsizeY, oldsizeZ);
								label[j].text = m_ChatInfo[i].strChat;
								label[j].lineWidth = oldLineWidth;
							}
							else {
								// A row without a usable name gets a zero-width collider.
								pBoxCollider.center = new Vector3(0, oldY, oldZ);
								pBoxCollider.size = new Vector3(0, oldsizeY, oldsizeZ);
							}
						}
					}
				}
			}
		}
	}

	public GameObject LineMake(int idx) {
		GameObject chatUI = GameObject.Instantiate (m_BaseLineObject) as GameObject;
		// Clones are siblings of the template, named "Item" plus idx+1, and are placed at z -1
		// with unit scale. The grid sets their final positions.
		chatUI.name = "Item" + (idx + 1);
		chatUI.transform.parent = m_BaseLineObject.gameObject.transform.parent;
		chatUI.transform.localPosition = new Vector3(0, 0, -1);
		chatUI.transform.localScale = new Vector3(1, 1, 1);

		return chatUI;
	}


	public void RefreshChatUI() {
		int i = 0;
		int j;
		int k = 0;
		bool bState = false;

		if (m_bClear)
		{
			// Every row is destroyed; the whole list is then emptied.
			for (i = 0; i < m_pChatUIS.Count; ++i)
			{
				GameObject.Destroy(m_pChatUIS[i]);
				m_pChatUIS[i] = null;
			}

			m_pChatUIS.Clear();
			m_ChatInfo.Clear();
			m_bScrol = false;
		}

		i = 0;
		// Fills text into the existing rows. If there are more entries than rows, it clones the
		// missing rows and loops again to fill them, stopping once rows cover all entries. For
		// example, with 3 rows and 5 entries, pass one fills 3 rows and adds 2, and pass two fills
		// rows 3 and 4.
		while (true != bState)
		{
			for (;i < m_pChatUIS.Count; i++)
			{
				if (m_pChatUIS[i] == null) {
					m_pChatUIS[i] = LineMake (i);
				}

				m_pChatUIS[i].SetActive(true);
				
				UILabel[] labels = m_pChatUIS[i].GetComponentsInChildren<UILabel>();
				if(labels == null) {
					continue;
				}
				if(m_ChatInfo != null && m_ChatInfo.Count > 0) {
					for(j=0; j<labels.Length; j++) {
						if(m_ChatInfo[i] != null) {
							labels[j].text = m_ChatInfo[i].strChat;
						}
						else {
							labels[j].text = string.Empty;
						}
					}
				}
				else {
					for(j=0; j<labels.Length; j++) {
						labels[j].text = string.Empty;
					}
				}
			}
			
			if(m_ChatInfo.Count > m_pChatUIS.Count) {
				k = m_pChatUIS.Count;
				for(; k < m_ChatInfo.Count; k++)
				{
					GameObject chatUI = LineMake(k);
					m_pChatUIS.Add(chatUI);
				}

			}
			else {
				bState = true;
			}
		}

		if (m_pGrid.Reposition ()) {
		} else {
			m_bScrol = true;
		}

		// After a clear, the view goes back to position (0,0) whatever the grid reported.
		if (m_bClear) {
			m_bScrol = false;
			m_bClear = false;
		}

	}

	public void ResetChatUIPosition()  {
		
		UIDraggablePanel[] drags = m_pPanel.GetComponentsInChildren<UIDraggablePanel>(true);
		if(drags != null) {
			if(m_bScrol) {
				drags[0].relativePositionOnReset = new Vector2(1.0f, 1.0f);
			}
			else {
				drags[0].relativePositionOnReset = new Vector2(0.0f, 0.0f);
			}
			
			drags[0].ResetPosition();
		}
	}

	/// <summary>
	/// The oldest entry is dropped from the front at the cap: 80 on Android and iPhone, 400
	/// elsewhere. On mobile, the 81st entry first removes entry 0.
	/// </summary>
	public void AddChatInfo(ChatInfo pInfo) {
		if (pInfo == null) {
			return;
		}

		m_iRefresh = 2;

		if (Application.platform != RuntimePlatform.Android &&
	      Application.platform != RuntimePlatform.IPhonePlayer){
			if(m_ChatInfo.Count >= 400)
				m_ChatInfo.RemoveAt(0);
		}
		else {
			if(m_ChatInfo.Count >= 80) {
				m_ChatInfo.RemoveAt(0);
			}
		}
		m_ChatInfo.Add(pInfo);

	}

	/// <summary>
	/// Counts only buttons named like the clicked one, so the index is the row's position among
	/// them, matched to the same position in m_ChatInfo. A click on one's own nickname opens
	/// nothing.
	/// </summary>
	public void ButtonCheck(GameObject gs) {
		UIButton[] btn = m_pGrid.GetComponentsInChildren<UIButton>();
		int index = 0;
		for(int i=0; i<btn.Length; i++) {
			if(btn[i].name.Equals(gs.name) == true) {
					if(JCNetworkManager.Instance.GetNickName().Equals(m_ChatInfo[index].strName) == false && btn[i].gameObject == gs) {
						m_SelectName = m_ChatInfo[index].strName;
						UIManager.Instance().AddUI("ChatPopupUI", CallBack_ChatPopupUI);
					}
				index++;
			}
		}
	}

	/// <summary>
	/// Fills the newly opened popup with the name that ButtonCheck stored.
	/// </summary>
	public void CallBack_ChatPopupUI(UIBase pUi, int nSel) {
		if (pUi == null) {
			return;
		}

		ChatPopupUI tTargetUi = (ChatPopupUI)pUi;
		tTargetUi.SetName (m_SelectName);
	}

}
