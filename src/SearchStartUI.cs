/*
 * Screen shown after an exploration search finds a pirate or an enemy player. Create binds three
 * user party panels and one enemy panel to PartyUI holders through SettingUI, with titles chosen
 * by the search type. SetNowArea fills each party from the exploration ship list via
 * GetExploreSlot and the enemy panel from the search data, and warns when no party can start. A
 * start button sends a battle request, and its reply marks that party used and switches to the
 * game scene. Retreat and the defeat notice both lead to a five-frame countdown in Update that
 * removes the UI.
 */
using UnityEngine;

public class SearchStartUI : UIBase {
	protected UILabel m_pSerchTypeLabel;
	protected UILabel m_EnemyUserLabel;
	
	protected PartyUI m_EnemySlot;
	/// <summary>
	/// One holder per user panel, created from Party1..Party3 in Create; an entry stays null if its
	/// panel is missing.
	/// </summary>
	protected PartyUI[] m_UserParty = new PartyUI[3];

	/// <summary>
	/// Set by SetNowArea; GetExploreSlot counts only ships in this area.
	/// </summary>
	protected int m_iExploreArea;
	/// <summary>
	/// Set when a start button is pressed and read by OnRecvBattleStart once the reply arrives, as
	/// is m_iDescIndex.
	/// </summary>
	protected MyShipData m_pBattleShip;
	protected int m_iDescIndex;

	/// <summary>
	/// Frames left before removal; 0 means no removal is pending, and while it is above 0 clicks
	/// are ignored.
	/// </summary>
	int m_nRemoveCount = 0;

