/*
 * Drives a scrolling list for picking a friend's character, built on DragPanel with rows of
 * m_iIconCnt slots, and FriendSelItemInfo holds each row's data. Callers size the list with
 * ResetUICount, set each row's friend with SetInfo and each slot's character with SetIcon, and
 * then call Update repeatedly. Update creates row objects lazily, returns false when it stops to
 * build one and true after a full pass, and shows rows inside a vertical window while hiding the
 * rest. For each visible slot it fills labels, frame and star sprites, the together button and the
 * icon texture from the stored data and the row's friend.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per-row data: each array has one entry per column, while the friend and its state apply to the
/// whole row.
/// </summary>
public class FriendSelItemInfo
{
	public	ItemBase[]	pItemBase;
	public	string[]	sIconPath;
	public	string[]	sName;
	public	int[]		iButtonType;
	public	int[]		iLevel;
	public	int[]		iRare;
	public	int[]		iGrade;
	public	int[]		iNumber;

	public EFriendState iFriendState; 
	public JCFriend pFriendInfo;
	public bool bBeforeActive = false;
}

// 캐릭터 리스트를 표시하는 패널 클래스
public class ListPanelFriendSel : DragPanel
{
	protected int m_iType;			// 리스트 타입
	protected int m_iRow;			// 리스트 행수
	protected int m_iNumber;		// 전체 개수
	protected int m_iSelectSlot;	// 체크표시

	/// <summary>
	/// Rebuilt by ResetUICount, so SetInfo and SetIcon data is lost on every reset.
	/// </summary>
	protected List<FriendSelItemInfo> m_pItemInfo = new List<FriendSelItemInfo>();

	// 리스트에 표시하는 갯수를 설정하는 함수
	public void ResetUICount(int iNumber, bool bCreateUIForce = true)
	{
		m_iNumber = iNumber;
		// Rows are rounded up: 5 items with 4 per row give 1, plus 1 for the remainder, so 2 rows.
		m_iRow = m_iNumber / m_iIconCnt;
		if ( 0 < m_iNumber % m_iIconCnt )
			++m_iRow;

		base.ResetUICount(m_iRow, bCreateUIForce);

		m_pItemInfo.Clear();

		for ( int i = 0; i < m_iRow; ++i )
		{
			FriendSelItemInfo pInfo = new FriendSelItemInfo();
			m_pItemInfo.Add(pInfo);
			pInfo.pItemBase		= new ItemBase[m_iIconCnt];
			pInfo.sIconPath		= new string[m_iIconCnt];
			pInfo.sName			= new string[m_iIconCnt];
			pInfo.iButtonType	= new int[m_iIconCnt];
			pInfo.iLevel		= new int[m_iIconCnt];
			pInfo.iGrade		= new int[m_iIconCnt];
			pInfo.iRare			= new int[m_iIconCnt];
			pInfo.iGrade		= new int[m_iIconCnt];
			pInfo.iNumber		= new int[m_iIconCnt];
		}
	}
		
	/// <summary>
	/// Update hides every slot of a row whose friend is null, so each shown row needs this call.
	/// </summary>
	public void SetInfo(int iRow, JCFriend pFriend)
	{
		m_pItemInfo[iRow].pFriendInfo = pFriend;
	}

	//리스트에 아이템을 설정한다.
	// iItemID = 아이템 INDEX
	public void SetIcon(int iRow, int iCol, int iItemID, int iLevel, int iRare, int iGrade, int iNumber, int iCostume)
	{
		// Only character data is accepted here; an unknown ID is logged and leaves the slot's
		// earlier values.
		var pData = DataManager.Instance().GetCharacterData(iItemID);
		if ( null == pData)
		{
			DataManager.Log("ItemListPanel.SetItem() : " + iItemID);
			return;
		}

		m_pItemInfo[iRow].pItemBase[iCol]	= pData;
		m_pItemInfo[iRow].sName[iCol]		= pData.GetItemColorName();
		m_pItemInfo[iRow].iNumber[iCol]		= iNumber;
		// The costume number passed in chooses the icon file, where the plain friend list always
		// passes 1.
		m_pItemInfo[iRow].sIconPath[iCol]   = pData.GetIconFileName(false, false, iCostume);

		// A rarity of 0 falls back to the character's starting rarity.
		if (iRare == 0)
			m_pItemInfo[iRow].iRare[iCol] = pData.iStartRare;
		else
			m_pItemInfo[iRow].iRare[iCol] = iRare;
		m_pItemInfo[iRow].iGrade[iCol]		= iGrade;
	}

	//Tip에 가져올 아이템 Col Count 
	public int GetCol()
	{
		return m_iIconCnt;
	}

	public void SetSelectSlot(int iSelectSlot)
	{
		m_iSelectSlot	= iSelectSlot;
	}

	public GameObject GetItemObject(int iRow, int iCol)
	{
		if (m_Panels[iRow].pButtons == null)
			return null;

		return m_Panels[iRow].pButtons[iCol].gameObject;
	}

	// 패널 업데이트.
	public bool Update(UIBase pUI, bool bAll = false)
	{
		float fPosY = 0;
		UITextureInfo pUITex = null;

		// 튜토리얼 중일 때 드래그 제어
		if( TutorialManager.IsVisible() )
		{
			// While a tutorial is shown, the drag is reset to zero on every call.
			m_pOwnerDraggable.SetDragAmount(0, 0, false);	
		}

		for ( int i = 0; i < m_Panels.Count; ++i )
		{
			if ( null == m_Panels[i].pPanelRootObj )
			{
				// A missing row is built only if it is first or the row above is shown; the method
				// then returns false, so at most one row is built per call and callers can tell
				// the pass ended early.
				if ( 0 == i || m_Panels[i-1].pHideObj.gameObject.activeSelf )
				{
					SettingPanelInfo(m_Panels[i], i+1);
					Reposition(false);
				}
				return false;
			}

			fPosY	=  GetUIPosY(m_Panels[i].pPanelRootObj.gameObject);
						
			if ( m_Panels[i].pHideObj == null )
				continue;

			// Same window as the plain friend list: a row is visible when -170 < Y < 720, or
			// always when bAll is set.
			if ( bAll || (0.0f < fPosY + 170.0f && fPosY < 720.0f)  )
			{
				if( false == m_Panels[i].pHideObj.gameObject.activeSelf )
				{
					m_Panels[i].pHideObj.gameObject.SetActive(true);
					m_Panels[i].bBeforeActive = true;
				}

				for ( int k = 0; k < m_iIconCnt; ++k )
				{
					// Flat item index; with 5 items and 4 per row, row 1 column 1 gives 5, past
					// the last index, so that button is hidden.
					int iIndex = i*m_iIconCnt + k;
					if ( m_iNumber <= iIndex )
					{
						m_Panels[i].pButtons[k].gameObject.SetActive(false);
						continue;
					}

					UILabel[]		pLabel;
					UISprite[]		pSprite;
					UITexture[]		pTexture;
					UIButton[]		pButton;

					pLabel  = m_Panels[i].pButtons[k].gameObject.GetComponentsInChildren<UILabel>(true);
					pSprite = m_Panels[i].pButtons[k].gameObject.GetComponentsInChildren<UISprite>(true);
					pTexture= m_Panels[i].pButtons[k].gameObject.GetComponentsInChildren<UITexture>(true);
					pButton = m_Panels[i].pButtons[k].gameObject.GetComponentsInChildren<UIButton>(true);

					ItemBase pInfo = m_pItemInfo[i].pItemBase[k];
					JCFriend friend = m_pItemInfo[i].pFriendInfo;
					int iNumber = m_pItemInfo[i].iNumber[k];

					// A slot with no item data, or a row with no friend, is hidden and logged
					// instead of drawn.
					if(pInfo == null || friend == null)
					{
						m_Panels[i].pButtons[k].gameObject.SetActive(false);
						DataManager.Log("ListPanelFriendSel.Update() Error Data");
						continue;
					}

					m_Panels[i].pButtons[k].gameObject.SetActive(true);

					// Registers the tip for this slot's item and count on its button.
					pUI.SetIconTip(pInfo.iID, m_Panels[i].pButtons[k].gameObject, m_pItemInfo[i].iNumber[k], 0.5f);

					pLabel  = m_Panels[i].pButtons[k].gameObject.GetComponentsInChildren<UILabel>(true);
					for ( int ii = 0; ii < pLabel.Length; ++ii )
					{
							if( pLabel[ii].name == "UserLabel" )
							{
								pLabel[ii].text	= string.Empty + friend.m_FriendNickName;	//(이름, SNS)
							}
							else if( pLabel[ii].name == "HeroNameLabel" )
							{
								if( pInfo != null )
									pLabel[ii].text = pInfo.pItemName;			// (캐릭터)
							}
							else if( pLabel[ii].name == "LevelLabel" )
							{
								// Level and power come from the friend's leader slot, not from the
								// level stored for the slot.
								pLabel[ii].text = DataManager.Instance().GetGameText("Word_LV") + friend.m_LeaderSlot.m_Level;			// (캐릭터)
							}
							else if( pLabel[ii].name == "PowerLabel" )
							{
								pLabel[ii].text = DataManager.Instance().CalcPower(friend.m_LeaderSlot).ToString();
							}
							else if( pLabel[ii].name == "RemainTimeLabel" )
							{
								// A nonzero help flag blanks the label; otherwise it shows the
								// time left until the content reset.
								if (friend.m_HelpFlag != 0)
								{
									pLabel[ii].text = string.Empty;
								}
								else
								{
									pLabel[ii].text = DataManager.Instance().GetRemainTimeString(JCNetworkManager.Instance.m_ContentResetTime);
								}
							}
							else if( pLabel[ii].name == "QuantityLabel" )
							{
								// 0개가 아니면 표시한다.
								if ( 0 != iNumber && pInfo.iItemGroup != 3)
								{
									if( pInfo.iID == 2004 )
									{
										pLabel[ii].text = string.Empty + iNumber;
									}
									else
									{
											pLabel[ii].text = "x" + iNumber;
									}
								}
								else
								{
									pLabel[ii].text = string.Empty;
								}
							}
							else if( pLabel[ii].name == "EnhanceLabel" )
							{
								// The enhancement label is shown only for equipment with a stored
								// level above 0, so level 3 shows +3; in every other case it is
								// blanked and hidden.
								if ( 3 == pInfo.iItemGroup && 0 < m_pItemInfo[i].iLevel[k] )
								{
									pLabel[ii].text	= "+" + m_pItemInfo[i].iLevel[k];
									pLabel[ii].gameObject.SetActive(true);
								}
								else
								{
									pLabel[ii].text	= string.Empty;
									pLabel[ii].gameObject.SetActive(false);
								}
							}
					}

					pSprite = m_Panels[i].pButtons[k].gameObject.GetComponentsInChildren<UISprite>(true);
					for ( int ii = 0; ii < pSprite.Length; ++ii )
					{
						if( pSprite[ii].name == "BoxSprite" )
						{
							// The frame sprite name is a prefix plus a grade index from
							// DataManager; a failed cast, or a consumable with rarity 0, falls
							// back to index 1, while characters append the stored grade directly.
							if(pInfo.iItemGroup == 4) //재료 카드
							{
								var pUpgradData = pInfo as ItemUpgradeRequirementData;
								if(pUpgradData != null)
									pSprite[ii].spriteName = "SourceIcon" + DataManager.Instance().GetGradeIconIndex(pUpgradData.iGrade);
								else
									pSprite[ii].spriteName = "SourceIcon1";
							}
							else if(pInfo.iItemGroup == 3) //장비 카드
							{
								var pEquipData = pInfo as ItemEquipData;
								if(pEquipData != null)
									pSprite[ii].spriteName = "EquipIcon" + DataManager.Instance().GetGradeIconIndex(pEquipData.iRare);
								else
									pSprite[ii].spriteName = "EquipIcon1";
							}
							else if(pInfo.iItemGroup == 2) //소모품 카드
							{
								var pEtcData = pInfo as ItemEtcData;
								if(pEtcData != null)
								{
									if(pEtcData.iRare == 0) 
										pSprite[ii].spriteName = "SourceIcon1";
									else
										pSprite[ii].spriteName = "SourceIcon" + DataManager.Instance().GetGradeIconIndex(pEtcData.iRare);
								}
								else
									pSprite[ii].spriteName = "SourceIcon1";
							}
							else if(pInfo.iItemGroup == 1) //캐릭터 카드
							{
								pSprite[ii].spriteName = "HeroIcon" + m_pItemInfo[i].iGrade[k];
							}
						}

						if( pSprite[ii].name == "RareImg" )
						{
							// A stored rarity of 0 is treated as 1 before it is mapped to a star
							// count for this character.
							int iRare = m_pItemInfo[i].iRare[k];

							if (iRare == 0)
								iRare = 1;

							int iStar = DataManager.Instance().GetCharRare(m_pItemInfo[i].pItemBase[k].iID , iRare);
							pSprite[ii].spriteName = "StarSmall" + iStar;
							pSprite[ii].MakePixelPerfect();
							pSprite[ii].gameObject.SetActive(true);
						}
					}

						pButton = m_Panels[i].pButtons[k].gameObject.GetComponentsInChildren<UIButton>(true);
						for ( int ii = 0; ii < pButton.Length; ++ii )
						{
							if( pButton[ii].name == "TogetherButton" )
							{
								// While the map start screen is ready or has succeeded, the button
								// loop ends at once and the button keeps its previous state.
								var mapStart = UIManager.Instance().GetUI("MapStartUI") as MapStartUI;

								if(mapStart != null)
								{
									if (mapStart.m_bReadyStage || mapStart.m_bStageSuccess)
										break;
								}

								// Otherwise the button is enabled only while the friend's help
								// flag is nonzero.
								if(m_pItemInfo[i].pFriendInfo.m_HelpFlag != 0)
								{		
									pUI.SetEnabled(pButton[ii], true);
								}
								else
								{
									pUI.SetEnabled(pButton[ii], false);
								}
							}
						}

						// Each icon is applied once per load and moved up 4 units; until its
						// texture loads, the icon stays hidden and is retried on the next call.
						if( m_Panels[i].bIconLoad[k] == false && 
							m_pItemInfo[i].sIconPath[k] != null )
						{
							string sIconPath = m_pItemInfo[i].sIconPath[k];

							pUITex = UIManager.Instance().GetUITex(sIconPath);
							if( (pUITex != null) && pUITex.IsLoad() ) 
							{
								m_Panels[i].bIconLoad[k] = true;
								m_Panels[i].pIconTexture[k].m_OriginColor = Color.white;
								m_Panels[i].pIconTexture[k].SetCustomTexture(pUITex);																
								m_Panels[i].pIconTexture[k].gameObject.transform.localPosition = new Vector3(0, 4, 0);
							}
							else
							{
								if(m_Panels[i].pIconTexture[k] != null)
									m_Panels[i].pIconTexture[k].gameObject.SetActive(false);		// 숨김
							}
						}
					
					// 로딩 후 처음엔 보이드록 합니다.
					if( m_Panels[i].pIconTexture[k] != null && 
						m_Panels[i].pIconTexture[k].gameObject.activeSelf == false )
					{
						if( m_Panels[i].bIconLoad[k] == true )
						{
							m_Panels[i].pIconTexture[k].Update();
						}
					}

				}         
			}
			else // 반대 범위면 숨김
			{
				if( false == bAll && m_Panels[i].pHideObj.gameObject.activeSelf )
				{
					m_Panels[i].pHideObj.gameObject.SetActive(false);

					for ( int k = 0; k < m_iIconCnt; ++k )
					{
						if(m_Panels[i].pIconTexture[k] != null)
							m_Panels[i].pIconTexture[k].gameObject.SetActive(false);	// 숨김

						// Clearing bIconLoad makes the icon be reapplied and repositioned when the
						// row scrolls back.
						m_Panels[i].bIconLoad[k]	= false;	// 텍스쳐 로드 할 수 있도록
					}
				}
			}
		}
		// True means every row object existed during this pass.
		return true;
	}
}
