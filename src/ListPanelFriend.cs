/*
 * Drives a scrolling friend list built on DragPanel, laying entries out in rows of m_iIconCnt
 * slots. A caller first calls ResetUICount to size the rows and reset the per-row data. It then
 * fills each row with SetInfo for the friend and its state, fills slots with SetIcon, and
 * afterwards calls Update repeatedly. Update builds row objects lazily, one at a time, shows rows
 * inside a vertical window and hides those outside it. On each pass it writes labels, the leader
 * card texture, the gift button state and the slot icon from the stored row data, and it reapplies
 * icons after a row scrolls back.
 */
using UnityEngine;
using System.Collections.Generic;

// 캐릭터 리스트를 표시하는 패널 클래스
public class ListPanelFriend : DragPanel
{
	protected int m_iType;			// 리스트 타입
	protected int m_iRow;			// 리스트 행수
	protected int m_iNumber;		// 전체 개수
	protected int m_iSelectSlot;	// 체크표시

	/// <summary>
	/// One entry per row, rebuilt by ResetUICount; each array inside an entry is indexed by column,
	/// below m_iIconCnt.
	/// </summary>
	protected List<FriendItemInfo> m_pItemInfo = new List<FriendItemInfo>();

	// 리스트에 표시하는 갯수를 설정하는 함수
	public void ResetUICount(int iNumber, bool bCreateUIForce = true)
	{
		m_iNumber = iNumber;
		// Rows are the item count divided by icons per row, rounded up: 7 items with 3 per row
		// give 7/3 = 2, plus 1 for the remainder, so 3 rows; 0 items give 0 rows.
		m_iRow = m_iNumber / m_iIconCnt;
		if ( 0 < m_iNumber % m_iIconCnt )
			++m_iRow;

		// The base panel is sized by row count, not item count, and the row data below is rebuilt
		// to match that same count.
		base.ResetUICount(m_iRow, bCreateUIForce);

		// Clearing drops all earlier SetInfo and SetIcon data, so both must be called again after
		// every reset.
		m_pItemInfo.Clear();

		for ( int i = 0; i < m_iRow; ++i )
		{
			FriendItemInfo pInfo = new FriendItemInfo();
			m_pItemInfo.Add(pInfo);
			// Each array holds one entry per column, so SetIcon's iCol must stay below m_iIconCnt.
			pInfo.pItemBase	= new ItemBase[m_iIconCnt];
			pInfo.sIconPath = new string[m_iIconCnt];
			pInfo.sName		= new string[m_iIconCnt];
			pInfo.iLevel	= new int[m_iIconCnt];
			pInfo.iGrade	= new int[m_iIconCnt];
			pInfo.iRare		= new int[m_iIconCnt];
			pInfo.iGrade	= new int[m_iIconCnt];
			pInfo.iNumber	= new int[m_iIconCnt];
		}
	}

	/// <summary>
	/// Stores the friend and its state for a whole row; Update dereferences this friend for every
	/// visible slot of the row, so each shown row needs this call first.
	/// </summary>
	public void SetInfo(int iRow, EFriendState iFriendState ,JCFriend pFriend)
	{
		m_pItemInfo[iRow].iFriendState = iFriendState;
		m_pItemInfo[iRow].pFriendInfo = pFriend;
	}

	//리스트에 아이템을 설정한다.
	// iItemID = 아이템 INDEX
	public void SetIcon(int iRow, int iCol, int iItemID, int iLevel, int iRare, int iGrade, int iNumber)
	{       
		// An unknown ID is logged and the method returns, leaving whatever the slot held before.
		ItemBase pInfo = DataManager.Instance().GetItemData(iItemID);
		if ( null == pInfo)
		{
			DataManager.Log("ItemListPanel.SetItem() : " + iItemID);
			return;
		}

		// The branches below test these casts in this order, so the first non-null one decides how
		// the slot is filled.
		var pUpgradeData = pInfo as ItemUpgradeRequirementData;
		var pEquipData = pInfo as ItemEquipData;
		var pCharData = pInfo as CharacterData;
		var pEtcData = pInfo as ItemEtcData;

		// Data of any other type is logged and rejected before anything is written to the slot.
		if ( pUpgradeData == null && pEquipData == null && pCharData == null && pEtcData == null )
		{
			DataManager.Log("ItemListPanel.SetItem() : " + iItemID);
			return;
		}

		m_pItemInfo[iRow].pItemBase[iCol]	= pInfo;
		m_pItemInfo[iRow].sName[iCol]		= pInfo.GetItemColorName();
		m_pItemInfo[iRow].iNumber[iCol]		= iNumber;


		if ( pUpgradeData != null )
		{
			m_pItemInfo[iRow].sIconPath[iCol]   = pInfo.GetIconFileName(false, true, 1);
			m_pItemInfo[iRow].iRare[iCol]		= iRare;
		}
		else if ( pCharData != null )
		{
			// The second icon flag depends on the count: below 999 it is true, from 999 up it is
			// false.
			if(iNumber < 999)
				m_pItemInfo[iRow].sIconPath[iCol] = pInfo.GetIconFileName(false, true, 1);
			else
				m_pItemInfo[iRow].sIconPath[iCol] = pInfo.GetIconFileName(false, false, 1);
			
			// A rarity of 0 means no override, so the character's starting rarity is used instead.
			if (iRare == 0)
				m_pItemInfo[iRow].iRare[iCol] = pCharData.iStartRare;
			else
				m_pItemInfo[iRow].iRare[iCol] = iRare;
			m_pItemInfo[iRow].iGrade[iCol]   = iGrade;
		}
		else if( pEquipData != null )
		{
			m_pItemInfo[iRow].sIconPath[iCol]= pInfo.GetIconFileName(false, true, 1);
			m_pItemInfo[iRow].iLevel[iCol]	= iLevel;
			// Here only a negative rarity falls back to the item's own rarity; an explicit 0 is
			// kept, unlike the character branch.
			if( 0 <= iRare)
				m_pItemInfo[iRow].iRare[iCol]= iRare;
			else
				m_pItemInfo[iRow].iRare[iCol]= pEquipData.iRare;
			m_pItemInfo[iRow].iGrade[iCol]   = iGrade;
		}
		else if( pEtcData != null )
		{
			// Other items store only the icon path; level, rarity and grade keep whatever the row
			// already held.
			m_pItemInfo[iRow].sIconPath[iCol]= pInfo.GetIconFileName(false, true, 1);
		}
	}

