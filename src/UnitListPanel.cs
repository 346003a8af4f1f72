/*
 * Builds and drives a scrolling grid of hero cards. SortItems fills and orders m_MyUnitSort with
 * the player's characters, plus every playable unheld character unless only held units are shown.
 * Refresh turns the counts into lines of m_iRowCount cards. Update runs each frame to create lines
 * lazily, fill the visible ones and unload icons of lines scrolled away. When unheld units are
 * listed, a divider line at m_iDivisionLine separates the first m_iHaveUnitCount entries from the
 * rest, and GetNowUnitCount and SetItemLine both step over it when mapping a line and column to a
 * list index. Create must run first; Refresh clears per-line flags so the next Update repaints
 * every card.
 */
using System;

public class UnitListPanel
{
	/// <summary>
	/// When set, SortItems leaves out every unit already placed in m_ePlaySlotType.
	/// </summary>
	protected bool m_bEquipUnitExcept = false;
	/// <summary>
	/// When set, SortItems leaves out the leader: the first pass tests leader slot membership, the
	/// second compares m_TID with GetLeaderIndex.
	/// </summary>
	protected bool m_bCaptinUnitExcept = false;
	/// <summary>
	/// When set, only held units with m_Rare above 0 are listed, and neither a divider line nor the
	/// card sub-slot textures are used.
	/// </summary>
	protected bool m_bHaveUnitShow = false;
	
	protected int[] m_iUnitTID;
	protected Int64[] m_iServerUID;
	/// <summary>
	/// Filled by Create and read by IsExceptUnit; while it is null nothing is excluded.
	/// </summary>
	protected Int64[] m_iExceptUnitIDs;

	protected Int64 m_iSelectID;
	protected int m_iRowCount = 4;
	
	protected EPlaySlotType			m_ePlaySlotType;
	protected int					m_iSlotCount;
	/// <summary>
	/// Job filter for IsAddPossible, compared with CharacterData.iJobType; -1 turns the filter off.
	/// </summary>
	protected int					m_iCheckSubJob = -1;
	
	/// <summary>
	/// Number of leading entries laid out as the first block: held units plus unheld ones SortItems
	/// counts, meaning summon-enabled ones or, in ban mode, all of them.
	/// </summary>
	public int m_iHaveUnitCount;
	/// <summary>
	/// Entries after the first block; SortItems only recomputes this when m_bHaveUnitShow is false.
	/// </summary>
	public int m_iNoneHaveUnitCount;
	/// <summary>
	/// Lines needed for the first block, the ceiling of m_iHaveUnitCount / m_iRowCount, or of the
	/// whole list in show-held or ban mode.
	/// </summary>
	protected int m_iLineCount;
	/// <summary>
	/// Lines for the remaining entries plus one for the divider, or 0 when there are none.
	/// </summary>
	protected int m_iNoneHaveLineCount;
	/// <summary>
	/// Panel line index of the divider: m_iLineCount when remaining entries exist, otherwise -1.
	/// </summary>
	protected int m_iDivisionLine = -1;

	/// <summary>
	/// Ban mode lays the list out without a divider and, for the world arena slot, shows the
	/// "except" overlay on banned characters. Create resets it, so SettingBanUnit has to follow
	/// Create.
	/// </summary>
	protected bool m_bBanUnit = false;

	public DragPanel m_pMyHeroPanel = new DragPanel();
	/// <summary>
	/// Sorted entries backing every card; a line and column reach an index here through
	/// GetNowUnitCount.
	/// </summary>
	protected System.Collections.Generic.List<UnitSortInfo> m_MyUnitSort = new System.Collections.Generic.List<UnitSortInfo>();

	/// <summary>
	/// Set by Refresh from its bReposition argument and consumed by the next Update, which
	/// repositions the panel and reapplies SetItemLine on all created lines.
	/// </summary>
	protected bool m_bReposition = false;
	private float fRefreshTime = 0.0f;
	/// <summary>
	/// Only the UIBase overload of Create assigns this; the ExpGauge branch of SetUIInfo and
	/// GetCharButton call through it.
	/// </summary>
	protected UIBase m_pUI = null;
	
	/// <summary>
	/// Collapsed view: when true, lines after the divider stay hidden and Refresh sizes the panel
	/// to the first-block lines plus the divider only.
	/// </summary>
	private bool m_bHeroUiHaveUnitShow;
	
	/// <summary>
	/// Keeps pUI for later position and gauge calls, then builds the panel under its parent object.
	/// </summary>
	public void Create(UIBase pUI, bool bEquipUnitExcept, bool bCaptinUnitExcept, bool bHaveUnitShow, int iCheckSubJob, Int64[] iExceptUnitIDs, int iRowCount = 4, EPlaySlotType eSlot = EPlaySlotType.EPlaySlotType_Stage)
	{
		m_pUI = pUI;
		Create(pUI.GetParentUI(), bEquipUnitExcept, bCaptinUnitExcept, bHaveUnitShow, iCheckSubJob, iExceptUnitIDs, iRowCount, eSlot);
	}

	/// <summary>
	/// The new value is used by the next SortItems, Refresh, SetItemLine and SetUIInfo.
	/// </summary>
	public void SettingBanUnit(bool bBanUnit)
	{
		m_bBanUnit = bBanUnit;
	}

	/// <summary>
	/// Stores the filters, builds m_iRowCount buttons named ItemButton1 onward, adds six sub-slot
	/// textures and sprites unless only held units are shown, and ends with Refresh(true, ...) so
	/// the list is sorted and m_bReposition is set for the first Update.
	/// </summary>
	public void Create(UnityEngine.GameObject pParent, bool bEquipUnitExcept, bool bCaptinUnitExcept, bool bHaveUnitShow, int iCheckSubJob, Int64[] iExceptUnitIDs, int iRowCount = 4, EPlaySlotType eSlot = EPlaySlotType.EPlaySlotType_Stage)
	{
		m_iCheckSubJob = iCheckSubJob;
		
		m_bEquipUnitExcept = bEquipUnitExcept;
		m_bCaptinUnitExcept = bCaptinUnitExcept;
		m_bHaveUnitShow = bHaveUnitShow;
		m_ePlaySlotType = eSlot;
		m_iSlotCount = JCNetworkManager.Instance.GetSlotCount(m_ePlaySlotType);
		m_bBanUnit = false;

		// Exception Unit
		int i = 0;
		// Elements are copied into a new array; a null argument leaves any earlier list in place.
		if (iExceptUnitIDs != null)
		{
			m_iExceptUnitIDs = new Int64[iExceptUnitIDs.Length];
			for (i = 0; i < iExceptUnitIDs.Length; i++)
			{
				m_iExceptUnitIDs[i] = iExceptUnitIDs[i];
			}
		}
		
		m_iRowCount = iRowCount;
		
		int iPrevCount = m_MyUnitSort.Count;
		
		m_pMyHeroPanel.Create(pParent);
		m_pMyHeroPanel.SettingIconCnt(m_iRowCount, "ItemCard");
		m_pMyHeroPanel.SettingButtonCnt(m_iRowCount);

		for (i = 0; i < m_iRowCount; i++)
		{
			m_pMyHeroPanel.SettingButtonInfo(i, "ItemButton"+(i+1));
		}

		// Six names, matching the six sub-slots Update fills on each card.
		string[] sTexture = new string[]{"SlotTexture1", "SlotTexture2", "SlotTexture3", "SlotTexture4", "SlotTexture5", "SlotTexture6"};
		string[] sSprite = new string[]{"SlotSprite1", "SlotSprite2", "SlotSprite3", "SlotSprite4", "SlotSprite5", "SlotSprite6"};

		if (!bHaveUnitShow)
		{
			m_pMyHeroPanel.SettingSubTexture(sTexture);
			m_pMyHeroPanel.SettingSubSprite(sSprite);
		}
		
		Refresh(true, iCheckSubJob);
	}