	public SearchStartUI() {}
	public override void Create() {
		base.Create();

		int i = 0;

		// Includes inactive children, so hidden panels are bound too.
		Transform[] t = m_pParent.GetComponentsInChildren<Transform>(true);
		for(i=0;i<t.Length;++i) {
			// Only a NameLabel whose parent is TitleFont is the title; a fixed fallback text is
			// used when the game text comes back null or empty.
			if(t[i].name == "NameLabel" && t[i].parent != null && t[i].parent.name == "TitleFont") {
				UILabel lb = t[i].GetComponent<UILabel>();
				if(lb != null) {
					string replaceStr = null;

					if( JCNetworkManager.Instance.m_pExploreSearchData.eNowSeach == ExploreSearchData.eSearchType.SearchPirate ) {
						replaceStr = DataManager.Instance().GetGameText("PirateDiscovery");
						if(string.IsNullOrEmpty(replaceStr)) replaceStr = "해적 발견";
						lb.text = replaceStr;
					}
					else {
						replaceStr = DataManager.Instance().GetGameText("EnemyDiscovery");
						if(string.IsNullOrEmpty(replaceStr)) replaceStr = "적 발견";
						lb.text = replaceStr;
					}
				}
			} else if(t[i].name == "EnemyUser") {
				m_EnemySlot = new PartyUI();
				bool showPower = true;
				// For pirates the enemy power display is hidden, since SettingUI deactivates the
				// panel's "Power" objects when showPower is false.
				if( JCNetworkManager.Instance.m_pExploreSearchData.eNowSeach == ExploreSearchData.eSearchType.SearchPirate ) {
					showPower = false;
				}
				SettingUI(t[i].gameObject, m_EnemySlot, "EnemyIcon", showPower);
			} else if(t[i].name == "Party1") {
				m_UserParty[0] = new PartyUI();
				SettingUI(t[i].gameObject, m_UserParty[0], "HeroIcon", true );
			} else if(t[i].name == "Party2") {
				m_UserParty[1] = new PartyUI();
				SettingUI(t[i].gameObject, m_UserParty[1], "HeroIcon", true );
			} else if(t[i].name == "Party3") {
				m_UserParty[2] = new PartyUI();
				SettingUI(t[i].gameObject, m_UserParty[2], "HeroIcon", true );
			}
		}
		
		// Unlike the title above, this label gets no fallback, and it keeps its text for a search
		// type other than pirate or enemy.
		UILabel [] label = m_pParent.GetComponentsInChildren<UILabel>(true);
		for(i=0;i<label.Length;++i) {
			if(label[i].name == "UserLabel") {
				m_EnemyUserLabel = label[i];
			} else if(label[i].name == "ExploreEnemy") {
				m_pSerchTypeLabel = label[i];
				if( JCNetworkManager.Instance.m_pExploreSearchData.eNowSeach == ExploreSearchData.eSearchType.SearchPirate ) {
					// m_pSerchTypeLabel is bound to the ExploreEnemy label just above.
					m_pSerchTypeLabel.text = DataManager.Instance().GetGameText("PirateDiscovery");
				}
				else {
					if( JCNetworkManager.Instance.m_pExploreSearchData.eNowSeach == ExploreSearchData.eSearchType.SearchEnemy ) {
						m_pSerchTypeLabel.text = DataManager.Instance().GetGameText("EnemyDiscovery");
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns the index in m_ExploreShipDesc of the iCount-th (zero-based) counted ship, or -1.
	/// Example: states [2,1,3] all in this area give iCount 0 → 0, iCount 1 → 2 (index 1 skipped),
	/// iCount 2 → -1.
	/// </summary>
	public int GetExploreSlot(int iCount) {
		if( JCNetworkManager.Instance.m_pExploreMyData == null || JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc == null ) {
			return -1;
		}
		int i = 0;
		int count = 0;
		for(i=0;i<JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc.Length;++i) {
			// Ships with state 0 or 1, or in another area, do not count toward iCount.
			if( JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[i].m_ShipState <= 1 ||
			    JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[i].m_AreaType != m_iExploreArea ) {
				continue;
			}

			if( count == iCount ) {
				return i;
			}

			count++;
		}

		return -1;
	}

	public override bool Update() {
		// Counts down once per call; after CloseFunc or OnRecvRetire sets 5, the fifth call
		// removes the UI and returns false. Otherwise it returns true without calling base.Update.
		if(m_nRemoveCount > 0) {
			m_nRemoveCount--;
			if(m_nRemoveCount <= 0) {
				UIManager.Instance().RemoveUI("SearchStartUI");
				return false;
			}
		}
		return true;
	}

	public override void SetActive(bool bActive) {
		base.SetActive(bActive);
	}

	public override void OnClick(GameObject gs) {
		if(gs==null)return;
		if(m_nRemoveCount > 0) return;

		if(gs.name == "CloseButton") {
			// Retreat asks first; RetireFunc sends the retire request only on OK.
			UIManager.Instance().OpenPopup(RetireFunc, null, 
			                               DataManager.Instance().GetGameText("ExploreRetreat"),
			                               ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0, string.Empty);
		} else if(gs.name == "StartButton") {
			int i = 0;
			// The clicked object is matched against each party's start button; a party sends only
			// if SetNowArea gave it a ship.
			for(i=0;i<3;++i) {
				if(m_UserParty[i] != null && m_UserParty[i].m_pStartButton != null && m_UserParty[i].m_pMyShip != null) {
	                if (m_UserParty[i].m_pStartButton.gameObject == gs)
	                {
						JCNetworkManager.Instance.SendExploreStartBattleReq(OnRecvBattleStart, m_UserParty[i].m_pMyShip.m_ShipUID);
						m_pBattleShip = m_UserParty[i].m_pMyShip;
						m_iDescIndex = m_UserParty[i].m_iDescIndex;
					}
				}
			}
		}
	}

	public void RetireFunc(bool bOK)
	{
		if( bOK == true )
		{
			JCNetworkManager.Instance.SendExploreRetireBattleReq(OnRecvRetire);
		}
	}

	public void CloseFunc(bool bOK)
	{
		// The defeat notice's answer is ignored; any close starts the removal countdown.
		m_nRemoveCount = 5;
	}

	/// <summary>
	/// Binds a panel's children into pUI by name: IconName1..IconName6 buttons, StartButton,
	/// ShipLabel, Number1..Number6 power digits, and the None, Deactive and Active state objects.
	/// </summary>
	public void SettingUI(GameObject pObj, PartyUI pUI, string IconName, bool bShowPower) {
		if(pUI == null || pObj == null)
			return;

		int i = 0;
		int j = 0;
		UIButton[] btn = pObj.GetComponentsInChildren<UIButton>(true);
		for(i=0;i<btn.Length;++i) {
			for(j=0;j<6;++j) {
				// A slot already bound keeps its first match; e.g. "HeroIcon3" fills index 2, and
				// a later button with the same name is ignored.
				if(pUI.m_pSlotObj[j] != null)
					continue;

				if(btn[i].name==IconName+(j+1)) {
					pUI.m_pSlotObj[j] = btn[i].gameObject;
				}
			}
			if( btn[i].name == "StartButton" ) {
				pUI.m_pStartButton = btn[i];
			}
		}

		UILabel [] label = pObj.GetComponentsInChildren<UILabel>(true);
		for(i=0;i<label.Length;++i) {
			// Here the last matching label wins, unlike the slot buttons above.
			if(label[i].name == "ShipLabel") {
				pUI.m_pShipLabel = label[i];
			}
		}
		
		UISprite [] sl = pObj.GetComponentsInChildren<UISprite>(true);
		for(i=0;i<sl.Length;++i) {
			if(sl[i].name == "Number1") {
				pUI.m_pPowerNumberSprites[0] = sl[i];
			}else if(sl[i].name == "Number2") {
				pUI.m_pPowerNumberSprites[1] = sl[i];
			}else if(sl[i].name == "Number3") {
				pUI.m_pPowerNumberSprites[2] = sl[i];
			}else if(sl[i].name == "Number4") {
				pUI.m_pPowerNumberSprites[3] = sl[i];
			}else if(sl[i].name == "Number5") {
				pUI.m_pPowerNumberSprites[4] = sl[i];
			}else if(sl[i].name == "Number6") {
				pUI.m_pPowerNumberSprites[5] = sl[i];
			}
		}

		Transform[] trans = pObj.GetComponentsInChildren<Transform>(true);
		for(i=0;i<trans.Length;++i) {
			if(trans[i].name == "Power") {
				// Power objects are only ever hidden here, never shown.
				if(!bShowPower) {
					trans[i].gameObject.SetActive(false);
				}
			}else if(trans[i].name == "None") {
				pUI.m_pEmptyObject = trans[i].gameObject;
			}else if(trans[i].name == "Deactive") {
				pUI.m_pDeActiveObject = trans[i].gameObject;
			}else if(trans[i].name == "Active") {
				pUI.m_pActiveObject = trans[i].gameObject;
			}
		}

	}

	public void SetNowArea(int iExploreArea) {

		m_iExploreArea = iExploreArea;
		bool bExplorable = false;

		int i = 0, slotIndex = 0;
		int power = 0;
		int playSlotType = 0;
		
		// Panel i shows the i-th counted ship in the area; e.g. with one such ship, panels 1 and 2
		// get slotIndex -1 and keep the Stage slot type for the IsExploreType test.
		for(i=0;i<3;++i) {
			slotIndex = GetExploreSlot(i);
			playSlotType = (int)EPlaySlotType.EPlaySlotType_Stage;
			
			if(slotIndex != -1)
			{
				playSlotType = JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[slotIndex].m_PlaySlotType;
			}
			
			power = 0;
			if(DataManager.Instance().IsExploreType((EPlaySlotType)playSlotType)) {
				
				// Five members come from the play slot, and slot 5 holds the friend; power is the
				// sum of CalcPower over all of them.
				for(int j=0;j<5;++j)
				{
					JCItemCharacter member = JCNetworkManager.Instance.FindSlotCharacter((EPlaySlotType)playSlotType, j);
					SetUnitSlot((EPlaySlotType)playSlotType, m_UserParty[i].m_pSlotObj[j], member, false );
					power += DataManager.Instance().CalcPower(member);
				}
				
				// The helper is looked up by the ship's help account UID; with no match slot 5 is
				// cleared.
				JCFriend myFriend=JCNetworkManager.Instance.m_FriendManager.GetMyFriendByIndex( JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[slotIndex].m_HelpAccountUID );
				if(myFriend != null)
				{
					SetUnitSlot(m_UserParty[i].m_pSlotObj[5], myFriend.m_LeaderSlot, 0, 0, false );
					power += DataManager.Instance().CalcPower(myFriend.m_LeaderSlot);
				}
				else
				{
					SetUnitSlot((EPlaySlotType)playSlotType, m_UserParty[i].m_pSlotObj[5], null, false);
				}
				
				m_UserParty[i].m_pMyShip = JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[slotIndex];
				m_UserParty[i].m_iDescIndex = slotIndex;

				if(m_UserParty[i].m_pShipLabel != null) {
					// Shows the 1-based offset from Explore1, e.g. Explore1 → "1" and the next
					// slot type up → "2".
					m_UserParty[i].m_pShipLabel.text = ((int)playSlotType - (int)EPlaySlotType.EPlaySlotType_Explore1 + 1).ToString();
				}
				
				// 파티가 존재하면서 파티가 Active라면 DeActive로 표시한다.
				if(JCNetworkManager.Instance.m_pExploreMyData.m_bExploreUseParty[slotIndex]) {
					if(m_UserParty[i].m_pDeActiveObject != null)
						m_UserParty[i].m_pDeActiveObject.gameObject.SetActive(true);
					if(m_UserParty[i].m_pStartButton != null)
						m_UserParty[i].m_pStartButton.gameObject.SetActive(false);
				} else {
					// Becomes true if at least one shown party has not yet been used; if none is,
					// the defeat notice below opens.
					bExplorable = true;
				}
			}
			else {
				// Panels with no explore party get all six slots cleared and are shown as empty.
				for(int j=0;j<6;++j) {
					SetUnitSlot((EPlaySlotType)playSlotType, m_UserParty[i].m_pSlotObj[j], null, false);
				}
				if(m_UserParty[i].m_pActiveObject != null)
					m_UserParty[i].m_pActiveObject.gameObject.SetActive(false);
				if(m_UserParty[i].m_pEmptyObject != null)
					m_UserParty[i].m_pEmptyObject.gameObject.SetActive(true);
			}

			// Runs for every panel, so empty panels show a power of 0.
			m_UserParty[i].SetPowerLabel(power);
		}

		ExploreSearchData pSData = JCNetworkManager.Instance.m_pExploreSearchData;
		// Pirate: level and spawn list come from the table at m_PirateIndex with HP and SP per
		// slot from the search data; slots past the spawn count are blanked with zeros.
		if( pSData.eNowSeach == ExploreSearchData.eSearchType.SearchPirate ) {
			m_EnemySlot.EnablePowerLabel( false );
			ExploreEnemyInfo pExploreInfo = DataManager.Instance().GetExploreEnemyInfo( pSData.m_PirateIndex );
			if( pExploreInfo != null ) {
				m_EnemyUserLabel.text = DataManager.Instance().GetGameText("Word_LV") + pExploreInfo.iUserMaxLevel;
				for(i=0;i<6;++i) {
					if( pExploreInfo.m_SpawnList.Count > i ) {
						SetEnemySlot(EPlaySlotType.EPlaySlotType_Explore1, m_EnemySlot.m_pSlotObj[i], 
						             pExploreInfo.m_SpawnList[i].m_ItemTID, pExploreInfo.m_SpawnList[i].m_Boss, 
						             pExploreInfo.m_SpawnList[i].m_ItemDisplayID,  pExploreInfo.m_SpawnList[i].m_ItemRare,
						             pExploreInfo.m_SpawnList[i].m_ItemGrade,  pExploreInfo.m_SpawnList[i].m_ItemLevel,
						             pSData.m_PirateHP[i], pSData.m_PirateSP[i] );
					} else {
						SetEnemySlot(EPlaySlotType.EPlaySlotType_Explore1, m_EnemySlot.m_pSlotObj[i], 0, 0,0,0,0,0,0,0);
					}
				}		
			}
		} else if( pSData.eNowSeach == ExploreSearchData.eSearchType.SearchEnemy ) {
			// Enemy player: five defense slots plus the friend help slot at index 5, and power
			// counts only slots with a non-zero TID.
			m_EnemySlot.EnablePowerLabel( true );
			// ==== 적
			power = 0;
			m_EnemyUserLabel.text = DataManager.Instance().GetGameText("Word_LV") + pSData.m_Level + " " + pSData.m_NickName;
			for(i=0;i<5;++i) {
				SetUnitSlot(m_EnemySlot.m_pSlotObj[i], pSData.m_DefenseSlot[i], (int)pSData.m_PirateHP[i], (int)pSData.m_PirateSP[i], true);
				if(pSData.m_DefenseSlot[i].m_TID != 0) {
					power += DataManager.Instance().CalcPower( pSData.m_DefenseSlot[i] );
				}
			}
			SetUnitSlot(m_EnemySlot.m_pSlotObj[5], pSData.m_FriendHelpSlot, (int)pSData.m_PirateHP[5], (int)pSData.m_PirateSP[5], true);
			if(pSData.m_FriendHelpSlot.m_TID != 0) {
				power += DataManager.Instance().CalcPower( pSData.m_FriendHelpSlot );
			}
			m_EnemySlot.SetPowerLabel(power);
		}

		// The top menu stays hidden while this screen is up; Release shows it again.
		AllBGUI allBG = (UIManager.Instance().GetUI("ALLBG") as AllBGUI);
		if(allBG != null)
			allBG.SetActiveTopMenu(false);
		
		if( bExplorable == false ) {
			bool bShowPopup = true;
			// While the continue UI is showing, a recorded defeat for area 1 or 2 suppresses the
			// notice; any other area always shows it.
			if( ContinueManager.getInstance().IsViewContinueUI() ) {
				switch(iExploreArea) {
				case 1:
					if( ContinueManager.getInstance().GetValue(eContinueType.CONTINUE_EXPLORE_GOLD_SEA, EContinueAttribute.BattleDefeat) != 0 )
						bShowPopup = false;
					break;
				case 2:
					if( ContinueManager.getInstance().GetValue(eContinueType.CONTINUE_EXPLORE_TIME_MIND, EContinueAttribute.BattleDefeat) != 0 )
						bShowPopup = false;
					break;
				}
			}
			if( bShowPopup ) {
				// OK runs CloseFunc, which starts the removal countdown.
				UIManager.Instance().OpenPopup(CloseFunc, null, 
				                               DataManager.Instance().GetGameText("ExploreDefeat"),
				                               ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty );
			}
		}
	}


	public void OnRecvBattleStart(short sError) {
		// A non-zero error leaves the screen as it is, so another party can still be chosen.
		if( sError != 0 ) {
			return;
		}

		SceneManager sManager = SceneManager.Instance();
		if(sManager != null) {
			JCNetworkManager.Instance.m_PlayStageType = (EPlaySlotType)m_pBattleShip.m_PlaySlotType;
			// The map name always comes from enemy info index 1, whatever the area.
			ExploreEnemyInfo exPlore = DataManager.Instance().GetExploreEnemyInfo(1);
			
			LoadingScene loadingScene = (LoadingScene) sManager.GetScene(SceneType.EScene_Loading);
			if(loadingScene != null) {
				loadingScene.SetMapString(exPlore.strMapName);
			}
			// Marks the party used, so SetNowArea shows it deactivated next time and
			// IsUseAbleParty returns null for it.
			JCNetworkManager.Instance.m_pExploreMyData.m_bExploreUseParty[ m_iDescIndex ] = true;
			SceneManager.Instance().ChangeScene(SceneType.EScene_Game);
		}
	}

	public void OnRecvRetire(short sError) {
		if(sError != 0)
			return;
		// Only a successful retire reply starts removal.
		m_nRemoveCount = 5;
	}

	public override bool CloseUI() {
		// Opens the retreat confirmation and then runs base.CloseUI whatever the answer; removal
		// waits for the retire reply.
		UIManager.Instance().OpenPopup(RetireFunc, null, 
		                               DataManager.Instance().GetGameText("ExploreRetreat"),
		                               ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0, string.Empty );
		return base.CloseUI();
	}

	public override void Release() {
		AllBGUI allBG = (UIManager.Instance().GetUI("ALLBG") as AllBGUI);
		if(allBG != null) allBG.SetActiveTopMenu(true);

		// Brings the exploration screen back when this one is released.
		ExploreUI exPlore = (UIManager.Instance().GetUI("ExploreUI") as ExploreUI);
		if(exPlore != null) exPlore.SetActive(true);
		base.Release();
	}

	/// <summary>
	/// Returns the start button of party iNum (0..2) when it has a ship and its Deactive object
	/// exists and is inactive, otherwise null; a party set up as used shows Deactive and so gives
	/// null.
	/// </summary>
	public UIButton IsUseAbleParty(int iNum) {

		if(iNum < 0 || iNum >= 3)
			return null;

		if(m_UserParty[iNum] != null && m_UserParty[iNum].m_pStartButton != null && m_UserParty[iNum].m_pMyShip != null) {
			if(m_UserParty[iNum].m_pDeActiveObject != null && m_UserParty[iNum].m_pDeActiveObject.activeSelf == false) {
				return m_UserParty[iNum].m_pStartButton;
			}
		}
		return null;
	}
}