	//Tip에 가져올 아이템 Col Count 
	public int GetCol()
	{
		// Returns the slots per row, letting callers turn a flat index into a row and a column.
		return m_iIconCnt;
	}

	public void SetSelectSlot(int iSelectSlot)
	{
		m_iSelectSlot	= iSelectSlot;
	}

	public GameObject GetItemObject(int iRow, int iCol)
	{
		// Returns null while the row's button array is unset.
		if (m_Panels[iRow].pButtons == null)
			return null;

		return m_Panels[iRow].pButtons[iCol].gameObject;
	}

	// 패널 업데이트.
	public void Update(UIBase pUI, bool bAll = false)
	{
		float fPosY = 0;
		UITextureInfo pUITex = null;

		// 튜토리얼 중일 때 드래그 제어
		if( TutorialManager.IsVisible() )
		{
			// While a tutorial is shown, the drag amount is reset to zero on every call, which
			// holds the list in place.
			m_pOwnerDraggable.SetDragAmount(0, 0, false);	
		}

		FriendUI pFriendUI = (FriendUI)pUI;
		for ( int i = 0; i < m_Panels.Count; ++i )
		{
			// A missing row object is built only if it is the first row or the row above is
			// currently shown, and then the pass stops, so each call builds at most one row.
			if ( null == m_Panels[i].pPanelRootObj )
			{
				if ( 0 == i || m_Panels[i-1].pHideObj.gameObject.activeSelf )
				{
					SettingPanelInfo(m_Panels[i], i+1);
					Reposition(false);
				}
				break;
			}

			fPosY	=  GetUIPosY(m_Panels[i].pPanelRootObj.gameObject);

			if ( m_Panels[i].pHideObj == null )
				continue;

			// A row counts as visible when its Y lies strictly between -170 and 720, or always
			// when bAll is set; for example Y = -100 is shown and Y = -200 is not.
			if ( bAll || (0.0f < fPosY + 170.0f && fPosY < 720.0f)  )
			{
				if( false == m_Panels[i].pHideObj.gameObject.activeSelf )
				{
					m_Panels[i].pHideObj.gameObject.SetActive(true);
					m_Panels[i].bBeforeActive = true;
				}

				for ( int k = 0; k < m_iIconCnt; ++k )
				{
					// Flat item index: with 7 items and 3 per row, row 2 column 1 gives 2*3+1 = 7,
					// which is past the last index 6, so that button is hidden.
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

					int iNumber = m_pItemInfo[i].iNumber[k];

					m_Panels[i].pButtons[k].gameObject.SetActive(true);

					pLabel  = m_Panels[i].pButtons[k].gameObject.GetComponentsInChildren<UILabel>(true);
					for ( int ii = 0; ii < pLabel.Length; ++ii )
					{

						// Name and last-login labels are filled only for accepted, completed and
						// recommended friends; in other states they keep their old text.
						switch(m_pItemInfo[i].iFriendState)
						{
						case EFriendState.EFriendState_Accept:
						case EFriendState.EFriendState_Complete:
						case EFriendState.EFriendState_Recommend:
						{
							if( pLabel[ii].name == "UserLabel" )
							{
								pLabel[ii].text	= string.Format("{0}", m_pItemInfo[i].pFriendInfo.m_FriendNickName);
							}
							else if( pLabel[ii].name == "AccessTimeLabel" )
							{
								pLabel[ii].text = string.Empty;
								string sText = DataManager.Instance().GetGameText("GuildUI_TimeConnect");
								if(sText != null)
									pLabel[ii].text = string.Format(sText, DataManager.Instance().GetLastLoingTime(-DataManager.Instance().GetRemainTime(m_pItemInfo[i].pFriendInfo.m_LoginTime)));
							}
						}
						break;
						}
					}

					pTexture  = m_Panels[i].pButtons[k].gameObject.GetComponentsInChildren<UITexture>(true);
					for ( int ii = 0; ii < pTexture.Length; ++ii )
					{
						if( pTexture[ii].name == "ItemCard" )
						{
							ItemBase pInfo = null;
							// The card shows the friend's leader character, looked up by its
							// template ID; while its texture is not loaded the card is made
							// transparent and retried on the next call.
							pInfo = DataManager.Instance().GetItemData(m_pItemInfo[i].pFriendInfo.m_LeaderSlot.m_TID);

							if (pInfo != null )
							{
								UITextureInfo IconTex = UIManager.Instance().GetUITex(pInfo.GetIconFileName(false, false, 1));
								if( (IconTex != null) && IconTex.IsLoad() ) 
								{
									pTexture[ii].m_OriginColor = Color.white;
									pTexture[ii].SetCustomTexture(IconTex);
								}
								else
								{
									pTexture[ii].m_OriginColor = Color.clear;
								}
							}
						}
					}

					pButton = m_Panels[i].pButtons[k].gameObject.GetComponentsInChildren<UIButton>(true);
					for ( int ii = 0; ii < pButton.Length; ++ii )
					{
						var friendState = m_pItemInfo[i].iFriendState;

						// Only completed friends have their gift button updated; in every other
						// state the buttons are left untouched.
						if (friendState == EFriendState.EFriendState_Complete)
						{
							if( pButton[ii].name == "GiftButton" )
							{
								var friend = m_pItemInfo[i].pFriendInfo;

								if( null == friend)
									continue;

								// A nonzero give flag means a gift can be sent now; otherwise the
								// button is disabled and its label shows the time left until the
								// content reset.
								if( friend.m_GiveFlag != 0 )
								{
									pButton[ii].EnableButton(true);
								}
								else
								{
									pButton[ii].EnableButton(false);
								}

								UILabel[] pTimeLabel  = pButton[ii].gameObject.GetComponentsInChildren<UILabel>(true);

								for ( int j = 0; j < pTimeLabel.Length; ++j )
								{
									if( pTimeLabel[j].name == "Label" )
									{
										if( friend.m_GiveFlag != 0 )
										{
											// Missing game text falls back to a built-in string,
											// which this branch and the time branches below all
											// do.
											string tdata = DataManager.Instance().GetGameText("ListPanelFriend_Gift");

											if(string.IsNullOrEmpty(tdata))
												tdata = "선물";

											pUI.SetEnabled(pButton[ii], true);
											pTimeLabel[j].text = tdata;
										}
										else
										{
											pUI.SetEnabled(pButton[ii], false);
											
											long lRestTime = DataManager.Instance().GetRemainTime(JCNetworkManager.Instance.m_ContentResetTime);

											// From 3600 seconds up, hours are shown by integer
											// division, so 7300 gives 2; below that, minutes are
											// shown, so 150 gives 2, and anything under 60 shows
											// 1.
											if(lRestTime >= 3600)
											{
												string tdata = DataManager.Instance().GetGameText("ListPanelFriend_Hour");

												if(string.IsNullOrEmpty(tdata))
													tdata = "{0}시간";

												pTimeLabel[j].text	= string.Format(tdata, lRestTime/3600);
											}
											else
											{
												string tdata = DataManager.Instance().GetGameText("ListPanelFriend_Min");

												if(string.IsNullOrEmpty(tdata))
													tdata = "{0}분";

												if( lRestTime >= 60)
												{
													pTimeLabel[j].text	= string.Format(tdata, lRestTime/60);
												}
												else
												{
													pTimeLabel[j].text	= string.Format(tdata, 1);
												}
											}

										}
										// Only the first child label named Label is set.
										break;
									}
								}
							}
							continue;
						}

					}

					// Each icon is applied once per load, guarded by bIconLoad; while its texture
					// is still loading, the icon stays hidden and is retried on the next call.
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

					// Clearing bIconLoad makes each icon be reapplied when the row scrolls back
					// into view.
					for ( int k = 0; k < m_iIconCnt; ++k )
					{
						if(m_Panels[i].pIconTexture[k] != null)
							m_Panels[i].pIconTexture[k].gameObject.SetActive(false);	// 숨김

						m_Panels[i].bIconLoad[k]	= false;	// 텍스쳐 로드 할 수 있도록
					}
				}
			}
		}
	}
}