	/// <summary>
	/// Per-frame pass over the panel lines; always returns true.
	/// </summary>
	public bool Update()
	{
		int iCount = 0;
		int i = 0;
		float fNowPosY = 0.0f;

		int iList = m_pMyHeroPanel.GetPanelCount();
		PanelItemInfo pTempInfo = null;
		
		string strName;
		UITextureInfo pData = null;

		int iUnitData = 0;

		bool bIconRefresh = false;
		bool bSettingUIUpdate = false;

		for (int index = 0; index < iList; index++)
		{
			if (bSettingUIUpdate)
			{
				break;
			}

			pTempInfo = m_pMyHeroPanel.GetPanel(index);
			if (pTempInfo == null)
				continue;

			// Lines are created lazily, and only if this is the first line or the one above is
			// active on screen. bSettingUIUpdate ends the loop once the new line has been handled,
			// so at most one line is built per call. A hidden line above ends the pass.
			if (pTempInfo.pPanelRootObj == null)
			{
				if (index == 0 || m_pMyHeroPanel.GetPanel(index - 1).pHideObj.gameObject.activeSelf)
				{
					m_pMyHeroPanel.SettingPanelInfo(pTempInfo, index + 1);
					SetItemLine(pTempInfo, index);

					bIconRefresh = true;
					bSettingUIUpdate = true;
				}
				else 
				{
					break;
				}
			}

			// A line counts as on screen while its y plus 170 is above 0 and y is below the screen
			// height, 720 or 960 on iPad. For example, y = -100 is visible (70 > 0) and y = -200
			// is not (-30).
			fNowPosY = m_pMyHeroPanel.GetUIPosY(pTempInfo.pPanelRootObj.gameObject, 2);
			if(pTempInfo.pHideObj == null)
				continue;
			
			float uiheight = 720.0f;
			if(UIManager.Instance().IsiPad())
			{
				uiheight = 960.0f;
			}
			// Visible
			if (0.0f < fNowPosY+170.0f && fNowPosY < uiheight)
			{			
				if(!pTempInfo.pHideObj.gameObject.activeSelf)
				{
					pTempInfo.pHideObj.gameObject.SetActive(true);
					// Showing the divider again triggers a reposition at the end of the pass.
					if (m_iDivisionLine == index)
					{
						bIconRefresh = true;
					}
				}

				// In the collapsed view the lines after the divider are kept hidden.
				if (m_bHeroUiHaveUnitShow && m_iDivisionLine >= 0 && index > m_iDivisionLine)
				{
					pTempInfo.pHideObj.gameObject.SetActive(false);
				}
				else
				{
					int iIndex = index;
					for (iCount = 0; iCount < m_iRowCount; iCount++)
					{
						// Indices past the end of the list, such as padding columns on a last
						// line, are skipped.
						iUnitData = GetNowUnitCount(iIndex , iCount);
						if (m_MyUnitSort.Count <= iUnitData) continue;
						
						// Card contents are written once per line; later frames skip this until
						// Refresh clears bSettingUI.
						if (pTempInfo.bSettingUI == false)
						{
							bool bExplore = false,bGuild1 = false,bGuild2=false, bMazeHelper = false;
							bool bEquip = false;

							// Only held units get status flags; an unheld card reaches SetUIInfo
							// with every flag false.
							if (m_MyUnitSort[iUnitData].pServerData != null)
							{
								// Explore slots: a unit is flagged exploring if it sits in another
								// ship's slot whose m_ShipState is 2 to 5. bEquip is only tested
								// when the unit is not exploring, and bMazeHelper only when it is
								// not equipped.
								if (m_ePlaySlotType == EPlaySlotType.EPlaySlotType_Explore1 ||
								    m_ePlaySlotType == EPlaySlotType.EPlaySlotType_Explore2 ||
								    m_ePlaySlotType == EPlaySlotType.EPlaySlotType_Explore3 ||
								    m_ePlaySlotType == EPlaySlotType.EPlaySlotType_Explore4 ||
								    m_ePlaySlotType == EPlaySlotType.EPlaySlotType_Explore5)
								{
									if (JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc == null)
									{
										// Skips SetUIInfo and the icons for this column;
										// bSettingUI still becomes true below, so only the icons
										// are retried on later frames.
										continue;
									}

									for( int jj=0 ; jj<JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc.Length ; jj++)
									{
										if( JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[jj] == null )
										{
											continue;
										}
										
										// The ship that owns the current slot is ignored.
										if( (int)m_ePlaySlotType == JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[jj].m_PlaySlotType )
										{
											continue;
										}
										
										if( JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[jj].m_ShipState == 2 ||
										   JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[jj].m_ShipState == 3 ||
										   JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[jj].m_ShipState == 4 ||
										   JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[jj].m_ShipState == 5 )
										{
											if(m_MyUnitSort[iUnitData].pServerData.IsSlotUnit((EPlaySlotType)JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[jj].m_PlaySlotType))
											{
												bExplore = true;
												break;
											}
										}
									}
									
									if (bExplore == false)
									{
										bEquip = m_MyUnitSort[iUnitData].pServerData.IsSlotUnit(m_ePlaySlotType);
									}

									if (bEquip == false)
									{
										bMazeHelper = m_MyUnitSort[iUnitData].pServerData.IsSlotUnit(EPlaySlotType.EPlaySlotType_GuildMazeHelper);
									}
								}
								else if (m_ePlaySlotType == EPlaySlotType.EPlaySlotType_GuildWar1)
								{
									bGuild2 = m_MyUnitSort[iUnitData].pServerData.IsSlotUnit(EPlaySlotType.EPlaySlotType_GuildWar2);
									if (bGuild2 == false)
									{
										bEquip = m_MyUnitSort[iUnitData].pServerData.IsSlotUnit(m_ePlaySlotType);
									}
								}
								else if (m_ePlaySlotType == EPlaySlotType.EPlaySlotType_GuildWar2)
								{
									bGuild1 = m_MyUnitSort[iUnitData].pServerData.IsSlotUnit(EPlaySlotType.EPlaySlotType_GuildWar1);
									if (bGuild1 == false)
									{
										bEquip = m_MyUnitSort[iUnitData].pServerData.IsSlotUnit(m_ePlaySlotType);
									}
								}
								else if (m_ePlaySlotType == EPlaySlotType.EPlaySlotType_GuildMazeHelper ||m_ePlaySlotType == EPlaySlotType.EPlaySlotType_GuildMaze)
								{
									for( int jj=0 ; JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc != null && jj<JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc.Length ; jj++)
									{
										if( JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[jj] == null )
										{
											continue;
										}
										
										if( JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[jj].m_ShipState == 2 ||
										   JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[jj].m_ShipState == 3 ||
										   JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[jj].m_ShipState == 4 ||
										   JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[jj].m_ShipState == 5 )
										{
											if(m_MyUnitSort[iUnitData].pServerData.IsSlotUnit((EPlaySlotType)JCNetworkManager.Instance.m_pExploreMyData.m_ExploreShipDesc[jj].m_PlaySlotType))
											{
												bExplore = true;
												break;
											}
										}
									}
									
									if (m_ePlaySlotType == EPlaySlotType.EPlaySlotType_GuildMaze)
									{
										bMazeHelper = m_MyUnitSort[iUnitData].pServerData.IsSlotUnit(EPlaySlotType.EPlaySlotType_GuildMazeHelper);
									}

									if (bGuild2 == false && bGuild1 == false)
									{
										if (bExplore == false)
										{
											if (bMazeHelper == false)
											{
												bEquip = m_MyUnitSort[iUnitData].pServerData.IsSlotUnit(m_ePlaySlotType);
											}
										}
									}
								}
								else
								{
									bEquip = m_MyUnitSort[iUnitData].pServerData.IsSlotUnit(m_ePlaySlotType);
								}
							}
							SetUIInfo(m_MyUnitSort[iUnitData].pServerData, bEquip, bExplore, bGuild1, bGuild2, bMazeHelper, pTempInfo.pButtons[iCount].gameObject, m_MyUnitSort[iUnitData].pClientData);
						}
						
						// Icon loads are polled: until the texture reports IsLoad, bIconLoad stays
						// false and the next Update tries again.
						if (pTempInfo.bIconLoad[iCount] == false && pTempInfo.iIconID[iCount] > 0)
						{
							int iType = 1;
							
							strName = m_MyUnitSort[iUnitData].pClientData.GetIconFileName(false, false, iType);
							pData = UIManager.Instance().GetUITex(strName);
							if (pData != null && pData.IsLoad())
							{
								pTempInfo.bIconLoad[iCount] = true;

								pTempInfo.pIconTexture[iCount].SetCustomTexture(pData);

								// Unheld units that cannot be summoned get the grayscale shader;
								// all others get the colored one.
								if (m_MyUnitSort[iUnitData].pServerData == null && m_MyUnitSort[iUnitData].bSummonEnable == false)
								{
									UnityEngine.Shader pShader = UnityEngine.Shader.Find("Unlit/Transparent GrayScale");
									if (pShader != null)
										pTempInfo.pIconTexture[iCount].shader = pShader;
								}
								else 
								{
									UnityEngine.Shader pShader = UnityEngine.Shader.Find("Unlit/Transparent Colored");
									if (pShader != null)
										pTempInfo.pIconTexture[iCount].shader = pShader;
								}
							}
							else if (pData == null)
							{
								DataManager.Log("Icon Load Faile = " + strName);
							}
							else
							{
								// The texture exists but is not loaded yet, so the icon is hidden
								// until a later frame.
								pTempInfo.pIconTexture[iCount].gameObject.SetActive(false);
							}
							
							if (pTempInfo.pIconTexture[iCount].gameObject.activeSelf == false && pTempInfo.bIconLoad[iCount])
							{
								pTempInfo.pIconTexture[iCount].Update();
							}
						}
						
						// Sub-slots are filled only for held cards and only when Create added sub
						// textures.
						if (m_pMyHeroPanel.GetSubTexCount() > 0 && pTempInfo.iIconID[iCount] > 0 && m_MyUnitSort[iUnitData].pServerData != null)
						{
							UpgradeCharacterRequirement pData2 = DataManager.Instance().GetCharacterGradeRequirement(m_MyUnitSort[iUnitData].pClientData.iSubJobType);
							// Six sub-slots per card. Their items come from row m_Grade-1 of the
							// grade requirement's m_iItems, so grades outside 1..21 are skipped.
							for (i = 0; i < 6; i++)
							{
								if (pTempInfo.bSubIconLoad[iCount,i] == false  && pTempInfo.iIconID[iCount] > 0)
								{
									if (m_MyUnitSort[iUnitData].pServerData.m_Grade < 1 || m_MyUnitSort[iUnitData].pServerData.m_Grade > 21) continue;
									
									ItemUpgradeRequirementData pIData = DataManager.Instance().GetItemUpgradeRequirementData(pData2.m_iItems[m_MyUnitSort[iUnitData].pServerData.m_Grade-1,i]);
									if (pIData == null) continue;
									
									// When m_Requirement[i] is zero, the first fill sets the slot
									// sprite from the material: Active when it is held or
									// combinable and m_Level reaches m_ReqLevel, Deactive when the
									// level is too low, and Empty when there is none.
									if (m_MyUnitSort[iUnitData].pServerData.m_Requirement[i] == 0)
									{
										if (!pTempInfo.bSettingUI && pTempInfo.pSubIconSprite[iCount,i] != null)
										{
											JCItemMaterial pInfo = null;
											
											pIData = DataManager.Instance().GetItemUpgradeRequirementData(pData2.m_iItems[m_MyUnitSort[iUnitData].pServerData.m_Grade-1,i]);
											if (pIData != null)
											{
												pInfo = JCNetworkManager.Instance.GetItemMaterialInfo(pIData.iID);
												if (pInfo != null || JCNetworkManager.Instance.GetCombineItemCount(pIData.iID) >= 1)
												{
													if (m_MyUnitSort[iUnitData].pServerData.m_Level >= pData2.m_ReqLevel[m_MyUnitSort[iUnitData].pServerData.m_Grade-1 , i])
													{
														pTempInfo.pSubIconSprite[iCount,i].spriteName = "CardSlotAddActive";
													}
													else
													{
														pTempInfo.pSubIconSprite[iCount,i].spriteName = "CardSlotAddDeactive";
													}
												}
												else
												{
													pTempInfo.pSubIconSprite[iCount,i].spriteName = "CardSlotEmpty";
												}
											}
											
											pTempInfo.pSubIconTexture[iCount,i].gameObject.SetActive(false);
										}
									}
									else
									{
										// Otherwise the item's icon is loaded into the sub
										// texture, polling like the main icon, and the frame
										// sprite becomes CardSlotEmpty once it loads.
										UITexture pTexture = pTempInfo.pSubIconTexture[iCount,i];
										
										strName = pIData.GetIconFileName(true, true, 1);
										pData = UIManager.Instance().GetUITex(strName);
										if (pData != null && pTexture != null && pData.IsLoad())
										{
											pTempInfo.bSubIconLoad[iCount, i] = true;
											pTexture.SetCustomTexture(pData);
											
											if (pTempInfo.pSubIconSprite[iCount,i] != null)
											{
												pTempInfo.pSubIconSprite[iCount,i].spriteName = "CardSlotEmpty";
											}
										}
										else if (pData == null)
										{
											DataManager.Log("Icon Load Faile = " + strName);
										}
										else
										{
											if (pTexture == null)
											{
												continue;
											}
										}
									}
								}
								
								if(pTempInfo.pSubIconTexture[iCount,i] != null && !pTempInfo.pSubIconTexture[iCount,i].gameObject.activeSelf && pTempInfo.bSubIconLoad[iCount, i])
								{
									pTempInfo.pSubIconTexture[iCount,i].Update();
								}
							}
						}
					}

					// Marks the line as filled, so later frames only poll icons.
					pTempInfo.bSettingUI = true;
				}
			}
			else if(pTempInfo.pHideObj.gameObject.activeSelf)
			{
				pTempInfo.pHideObj.gameObject.SetActive(false);
				
				for (iCount = 0; iCount < m_iRowCount; iCount++)
				{
					if (pTempInfo.pIconTexture[iCount] != null)
					{
						pTempInfo.pIconTexture[iCount].gameObject.SetActive(false);
					}

					pTempInfo.bIconLoad[iCount] = false;

					if (m_pMyHeroPanel.GetSubTexCount() > 0)
					{
						for (i = 0; i < m_pMyHeroPanel.GetSubTexCount(); i++)
						{
							if (pTempInfo.pSubIconTexture[iCount,i] != null)
							{
								pTempInfo.pSubIconTexture[iCount,i].gameObject.SetActive(false);
							}
							
							pTempInfo.bSubIconLoad[iCount, i] = false;
						}
					}
				}
			}
		}

		// A newly built line or a re-shown divider needs a layout pass.
		if (bIconRefresh)	
		{
			m_pMyHeroPanel.Reposition(false);
		}

		// Full reposition requested by Refresh; SetItemLine is reapplied afterwards on every
		// created line.
		if(m_bReposition)
		{
			m_pMyHeroPanel.Reposition(true);
			m_pMyHeroPanel.UpdateAll(true);
			
			
			m_bReposition = false;
			
			for (int index = 0; index < iList; index++)
			{
				pTempInfo = m_pMyHeroPanel.GetPanel(index);
				if(pTempInfo.pPanelRootObj != null)
				{
					SetItemLine(pTempInfo, index);
				}
			}
		}
		
		// During the tutorial the drag amount is reset to zero every frame, holding the list in
		// place.
		if (TutorialManager.IsVisible())
		{
			m_pMyHeroPanel.m_pOwnerDraggable.SetDragAmount(0f, 0.0f, false);
		}
		
		return true;
	}

	/// <summary>
	/// Returns the entry under a clicked button, or null when the object is not a card button or
	/// its slot lies past the list end. The returned entry is updated in place with the button
	/// object and its index in iValue.
	/// </summary>
	public UnitSortInfo OnClick(UnityEngine.GameObject gs)
	{
		int iLine = 0, iRow = 0;
		m_pMyHeroPanel.GetButtonByGO(gs, out iLine, out iRow);
		if (iLine != -1)
		{
			int iNowUnitCount = GetNowUnitCount(iLine, iRow);
			if (iNowUnitCount >= m_MyUnitSort.Count) return null;
			
			m_MyUnitSort[iNowUnitCount].pObject = gs;
			m_MyUnitSort[iNowUnitCount].iValue = iNowUnitCount;
			return m_MyUnitSort[iNowUnitCount];
		}
		
		return null;
	}
	
	public int GetNowUnitCount(int iLine, int iRow)
	{
		if (m_iDivisionLine >= 0 && m_iDivisionLine < iLine)
		{
			iLine -= 1;
		}

		if (m_bHaveUnitShow || m_bBanUnit)
		{
			return iLine*m_iRowCount + iRow;
		}
		else
		{
			if( m_iLineCount > iLine )
			{
				return iLine*m_iRowCount + iRow;
			}
			else 
			{
				return m_iHaveUnitCount + (iLine-m_iLineCount)*m_iRowCount + iRow;
			}
		}
	}

	/// <summary>
	/// Only stored; it takes effect at the next Refresh and SetItemLine.
	/// </summary>
	public void SetHaveUnitShow(bool bHaveUnitShow)
	{
		m_bHeroUiHaveUnitShow = bHaveUnitShow;
	}
	
	public void Refresh(bool bReposition, int iCheckSubJob, bool bSort = true)
	{
		if (bReposition) 
		{
			m_pMyHeroPanel.Refresh(true);
		}
		
		m_iCheckSubJob = iCheckSubJob;

		if (bSort)
		{
			SortItems();
		}
		
		int iUnitCount = m_MyUnitSort.Count;
		
		m_iLineCount = 0;
		m_iNoneHaveLineCount = 0;

		// Show-held and ban modes use one block of ceil(count / rows) lines and no divider.
		if (m_bHaveUnitShow || m_bBanUnit)
		{
			m_iLineCount = iUnitCount / m_iRowCount;
			if (iUnitCount%m_iRowCount != 0)
			{
				m_iLineCount+=1;
			}
			
			m_pMyHeroPanel.ResetUICount(m_iLineCount, false);

			m_iDivisionLine = -1;
		}
		else 
		{
			m_iLineCount = m_iHaveUnitCount / m_iRowCount;
			if (m_iHaveUnitCount%m_iRowCount != 0)
			{
				m_iLineCount+=1;
			}

			m_iNoneHaveLineCount = m_iNoneHaveUnitCount / m_iRowCount;
			if (m_iNoneHaveUnitCount%m_iRowCount != 0)
			{
				m_iNoneHaveLineCount+=1;
			}
			// One extra line holds the divider.
			if (m_iNoneHaveLineCount > 0)
			{
				m_iNoneHaveLineCount+=1;
			}
			
			if(m_bHeroUiHaveUnitShow)
			{
				if(m_iNoneHaveLineCount > 0)
				{
					m_pMyHeroPanel.ResetUICount(m_iLineCount + 1, false);
				}
				else
				{
					m_pMyHeroPanel.ResetUICount(m_iLineCount, false);
				}
			}
			else
			{
				m_pMyHeroPanel.ResetUICount(m_iLineCount + m_iNoneHaveLineCount, false);
			}

			if (m_iNoneHaveLineCount > 0)
			{
				m_iDivisionLine = m_iLineCount;
			}
			else
			{
				m_iDivisionLine = -1;
			}
		}
		
		m_bReposition = bReposition;
		
		int i = 0;
		int iCount = m_pMyHeroPanel.GetPanelCount();
		// Clears bSettingUI so the next Update rewrites every card, and reapplies SetItemLine to
		// each created line.
		for (i = 0; i < iCount; i++)
		{
			PanelItemInfo pTempInfo = m_pMyHeroPanel.GetPanel(i);
			if (pTempInfo != null)
			{
				pTempInfo.bSettingUI = false;
			}

			if (pTempInfo.pPanelRootObj != null)
			{
				SetItemLine(pTempInfo, i);
			}
		}
		
	}
	
	/// <summary>
	/// Prepares one created line. The divider strip is shown only on the divider line; then one
	/// button per in-range entry is enabled with its icon ID, and the rest are hidden.
	/// </summary>
	public void SetItemLine(PanelItemInfo pInfo, int iLineCount)
	{
		if (pInfo == null) return;
		
		if (pInfo == null || pInfo.pPanelRootObj == null)
		{
			return;
		}

		int i = 0;

		if (!m_bHaveUnitShow && !m_bBanUnit)
		{
			UnityEngine.Transform[] mTempObj = pInfo.pPanelRootObj.GetComponentsInChildren<UnityEngine.Transform>(true);
			for (int index = 0; index < mTempObj.Length; index++)
			{
				// The first child named Division is the divider strip; its SelSprite shows the
				// DeActive button when collapsed and the Active one when expanded.
				if (mTempObj[index].name == "Division")
				{
					if (m_iDivisionLine == iLineCount)
					{
						mTempObj[index].gameObject.SetActive(true);
						UISprite[] mTempLabels = mTempObj[index].GetComponentsInChildren<UISprite>(true);
						for (i=0;i<mTempLabels.Length; ++i)
						{
							if (mTempLabels[i].name == "SelSprite")
							{
								if(m_bHeroUiHaveUnitShow)
								{
									mTempLabels[i].spriteName = "DeActiveUnSummonedBtn";
								}
								else
								{
									mTempLabels[i].spriteName = "ActiveUnSummonedBtn";
								}
								break;
							}
						}
					}
					else
					{
						mTempObj[index].gameObject.SetActive(false);
					}

					break;
				}
			}
		}
		pInfo.pHideObj.gameObject.SetActive(true);

		int iUnitCount = 0;
		int iLastCount = 0;
		// First-block lines cover indices from rows*line up to m_iHaveUnitCount. Later lines start
		// after that block and run to the list total.
		if (m_iLineCount > iLineCount)
		{
			iUnitCount = m_iHaveUnitCount;
			iLastCount = m_iRowCount * iLineCount;
		}
		else
		{
			iUnitCount = m_iHaveUnitCount + m_iNoneHaveUnitCount;
			iLastCount = m_iHaveUnitCount + (iLineCount-m_iLineCount)*m_iRowCount;
		}

		if (m_iDivisionLine >= 0 && m_iDivisionLine <= iLineCount)
		{
			if (m_iDivisionLine == iLineCount)
			{
				for (i = 0; i < m_iRowCount; i++)
				{
					pInfo.pButtons[i].gameObject.SetActive(false);
				}

				return;
			}
			else
				iLastCount -= m_iRowCount;
		}

		for (i = 0; i < m_iRowCount; i++)
		{
			if (iLastCount < iUnitCount)
			{
				pInfo.pButtons[i].gameObject.SetActive(true);
				if(m_MyUnitSort[iLastCount].pClientData != null) {
					m_pMyHeroPanel.SetIconIndex(iLineCount, m_MyUnitSort[iLastCount].pClientData.iIconID, i);
				}
				
				// Sub-slot load flags are cleared so Update refills them for this unit.
				if (m_pMyHeroPanel.GetSubTexCount() > 0)
				{
					for (int k = 0; k < m_pMyHeroPanel.GetSubTexCount(); k++)
					{
						if (pInfo.pSubIconTexture[i,k] != null)
						{
							pInfo.pSubIconTexture[i,k].gameObject.SetActive(false);
						}
						pInfo.bSubIconLoad[i,k] = false;
					}
				}
			}
			else
			{
				pInfo.pButtons[i].gameObject.SetActive(false);
			}
			iLastCount += 1;
			// The icon texture is hidden here; Update assigns it once the texture loads.
			pInfo.pIconTexture[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Writes one card's labels, sprites and marker objects, found by child name. A null
	/// pServerUnit means an unheld unit, shown with its summon progress. The flags from Update
	/// choose the status badge and the background.
	/// </summary>
	public void SetUIInfo(JCItemCharacter pServerUnit, bool bEquip, bool bExplore, bool bGuild1, bool bGuild2, bool bMazeHelper, UnityEngine.GameObject gs, CharacterData pChDat)
	{
		if (gs == null || pChDat == null) return;
		
		int iOrigin = 0;
		int iDiff = 0;
		
		float fGauge = 0.0f;
		
		// Summon progress for an unheld unit: iOrigin is the first required count for its tier and
		// iDiff the held material count. For example, 12 of 30 gives fGauge 0.4 and "12/30", while
		// 40 of 30 clamps to 1. With no requirement record, iOrigin stays 0 and the gauge stays 0.
		if (pServerUnit == null)
		{
			UpRareCharacterRequirement pInfo = DataManager.Instance().GetCharacterUpRareRequirement(pChDat.iTear);
			if (pInfo != null)
			{
				iOrigin = pInfo.m_ReqCount[0];
			}
			
			JCItemMaterial pData = JCNetworkManager.Instance.GetItemMaterialInfo(pChDat.iID);
			if (pData != null)
			{
				iDiff = pData.m_Count;
			}
			
			if (iOrigin > 0 && iDiff >= iOrigin)
			{
				fGauge = 1.0f;
			}
			else if (iOrigin > 0)
			{
				fGauge = (float)iDiff/(float)iOrigin;
			}
		}
		
		UILabel[] mTempLabels = gs.GetComponentsInChildren<UILabel>(true);
		if (mTempLabels == null) return;
		
		for (int i=0;i<mTempLabels.Length; ++i)
		{
			if (mTempLabels[i].name == "NameLabel")
			{
				mTempLabels[i].text = pChDat.pItemName;
			}
			else if (mTempLabels[i].name == "LevelLabel")
			{
				if (pServerUnit != null)
				{
					mTempLabels[i].gameObject.SetActive(true);
					mTempLabels[i].text = DataManager.Instance().GetGameText("Word_LV") + pServerUnit.m_Level;
				}
				else 
				{
					mTempLabels[i].gameObject.SetActive(false);
				}
			}
			else if (mTempLabels[i].name == "ClassNLabel")
			{
				mTempLabels[i].text = DataManager.Instance().GetJobString(pChDat.iJobType);
			}
			else if (mTempLabels[i].name == "ClassLabel")
			{
				if (pChDat == null)
				{
					mTempLabels[i].text = " ";
				}
				else 
				{
					mTempLabels[i].text = DataManager.Instance().GetJobString(pChDat.iJobType);
				}
			}
			else if (mTempLabels[i].name == "SummonCountLabel")
			{
				if (pServerUnit == null)
				{
					mTempLabels[i].gameObject.SetActive(true);
					mTempLabels[i].text = iDiff + "/"+iOrigin;
				}
				else
				{
					mTempLabels[i].gameObject.SetActive(false);
				}
			}
			else if (mTempLabels[i].name == "LeaderLabel")
			{
				if (pServerUnit != null && JCNetworkManager.Instance.GetLeaderIndex() == pServerUnit.m_TID)
				{
					mTempLabels[i].gameObject.SetActive(true);
				}
				else
				{
					mTempLabels[i].gameObject.SetActive(false);
				}
			}
			else if (mTempLabels[i].name == "ExpCountLabel")
			{
				mTempLabels[i].text = string.Empty;
			}
			
			mTempLabels[i].Update();
		}
		
		UISprite[] mTempTextures = gs.GetComponentsInChildren<UISprite>(true);
		if (mTempTextures == null) return;
		
		for (int i=0;i<mTempTextures.Length; ++i)
		{
			if (mTempTextures[i].name == "CardSprite")
			{
				if (pServerUnit != null)
				{
					mTempTextures[i].spriteName = "CardActive";
				}
				else 
				{
					mTempTextures[i].spriteName = "CardDeactive";
				}
				
				mTempTextures[i].color = new UnityEngine.Color(1f, 1f, 1f, 1f);
				mTempTextures[i].Update();
			}
			else if (mTempTextures[i].name == "NewImg")
			{
				// A held unit gets the New badge if any of these DataManager or CharacterInfoUI
				// checks hold.
				if (pServerUnit != null && (!DataManager.Instance().IsBeforeHaveUnit(pServerUnit.m_TID) ||
				                             DataManager.Instance().IsHaveUpgradeItem(pServerUnit) ||
				                             DataManager.Instance().IsUpRareUnit(pServerUnit) ||
				                             DataManager.Instance().IsGradeUpgrade(pServerUnit) ||
				                             CharacterInfoUI.IsLevelUpNew(pServerUnit) ||
				                             !DataManager.Instance().IsMaxSkillLevel(pServerUnit) ))
				{
					mTempTextures[i].gameObject.SetActive(true);
				}
				else
				{
					mTempTextures[i].gameObject.SetActive(false);
				}
			}
			else if (mTempTextures[i].name == "SummonGauge")
			{
				if (pServerUnit != null)
				{
					mTempTextures[i].gameObject.SetActive(false);
				}
				else if (fGauge > 0.0f)
				{
					mTempTextures[i].gameObject.SetActive(true);
					mTempTextures[i].type = UISprite.Type.Filled;
					mTempTextures[i].fillDirection = UISprite.FillDirection.Horizontal;
					mTempTextures[i].fillAmount = fGauge;
				}
				else
				{
					mTempTextures[i].gameObject.SetActive(false);
				}
			}
			else if (mTempTextures[i].name == "Background")
			{
				if (bEquip)
				{
					mTempTextures[i].spriteName = "ui_hero_button";
				}
				else 
				{
					mTempTextures[i].spriteName = "ui_hero_button1";
				}
			}
			else if (mTempTextures[i].name == "RareImg")
			{
				if (pChDat == null)
				{
					mTempTextures[i].gameObject.SetActive(false);
				}
				else if (pServerUnit != null)
				{
					// The star sprite name is StarSmall plus the rarity returned by DataManager.
					mTempTextures[i].spriteName = "StarSmall" + DataManager.Instance().GetCharRare(pServerUnit.m_TID, (int)pServerUnit.m_Rare);
					mTempTextures[i].MakePixelPerfect();
					mTempTextures[i].gameObject.SetActive(true);
				}
				else 
				{
					mTempTextures[i].spriteName = "StarSmall" + DataManager.Instance().GetCharRare(pChDat.iID);
					mTempTextures[i].MakePixelPerfect();
					mTempTextures[i].gameObject.SetActive(true);
				}
			}
			else if (mTempTextures[i].name == "ClassSprite")
			{
				mTempTextures[i].gameObject.SetActive(true);
				// Job types 1 to 5 have class sprites; any other value hides the sprite.
				if (pChDat.iJobType == 1)
				{
					mTempTextures[i].spriteName = "CardClassWarrior";
				}
				else if (pChDat.iJobType == 2)
				{
					mTempTextures[i].spriteName = "CardClassCrusader";
				}
				else if (pChDat.iJobType == 3)
				{
					mTempTextures[i].spriteName = "CardClassAssassin";
				}
				else if (pChDat.iJobType == 4)
				{
					mTempTextures[i].spriteName = "CardClassSorcerer";
				}
				else if (pChDat.iJobType == 5)
				{
					mTempTextures[i].spriteName = "CardClassPriest";
				}
				else 
				{
					mTempTextures[i].gameObject.SetActive(false);
				}
				
				if (mTempTextures[i].gameObject.activeSelf)
				{
					mTempTextures[i].bMakePixelPerfect = true;
					mTempTextures[i].MakePixelPerfect();
				}
			}
			else if (mTempTextures[i].name == "BoxSprite")
			{
				if(pServerUnit != null)
					mTempTextures[i].spriteName = "HeroIcon" + pServerUnit.m_Grade;
				else
					mTempTextures[i].spriteName = "HeroIcon1";
			}
			else if (mTempTextures[i].name == "ExpGauge" && pServerUnit != null)
			{
				// Needs m_pUI, which only the UIBase overload of Create sets.
				m_pUI.SetCharExpProgress(mTempTextures[i], pServerUnit.m_Level, pServerUnit.m_EXP, pServerUnit.m_Level, pServerUnit.m_EXP, true);
			}
			
			mTempTextures[i].Update();
		}
		
		UIButton[] mTempButton = gs.GetComponentsInChildren<UIButton>(true);
		for (int i=0;i<mTempButton.Length; ++i)
		{
			if (mTempButton[i].name == "SummonButton")
			{
				if (pServerUnit == null)
				{
					// The button, like the "Summon" object below, needs at least the required
					// count.
					if (iDiff >= iOrigin)
					{
						mTempButton[i].gameObject.SetActive(true);
					}
					else
					{
						mTempButton[i].gameObject.SetActive(false);
					}
				}
				else
				{
					mTempButton[i].gameObject.SetActive(false);
				}
			}
		}
		
		// ExploreImg shows one label, by priority: exploring, guild team 1, guild team 2, then
		// maze helper.
		UnityEngine.Transform[] mTempObj = gs.GetComponentsInChildren<UnityEngine.Transform>(true);
		for (int i=0;i<mTempObj.Length; ++i)
		{
			if (mTempObj[i].name == "ExploreImg")
			{
				if (bExplore)
				{
					mTempObj[i].gameObject.SetActive(true);
					UILabel pLabels = mTempObj[i].gameObject.GetComponentInChildren<UILabel>();
					if (pLabels != null)
					{
						pLabels.text = DataManager.Instance().GetGameText("Exploring");
					}
				}
				else if (bGuild1)
				{
					mTempObj[i].gameObject.SetActive(true);
					UILabel pLabels = mTempObj[i].gameObject.GetComponentInChildren<UILabel>();
					if (pLabels != null)
					{
						pLabels.text = DataManager.Instance().GetGameText("guild_war1team");
					}
				}
				else if (bGuild2)
				{
					mTempObj[i].gameObject.SetActive(true);
					UILabel pLabels = mTempObj[i].gameObject.GetComponentInChildren<UILabel>();
					if (pLabels != null)
					{
						pLabels.text = DataManager.Instance().GetGameText("guild_war2team");
					}
				}
				else if (bMazeHelper)
				{
					mTempObj[i].gameObject.SetActive(true);
					UILabel pLabels = mTempObj[i].gameObject.GetComponentInChildren<UILabel>();
					if (pLabels != null)
					{
						pLabels.text = DataManager.Instance().GetGameText("GuildUI_SoldierRegister");
					}
				}
				else
				{
					mTempObj[i].gameObject.SetActive(false);
				}
			}
			else if (mTempObj[i].name == "InPartyImg")
			{
				if (bEquip)
				{
					mTempObj[i].gameObject.SetActive(true);
				}
				else
				{
					mTempObj[i].gameObject.SetActive(false);
				}
			}
			else if (mTempObj[i].name == "SeletHeroImg")
			{
				// The ban-selection marker follows the world arena info for this character ID.
				if (JCNetworkManager.Instance.m_pWorldArenaInfo.EqualsNowSelectBan(pChDat.iID))
				{
					mTempObj[i].gameObject.SetActive(true);
				}
				else
				{
					mTempObj[i].gameObject.SetActive(false);
				}
			}
			else if (mTempObj[i].name == "CardSlot")
			{
				if (pServerUnit != null)
				{
					mTempObj[i].gameObject.SetActive(true);
				}
				else 
				{
					mTempObj[i].gameObject.SetActive(false);
				}
			}
			else if (mTempObj[i].name == "Summon")
			{
				if (pServerUnit != null)
				{
					mTempObj[i].gameObject.SetActive(false);
				}
				else if (iDiff >= iOrigin)
				{
					mTempObj[i].gameObject.SetActive(true);
				}
				else
				{
					mTempObj[i].gameObject.SetActive(false);
				}
			}
			else if (mTempObj[i].name == "DeActive")
			{
				// For unheld units, DeActive is the inverse of Summon; held units show neither.
				if (pServerUnit != null)
				{
					mTempObj[i].gameObject.SetActive(false);
				}
				else if (iDiff >= iOrigin)
				{
					mTempObj[i].gameObject.SetActive(false);
				}
				else
				{
					mTempObj[i].gameObject.SetActive(true);
				}
			}
			else if (mTempObj[i].name == "Active")
			{
				if (pServerUnit == null)
				{
					mTempObj[i].gameObject.SetActive(false);
				}
				else
				{
					mTempObj[i].gameObject.SetActive(true);
				}
			}
		}
		
		// The ban overlay applies only in ban mode, for the world arena slot, and only when the
		// card has an except child.
		if (m_bBanUnit && m_ePlaySlotType == EPlaySlotType.EPlaySlotType_WorldArena && gs.transform.Find("except") != null)
		{
			UnityEngine.GameObject banobj = gs.transform.Find("except").gameObject;
		    bool banned = false;

			if (JCNetworkManager.Instance.m_pWorldArenaInfo != null && JCNetworkManager.Instance.m_pWorldArenaInfo.IsBanCharacter(pChDat.iID))
			{
				banned = true;
			}

			if (banobj != null)
			{
				if (banned == true)
					banobj.SetActive(true);
				else
					banobj.SetActive(false);
			}
		}

		if (pServerUnit != null)
		{
			// Conquest HP and skill values are clamped to 0..100 and mapped to an x scale of 86 *
			// v / 100 with height 8, so 50 gives 43. A zero value hides the bar.
			if (m_ePlaySlotType == EPlaySlotType.EPlaySlotType_Conquest || m_ePlaySlotType == EPlaySlotType.EPlaySlotType_ConquestRaid)
			{
				UnityEngine.GameObject BarObj = gs.transform.Find( "Bars" ).gameObject;
				BarObj.SetActive(true);
				
				UISprite[] Bars = BarObj.GetComponentsInChildren<UISprite>(true);
				for (int i = 0; i < Bars.Length; i++)
				{
					if (Bars[i].name == "HpBar")
					{
						int hp = pServerUnit.m_ConquestHP;
						
						if (hp < 0) hp = 0;
						if (hp > 100) hp = 100;
						
						Bars[i].transform.localScale = new UnityEngine.Vector3(86.0f*hp/100.0f, 8.0f, 1.0f);
						
						if (hp == 0)
						{
							Bars[i].gameObject.SetActive(false);
						}
						else 
							if (Bars[i].gameObject.activeSelf == false)
						{
							Bars[i].gameObject.SetActive(true);
						}
					}
					if (Bars[i].name == "SkillBar")
					{
						int sp = pServerUnit.m_ConquestSP;
						
						if (sp < 0) sp = 0;
						if (sp > 100) sp = 100;
						
						Bars[i].transform.localScale = new UnityEngine.Vector3(86.0f*sp/100.0f, 8.0f, 1.0f);
						
						if (sp == 0)
						{
							Bars[i].gameObject.SetActive(false);
						}
						else 
							if (Bars[i].gameObject.activeSelf == false)
						{
							Bars[i].gameObject.SetActive(true);
						}
					}
				}
				
				// The Death marker tests the unclamped m_ConquestHP, so it shows only when that
				// value is exactly 0.
				UnityEngine.GameObject DeathObj = gs.transform.Find( "Death" ).gameObject;
				if(pServerUnit.m_ConquestHP == 0)
				{
					DeathObj.SetActive(true);
				}
				else {
					DeathObj.SetActive(false);
				}
				
				
			}
		}
		
		
		
	}
	
	/// <summary>
	/// Rebuilds m_MyUnitSort from scratch, counts the first block, sorts, then applies the tutorial
	/// and conquest orderings.
	/// </summary>
	public void SortItems()
	{
		m_MyUnitSort.Clear();
		
		int i = 0, j = 0;
		
		int iCharCount = JCNetworkManager.Instance.GetCharacterCount();

		// This pass runs only when equipped units are kept; it adds units already in this slot
		// before the others.
		if (!m_bEquipUnitExcept)
		{
			for (i = 0; i < iCharCount; i++)
			{
				JCItemCharacter pNetData = JCNetworkManager.Instance.GetCharacterItemByCount(i);
				if (pNetData == null) continue;
				
				if (pNetData.IsSlotUnit(m_ePlaySlotType) == false) continue;
				
				if (m_bCaptinUnitExcept)
				{
					if (pNetData.IsSlotUnit(EPlaySlotType.EPlaySlotType_Leader))
					{
						continue;
					}
				}
				
				if (IsExceptUnit(pNetData.m_TID))
				{
					continue;
				}
				
				CharacterData pClientData = DataManager.Instance().GetCharacterData(pNetData.m_TID);
				if (IsAddPossible(pNetData, pClientData))
				{
					UnitSortInfo pTempInfo = new UnitSortInfo();
					pTempInfo.SetServerData(pNetData, pClientData);
					m_MyUnitSort.Add(pTempInfo);
					j++;
				}
			}
		}

		// Second pass over the other held units. Both branches below skip units in the current
		// slot, so those come only from the first pass.
		for (i = 0; i < iCharCount; i++)
		{
			JCItemCharacter pNetData = JCNetworkManager.Instance.GetCharacterItemByCount(i);
			if (pNetData == null) continue;
			
			if (m_bCaptinUnitExcept)
			{
				if(pNetData.m_TID == JCNetworkManager.Instance.GetLeaderIndex())
				{
					continue;
				}
			}
			
			if (IsExceptUnit(pNetData.m_TID))
			{
				continue;
			}
			
			if (m_bEquipUnitExcept && pNetData.IsSlotUnit(m_ePlaySlotType))
			{
				continue;
			}
			else if (!m_bEquipUnitExcept && pNetData.IsSlotUnit(m_ePlaySlotType))
			{
				continue;
			}
			
			CharacterData pClientData = DataManager.Instance().GetCharacterData(pNetData.m_TID);
			if (IsAddPossible(pNetData, pClientData))
			{
				UnitSortInfo pTempInfo = new UnitSortInfo();
				pTempInfo.SetServerData(pNetData, pClientData);
				m_MyUnitSort.Add(pTempInfo);
			}
		}
		
		// Held units are counted before unheld ones are appended.
		m_iHaveUnitCount = m_MyUnitSort.Count;
		
		// Adds unheld playable characters from the full character table; IsAddPossible rejects IDs
		// already listed. Summon-enabled ones, or all of them in ban mode, are counted into
		// m_iHaveUnitCount.
		if (!m_bHaveUnitShow)
		{
			System.Collections.Generic.Dictionary<int, CharacterData> mDic = DataManager.Instance().GetCharacterDic();

			foreach (CharacterData pChDat in mDic.Values)
			{
				if (pChDat == null) continue;
				
				if (IsAddPossible(null, pChDat))
				{
					UnitSortInfo pTempInfo = new UnitSortInfo();
					pTempInfo.SetServerData(null, pChDat);
					m_MyUnitSort.Add(pTempInfo);
					if (m_bBanUnit)
					{
						m_iHaveUnitCount++;
					}
					else if (pTempInfo.bSummonEnable)
					{
						m_iHaveUnitCount++;
					}
				}
			}

			m_iNoneHaveUnitCount = m_MyUnitSort.Count - m_iHaveUnitCount;
		}

		// Exchange sort on a copy: for each pair i < k, a true IsHigherLevel(pTemp[i], pTemp[k])
		// swaps them, moving the later entry forward. This takes n(n-1)/2 comparisons.
		int count = m_MyUnitSort.Count;
		
		UnitSortInfo[] pTemp = new UnitSortInfo[count];
		for (i = 0; i < count; i++)
		{
			pTemp[i] = m_MyUnitSort[i];
		}

		UnitSortInfo pTempInfo2;
		int k = 0;
		bool bQuestion = false;

		for (i = 0; i < count; i++)
		{
			for (k = i+1; k < count; k++)
			{
				bQuestion = false;
				
				bQuestion = IsHigherLevel(pTemp[i], pTemp[k]);
				
				if (bQuestion)
				{
					pTempInfo2 = pTemp[i];
					pTemp[i] = pTemp[k];
					pTemp[k] = pTempInfo2;
				}
			}
		}
		
		m_MyUnitSort.Clear();

		// During tutorial steps other than Stage2, entries with iTID 1008 are moved to the front,
		// and the rest keep their order.
		if (TutorialManager.IsVisible() && TutorialManager.m_iStep != ETutorialType.ETutorialType_Stage2)
		{
			for (i = 0; i < count; i++)
			{
				if (pTemp[i].iTID == 1008)
					m_MyUnitSort.Add(pTemp[i]);
			}

			for (i = 0; i < count; i++)
			{
				if (pTemp[i].iTID != 1008)
					m_MyUnitSort.Add(pTemp[i]);
			}
		}
		else
		{
			for (i = 0; i < count; i++)
				m_MyUnitSort.Add(pTemp[i]);
		}

		// Conquest slots re-sort the whole list with SortConquestHp, replacing the order above.
		if (m_ePlaySlotType == EPlaySlotType.EPlaySlotType_Conquest || m_ePlaySlotType == EPlaySlotType.EPlaySlotType_ConquestRaid)
		{
			m_MyUnitSort.Sort(this.SortConquestHp);
		}
	}

	/// <summary>
	/// Comparison for List.Sort in conquest slots: alive units before dead ones, units in the
	/// current slot before others, then higher level, rarity and grade first. Returns 0 when either
	/// TID has no held character.
	/// </summary>
	public int SortConquestHp(UnitSortInfo dest, UnitSortInfo sour)
	{
		JCItemCharacter origin = JCNetworkManager.Instance.GetCharacterItemTID(dest.iTID);
		JCItemCharacter diff = JCNetworkManager.Instance.GetCharacterItemTID(sour.iTID);

		if (origin == null || diff == null)
			return 0;
				
		bool dead = origin.m_ConquestHP == 0;
		bool ddead = diff.m_ConquestHP == 0;
			
		bool bTeam        = origin.IsSlotUnit(m_ePlaySlotType);
		bool bCompareTeam = diff.IsSlotUnit(m_ePlaySlotType);
			
		// bool.CompareTo ranks false before true, so units with dead false come first; the team
		// comparison swaps its operands so true comes first.
		int tj = dead.CompareTo(ddead);

		if (tj == 0)
		{
			tj = bCompareTeam.CompareTo(bTeam);

			if (tj == 0)
			{
				tj = diff.m_Level.CompareTo(origin.m_Level);

				if (tj == 0)
				{
					tj = diff.m_Rare.CompareTo(origin.m_Rare);

					if (tj == 0)
						tj = diff.m_Grade.CompareTo(origin.m_Grade);
				}
			}
		} 

		return tj;
	}

	/// <summary>
	/// True means pDiff should be placed before pOrigin. When only pOrigin is held, it returns true
	/// only if pDiff is summon-enabled. When only pDiff is held, it always returns true.
	/// </summary>
	public bool IsHigherLevel(UnitSortInfo pOrigin, UnitSortInfo pDiff)
	{
		if (pOrigin == null || pDiff == null) return false;
		
		if (pOrigin.pServerData != null && pDiff.pServerData == null)
		{
			if (pDiff.bSummonEnable)
			{
				return true;
			}
			return false;
		}
		if (pDiff.pServerData != null && pOrigin.pServerData == null)
		{
			if (pOrigin.bSummonEnable)
			{
				return true;
			}
			return true;
		}
		
		// For two unheld units, one with material data goes first, then a summon-enabled one.
		if (pDiff.pServerData == null && pOrigin.pServerData == null)
		{
			if (pOrigin.pMaterialData != null && pDiff.pMaterialData == null)
			{
				return false;
			}
			if (pDiff.pMaterialData != null && pOrigin.pMaterialData == null)
			{
				return true;
			}
			
			if (pOrigin.bSummonEnable && pDiff.bSummonEnable == false)
			{
				return false;
			}
			if (pDiff.bSummonEnable && pOrigin.bSummonEnable == false)
			{
				return true;
			}
		}
		
		int iDiff = 0, iOrigin = 0;
		
		// For two held units, placement in the current slot goes first, and a lower slot number
		// before a higher one; if neither is placed, the comparison falls through.
		if (pDiff.pServerData != null && pOrigin.pServerData != null)
		{
			iDiff = pDiff.pServerData.GetSlotUnitNumber(m_ePlaySlotType);
			iOrigin = pOrigin.pServerData.GetSlotUnitNumber(m_ePlaySlotType);
			
			if (iDiff == 0 && iOrigin > 0)
			{
				return false;
			}
			else if (iDiff > 0)
			{
				if (iOrigin == 0)
				{
					return true;
				}
				if (iDiff < iOrigin)
				{
					return true;
				}
				return false;
			}
		}
		
		// Remaining ties put higher level first, then rarity, then grade; unheld units use level
		// 0, iTear and iStartRare. For example, equal levels with rarity 3 against 4 return true,
		// putting the rarity-4 unit first.
		int iOriginLevel = 0, iOriginRare = 0, iOriginGrade = 0;
		int iDiffLevel = 0, iDiffRare = 0, iDiffGrade = 0;
		
		if(pOrigin.pServerData != null)
		{
			iOriginLevel = pOrigin.pServerData.m_Level;
			iOriginRare = pOrigin.pServerData.m_Rare;
			iOriginGrade = pOrigin.pServerData.m_Grade;
		}else{
			iOriginLevel = 0;
			iOriginRare = pOrigin.pClientData.iTear;
			iOriginGrade = pOrigin.pClientData.iStartRare;
		}
		
		if(pDiff.pServerData != null)
		{
			iDiffLevel = pDiff.pServerData.m_Level;
			iDiffRare = pDiff.pServerData.m_Rare;
			iDiffGrade = pDiff.pServerData.m_Grade;
		}else{
			iDiffLevel = 0;
			iDiffRare = pDiff.pClientData.iTear;
			iDiffGrade = pDiff.pClientData.iStartRare;
		}
		
		if(iOriginLevel < iDiffLevel)
		{
			return true;
		}
		if(iOriginLevel == iDiffLevel)
		{
			if(iOriginRare < iDiffRare)
			{
				return true;
			}
			if(iOriginRare == iDiffRare)
			{
				if(iOriginGrade < iDiffGrade)
				{
					return true;
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns false while no list is set. Otherwise it returns true when the held item or its
	/// character data is missing, or when iID is in the list.
	/// </summary>
	public bool IsExceptUnit(int iID)
	{
		if (m_iExceptUnitIDs == null)
		{
			return false;
		}

		JCItemCharacter pData = JCNetworkManager.Instance.GetItemCData(iID);
		CharacterData pChDat = null;
		if (pData != null)
		{
			pChDat = DataManager.Instance().GetCharacterData(pData.m_TID);
		}
		
		if (pChDat == null || pData == null)
		{
			return true;
		}

		int i = 0;
		for (i = 0; i < m_iExceptUnitIDs.Length; i++)
		{

			if (iID == m_iExceptUnitIDs[i])
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Filter for SortItems. It needs client data and iPlayable nonzero, passes the job filter, and
	/// rejects duplicates by iTID or iUID against entries already added, so the order of the passes
	/// decides which copy stays.
	/// </summary>
	public bool IsAddPossible(JCItemCharacter pNetData, CharacterData pClientData)
	{
		if (pNetData == null && pClientData == null)
		{
			return false;
		}
		else if (pNetData != null && pClientData == null)
		{
			return false;
		}
				
		if (pClientData.iPlayable == 0)
			return false;
		
		if (m_iCheckSubJob != -1)
		{
			if (pClientData.iJobType != m_iCheckSubJob)
			{
				return false;
			}
		}
		
		if (pNetData != null)
		{
			// Show-held mode also drops held units whose m_Rare is 0 or below.
			if (m_bHaveUnitShow && pNetData.m_Rare <= 0)
			{
				return false;
			}
			
			int i = 0;
			for (i = 0; i < m_MyUnitSort.Count; i++)
			{
				if (m_MyUnitSort[i].iTID == pClientData.iID)
				{
					return false;
				}
				else if (m_MyUnitSort[i].iUID == pNetData.m_TID)
				{
					return false;
				}
			}
		}
		else if (pClientData != null)
		{
			int i = 0;
			for (i = 0; i < m_MyUnitSort.Count; i++)
			{
				if (m_MyUnitSort[i].iTID == pClientData.iID)
				{
					return false;
				}
			}
		}

		return true;
	}

	public int GetNowSortUnitCount()
	{
		return m_MyUnitSort.Count;
	}

	/// <summary>
	/// Bounds-checked access; returns null outside 0..count-1.
	/// </summary>
	public UnitSortInfo GetUnitSortInfo(int iCount)
	{
		if (iCount < 0 || iCount >= m_MyUnitSort.Count)
		{
			return null;
		}

		return m_MyUnitSort[iCount];
	}

	/// <summary>
	/// For conquest slots it is true only if some listed unit has HP above 0; every other slot type
	/// gives true.
	/// </summary>
	public bool IsLifeUnit(int ePlaySlotType)
	{
		switch ((EPlaySlotType)ePlaySlotType)
		{
		case EPlaySlotType.EPlaySlotType_Conquest:
		case EPlaySlotType.EPlaySlotType_ConquestRaid:
			for (int i = 0; i < m_MyUnitSort.Count; i++ )
			{
				if (m_MyUnitSort[i].pServerData.m_ConquestHP > 0)
				{
					return true;
				}
			}
			break;
		default:
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Scans created lines for a button whose iIconID matches the item's icon and returns the first
	/// match. Its position relative to CharacterSelectPanel comes via m_pUI. Returns null with 0,0
	/// when nothing matches.
	/// </summary>
	public UnityEngine.GameObject GetCharButton(int iTID, out float fX, out float fY)
	{
		fX = fY = 0.0f;
		
		ItemBase pItem = DataManager.Instance().GetItemData(iTID);
		PanelItemInfo pPanelItemInfo = null;

		bool bFind = false;
		
		for (int i = 0; i < m_pMyHeroPanel.GetPanelCount(); i++)
		{
			if (bFind)
			{
				break;
			}

			pPanelItemInfo = m_pMyHeroPanel.GetPanel(i);
			if (pPanelItemInfo == null || pPanelItemInfo.pButtons == null)
				continue;
			
			for (int j = 0; j < pPanelItemInfo.pButtons.Length; j++)
			{
				if (pPanelItemInfo.iIconID[j] == pItem.iIconID)
				{
					UnityEngine.Vector3 pCord = m_pUI.GetUIPos(pPanelItemInfo.pButtons[j].gameObject, "CharacterSelectPanel");
					fX = pCord.x;
					fY = pCord.y;
					return pPanelItemInfo.pButtons[j].gameObject;
				}
			}
		}
		
		return null;
	}

	/// <summary>
	/// Uses the first entry with this TID.
	/// </summary>
	public UnityEngine.GameObject GetUnitUIToID(int TID)
	{
		for(int i=0; i<m_MyUnitSort.Count; ++i)
		{
			if(m_MyUnitSort[i].iTID == TID)
				return GetUnitUI(i);
		}
		return null;
	}

	public UnityEngine.GameObject GetUnitUI(int iCount)
	{
		int iList = m_pMyHeroPanel.GetPanelCount();
		int iLine = iCount/m_iRowCount;
		
		if (m_iLineCount <= iLine)
		{
			return null;
		}

		PanelItemInfo pPanel = m_pMyHeroPanel.GetPanel(iLine);
		if (pPanel == null)
		{
			return null;
		}

		if (pPanel.pButtons == null)
		{
			return null;
		}
		
		return pPanel.pButtons[iCount%m_iRowCount].gameObject;
	}
};
