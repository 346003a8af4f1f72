/*
 * Runs the UI of a character editing tool: it creates or loads a model description, swaps its mesh
 * parts, weapons, animation clips and effect table, and edits timed events on each clip while
 * previewing them on a live model. Create finds each widget by its child object name and clones
 * template buttons. After that, OnClick, OnSelect, OnPress and OnRelease route UI actions by the
 * name of the touched object. Update runs each frame: it moves dragged event buttons, fires the
 * events the playhead has crossed, advances the play queue, pushes typed scale, weapon and effect
 * values into the model, and runs undo and redo. The model is written out by GetXmlString and each
 * clip's events by GetAniXmlString, and history entries store these same strings. History saves
 * and loads are deferred by frame countdowns rather than done at once.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class CharacterUI : UIBase
{
	protected UIPopupList	m_pPartList;
	protected UIPopupList	m_pDipslayList;
	
	protected UIPopupList 	m_pGroupList;
	protected UIPopupList 	m_pAniEventList;

	protected UIPopupList	m_pMainList;
	protected UIPopupList	m_pSubList;
	protected UIPopupList	m_pTopList;
	protected UIPopupList	m_pMiddleList;
	protected UIPopupList	m_pBottomList;

	protected UIInput		m_pScaleInput;
	protected UIInput		m_pEventFInput;
	protected UIInput		m_pEventSInput;
	protected UIInput		m_pEventTInput;
	protected UIInput		m_pEventFrInput;
	protected UIInput		m_pMWScaleInput;
	protected UIInput		m_pSWScaleInput;
	protected UIInput		m_pSoundTypeInput;

	/// <summary>
	/// Popup panel for editing one event. It is found by the name AniEditParent in Create, placed
	/// beside the clicked event button, and hidden when an event is committed or another clip is
	/// selected.
	/// </summary>
	protected GameObject	m_pEventEditUI;

	protected GameObject	m_pBipedOwner;
	/// <summary>
	/// First BoxCollider found under the UI root. It is enabled when a file browser request starts
	/// and disabled again by OpenFile and by history loads.
	/// </summary>
	protected BoxCollider	m_pRootBox;
	
	protected UISlider		m_pAniPlaySlider;
	protected UISlider 		m_pAniSpeedSlider;
	
	protected UILabel		m_pAniPlayLabel;
	protected UILabel		m_pAniSpeedLabel;

	protected UILabel		m_pFParam;
	protected UILabel		m_pSParam;
	protected UILabel		m_pTParam;
	protected UILabel		m_pFrParam;
	
	protected UILabel 		m_pAniTime;

	protected UILabel 		m_CurAniLabel;
	protected UILabel 		m_AniNameLabel;

	protected UIAnchor 		m_AniListAnchor;
	protected UIAnchor 		m_PlayListAnchor;
	protected UIAnchor 		m_RootAnchor;
	protected UICheckbox	m_ReversalCameraCheckbox;

	protected GameObject 	m_pSampleUIImage;

	/// <summary>
	/// Tracks whether a SummonSkillBack event has darkened the camera, so the next such event
	/// restores it. It is cleared when the playhead is at or past either end of the clip.
	/// </summary>
	protected bool bCameraBlack = false;

	/// <summary>
	/// One button per event slot. Button i shows event i of m_pEvent, so which event a button shows
	/// changes whenever events are removed and re-added.
	/// </summary>
	protected GameObject[] m_pEventbuttons = new GameObject[AniEventInfo.MAXANIEVENT];
	
	/// <summary>
	/// Index of the event open in the editor, or -1. SetAniEvent, DelEventButton and TimeButton act
	/// on it.
	/// </summary>
	protected int			m_iEventNum = -1;
	/// <summary>
	/// Index of the event button being pressed or dragged. It is set in OnPress and reset to -1 in
	/// OnRelease, and Update only moves events while it is 0 or more.
	/// </summary>
	public int 				m_iDragAniEvent = -1;

	protected const int EffectListCount = 10;
	/// <summary>
	/// Ten rows of effect ID and file inputs. Row 0 wraps the scene object EffectList1, and rows 1
	/// to 9 are clones made in Create.
	/// </summary>
	protected EffectListInfo[] m_pEffetLists = new EffectListInfo[EffectListCount];

	/// <summary>
	/// Owning tool that supplies the file browser and camera control; OnClick does nothing until
	/// SetParentTool has set it.
	/// </summary>
	protected ChTool		m_pChTool = null;
	/// <summary>
	/// Model folder relative to Resources, with backslashes and a trailing backslash, as built by
	/// OpenFile or converted in SetXmlString. ProcSetAni and ProcSetPart refuse files from any
	/// other folder.
	/// </summary>
	protected string 		m_DefFolder;
	/// <summary>
	/// Absolute model directory without a trailing separator. OpenFile compares a chosen file's
	/// directory with it before accepting parts or clips.
	/// </summary>
	protected string 		m_DefFullPath;
	/// <summary>
	/// Model description being edited; GetXmlString serializes it and SetXmlString replaces it.
	/// </summary>
	protected ModelInfo		m_PlayModel;
	
	/// <summary>
	/// Live preview model. ProcNew or SetXmlString creates it, and it is released when another
	/// model is loaded.
	/// </summary>
	protected GameModelDraw m_pUnitDraw;

	protected eModelPartType m_eNowPartType;
	
	//보여줄 동작
	protected eAniType 		m_eNowAniType;
	protected eAniGroupType 	m_eNowAniGroupType;

	/// <summary>
	/// Display ID, not list position, of the selected model variant; InitDisplay sets it to 1 for a
	/// new model.
	/// </summary>
	protected int 			m_iSelDisplay = -1;
	
	/// <summary>
	/// Records which file-browser button was pressed, so OpenFile knows what the returned path is
	/// for. It goes back to eNone once the path is handled or the dialog is cancelled.
	/// </summary>
	protected eNowPlayStyle m_eNowEditType;
	
	/// <summary>
	/// True while the preview plays; only TogglePlayButton changes it.
	/// </summary>
	protected bool 			m_bPlayAnim;
	/// <summary>
	/// Play slider value at the end of the previous Update. Comparing against it tells a user drag
	/// on the slider apart from playback moving the slider.
	/// </summary>
	protected float 		m_fPlayFrame;

	/// <summary>
	/// Event list of the current clip. It is null when the current group has no file for that clip,
	/// which hides all event buttons and makes event edits return early.
	/// </summary>
	protected AniEventInfo	m_pEvent;

	/// <summary>
	/// Effects started by Effect events that carry a loop key in P4, stored under that key. A later
	/// event with P1 NULL and the same key stops the effect, and a key already present is not
	/// started twice.
	/// </summary>
	protected Dictionary<string, EffectElement> m_pLoopEffects = new Dictionary<string, EffectElement>();

	/// <summary>
	/// Model rotation saved when a FixedRotation event turns the model; a later FixedRotation event
	/// with P2 equal to 1 restores it.
	/// </summary>
	private int				m_iBeginEventRot = 0;

	/// <summary>
	/// Undo snapshots. Each entry holds either a whole-model XML string or one clip's event XML.
	/// </summary>
	private List<History> m_HistoryList = new List<History>();
	/// <summary>
	/// Position of the current snapshot, or -1 when the list is empty. Undo and redo move it, and
	/// the next save drops every entry after it.
	/// </summary>
	private int m_HistoryIndex = -1;
	/// <summary>
	/// Upper bound for m_HistoryIndex, set to 20 in Create. Once the index reaches it, each save
	/// drops the oldest entry instead of advancing.
	/// </summary>
	private int m_HistoryMax = 0;
	/// <summary>
	/// Countdown set to 5 by a history load. While it is above zero, OnSelect does not reserve
	/// saves, so list selections changed by the reload are not recorded as new edits.
	/// </summary>
	private int	m_HistoryEnable = 0;
	/// <summary>
	/// Updates left before a reserved save runs. HistorySaveReserve sets it to 3, and Update counts
	/// it down and saves when it reaches 0.
	/// </summary>
	private int m_HistorySave = 0;
	private History.HISTORY_TYPE m_HistorySaveType = History.HISTORY_TYPE.NONE;
	/// <summary>
	/// Undo and redo countdown. At 3, HistoryLoad restores a snapshot; two more Updates then pass
	/// before another undo or redo is accepted.
	/// </summary>
	private int m_HistoryLoad = 0;

	/// <summary>
	/// Speed slider value saved by AniStop and put back by AniPlay.
	/// </summary>
	private float m_PrevSpeed = 0;

	/// <summary>
	/// Event under the pointer, captured in OnPress. A single drag copies its type and parameters
	/// into the re-created event after the original is removed.
	/// </summary>
	public EventParam m_pDragEventParam = null;
	/// <summary>
	/// Mouse position at press. Update starts a drag only after the pointer moves more than 15
	/// pixels from it, then sets it to -999 so the threshold stays exceeded for the rest of the
	/// drag.
	/// </summary>
	public Vector3 m_PressMousePos = new Vector3();
	/// <summary>
	/// Parameters held by the Copy and Clone buttons; EventPasteButton writes them back into the
	/// editor form.
	/// </summary>
	private EventParam m_CopyEventParam = null;

	/// <summary>
	/// Animation picker buttons, one per eAniType, cloned in AniLIstInit and named with their type
	/// index.
	/// </summary>
	protected GameObject[] m_pAniButtons = new GameObject[(int)eAniType.eAniType_MAX];
	/// <summary>
	/// Play queue buttons, PLAY_LIST_SIZE of them; button k shows queue entry k.
	/// </summary>
	protected GameObject[] m_pAniPlayButtons = new GameObject[(int)ANI_PLAY.PLAY_LIST_SIZE];
	/// <summary>
	/// Play queue. Update plays its entries in order each time the current clip ends, and wraps
	/// back to the first entry.
	/// </summary>
	private List<AniData> m_pAniPlayList = new List<AniData>();
	/// <summary>
	/// Set when a press or click lands on the animation picker. On mouse up, Update hides the
	/// picker unless this flag is set, then clears it.
	/// </summary>
	private bool m_AniListClick = false;
	/// <summary>
	/// During a group drag, the pressed event's position within the ascending m_SelectEventList; -1
	/// otherwise.
	/// </summary>
	private int m_DragMultIndex = -1;

	/// <summary>
	/// Sound type compared with a Sound event's P3; the OKSoundTypeButton copies it from the
	/// sound-type input.
	/// </summary>
	protected string m_SountPlayType = "DEFALUT";

	/// <summary>
	/// Index of the next queue entry to play.
	/// </summary>
	protected int m_PlayIndex = 0;
	protected ChatUIGrid m_PlayListGrid;

	/// <summary>
	/// Indices of events picked with Shift-click; each is highlighted by its button's SelectState
	/// sprite.
	/// </summary>
	private List<int> m_SelectEventList = new List<int>();

	/// <summary>
	/// Looks up each widget by child name under m_pParent and stores the reference; a name that is
	/// not found leaves its field null. A missing component set or a missing AniEditParent object
	/// returns early, which skips the later setup: event buttons, effect rows and the history
	/// limit.
	/// </summary>
	public override void Create( )
	{
		base.Create( );

		if ( m_pParent == null )
		{
			return;
		}

		//박스 컬라이더 
		BoxCollider[] pColliders = m_pParent.GetComponentsInChildren<BoxCollider>();

		if ( pColliders != null )
		{
			// Only the first collider is kept, and it starts disabled.
			m_pRootBox = pColliders[0];
			m_pRootBox.enabled = false;
		}


		//슬라이더 찾기 
		UISlider[] pSliders = m_pParent.GetComponentsInChildren<UISlider>();

		if ( pSliders == null )
		{
			return ;
		}

		for ( int i = 0; i < pSliders.Length; ++i )
		{
			if ( pSliders[i].name == "AniSlider" )
			{
				m_pAniPlaySlider = pSliders[i];
			}
			else if ( pSliders[i].name == "AniSpeedSlider" )
			{
				m_pAniSpeedSlider = pSliders[i];
			}
		}

		UILabel[] pLabels = m_pParent.GetComponentsInChildren<UILabel>();

		for ( int i = 0; i < pLabels.Length; ++i )
		{
			if ( pLabels[i].name == "PlayLabel" )
			{
				m_pAniPlayLabel = pLabels[i];
			}
			else if ( pLabels[i].name == "EventFirst" )
			{
				m_pFParam = pLabels[i];
			}
			else if ( pLabels[i].name == "EventSecond" )
			{
				m_pSParam = pLabels[i];
			}
			else if ( pLabels[i].name == "EventThird" )
			{
				m_pTParam = pLabels[i];
			}
			else if ( pLabels[i].name == "EventFourth" )
			{
				m_pFrParam = pLabels[i];
			}
			else if( pLabels[i].name == "AniTime" )
			{
				m_pAniTime = pLabels[i];
			}
			else if( pLabels[i].name == "AniSpeed" )
			{
				m_pAniSpeedLabel = pLabels[i];
			}
			else if ( pLabels[i].name == "CurAniLabel" )
			{
				m_CurAniLabel = pLabels[i];
			}
			else if ( pLabels[i].name == "AnilName" )
			{
				m_AniNameLabel = pLabels[i];
			}
		}
		
		UIInput[] inputs = m_pParent.GetComponentsInChildren<UIInput>();

		if ( inputs == null )
		{
			return ;
		}

		for ( int i = 0 ; i < inputs.Length ; ++i )
		{
			if ( inputs[i] == null )
			{
				continue;
			}

			if ( inputs[i].name == "ScaleEdit" )
			{
				m_pScaleInput = inputs[i];
			}

			if ( inputs[i].name == "SWScaleEdit" )
			{
				m_pSWScaleInput = inputs[i];
			}

			if ( inputs[i].name == "SWScaleEdit" )
			{
				m_pSoundTypeInput = inputs[i];
			}

			if ( inputs[i].name == "MWScaleEdit" )
			{
				m_pMWScaleInput = inputs[i];
			}

			if ( inputs[i].name == "InputFirst" )
			{
				m_pEventFInput = inputs[i];
			}
			else if ( inputs[i].name == "InputSecond" )
			{
				m_pEventSInput = inputs[i];
			}
			else if ( inputs[i].name == "InputThird" )
			{
				m_pEventTInput = inputs[i];
			}
			else if ( inputs[i].name == "InputFourth" )
			{
				m_pEventFrInput = inputs[i];
			}
			else if ( inputs[i].name == "InputSoundType" )
			{
				m_pSoundTypeInput = inputs[i];
			}
		}
		
		// true includes inactive anchors, so the hidden animation-list and play-list anchors are
		// still found.
		UIAnchor[] Anchors = m_pParent.GetComponentsInChildren<UIAnchor>(true);

		if ( Anchors == null )
		{
			return ;
		}
		
		for ( int i = 0 ; i < Anchors.Length ; ++i )
		{
			if ( Anchors[i].name == "AniListBox - Anchor" )
			{
				m_AniListAnchor = Anchors[i];
			}
			else if ( Anchors[i].name == "PlayListBox - Anchor" )
			{
				m_PlayListAnchor = Anchors[i];
			}
			else if ( Anchors[i].name == "RootAnchor" )
			{
				m_RootAnchor = Anchors[i];
			}
		}


		UICheckbox[] Checkbox = m_pParent.GetComponentsInChildren<UICheckbox>();

		if ( Checkbox == null )
		{
			return ;
		}

		for ( int i = 0 ; i < Checkbox.Length ; ++i )
		{
			if ( Checkbox[i].name == "ReversalCameraCheckBox" )
			{
				m_ReversalCameraCheckbox = Checkbox[i];
			}
		}

		// Fills the popup lists and builds the picker and queue buttons. It must run after the
		// label search because SetAniText writes to m_CurAniLabel.
		InitDisplay( );

		if ( m_pEventEditUI == null )
		{
			// Searched across the whole scene rather than under m_pParent, then hidden until an
			// event is opened.
			m_pEventEditUI = GameObject.Find( "AniEditParent" );
		}

		if ( m_pEventEditUI == null )
		{
			return ;
		}

		m_pEventEditUI.SetActive(false);

		// Event buttons must exist before any ReCountButtonPos call, since that method touches
		// every slot.
		CreateEventCloneButton( );


		bool bEffectListFlag = false;

		//보드 이펙트
		GameObject[] pAllLightObject = Resources.FindObjectsOfTypeAll(typeof(GameObject)) as GameObject[];
		
		// Resources.FindObjectsOfTypeAll also returns inactive objects, so EffectList1 is found
		// while hidden. The flag lets only the first match become the row template.
		if ( pAllLightObject != null )
		{
			for ( int i = 0 ; i < pAllLightObject.Length ; ++i )
			{
				if ( pAllLightObject[i].name == "EffectList1" && !bEffectListFlag )
				{
					bEffectListFlag = true;

					pAllLightObject[i].SetActive(false);

					m_pEffetLists[0] = new EffectListInfo();
					
					m_pEffetLists[0].pParent = pAllLightObject[i];

					// Row 0 is the scene object itself. Rows 1 to 9 are clones under the same
					// parent, renamed EffectList2 to EffectList10 and stacked 23 units downward,
					// so the fourth row sits 69 below the template.
					for ( int l = 0 ; l < EffectListCount ; ++l ) 
					{
						if ( l != 0 )
						{
							m_pEffetLists[l] = new EffectListInfo();
							
							m_pEffetLists[l].pParent =
								(GameObject)UnityEngine.Object.Instantiate(m_pEffetLists[0].pParent);
						}

						if ( m_pEffetLists[l] != null )
						{
							m_pEffetLists[l].pParent.transform.parent =
								m_pEffetLists[0].pParent.transform.parent;

							m_pEffetLists[l].pParent.name = "EffectList" + (l+1);

							m_pEffetLists[l].pParent.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);

							m_pEffetLists[l].pParent.gameObject.transform.localPosition
								=  new Vector3(m_pEffetLists[0].pParent.transform.localPosition.x
							               , m_pEffetLists[0].pParent.transform.localPosition.y + ( -23 * l),
							               m_pEffetLists[0].pParent.transform.localPosition.z);



							//UI 연결 
							//Effect ID,  File
							inputs = m_pEffetLists[l].pParent.GetComponentsInChildren<UIInput>(true);


							if ( inputs == null )
							{
								continue;
							}
						
							for ( int k = 0 ; k < inputs.Length ; ++k )
							{
								if ( inputs[k].name == "InputID" )
								{
									m_pEffetLists[l].pInputID = inputs[k];
								}
								else if ( inputs[k].name == "InputFile" )
								{
									m_pEffetLists[l].pInputFile = inputs[k];
								}
							}

							// Cached strings start empty, so Update's change check compares each
							// input against empty text.
							m_pEffetLists[l].strFile = string.Empty;
							m_pEffetLists[l].strID = string.Empty;
						}

					}
				}

				if ( pAllLightObject[i].name == "SampleUIImage" )
				{
					m_pSampleUIImage = pAllLightObject[i];
				}
			}
		}

		// History is capped at this index, and the save, load and enable countdowns start idle.
		m_HistoryMax = 20;
		m_HistoryEnable = 0;
		m_HistorySave = 0;
		m_AniListClick = false;
	}

	/// <summary>
	/// Inits the display.
	/// </summary>
	public void InitDisplay( )
	{
		InitDisplay(true);
	}

	/// <summary>
	/// Refills each popup list found by name. The part and group lists come from the enum name
	/// tables with the first item selected, and the bone lists get the single placeholder Bone
	/// until Update reads a model's bones. With bAddDisplay false, the display list is left empty
	/// so SetXmlString can fill it with the loaded IDs.
	/// </summary>
	public void InitDisplay(bool bAddDisplay)
	{
		int i = 0;
		int j = 0;

		
		UIPopupList[] pLists = m_pParent.GetComponentsInChildren<UIPopupList>();

		if ( pLists == null )
		{
			return ;
		}

		for ( i = 0 ; i < pLists.Length ; ++i )
		{
			if ( pLists[i] == null )
			{
				continue;
			}

			if (  pLists[i].name == "PartList" )
			{
				pLists[i].items.Clear();
				
				for ( j = 0 ; j < (int)eModelPartType.eModelPartType_MAX ; ++j )
				{
					pLists[i].items.Add(GameModelDraw.PartNames[j]);
				}

				pLists[i].selection = pLists[i].items[0];

				m_pPartList = pLists[i];
			}
			else if (  pLists[i].name == "GroupList" )
			{
				pLists[i].items.Clear();
				
				for ( j = 0 ; j < (int)eAniGroupType.eAniGroupType_MAX ; ++j )
				{
					pLists[i].items.Add(GameModelDraw.AniGroupNames[j]);
				}

				pLists[i].selection = pLists[i].items[0];

				m_pGroupList = pLists[i];
			}
			else if (  pLists[i].name == "DisplayList" )
			{
				pLists[i].items.Clear();

				// A new model starts with one display whose ID is 1, matching
				// AddModelDisplayInfo(1) in ProcNew.
				if ( bAddDisplay )
				{
					pLists[i].items.Add("1");

					pLists[i].selection = pLists[i].items[0];

					m_pDipslayList = pLists[i];
					m_iSelDisplay = 1;
				}
			}
			else if ( pLists[i].name == "MainBoneList" )
			{
				pLists[i].items.Clear();

				pLists[i].items.Add ( "Bone" );

				m_pMainList = pLists[i];

				m_pMainList.selection = pLists[i].items[0];
			}
			else if ( pLists[i].name == "SubBoneList" )
			{
				pLists[i].items.Clear();

				pLists[i].items.Add ( "Bone" );

				m_pSubList = pLists[i];

				m_pSubList.selection = pLists[i].items[0];
			}
			else if ( pLists[i].name == "TopBoneList" )
			{
				pLists[i].items.Clear();
				
				pLists[i].items.Add ( "Bone" );
				
				m_pTopList = pLists[i];
				
				m_pTopList.selection = pLists[i].items[0];
			}
			else if ( pLists[i].name == "MiddileBoneList" )
			{
				pLists[i].items.Clear();
				
				pLists[i].items.Add ( "Bone" );
				
				m_pMiddleList = pLists[i];
				
				m_pMiddleList.selection = pLists[i].items[0];
			}
			else if ( pLists[i].name == "BottomBoneList" )
			{
				pLists[i].items.Clear();
				
				pLists[i].items.Add ( "Bone" );
				
				m_pBottomList = pLists[i];
				
				m_pBottomList.selection = pLists[i].items[0];
			}
			else if ( pLists[i].name == "AniEvent" )
			{
				// Filled from the event name table in enum order, so list position equals the
				// eAniEventType value; OnSelect passes that position to SelAniEvent as the type.
				m_pAniEventList = pLists[i];

				for ( j = 0 ; j < (int)eAniEventType.eEvent_Max ; ++j )
				{
					pLists[i].items.Add(AniEventManager.EventNames[j]);
				}
				
				pLists[i].selection = pLists[i].items[0];
			}
		}

		AniLIstInit(bAddDisplay);
	}


	/// <summary>
	/// With Add true, clones the AniItem template once per animation type into AniGrid, and the
	/// PlayItem template PLAY_LIST_SIZE times into PlayGrid. Each clone is named with its index so
	/// OnClick can read the index back. Picker clones are shown; queue clones stay hidden until
	/// AddAniPlayList uses them. Every picker button is relabelled either way.
	/// </summary>
	void AniLIstInit(bool Add)
	{
		if ( Add )
		{
			ChatUIGrid[] pGrids = m_pParent.GetComponentsInChildren<ChatUIGrid>(true);

			for ( int i = 0 ; i < pGrids.Length ; ++i )
			{
				if ( pGrids[i].name == "AniGrid" )
				{
					UIDragPanelContents[] pContents = pGrids[i].GetComponentsInChildren<UIDragPanelContents>(true);

					UIDragPanelContents pContents2 = null;

					for ( int j = 0 ; j < pContents.Length ; ++j )
					{
						if ( pContents[j].name == "AniItem" )
						{
							pContents2 = pContents[j];
							break;
						}
					}
						
					for ( int j = 0 ; j < (int)eAniType.eAniType_MAX ; ++j )
					{
						GameObject pObj = (GameObject)UnityEngine.Object.Instantiate(pContents2.gameObject);
						// The numeric suffix is how OnClick maps a clicked picker button back to
						// its animation type.
						pObj.name = "AniItem" + j;
						pObj.transform.parent = pGrids[i].transform;

						pObj.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
						pObj.transform.localPosition = new Vector3( 1.0f, 1.0f, 1.0f );

						pObj.SetActive(true);
						m_pAniButtons[j] = pObj;
					}

					pGrids[i].Reposition();
				}
				else if( pGrids[i].name == "PlayGrid")
				{
					m_PlayListGrid = pGrids[i];

					UIDragPanelContents[] pContents = pGrids[i].GetComponentsInChildren<UIDragPanelContents>(true);
					
					UIDragPanelContents pContents2 = null;
					
					for ( int j = 0 ; j < pContents.Length ; ++j )
					{
						if ( pContents[j].name == "PlayItem" )
						{
							pContents2 = pContents[j];
							break;
						}
					}

					for ( int j = 0 ; j < (int)ANI_PLAY.PLAY_LIST_SIZE ; ++j )
					{
						GameObject pObj = (GameObject)UnityEngine.Object.Instantiate(pContents2.gameObject);
						pObj.name = "PlayItem" + j;
						pObj.transform.parent = pGrids[i].transform;
						
						pObj.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
						pObj.transform.localPosition = new Vector3( 1.0f, 1.0f, 1.0f );

						m_pAniPlayButtons[j] = pObj;
					}

					pGrids[i].Reposition();
				}
			}
		}




		for ( int i = 0 ; i < (int)eAniType.eAniType_MAX ; ++i )
		{
			//Text
			SetAniText( i , GameModelDraw.PlayAniNames[i] );
		}

	}

	/// <summary>
	/// Writes Text into the button's child named Label. When Index is the clip being edited, it
	/// also copies Text into the current-animation label.
	/// </summary>
	private void SetAniText(int Index,string Text)
	{
		UILabel[] pLabels = m_pAniButtons[Index].GetComponentsInChildren<UILabel>(true);

		for ( int i = 0 ; i < pLabels.Length ; ++i )
		{
			if ( pLabels[i].name == "Label" )
			{
				pLabels[i].text = Text;
			}
		}

		if ( (int)m_eNowAniType == Index )
		{
			m_CurAniLabel.text = Text;
		}
	}


	/// <summary>
	/// Creates the clone.
	/// </summary>
	public void CreateEventCloneButton( )
	{
		// Uses the scene's EventButton as slot 0 and clones it MAXANIEVENT - 1 times under the
		// event anchor as EventButton1 onward. Every slot starts hidden; ReCountButtonPos later
		// places and shows the slots in use.
		GameObject pBtnAnchor = GameObject.Find("AniEvent -Anchor");
		GameObject pBtn = GameObject.Find("EventButton");
		
		if ( pBtnAnchor == null || pBtn == null )
		{
			return ;
		}

		m_pEventbuttons[0] = pBtn;

		//복사해서 붙여넣기
		for ( int i = 0 ; i < AniEventInfo.MAXANIEVENT - 1 ; ++i )
		{
			GameObject pObj = (GameObject)UnityEngine.Object.Instantiate(pBtn);

			if ( pObj == null )
			{
				continue;
			}

			pObj.transform.name = "EventButton" + (i + 1);
			pObj.transform.parent = pBtnAnchor.transform;
			pObj.transform.localScale = new Vector3(1.0f, 1.0f,1.0f);
			
			// Start positions only; ReCountButtonPos moves shown buttons onto the timeline from
			// their event times.
			Vector3 v = new Vector3(150.0f , 60.0f , 0.0f );
			
			v.x += (i + 1) * 12;
		
			pObj.transform.localPosition = v;

			pObj.SetActive(false);

			m_pEventbuttons[i + 1] = pObj;
		}

		// Renamed to EventButton0 so OnClick and OnPress read its index the same way as the
		// clones.
		pBtn.name = "EventButton0";
		pBtn.SetActive(false);
	}

	public override void Release()
	{
	}

	/// <summary>
	/// Returns every looping effect to the EffectManager and forgets all keys. SelDisplay, ProcNew,
	/// SetXmlString and the ClearEffect button call it.
	/// </summary>
	public void ClearLoopEffects()
	{
		EffectManager Pool = EffectManager.Instance();

		if ( m_pLoopEffects.Count > 0 )
		{
			foreach ( EffectElement pElement in m_pLoopEffects.Values )
			{
				Pool.DestroyEffect(pElement);
			}
		}
	
		m_pLoopEffects.Clear();
	}

	/// <summary>
	/// Stops one looping effect by its P4 key; a key that is not present is ignored.
	/// </summary>
	public void ClearLoopEffectElement(string strParam)
	{
		EffectElement pElement;
		
		if ( m_pLoopEffects.TryGetValue( strParam , out pElement ) )
		{
			EffectManager.Instance().DestroyEffect(pElement);
			
			m_pLoopEffects.Remove(strParam);
		}
	}

	/// <summary>
	/// Descending comparer for List.Sort. Selected events are removed from the highest index down,
	/// so each removal leaves the indices still to be removed valid.
	/// </summary>
	private static int SortBig(int a, int b)
	{
		if ( a > b )
			return -1;

		if ( a < b )
			return 1;
		
		return 0;
	}

	/// <summary>
	/// Ascending comparer. It keeps m_SelectEventList in index order, so m_DragMultIndex refers to
	/// the same position in OnPress and in Update.
	/// </summary>
	private static int SortSmall(int a, int b)
	{
		if ( a > b )
			return 1;

		if ( a < b )
			return -1;
		
		return 0;
	}


	/// <summary>
	/// Update this instance.
	/// </summary>
	public override bool Update()
	{
		// Runs once per frame. Before a model exists, only the picker-close check and the config
		// check run. Order matters afterwards: drags rewrite event indices before UpdateAniEvent
		// fires events, the drawer updates before the queue checks whether its clip ended, and the
		// slider is compared with m_fPlayFrame before m_fPlayFrame is refreshed. A mouse-up that
		// did not start on the picker closes it.
		if ( Input.GetMouseButtonUp(0) )
		{
			if ( !m_AniListClick )
			{
				m_AniListAnchor.gameObject.SetActive(false);
			}
			
			m_AniListClick = false;

		}
		DataManager.Instance().CheckGameConfigFile();

		if ( m_pUnitDraw == null )
		{
			return true;
		}

		//ANI EVENT 드래그
		if ( m_iDragAniEvent >= 0 )
		{
			//내 이벤트창 에디트중에 드래그가 되버리니 패치
			//이벤트랑 마우스가 얼마 안움직이면 드래그이벤트 패스
			if ( ( Mathf.Abs( Input.mousePosition.x -  m_PressMousePos.x ) > 15
				|| Mathf.Abs( Input.mousePosition.y -  m_PressMousePos.y ) > 15 ) )
			{

				// Moving the stored press point far away keeps the 15-pixel test true, so once a
				// drag starts the event follows the pointer every frame until release.
				m_PressMousePos = new Vector3(-999,-999,0);

				// Scales the pointer to a 1280-wide reference and maps the band from 150 to 1150
				// onto event time 0 to 1, the same band ReCountButtonPos uses. For example, x 640
				// on a 1280-pixel screen gives (640 - 150) / 1000 = 0.49, and anything left of 150
				// clamps to 0.
				float fWidth = Input.mousePosition.x / Screen.width * 1280.0f;
				
				float fTime = 0;
				
				if ( 150.0f > fWidth )
				{
					fTime = 0.0f;
				}
				else if ( 1150.0f < fWidth )
				{
					fTime = 1.0f;
				}
				else
				{
					fTime = ( fWidth - 150.0f ) / 1000.0f;
				}


				// Group drag, used only when the pressed button is one of the Shift-selected
				// events. Every selected event shifts by one shared offset, which keeps their
				// spacing.
				if ( m_SelectEventList.Count > 0 && m_SelectEventList.Count > m_DragMultIndex && 0 <= m_DragMultIndex )
				{
					m_SelectEventList.Sort( SortSmall );
					
					List<int> IntList = new List<int>( m_SelectEventList );
					
					List<float> TimeList = new List<float>();
					List<EventParam> EventParamList = new List<EventParam>();

					//가장 작은 값이 0이상이 되게 시간을 보정.
					float MinValue = 100.0f;

					EventParam pParam = m_pEvent.GetEventAni( m_SelectEventList[m_DragMultIndex] );

					// The offset starts as the pressed event's time minus the pointer time; each
					// selected event's new time is its time minus the offset.
					MinValue = pParam.m_fTime - fTime;


					for ( int i = 0 ; i < m_SelectEventList.Count; ++i )
					{
						EventParam pParam2 = m_pEvent.GetEventAni( m_SelectEventList[i] );

						float time = pParam2.m_fTime - MinValue;

						time = Mathf.Min( time , 1.0f );
						
						time = Mathf.Max( time , 0.0f );


						// If clamping an event to the range 0 to 1 shortened its move, the shared
						// offset shrinks to that move so no event passes an end. For example, with
						// times 0.2 and 0.5 and the 0.5 event dragged to 0.1, the offset is 0.4.
						// The value 0.2 - 0.4 clamps to 0, so the offset becomes 0.2 and the
						// events land at 0.0 and 0.3.
						if ( Mathf.Abs( MinValue ) > Mathf.Abs( time - pParam2.m_fTime ) )
						{
							MinValue = pParam2.m_fTime - time;
						}
					}


					for ( int i = 0 ; i < m_SelectEventList.Count ; ++i )
					{
						EventParam pParam2 = m_pEvent.GetEventAni( m_SelectEventList[i] );

						// Times and parameters are collected before any removal, because removing
						// and re-adding events changes their indices.
						float time = pParam2.m_fTime - MinValue;

						TimeList.Add( time );
						EventParamList.Add( pParam2 );
					}
					
					m_SelectEventList.Sort( SortBig );

					
					//초기화, 새로생성
					for ( int i = 0 ; i < m_SelectEventList.Count; ++i )
					{
						// Removal runs from the highest index down, so each removal leaves the
						// remaining selected indices valid.
						m_pEvent.RemoveAniEvent(m_SelectEventList[i]);
					}
					
					m_SelectEventList.Clear();
					

					// Re-adding in ascending original order keeps position i in TimeList, IntList
					// and m_SelectEventList referring to the same event. The index AddEvent
					// returns becomes the event's new selection entry.
					for ( int i = 0 ; i < TimeList.Count ; ++i )
					{
						int iEvent = m_pEvent.AddEvent( TimeList[i] );

						m_SelectEventList.Add( iEvent );

						// When an event's index changed, its highlight moves from the old button
						// to the new one.
						if ( IntList[i] != m_SelectEventList[i] )
						{
							//선택표시
							UISprite[] pSprites = m_pEventbuttons[ IntList[i] ].GetComponentsInChildren<UISprite>(true);

							for ( int j = 0 ; j < pSprites.Length ; ++j )
							{
								if ( pSprites[j].name == "SelectState" )
								{
									pSprites[j].gameObject.SetActive(false);
									break;
								}
							}

							pSprites = m_pEventbuttons[ m_SelectEventList[i] ].GetComponentsInChildren<UISprite>(true);
							
							for ( int j = 0 ; j < pSprites.Length ; ++j )
							{
								if ( pSprites[j].name == "SelectState" )
								{
									pSprites[j].gameObject.SetActive(true);
									break;
								}
							}
						}

						// The re-created event takes the type and parameters of the original,
						// captured before removal.
						EventParam pNewParam = m_pEvent.GetEventAni(iEvent);
						
						pNewParam.m_eEventType = EventParamList[i].m_eEventType;
						pNewParam.m_StrParam = EventParamList[i].m_StrParam;
						pNewParam.m_StrParam2 = EventParamList[i].m_StrParam2;
						pNewParam.m_StrParam3 = EventParamList[i].m_StrParam3;
						pNewParam.m_StrParam4 = EventParamList[i].m_StrParam4;
					}
					

					// The editor keeps pointing at the pressed event under its new index.
					m_iEventNum = m_SelectEventList[m_DragMultIndex];
				}
				else
				{
					// A single drag runs only when nothing is Shift-selected. If events are
					// selected but the pressed one is not among them, neither branch moves
					// anything.
					if ( m_SelectEventList.Count == 0 )
					{
						int iTemp = m_iDragAniEvent; //옮기는 버튼

						//초기화, 새로생성
						EventParam pDragParam = m_pEvent.GetEventAni(m_iDragAniEvent);

						float fDragTime = pDragParam.m_fTime;

						// Removing and re-adding places the event at the pointer time. Its index
						// may change, so m_iDragAniEvent follows the new index for later frames
						// and for OnRelease.
						m_pEvent.RemoveAniEvent(m_iDragAniEvent);

						m_iDragAniEvent = m_pEvent.AddEvent(fTime);

						EventParam pNewParam = m_pEvent.GetEventAni(m_iDragAniEvent);
						
						pNewParam.m_eEventType = m_pDragEventParam.m_eEventType;
						pNewParam.m_StrParam = m_pDragEventParam.m_StrParam;
						pNewParam.m_StrParam2 = m_pDragEventParam.m_StrParam2;
						pNewParam.m_StrParam3 = m_pDragEventParam.m_StrParam3;
						pNewParam.m_StrParam4 = m_pDragEventParam.m_StrParam4;

						m_iEventNum = m_iDragAniEvent;

						//초기화시 이벤트 종류 변경
						int iCount = m_iDragAniEvent;
						
						// If the index changed, the time readout on the old button is hidden
						// before the new button shows it.
						if ( iCount != iTemp )
						{
							UILabel[] labels = m_pEventbuttons[iTemp].GetComponentsInChildren<UILabel>(true);
							
							for ( int j = 0 ; j < labels.Length ; ++j )
							{
								if ( labels[j].name == "Time" )
								{
									labels[j].gameObject.SetActive(false);
									break;
								}
							}
						}
						
						UILabel[] pLabels = m_pEventbuttons[iCount].GetComponentsInChildren<UILabel>(true);
						
						for ( int j = 0 ; j < pLabels.Length ; ++j )
						{
							if ( pLabels[j].name == "Time" )
							{
								pLabels[j].gameObject.SetActive(true);
								// Shows the event's time in seconds from before this frame's move:
								// normalized time times clip length. For example, 0.25 of a
								// 2-second clip reads 0.50.
								pLabels[j].text = string.Format( "{0:0.00}" , m_pUnitDraw.GetAniTimelength(m_eNowAniType) * fDragTime  );
								break;
							}
						}
					}
				}
				// Stores the edited event XML on the queue entry for this clip so cycling the
				// queue keeps the drag, then lays the buttons out again from the new times.
				RenewalAniEvent( (int)m_eNowAniType );

				ReCountButtonPos( );
			}
		}

		//파티클 과 기타 이벤트 업데이트
		UpdateAniEvent( );

		//동작 업데이트
		m_pUnitDraw.Update();

		// Advances the queue when playback is on and the drawer has no clip playing; m_PlayIndex
		// wraps to 0 past the last entry. An entry without stored event XML reloads its events
		// from the model through SelAni; otherwise its stored XML is loaded through SetAniXml.
		if ( m_bPlayAnim && !m_pUnitDraw.IsPlayAnimation() && m_pAniPlayList.Count > 0 )
		{
			if ( m_pAniPlayList.Count <= m_PlayIndex )
			{
				m_PlayIndex = 0;
			}
			
			if ( m_pAniPlayList[m_PlayIndex].AniInfo == null )
			{
				SelAni((int)(m_pAniPlayList[m_PlayIndex].AniType));
		
				RenewalAniEvent((int)(m_pAniPlayList[m_PlayIndex].AniType));
			}
			else
			{
				SetAniXml(m_pAniPlayList[m_PlayIndex].AniType , m_pAniPlayList[m_PlayIndex].AniInfo);
			}

			m_pUnitDraw.PlayAnimAction(m_pAniPlayList[m_PlayIndex].AniType , false , false , 0.2f );

			m_PlayIndex++;
			
			// The event editor is closed when more than one clip is queued, because each advance
			// replaces m_pEvent.
			if ( m_pAniPlayList.Count != 1 )
			{
				m_pEventEditUI.gameObject.SetActive( false );
			}
		}
		
		// While playing, and if the user has not moved the slider since the last frame, the slider
		// follows the clip's progress.
		if ( m_bPlayAnim && m_fPlayFrame == m_pAniPlaySlider.sliderValue )
		{
			m_pAniPlaySlider.sliderValue  = m_pUnitDraw.GetAniFramePercent();
			
			SetAniTime();
		}
		else
		{ 
			// Otherwise a slider move seeks the clip to that fraction. The speed slider is then
			// zeroed, so the speed check at the end of Update keeps the preview paused after a
			// manual seek.
			if ( m_fPlayFrame != m_pAniPlaySlider.sliderValue )
			{
				m_pUnitDraw.SetAnimByPercent(m_pAniPlaySlider.sliderValue);
				
				SetAniTime();
			}

			if ( m_fPlayFrame != m_pAniPlaySlider.sliderValue )
			{
				m_pAniSpeedSlider.sliderValue = 0.0f;
			}
			// This pause runs on every frame that playback is off or the slider moved. The speed
			// check near the end of Update turns playback back on whenever the speed slider is not
			// zero.
			TogglePlayButton(false);
		}
		
		m_fPlayFrame = m_pAniPlaySlider.sliderValue;
		
	
		float result = 0;

		// Applied on each frame the scale box holds a number that differs from the selected
		// display's scale. After scaling, the camera centre is set to the height of the Bip001
		// Head bone.
		if ( float.TryParse ( m_pScaleInput.text ,  out result ) )
		{
			ModelDisplayInfo pDisplay= m_PlayModel.GetModelDisplayInfo( m_iSelDisplay );
			
			if ( pDisplay != null && result != pDisplay.GetScale() )
			{
				pDisplay.SetScale(result);

				m_pUnitDraw.SetScale(result);

				Transform[] pTransforms = m_pBipedOwner.GetComponentsInChildren<Transform>();

				if ( pTransforms != null )
				{
					foreach ( Transform pChild in pTransforms )
					{
						if ( pChild == null )
						{
							continue;
						}

						if( pChild.name.IndexOf("Bip001") == -1 )
						{
							continue;
						}

						if ( m_pChTool != null )
						{
							if (  pChild.name == "Bip001 Head" )
							{
								m_pChTool.m_vCenterPos = new Vector3( 0 , pChild.position.y , 0 );
								m_pChTool.SetCamera();
							}
						}
					}
				}
			}
		}
		
		// When the drawer's model object changes (new model, reload or display switch), the five
		// bone lists are rebuilt from its hierarchy.
		if ( m_pUnitDraw.GetOwnwerModel() != m_pBipedOwner )
		{
			m_pBipedOwner = m_pUnitDraw.GetOwnwerModel();
			
			if ( m_pMainList != null )
			{
				m_pMainList.items.Clear();
			}

			if ( m_pMainList != null )
			{
				m_pSubList.items.Clear();
			}

			if ( m_pTopList != null )
			{
				m_pTopList.items.Clear();
			}

			if ( m_pMiddleList != null )
			{
				m_pMiddleList.items.Clear();
			}

			if ( m_pBottomList != null )
			{
				m_pBottomList.items.Clear();
			}

			WeaponPartInfo pMainWeapon = m_pUnitDraw.GetWeaponModelPart( eWeaponType.eWeaponRightHandWeapon );

			WeaponPartInfo pSubWeapon = m_pUnitDraw.GetWeaponModelPart( eWeaponType.eWeaponLeftHandWeapon );


			if (  m_pBipedOwner != null )
			{
				Transform[] pTransforms = m_pBipedOwner.GetComponentsInChildren<Transform>();

				if ( pTransforms != null )
				{
					foreach ( Transform pChild in pTransforms )
					{
						if ( pChild == null )
						{
							continue;
						}

						//가운데 표시 기준점
						if ( m_pChTool != null )
						{
							if (  pChild.name == "Bip001 Head" )
							{
								m_pChTool.m_vCenterPos = new Vector3( 0 , pChild.position.y , 0 );
								m_pChTool.SetCamera();
							}
						}

						// Keeps transforms whose names contain Bip001, Bip002 or Bone, but drops
						// names containing Bip001 L, Bip001 R, Bip002 L or Bip002 R. For example,
						// Bip001 Prop1 is listed and Bip001 L Hand is not.
						if(pChild.name.IndexOf("Bip001") == -1 
					       		&& pChild.name.IndexOf("Bip002") == -1
					   			&& pChild.name.IndexOf("Bone") == -1 )
						{
							continue;
						}

						if ( pChild.name.IndexOf("Bip001 L") != -1
					        	|| pChild.name.IndexOf("Bip001 R") != -1 
					   			|| pChild.name.IndexOf("Bip002 L") != -1 
					    		|| pChild.name.IndexOf("Bip002 R") != -1 )
						{
							continue;
						}


						if ( m_pMainList != null )
						{
							m_pMainList.items.Add( pChild.name );
						}
						
						if ( m_pSubList != null )
						{
							m_pSubList.items.Add( pChild.name );
						}
						
						if ( m_pTopList != null )
						{
							m_pTopList.items.Add( pChild.name );
						}
						
						if ( m_pMiddleList != null )
						{
							m_pMiddleList.items.Add( pChild.name );
						}
						
						if ( m_pBottomList != null )
						{
							m_pBottomList.items.Add( pChild.name );
						}

					}
				}
			}


			// The weapon lists select the bone each weapon is attached to, or the first listed
			// bone when that hand has no weapon.
			if( pMainWeapon != null )
			{
				m_pMainList.selection = pMainWeapon.m_AttachBiped;
			}
			else
			{
				m_pMainList.selection = m_pMainList.items[0];
			}


			if( pSubWeapon != null )
			{
				m_pSubList.selection = pSubWeapon.m_AttachBiped;
			}
			else
			{
				m_pSubList.selection = m_pSubList.items[0];
			}
		
			// The top, middle and bottom lists select the bone names stored in the model
			// description.
			if ( m_pTopList != null )
			{
				m_pTopList.selection = m_PlayModel.strTopBone;
			}
			else
			{
				m_pTopList.selection = m_pTopList.items[0];
			}

			if ( m_pMiddleList != null )
			{
				m_pMiddleList.selection = m_PlayModel.strMiddleBone;
			}
			else
			{
				m_pMiddleList.selection = m_pMiddleList.items[0];
			}

			if ( m_pBottomList != null )
			{
				m_pBottomList.selection = m_PlayModel.strBottomBone;
			}
			else
			{
				m_pBottomList.selection = m_pBottomList.items[0];
			}

			// Group 0 is reloaded so its clips are bound to the new model object.
			SelGroup(0);
		}

		
		ModelDisplayInfo pInfo = m_PlayModel.GetModelDisplayInfo( m_iSelDisplay );
		
		if ( pInfo != null )
		{
			int i = 0;
			
			//무기 스케일
			for ( i = 0 ; i < 2 ; ++i )
			{
				// Pass 0 reads the main (right hand) weapon scale box and pass 1 the sub (left
				// hand) box; a box that does not parse as a number is skipped.
				bool bFloatSet = false;

				bool bMain = true;

				eWeaponType eWeponType = eWeaponType.eWeaponRightHandWeapon;

				if ( i == 0 )
				{
					if ( float.TryParse ( m_pMWScaleInput.text , out result ) )
					{
						bFloatSet = true;
					}
				}
				else
				{
					if ( float.TryParse ( m_pSWScaleInput.text , out result ) )
					{
						bFloatSet = true;
						bMain = false;
						eWeponType = eWeaponType.eWeaponLeftHandWeapon;
					}
				}

				if ( !bFloatSet )
				{
					continue;
				}
				

				WeaponInfo pWeponInfo = pInfo.GetWeaponInfo(bMain);
				
				// Only a changed value is applied, both to the display data and to the live weapon
				// part, whose model is then rescaled and reattached.
				if ( pWeponInfo != null && pWeponInfo.fScale != result  )
				{
					pWeponInfo.fScale = result;
				
					WeaponPartInfo pTemp = m_pUnitDraw.GetWeaponModelPart( eWeponType );
					
					if ( pTemp == null )
					{
						continue;
					}
				
					pTemp.m_fScale = result;
					
					if ( pTemp.m_pLinkModel != null )
					{
						pTemp.m_pLinkModel.transform.localScale = new Vector3(result,result,result);
						
						m_pUnitDraw.SetWeaponAttach(pTemp);
					}
				}
			}
		}
		
				
		// A row with keyboard focus does not count as changed, so typing does not commit each
		// keystroke. When any unfocused row differs from its cache, all ten rows are copied and
		// the display's effect table is rebuilt.
		bool bEffectFlag = false;
		
		int iE = 0 ; 
		
		for ( iE = 0 ; iE < EffectListCount  ; ++iE )
		{
			if ( m_pEffetLists[iE] != null )
			{
				if ( m_pEffetLists[iE].pInputFile.selected
				     || m_pEffetLists[iE].pInputID.selected )
				{
					continue;
				}

				if ( ( m_pEffetLists[iE].strFile != m_pEffetLists[iE].pInputFile.text
				      || m_pEffetLists[iE].strID != m_pEffetLists[iE].pInputID.text ) )
				{
					bEffectFlag = true;
				}

			}
		}
	
		if ( bEffectFlag )
		{
			for ( iE = 0 ; iE < EffectListCount  ; ++iE )
			{
				m_pEffetLists[iE].strFile = m_pEffetLists[iE].pInputFile.text ;
				m_pEffetLists[iE].strID = m_pEffetLists[iE].pInputID.text;
			}


			// Without a selected display the frame ends here, before the history, speed and key
			// handling below.
			if ( pInfo == null )
			{
				return true;
			}

			Dictionary<string,string> pEffetDic = pInfo.GetEffectDic();

			// The table is rebuilt from scratch; rows with an empty ID or file are left out.
			pEffetDic.Clear();

			for ( iE = 0 ; iE < EffectListCount  ; ++iE )
			{
				if ( string.IsNullOrEmpty(m_pEffetLists[iE].strFile ) || string.IsNullOrEmpty(m_pEffetLists[iE].strID) )
				{
					continue;
				}
			
				pInfo.AddEffectList( m_pEffetLists[iE].strID , m_pEffetLists[iE].strFile );
			}
		}


		//히스토리-----------------
		if ( Input.GetKeyDown(KeyCode.Z) && Input.GetKey(KeyCode.LeftShift) )
		{
			// Shift+Z steps back one snapshot. It is ignored while a previous undo or redo is
			// still counting down.
			if ( m_HistoryIndex > 0 && m_HistoryLoad == 0 )
			{
				m_HistoryIndex--;
				m_HistoryLoad = 3;
			}
		}

		if ( Input.GetKeyDown(KeyCode.Y) && Input.GetKey(KeyCode.LeftShift) )
		{
			// Shift+Y steps forward, bounded by the list length and by m_HistoryMax - 1.
			if ( m_HistoryIndex < m_HistoryMax - 1  && m_HistoryIndex < m_HistoryList.Count - 1 && m_HistoryLoad == 0 )
			{
				m_HistoryIndex++;
				m_HistoryLoad = 3;
			}
		}

		// A reserved save runs on the third Update after HistorySaveReserve, by which time the
		// change has been applied.
		if ( m_HistorySave > 0 )
		{
			m_HistorySave--;
			
			if ( m_HistorySave == 0 )
			{
				HistorySave( m_HistorySaveType );
			}
		}

		// HistoryLoad restores the snapshot while the countdown is 3, then only counts down on the
		// next two calls.
		if ( m_HistoryLoad > 0 )
		{
			HistoryLoad();
		}

		if ( m_HistoryEnable > 0 )
		{
			m_HistoryEnable--;
		}
		//-------------------------

		m_pAniSpeedLabel.text = string.Format("{0:0.00}", ( m_pAniSpeedSlider.sliderValue * 2.0f ) );

		// Speed slider values 0 to 1 map to Time.timeScale 0 to 2, so 0.5 is normal speed. A speed
		// of 0 pauses the preview and any other value resumes it.
		if ( m_pUnitDraw != null )
		{
			Time.timeScale = m_pAniSpeedSlider.sliderValue * 2.0f;

			if ( m_pAniSpeedSlider.sliderValue == 0.0f )
			{
				TogglePlayButton(false);
			}
			else
			{
				TogglePlayButton(true);
			}
		}

		// Escape closes the event editor without committing the form.
		if ( Input.GetKeyUp(KeyCode.Escape) )
		{
			m_pEventEditUI.SetActive(false);
		}
	
		// F1 toggles the sample image and the whole UI root.
		if ( Input.GetKeyDown(KeyCode.F1) )
		{
			m_pSampleUIImage.SetActive(!m_pSampleUIImage.active);
			m_RootAnchor.gameObject.SetActive(!m_RootAnchor.gameObject.active);
		}


		return true;
	}

	/// <summary>
	/// Restores m_HistoryList[m_HistoryIndex]. A BASE entry rebuilds the whole model through
	/// SetXmlString; ANI_INFO and ANI_SEL entries load that clip's events through SetAniXml and
	/// relabel the current clip. Setting m_HistoryEnable to 5 stops the list selections changed by
	/// the reload from being saved as new edits.
	/// </summary>
	void HistoryLoad()
	{
		if ( m_HistoryLoad == 3 )
		{
			m_HistoryEnable = 5;

			m_pRootBox.enabled = false;
			
			//동작 불러오기
			switch(m_HistoryList[m_HistoryIndex].Type)
			{
			case History.HISTORY_TYPE.BASE:
				SetXmlString( m_HistoryList[m_HistoryIndex].Value );
				break;
			case History.HISTORY_TYPE.ANI_INFO:
			case History.HISTORY_TYPE.ANI_SEL:
				SetAniXml( (eAniType)m_HistoryList[m_HistoryIndex].Index , m_HistoryList[m_HistoryIndex].Value );
				m_CurAniLabel.text = GetAniString( m_HistoryList[m_HistoryIndex].Index );
				break;
			}

			// The drawer is switched back to the basic group after any restore.
			m_pUnitDraw.ChangeAniGroup( eAniGroupType.eAni_GroupBasic );
		}
		else if ( m_HistoryLoad == 1 )
		{

		}

		m_HistoryLoad--;
	}


	/// <summary>
	/// Replaces the current clip's event list with one parsed from event XML in the GetAniXmlString
	/// format, gives it to the drawer and lays out the buttons again. It sets the current clip type
	/// but does not load a clip file; an empty string changes nothing.
	/// </summary>
	private void SetAniXml(eAniType Type , string xml)
	{
		if ( xml == string.Empty )
		{
			return ;
		}

		m_eNowAniType = Type;
		
		m_pEvent = new AniEventInfo();
		
		m_pEvent.Load(xml);

		m_pUnitDraw.SetAniEvent(m_pEvent);

		ReCountButtonPos();
	}

	/// <summary>
	/// Updates the ani event.
	/// </summary>
	public void UpdateAniEvent()
	{
		//실행중인 에니 이벤트에서 특정좌표에 있는 이벤트 수행.
		
		AniEventInfo pInfo = m_pEvent;
		
		// With an event list loaded, fires each event whose normalized time lies in the half-open
		// range from the previous frame (exclusive) to the current frame (inclusive), both divided
		// by the clip length. For example, frames 9 and 12 of a 30-frame clip give 0.3 to 0.4: an
		// event at 0.4 fires now, and one at exactly 0.3 does not.
		if ( pInfo == null )
		{
			return ;
		}
		
		//이전 프레임과 새 프레임 갱신하는거
		float fBefore = m_pUnitDraw.GetBeforeFrame();
		float fNow = m_pUnitDraw.GetAnimFrame();
		
		float fTotalLength = m_pUnitDraw.GetAnimLength();

		float fTimeBefore = fBefore / fTotalLength;
		float fTimeNow = fNow / fTotalLength;

		// At or past either end of the clip, the camera is restored and the SummonSkillBack toggle
		// is reset.
		if ( fTimeBefore >= 1.0f || fTimeBefore <= 0.0f )
		{
			bCameraBlack = false;
			m_pChTool.CameraOrigin();
		}

		EventParam pParam = null;
		EffectManager pPool = EffectManager.Instance();
		
		for( int i = 0 ; i < pInfo.GetEventCount() ; ++i )
		{
			pParam = pInfo.GetEventAni(i);
			
			if ( pParam == null )
			{
				continue;
			}
			
			if ( pParam.m_fTime > fTimeBefore && pParam.m_fTime <= fTimeNow )
			{
				switch(pParam.m_eEventType)
				{
				case eAniEventType.eEvent_Action:
					//여기서 프레임 검사하면 됨
					break;
				// P1 and P2 are parsed as floats, giving 0 when they do not parse. P2 is scaled by
				// 0.02, so a P2 of 10 passes 0.2 to the shake.
				case eAniEventType.eEvent_Camera:
					if ( m_pChTool != null )
					{
						float fParam1;
						float.TryParse( pParam.m_StrParam , out fParam1 );
						
						float fSpeed;
						float.TryParse( pParam.m_StrParam2 , out fSpeed );
						
						m_pChTool.PlayCameraShake(fParam1, 0.02f * fSpeed);
					}
					break;
				// Alternates on each crossing: the first darkens the camera using P1 and the
				// reversal setting, the next restores it.
				case eAniEventType.eEvent_SummonSkillBack:
					if ( !bCameraBlack )
					{
						m_pChTool.CameraBlack(pParam.m_StrParam , m_ReversalCameraCheckbox.isChecked );
						bCameraBlack = true;
					}
					else
					{
						m_pChTool.CameraOrigin();
						bCameraBlack = false;
					}
					break;
				// The stiffness time is P1, or 0.1 when P1 is empty, not a number, or not
				// positive.
				case eAniEventType.eEvent_Stiff:
					float fTime;
					
					if ( string.IsNullOrEmpty( pParam.m_StrParam )
					    || !float.TryParse( pParam.m_StrParam , out fTime ) )
					{
						fTime = 0.1f;
					}
					else if( fTime <= 0.0f )
					{
						fTime = 0.1f;
					}
					
					m_pUnitDraw.PlayStiff(fTime);
					break;
				case eAniEventType.eEvent_Skill:
					break;
				// A P2 of 1 turns the model back to the rotation saved by the last turning event.
				// Otherwise P1 is parsed as a rotation (plus 180 when the reversal checkbox is
				// on), and the current rotation is saved first. An empty P2 does nothing.
				case eAniEventType.eEvent_FixedRotation:
					if( !string.IsNullOrEmpty(pParam.m_StrParam2) )
					{
						if ( pParam.m_StrParam2 == "1" )
						{
							m_pUnitDraw.SetRotation(m_iBeginEventRot);
						}
						else
						{
							int Result;
							
							if ( int.TryParse( pParam.m_StrParam , out Result ) )
							{
								if ( m_ReversalCameraCheckbox.isChecked )
								{
									Result += 180;
								}
								
								m_iBeginEventRot = (int)m_pUnitDraw.GetRotation();
								
								m_pUnitDraw.SetRotation(Result);
							}
						}
					}
					
					break;
				case eAniEventType.eEvent_ChangeShader:
					if ( m_pUnitDraw != null )
					{
						float fResult;
						// A P3 that does not parse passes 0.
						float.TryParse( pParam.m_StrParam3 , out fResult );
						
						m_pUnitDraw.SetChangeShader( pParam.m_StrParam
						                            , fResult
						                            , pParam.m_StrParam2 );
					}
					break;
				// P2 names the trail in the effect pool; a P1 of 1 passes 1 to PlayTrail, and
				// anything else passes 0.
				case eAniEventType.eEvent_Trail:
					TrailElement pElement = pPool.GetTrail( pParam.m_StrParam2 );
					
					if ( pParam.m_StrParam != null && pParam.m_StrParam == "1" )
					{
						m_pUnitDraw.PlayTrail( 1, pElement);
					}
					else
					{
						m_pUnitDraw.PlayTrail( 0, pElement);
					}
					break;
				// A P1 of NULL, in any case, stops the looping effect keyed by P4. Otherwise a P4
				// that is set and not NULL is a loop key: an effect already running under it is
				// not started again, and a new effect is recorded under it.
				case eAniEventType.eEvent_Effect:
					if ( string.Compare( pParam.m_StrParam , "NULL" , true ) == 0 )
					{
						if ( m_pLoopEffects.Count > 0 )
						{
							ClearLoopEffectElement( pParam.m_StrParam4 );
						}
					}
					else
					{
						EffectElement pEff = null;
						
						bool bFlag = false;
						
						//idid 있는 경우 튜토리얼같이 지속적으로 나와야할 때
						if ( pParam.m_StrParam4 != null
						    && string.Compare( pParam.m_StrParam4 , "NULL" , true ) != 0 )
						{
							// The break leaves the switch, skipping the duplicate start.
							if ( m_pLoopEffects.TryGetValue( pParam.m_StrParam4 , out pEff ) )
							{
								break ;
							}
							
							bFlag = true;
						}
						
						
						
						// P2 names a bone. When it is found, the effect starts at the bone's
						// position with rotation 0; otherwise it starts at the model's position
						// with the model's yaw.
						Transform pTempTrans = m_pUnitDraw.FindTransform(pParam.m_StrParam2);
						
						// P1 is first looked up in the display's effect table. If that gives
						// nothing, P1 itself is used as the effect name.
						string strParam = m_pUnitDraw.GetModelEffect( pParam.m_StrParam );
						
						if ( string.IsNullOrEmpty(strParam) )
						{
							strParam = pParam.m_StrParam;
						}
						
						if ( pTempTrans != null )
						{
							pEff = pPool.PlayEffect( strParam
							                        , pTempTrans.position
							                        , 0.0f
							                        , 1.0f);
						}
						else
						{
							pEff = pPool.PlayEffect( strParam
							                        , m_pUnitDraw.GetPosition()
							                        , m_pUnitDraw.GetOwnwerModel().transform.eulerAngles.y
							                        , 1.0f);
						}
						
						if ( pEff != null )
						{
							// A P3 of 1 keeps the effect attached to the bone, or to the model
							// when the bone was not found.
							if ( pParam.m_StrParam3 == "1" )
							{
								if ( pTempTrans != null )
								{
									EffectManager.Instance().SetEffectAttachTrans( pEff , pTempTrans );
								}
								else
								{
									EffectManager.Instance().SetEffectAttachTrans( pEff , m_pUnitDraw.GetOwnwerModel().transform );
								}
							}
							
							if ( bFlag )
							{
								m_pLoopEffects.Add( pParam.m_StrParam4 , pEff );
							}
						}
					}
					
					
					break;
				// A P3 of NULL plays for every sound type; any other non-empty P3 must equal
				// m_SountPlayType or the event is skipped. A P2 of 1 stops the sound named by P1
				// instead of playing it.
				case eAniEventType.eEvent_Sound:
					
					SoundManager pSound = SoundManager.Instance();
					if ( ! string.IsNullOrEmpty( pParam.m_StrParam3 ) )
					{
						if ( pParam.m_StrParam3 == "NULL" )
						{}
						else if ( pParam.m_StrParam3 != m_SountPlayType )
						{
							break;
						}
					}

					if ( ! string.IsNullOrEmpty( pParam.m_StrParam2 )
					    && pParam.m_StrParam2 == "1" )
					{
						pSound.StopEffect( pParam.m_StrParam );
					}
					else
					{
						pSound.PlayEffect( pParam.m_StrParam , false );
					}
					break;
				// A P1 of 1 mutes background music; any other value unmutes it.
				case eAniEventType.eEvent_BgmMute:
					
					bool bStop = false;

					if ( ! string.IsNullOrEmpty( pParam.m_StrParam )
					    && pParam.m_StrParam == "1" )
					{
 						bStop = true;
					}
					SoundManager.Instance().SetBgmMute( bStop );
					break;
				// A P1 of 1 shows the weapon and anything else hides it. P2 selects the weapon
				// type, or 0 when it does not parse.
				case eAniEventType.eEvent_ShowWeapon:
					
					bool bShow = false;

					if ( pParam.m_StrParam == "1" )
					{
						bShow = true;
					}

					int iWeponType = 0;

					if ( !int.TryParse( pParam.m_StrParam2 , out iWeponType ) )
					{
						iWeponType = 0;
					}
					
					if ( m_pUnitDraw != null )
					{
						m_pUnitDraw.SetWeaponActive( bShow , iWeponType );
					}

					break;
				// Fires only when P1 parses as a number. P3 defaults to 0.5, and P2 and P4 default
				// to 0, when they do not parse.
				case eAniEventType.eEvent_Bunshin:
					float fTime2;
					if ( float.TryParse( pParam.m_StrParam , out fTime2 ) )
					{
						float fScale;
						if ( !float.TryParse( pParam.m_StrParam3 , out fScale ) )
						{
							fScale = 0.5f;
						}

						float fAlpha;
						if ( !float.TryParse( pParam.m_StrParam2 , out fAlpha ) )
						{
							fAlpha = 0;
						}

						float fGhostTime;
						if ( !float.TryParse( pParam.m_StrParam4 , out fGhostTime ) )
						{
							fGhostTime = 0;
						}

						m_pUnitDraw.AddBunshin( fTime2 , fAlpha , fScale , fGhostTime );
					}
					break;
				default:
					break;
				}
			}
		}
	}

	/// <summary>
	/// Turns off the SelectState highlight on every selected event button, then empties the
	/// selection.
	/// </summary>
	public void ClearMultSelect()
	{
		for ( int i = 0 ; i < m_SelectEventList.Count ; ++i )
		{
			//선택표시
			UISprite[] pSprites = m_pEventbuttons[ m_SelectEventList[i] ].GetComponentsInChildren<UISprite>(true);
			
			for ( int j = 0 ; j < pSprites.Length ; ++j )
			{
				if ( pSprites[j].name == "SelectState" )
				{
					pSprites[j].gameObject.SetActive(false);
					break;
				}
			}

		}
		m_SelectEventList.Clear();
	}

	/// <summary>
	/// Raises the click event.
	/// </summary>
	/// <param name="gs">Gs.</param>
	public override void OnClick( GameObject gs )
	{
		
		// Dispatches on the clicked object's name. Any click without Shift drops the
		// multi-selection first. Buttons that open the file browser only record m_eNowEditType and
		// enable the root collider, and OpenFile does the actual work later. Edits to model or
		// event data reserve a history save. Some branches return, while others fall through to
		// the later name checks.
		if ( !Input.GetKey(KeyCode.LeftShift) && m_SelectEventList.Count > 0 )
		{
			ClearMultSelect();
		}

		if ( gs == null )
		{
			return ;
		}
		
		if ( m_pChTool == null )
		{
			return ;
		}
		
		if ( gs.name == "NewButton" )
		{
			//파일 불러오기
			m_pChTool.OpenFileBrowser("*.fbx" ,"Unit\\");
			// OpenFile passes the chosen .fbx to ProcNew, which makes it the base model of a fresh
			// description.
			m_eNowEditType = eNowPlayStyle.eNewFile;
			m_pRootBox.enabled = true;
			
			return ;
		}

		//추가
		if ( gs.name == "DAddButton" )
		{
			ProcDisplayAdd();
			return ;
		}
		
		if ( gs.name == "DDelButton" )
		{
			ProcDisplayDel();
			HistorySaveReserve( History.HISTORY_TYPE.BASE );
			return ;
		}

		if ( gs.name == "AButton" )
		{
			//파일 불러오기
			if ( m_PlayModel == null )
			{
				return ;
			}

			// Clip files must come from the model folder; OpenFile ignores files from anywhere
			// else.
			m_pChTool.OpenFileBrowser("*.anim" , m_DefFolder );
			m_eNowEditType = eNowPlayStyle.eOpenAniFile;
			m_pRootBox.enabled = true;
			return ;
		}

		if ( gs.name == "SaveButton" )
		{
			//세이브
			SaveXml();
		}

		if ( gs.name == "ADButton" )
		{
			//삭제
			ProcDeleteAni();
			HistorySaveReserve( History.HISTORY_TYPE.BASE );
			return ;
		}
		
		if ( gs.name == "PButton" )
		{
			//파일 불러오기
			if ( m_PlayModel == null )
			{
				return ;
			}

			m_pChTool.OpenFileBrowser("*.fbx" , m_DefFolder );
			m_eNowEditType = eNowPlayStyle.eOpenPartFile;
			m_pRootBox.enabled = true;
			return ;
		}
		
		//파츠 삭제
		if ( gs.name == "PDButton" )
		{
			ProcDeletePart();
			HistorySaveReserve( History.HISTORY_TYPE.BASE );
		}


		if ( gs.name == "OpenButton" )
		{
			m_pChTool.OpenFileBrowser("*.xml" ,  "unit\\modelinfo\\");
			m_eNowEditType = eNowPlayStyle.eOpenFile;
			m_pRootBox.enabled = true;
			return ;
		}
		
		// Play and stop act on the speed slider; Update then turns playback on or off from its
		// value.
		if ( gs.name == "PlayButton" )
		{
			if ( m_bPlayAnim )
			{
				AniStop();
			}
			else
			{
				AniPlay();
			}
		}
	
		if ( gs.name == "MWAddButton" )
		{
			//파일 불러오기
			m_pChTool.OpenFileBrowser("*.fbx" , m_DefFolder );
			m_eNowEditType = eNowPlayStyle.eOpenMainWeapon;
			m_pRootBox.enabled = true;
			return ;
		}
		
		if ( gs.name == "SWAddButton" )
		{
			//파일 불러오기
			
			m_pChTool.OpenFileBrowser("*.fbx" , m_DefFolder );
			m_eNowEditType = eNowPlayStyle.eOpenSubWeapon;
			m_pRootBox.enabled = true;
			return ;
		}

		if ( gs.name == "ClearEffect" )
		{
			ClearLoopEffects();
		}

		// Toggles each effect row. The play list panel is shown when a row is hidden and hidden
		// when a row is shown.
		if ( gs.name == "ShowButton" )
		{
			Transform[] pTransforms = m_pParent.GetComponentsInChildren<Transform>(true);
			
			int i = 0;
			int j = 0;
			
			for ( i = 0 ; i < pTransforms.Length ; ++i )
			{
				if ( pTransforms[i] == null )
				{
					continue;
				}

				for ( j = 1 ; j <= EffectListCount ; ++j )
				{
					if ( pTransforms[i].name == "EffectList" + j)
					{
						if ( pTransforms[i].gameObject.activeSelf )
						{
							pTransforms[i].gameObject.SetActive(false);

							m_PlayListAnchor.gameObject.SetActive(true);
						}
						else
						{
							pTransforms[i].gameObject.SetActive(true);

							m_PlayListAnchor.gameObject.SetActive(false);
						}
						break;
					}
				}
			}
		}

		if ( gs.name == "SWDelButton" )
		{
			DeleteWeapon( false );
			HistorySaveReserve( History.HISTORY_TYPE.BASE );
			return ;
		}
		
		if ( gs.name == "MWDelButton" )
		{
			DeleteWeapon( true );
			HistorySaveReserve( History.HISTORY_TYPE.BASE );
			return ;
		}
		
		// Adds an event at the play slider position and opens it in the editor.
		if ( gs.name == "EditButton" )
		{
			ProcAddEvent( );
			HistorySaveReserve( History.HISTORY_TYPE.ANI_INFO );

			RenewalAniEvent( (int)m_eNowAniType );
			return ;
		}

		if ( gs.name == "ASaveButton" )
		{
			ProcAniSaveProc( );
			return ;
		}

		// Shift-click toggles the event in the multi-selection, and a plain click opens it in the
		// editor. Other names containing EventButton, such as OKEventButton, match no index here
		// and fall through to their own checks.
		if ( gs.name.IndexOf("EventButton") != -1 )
		{
			for ( int i = 0 ; i < AniEventInfo.MAXANIEVENT ; ++i )
			{
				if ( gs.name == "EventButton" + i )
				{
					if ( Input.GetKey(KeyCode.LeftShift) )
					{
						if ( !m_SelectEventList.Remove(i) )
						{
							m_SelectEventList.Add(i);

							//선택표시
							UISprite[] pSprites = m_pEventbuttons[ i ].GetComponentsInChildren<UISprite>(true);
							
							for ( int j = 0 ; j < pSprites.Length ; ++j )
							{
								if ( pSprites[j].name == "SelectState" )
								{
									pSprites[j].gameObject.SetActive(true);
									break;
								}
							}
						}
						else
						{
							//선택표시
							UISprite[] pSprites = m_pEventbuttons[ i ].GetComponentsInChildren<UISprite>(true);
							
							for ( int j = 0 ; j < pSprites.Length ; ++j )
							{
								if ( pSprites[j].name == "SelectState" )
								{
									pSprites[j].gameObject.SetActive(false);
									break;
								}
							}
						}
					}
					else
					{
						ProcEditAniEvent( i );
					}

					return ;
				}
			}
		}

		if ( gs.name == "OKEventButton" )
		{
			SetAniEvent( );
			HistorySaveReserve( History.HISTORY_TYPE.ANI_INFO );
			RenewalAniEvent( (int)m_eNowAniType );
		}

		if ( gs.name == "DelEventButton" )
		{
			m_pEventEditUI.SetActive(false);
			
			if ( m_pEvent == null )
			{
				return ;
			}
			
			m_pEvent.RemoveAniEvent( m_iEventNum );

			ReCountButtonPos();

			HistorySaveReserve( History.HISTORY_TYPE.ANI_INFO );
			RenewalAniEvent( (int)m_eNowAniType );
		}

		// Moves the open event to the clip's current play position by removing it and adding a new
		// event there with the old parameters. The form's values are then committed onto it.
		if ( gs.name == "TimeButton" )
		{
			EventParam pParam = m_pEvent.GetEventAni( m_iEventNum );
			
			m_pEvent.RemoveAniEvent( m_iEventNum );
			m_iEventNum = m_pEvent.AddEvent( m_pUnitDraw.GetAniFramePercent() );

			EventParam pNewParam = m_pEvent.GetEventAni(m_iEventNum);
			
			pNewParam.m_eEventType = pParam.m_eEventType;
			pNewParam.m_StrParam = pParam.m_StrParam;
			pNewParam.m_StrParam2 = pParam.m_StrParam2;
			pNewParam.m_StrParam3 = pParam.m_StrParam3;
			pNewParam.m_StrParam4 = pParam.m_StrParam4;

			SetAniEvent( );
			HistorySaveReserve( History.HISTORY_TYPE.ANI_INFO );

			ClearMultSelect();
			RenewalAniEvent( (int)m_eNowAniType );
		}

		// A plain click selects the clip and replaces the last queue entry with it; Shift-click
		// appends it. For example, the queue Idle, Run, Attack becomes Idle, Run, Walk after a
		// click on Walk, or Idle, Run, Attack, Walk with Shift. Rebuilt entries have no stored
		// event XML, so they reload events from the model when played.
		if ( gs.name.IndexOf("AniItem") != -1 )
		{
			for (  int i = 0 ; i < (int)eAniType.eAniType_MAX; ++i )
			{
				if ( gs.name == "AniItem" + i )
				{
					if ( !Input.GetKey(KeyCode.LeftShift) )
					{
						SelAni( i );

						if ( m_pAniPlayList.Count > 1 )
						{
							List<AniData> TempList = new List<AniData>(m_pAniPlayList);
						
							TempList.RemoveAt( m_pAniPlayList.Count - 1 );
							
							ClearAniPlayList();
							
							for( int j = 0 ; j < TempList.Count ; ++j )
							{
								AddAniPlayList((int)TempList[j].AniType);
							}
						}
						else
						{
							ClearAniPlayList();
						}

						HistorySaveReserve( History.HISTORY_TYPE.ANI_SEL );

						m_AniListAnchor.gameObject.SetActive(false);
					}
					
					AddAniPlayList( i );

					break;
				}
			}
		}
	
		// Removes one entry from a queue of two or more; the remaining entries are rebuilt in
		// order without stored event XML.
		if ( gs.name.IndexOf("PlayItem") != -1 )
		{
			if ( m_pAniPlayList.Count > 1 )
			{
				for (  int i = 0 ; i < (int)eAniType.eAniType_MAX; ++i )
				{
					if ( gs.name == "PlayItem" + i )
					{
						List<AniData> TempList = new List<AniData>(m_pAniPlayList);
						
						TempList.RemoveAt( i );

						ClearAniPlayList();

						for( int j = 0 ; j < TempList.Count ; ++j )
						{
							AddAniPlayList((int)TempList[j].AniType);
						}
					}
				}
			}
		}

		if ( gs.name == "AniList")
		{
			m_AniListClick = true;
			m_AniListAnchor.gameObject.SetActive(!m_AniListAnchor.gameObject.active);
		}

		// Flipping the reversal checkbox turns the model by 180 and shifts the saved FixedRotation
		// value by the same amount, so a later return event stays consistent.
		if ( gs.name == "ReversalCameraCheckBox" )
		{
			float fRot = m_pUnitDraw.GetRotation();
			if ( m_ReversalCameraCheckbox.isChecked )//Right
			{
				fRot += 180.0f;
				m_iBeginEventRot += 180;
			}
			else //Left
			{
				fRot -= 180.0f;
				m_iBeginEventRot -= 180;
				
			}
			
			m_pUnitDraw.SetRotation((int)fRot);
		}

		// A slider value of 0.5 maps to time scale 1.0, and 1.0 maps to 2.0.
		if ( gs.name == "OneSpeedButton" )
		{
			m_pAniSpeedSlider.sliderValue = 0.5f;
		}

		if ( gs.name == "TwoSpeedButton" )
		{
			m_pAniSpeedSlider.sliderValue = 1.0f;
		}
	
		// Clones the open event. The form is copied, and a new event is added at the slider
		// position, which opens the editor and resets the form. The form is then refilled from the
		// copy and committed, and the editor is reopened because SetAniEvent closes it.
		if ( gs.name == "EventCloneButton" )
		{
			m_CopyEventParam = GetEventParam();

			ProcAddEvent();
			ChangeAniEventUI(m_CopyEventParam);
			SetAniEvent();

			m_pEventEditUI.SetActive(true);

			HistorySaveReserve( History.HISTORY_TYPE.ANI_INFO );
			RenewalAniEvent( (int)m_eNowAniType );
		}

		if ( gs.name == "EventCopyButton" )
		{
			m_CopyEventParam = GetEventParam();
		}

		if ( gs.name == "EventPasteButton" && m_CopyEventParam != null )
		{
			ChangeAniEventUI(m_CopyEventParam);
		}

		// Sets the sound type that Sound events are filtered by.
		if ( gs.name == "OKSoundTypeButton" )
		{
			m_SountPlayType = m_pSoundTypeInput.text;
		}
	}

	/// <summary>
	/// Toggles the play button.
	/// </summary>
	/// <param name="bPlay">If set to <c>true</c> b play.</param>
	public void TogglePlayButton( bool bPlay )
	{
		// Sets the play state and the PLAY or STOP label, pausing or resuming the drawer. Starting
		// is refused, leaving the state unchanged, when the current group has no file for the
		// current clip; stopping has no such check.
		if ( m_pUnitDraw == null )
		{
			return ;
		}

		if ( bPlay )
		{
			AniGroupInfo p = m_PlayModel.GetAniGroup(m_eNowAniGroupType);
			
			if ( p == null || p.GetAni( m_eNowAniType ) == null )
			{
				return ;
			}
		}		

		// Syncing m_fPlayFrame here stops the next Update from treating the current slider value
		// as a user seek.
		m_fPlayFrame = m_pAniPlaySlider.sliderValue;
		
		if ( bPlay == false )
		{
			m_bPlayAnim = false;
			m_pUnitDraw.PauseAnim();
		}
		else
		{
			m_bPlayAnim = true;
			m_pUnitDraw.RePlayAnim();
		}

		if( m_pAniPlayLabel != null )
		{
			if ( m_bPlayAnim)
			{ 
				m_pAniPlayLabel.text = "STOP";
			}
			else
			{
				m_pAniPlayLabel.text = "PLAY";
			}
		}
	}

	/// <summary>
	/// Raises the press event.
	/// </summary>
	/// <param name="gs">Gs.</param>
	public override void OnPress( GameObject gs )
	{
		// Prepares a possible drag of an event button by recording its index, its EventParam and
		// the press position. If no group drag is active, the button's position in the sorted
		// selection becomes m_DragMultIndex. It stays -1 when the button is not selected, which
		// makes Update skip the group path.
		if ( gs == null )
		{
			return ;
		}

		//Ani Event Drage
		if ( gs.name.IndexOf("EventButton") != -1 )
		{
			int iIndex = 0;
			
			for ( iIndex = 0 ; iIndex < AniEventInfo.MAXANIEVENT  ; ++iIndex )
			{
				if ( gs.name == "EventButton" + iIndex )
				{
					m_iDragAniEvent = iIndex;

					// The reference is kept so a single drag can still copy these parameters after
					// the original event is removed.
					m_pDragEventParam = m_pEvent.GetEventAni(m_iDragAniEvent);

					m_PressMousePos = Input.mousePosition; 

					if ( m_DragMultIndex < 0 )
					{
						m_SelectEventList.Sort( SortSmall );
						
						for ( int i = 0 ; i < m_SelectEventList.Count ; ++i )
						{
							if ( m_SelectEventList[i] == iIndex )
							{
								m_DragMultIndex = i;
							}
						}
					}

					return ;
				}
			}
		}
		
		// Marks the press as inside the picker so the mouse-up check in Update does not close it.
		if ( gs.name.IndexOf("AniItem") != -1 )
		{
			m_AniListClick = true;
		}
	}

	/// <summary>
	/// Ends a drag on an event button: it reserves an event history save, clears the group-drag
	/// position and hides the time readout on the button at the dragged event's current index.
	/// Every release resets m_iDragAniEvent.
	/// </summary>
	public override void OnRelease( GameObject gs )
	{
		base.OnRelease( gs );

		if ( gs == null )
		{
			return ;
		}
		
		//Ani Event Drage
		if ( gs.name.Length > 11 && gs.name.Substring(0, 11) == "EventButton" )
		{
			// EventButton is 11 characters long, so only names with an index suffix, such as
			// EventButton0, pass the check. The save is reserved even for a press that did not
			// move the event.
			HistorySaveReserve( History.HISTORY_TYPE.ANI_INFO );

			m_DragMultIndex = -1;
			
			UILabel[] labels= m_pEventbuttons[m_iDragAniEvent].GetComponentsInChildren<UILabel>(true);
			
			for ( int i = 0 ; i < labels.Length ; ++i )
			{
				if ( labels[i].name ==  "Time" )
				{
					labels[i].gameObject.SetActive(false);
					break;
				}
			}
		}

		//Move 일때
		m_iDragAniEvent = -1;
	}

	/// <summary>
	/// Raises the select event.
	/// </summary>
	/// <param name="selString">Sel string.</param>
	public override void OnSelect( string selString )
	{
		// Finds the popup list whose selection equals the string and the item's position in it,
		// then acts according to which list it is. When several lists show the same string, as the
		// five bone lists can, only the first list found in the hierarchy is handled. Weapon-bone
		// and body-bone changes reserve a whole-model snapshot unless a history load finished
		// within the last five frames.
		if ( selString == string.Empty )
		{
			return ;
		}

		UIPopupList[] pLists = m_pParent.GetComponentsInChildren<UIPopupList>();
		
		if ( pLists == null )
		{
			return ;
		}
		
		int i = 0;
		int j = 0;

		History.HISTORY_TYPE HistoryType = History.HISTORY_TYPE.NONE;
		
		for ( i = 0 ; i < pLists.Length ; ++i )
		{
			if ( pLists[i] == null )
			{
				continue;
			}
		
			if ( pLists[i].selection != selString )
			{
				continue;
			}
			
			for ( j = 0 ; j < pLists[i].items.Count ; ++j )
			{
				if ( pLists[i].items[j] == selString )
				{
					if ( pLists[i] == m_pPartList )
					{
						SelPart( j );
					}
					else if ( pLists[i] == m_pDipslayList )
					{
						int iOut;
						
						// Display items are IDs, so the parsed number is the display ID and j is
						// its list position.
						if ( !int.TryParse( selString , out iOut ) )
						{

							return ;
						}
						
						SelDisplay(iOut , j );
					}
					else if ( pLists[i] == m_pGroupList )
					{
						SelGroup( j );
					}
					else if ( pLists[i] == m_pMainList )
					{
						AttachWeaponChange( true , selString );
						HistoryType = History.HISTORY_TYPE.BASE;
					}
					else if ( pLists[i] == m_pSubList )
					{
						AttachWeaponChange( false , selString );
						HistoryType = History.HISTORY_TYPE.BASE;
					}
					else if ( pLists[i] == m_pAniEventList )
					{
						SelAniEvent( j );
					}
					else if ( pLists[i] == m_pTopList )
					{
						HistoryType = History.HISTORY_TYPE.BASE;
					}
					else if ( pLists[i] == m_pMiddleList )
					{
						HistoryType = History.HISTORY_TYPE.BASE;
					}
					else if ( pLists[i] == m_pBottomList )
					{
						HistoryType = History.HISTORY_TYPE.BASE;
					}

					if ( HistoryType != History.HISTORY_TYPE.NONE && m_HistoryEnable == 0 )
					{
						HistorySaveReserve( HistoryType );
					}
					return ;
				}
			}
		}
	}

	/// <summary>
	/// Sels the group.
	/// </summary>
	/// <param name="iSel">I sel.</param>
	public void SelGroup(int iSel )
	{
		// Makes iSel the current animation group, clears every clip from the drawer and loads each
		// clip the group names from the model folder with forward slashes, then relabels the
		// picker. Clips load only when the drawer has a model object; with no model, only the
		// clearing happens.
		m_eNowAniGroupType = (eAniGroupType)iSel;


		if ( m_pUnitDraw != null )
		{
			m_pUnitDraw.RemoveAllAni();
		}
		
		if ( m_PlayModel == null )
		{
			return ;
		}

		AniGroupInfo p = m_PlayModel.GetAniGroup( m_eNowAniGroupType );
		
		string tempFolder = m_DefFolder.Replace( "\\" , "/" );
	
		int i = 0;
		
		for ( i = 0 ; i < (int)eAniType.eAniType_MAX ; ++i )
		{
			string strFile = null;

			if ( p != null )
			{
				strFile = p.GetAni( (eAniType)i );
			}

			if ( strFile != null )
			{
				if ( m_pUnitDraw.GetOwnwerModel() != null )
				{
					m_pUnitDraw.ChangeAnim( (eAniType)i , strFile , tempFolder );
				}
			}
			
			
			SetAniText(i, GetAniString(i));
		}

	}
	
	/// <summary>
	/// Sels the ani.
	/// </summary>
	/// <param name="iSel">I sel.</param>
	public void SelAni( int iSel )
	{
		//Ani Type
		m_eNowAniType = (eAniType)iSel;

		// Makes iSel the current clip. Its event list loads from the model when the current group
		// has a file for it, and is cleared otherwise. Then the editor closes and buttons are laid
		// out again. A running preview restarts the new clip from 0, or pauses when there is no
		// file.
		if ( m_PlayModel == null )
		{
			return ;
		}

		bool bFlag = false;

		AniGroupInfo p = m_PlayModel.GetAniGroup( m_eNowAniGroupType );
		string strFile = null;
		
		if ( p != null )
		{
			strFile = p.GetAni( (eAniType)iSel );
		}

		m_pEvent = null;
		
		if ( strFile != null )
		{
			bFlag = true;

			m_pEvent = new AniEventInfo();
			
			//이벤트 정보 불러오기
			m_pEvent.Load( m_PlayModel , GameModelDraw.PlayAniNames[iSel] );
			
			m_iEventNum = -1;
			
			//실행될 동작에 입력
			m_pUnitDraw.SetAniEvent(m_pEvent);
		}
		else
		{
			m_iEventNum = -1;

			if ( m_pUnitDraw != null )
			{
				m_pUnitDraw.SetAniEvent(null);
			}
		}
	
		m_CurAniLabel.text = GetAniString( iSel );

		m_pEventEditUI.SetActive(false);

		ReCountButtonPos();

		//플레이중이면 동작을 교체한다.
		//여기에서 갈아 껴줌
		if ( m_bPlayAnim )
		{
			if ( bFlag )
			{
				//에니메이션 변경
				m_pAniPlaySlider.sliderValue = 0.0f;
				m_fPlayFrame = 0.0f;
				m_pUnitDraw.PlayAnimAction( m_eNowAniType , false , false , 0.2f );
 			}
			else
			{
				//멈춤 버튼으로 바꾸기
				TogglePlayButton( false );
			}
		}
		
		// The name label adds the GetLocalSoundCVPath suffix only when an event file with that
		// suffix exists in the model folder; ProcAniSaveProc makes the same check when saving.
		if ( DataManager.IsStringFromFile(Directory.GetCurrentDirectory() + "\\Assets\\Resources\\"
		                                  + m_DefFolder + GameModelDraw.PlayAniNames[(int)m_eNowAniType] + DataManager.Instance().GetLocalSoundCVPath() + ".xml") )
		{
			m_AniNameLabel.text = "Ani: " + GameModelDraw.PlayAniNames[(int)m_eNowAniType] + DataManager.Instance().GetLocalSoundCVPath();
		}
		else
		{
			m_AniNameLabel.text = "Ani: " + GameModelDraw.PlayAniNames[(int)m_eNowAniType];
		}
	}
	
	/// <summary>
	/// Sels the display.
	/// </summary>
	/// <param name="iSel">I sel.</param>
	public void SelDisplay(int iSel , int iCount)
	{
		// Switches to the display with ID iSel, where iCount is its list position. The base mesh
		// and clips reload only when the old or new display has a biped part, or when the drawer
		// has no model object yet. Then the other parts, scale, weapons and ten effect rows are
		// refilled from the display, and weapons it lacks are removed from the live model.
		int iPrevSeldisplay = m_iSelDisplay;
		
		m_iSelDisplay = iSel;
		
		ClearLoopEffects();


		if ( m_PlayModel == null )
		{
			return ;
		}

		if ( m_pUnitDraw == null )
		{
			return ;
		}

		ModelDisplayInfo pPrev = m_PlayModel.GetModelDisplayInfo(iPrevSeldisplay);

		bool bBasicMeshLoad = false;
		
		if ( pPrev != null && pPrev.GetPart(eModelPartType.eModelPartBiped) != null )
		{
			bBasicMeshLoad = true;
		}

		ModelDisplayInfo p = m_PlayModel.GetModelDisplayInfo( m_iSelDisplay );
		
		if ( p != null && p.GetPart(eModelPartType.eModelPartBiped) != null )
		{
			bBasicMeshLoad = true;
		}

		//display info에 모델정보가 있을 경우 파츠 메쉬도 전부 로드한다.
		m_pUnitDraw.RemoveAllPart( bBasicMeshLoad );

		m_pUnitDraw.SetLinkModelDisplayID(m_iSelDisplay);
		
		//ㅇㅇ 로드됨
		if ( m_pUnitDraw.GetOwnwerModel() == null )
		{
			bBasicMeshLoad = true;
		}
	
		string tempFolder = m_DefFolder.Replace( "\\" , "/" );

		int i = 0;

		for ( i = 0 ; i < (int)eModelPartType.eModelPartType_MAX ; ++i )
		{
			string strFile = null;

			if ( p != null )
			{
				strFile = p.GetPart( (eModelPartType)i );
			}

			if ( strFile == null )
			{
				// The part list entry reads the part name, followed by a dash and the file when
				// the display sets that part.
				m_pPartList.items[i] = GameModelDraw.PartNames[i];
			}
			else
			{
				m_pPartList.items[i] = GameModelDraw.PartNames[i] + "- " + strFile;
			}

			//기본 몸등만 로드
			if ( i == 0 )
			{
				// Part index 0 loads from the display, or from the model's basic model when the
				// display names none. After it loads, the group's clips are rebound and the
				// current clip restarts.
				if ( !bBasicMeshLoad )
				{
					continue;
				}

				if ( strFile == null )
				{
					strFile = m_PlayModel.GetBasicModel();
				}

				if ( strFile != null )
				{
					m_pUnitDraw.ChangePart( (eModelPartType)i , strFile , tempFolder );
				}

				//ani 체인지
				for (int aniIndex = 0 ; aniIndex < (int)eAniType.eAniType_MAX ; ++aniIndex )
				{
					string strAni = null;

					AniGroupInfo pg = m_PlayModel.GetAniGroup( m_eNowAniGroupType );

					if ( pg == null )
					{
						continue;
					}
					
					strAni = pg.GetAni( (eAniType)aniIndex );
					
					if ( strAni == null )
					{
						continue;
					}
					
					if ( m_pUnitDraw.GetOwnwerModel() != null )
					{
						m_pUnitDraw.ChangeAnim((eAniType)aniIndex, strAni, tempFolder);
					}
			
					SetAniText( aniIndex, GetAniString( aniIndex ) );
				}
				
				//동작로딩후 강요 
				m_pUnitDraw.PlayAnimAction( m_eNowAniType 
				                           , false 
				                           , false 
				                           , 0.2f );

			}
			else
			{
				if ( strFile != null )
				{
					m_pUnitDraw.ChangePart( (eModelPartType)i , strFile , tempFolder );
				}
			}
		}

		if ( p != null && m_pScaleInput != null )
		{
			m_pScaleInput.text = string.Empty + p.GetScale();
		}
		
		// iCount is a list position, not a display ID.
		m_pDipslayList.selection = m_pDipslayList.items[iCount];

		m_pPartList.selection = m_pPartList.items[(int)m_eNowPartType];
	
		if ( p != null )
		{
			//Weapon
			WeaponInfo pWeapon = p.GetWeaponInfo(true);

			if ( pWeapon != null )
			{
				AddWeapon(true , pWeapon.strFile, pWeapon.strAttachBone , pWeapon.fScale );
			}
			else
			{
				DeleteWeapon(true);
			}
			
			pWeapon = p.GetWeaponInfo(false);
			
			if ( pWeapon != null )
			{				
				AddWeapon(false , pWeapon.strFile, pWeapon.strAttachBone , pWeapon.fScale );
			}
			else
			{
				DeleteWeapon(false);
			}


			m_pUnitDraw.SetScale(p.GetScale());

			//Effect-------------
		}

		for ( int iE = 0 ; iE < EffectListCount  ; ++iE )
		{
			if ( m_pEffetLists[iE] != null )
			{
				m_pEffetLists[iE].pInputFile.text = string.Empty;
				m_pEffetLists[iE].pInputID.text = string.Empty;
				
				m_pEffetLists[iE].strFile = null;
				m_pEffetLists[iE].strID = null;
			}
		}

		Dictionary<string,string> pEffetDic = p != null ? p.GetEffectDic() : null;

		int iCnt = 0;
		
		if ( pEffetDic != null && pEffetDic.Count > 0 )
		{
			foreach ( string strKey in pEffetDic.Keys )
			{
				if ( string.IsNullOrEmpty(strKey) )
				{
					continue;
				}
				
				string strTemp = p.Geteffect(strKey);
				
				if( string.IsNullOrEmpty(strTemp) )
				{
					continue;
				}
				
				// Rows fill in dictionary order, and entries beyond ten are not shown.
				if( m_pEffetLists[iCnt] != null )
				{
					m_pEffetLists[iCnt].pInputFile.text = strTemp;
					m_pEffetLists[iCnt].pInputID.text = strKey;
					
					m_pEffetLists[iCnt].strFile = strTemp;
					m_pEffetLists[iCnt].strID = strKey;
				}
				
				++iCnt;
				
				if ( iCnt >= EffectListCount )
				{
					break;
				}
			}
		}
		//-------------------
	}

	/// <summary>
	/// Sels the part.
	/// </summary>
	/// <param name="iSel">I sel.</param>
	public void SelPart( int iSel )
	{
		m_eNowPartType = (eModelPartType)iSel;
	}

	/// <summary>
	/// Must run before clicks are handled, because OnClick returns early while the tool is unset.
	/// </summary>
	public void SetParentTool( ChTool pTool )
	{
		m_pChTool = pTool;
	}

	/// <summary>
	/// Changing the type in the editor resets the form for that type and relabels the open event's
	/// button at once; the stored event changes only when the form is committed.
	/// </summary>
	public void SelAniEvent( int iSel )
	{
		if ( m_pEvent == null )
		{
			return ;
		}
		
		//UI 초기화
		InitAniEventUI( (eAniEventType)iSel );
		
		//버튼 내용 변경
		ChangeEventLabelText( (eAniEventType)iSel , m_iEventNum );
	}

	/// <summary>
	/// Handles the path the file browser returned, for the pending m_eNowEditType. A null path
	/// (cancelled dialog) or a path without a Resources folder only clears the pending type. The
	/// part after Resources splits into a folder with a trailing backslash and a bare name:
	/// ...\Assets\Resources\Unit\Hero\Hero.fbx gives Unit\Hero\ and Hero.
	/// </summary>
	public void OpenFile( string str )
	{
		m_pRootBox.enabled = false;

		if ( str == null )
		{
			m_eNowEditType = eNowPlayStyle.eNone;
			return ;
		}
		
		string tempStr = "Resources\\";

		int iTempIndex =	str.IndexOf( tempStr );

		if ( iTempIndex == -1 )
		{
			m_eNowEditType = eNowPlayStyle.eNone;
			return ;
		}

		string strTemp = str.Substring( iTempIndex
		                               + tempStr.Length , str.Length - ( iTempIndex + tempStr.Length ) );

		//Folder 이름
		string strDirectory = Path.GetDirectoryName ( strTemp ) + "\\";
		
		//확장자명
		string strExt = Path.GetExtension ( strTemp );

		//파일 이름
		string strFileName = Path.GetFileName( strTemp );
		strFileName = strFileName.Substring( 0 , strFileName.Length - strExt.Length );
		
		if ( m_eNowEditType == eNowPlayStyle.eNewFile )
		{
			m_DefFullPath = Path.GetDirectoryName ( str );

			ProcNew( strDirectory , strFileName );
		}
		else if ( m_eNowEditType == eNowPlayStyle.eOpenFile )
		{
			// Opening a file restarts history. The reserved BASE save runs three Updates later,
			// after ProcOpen has loaded the model, so the first snapshot is the loaded state.
			m_HistoryEnable = 5;
			m_HistoryIndex = -1;
			m_HistoryList.Clear();
			HistorySaveReserve( History.HISTORY_TYPE.BASE );
			ProcOpen( strDirectory , strFileName );
		}
		else
		{
			// Weapons attach to Bip001 Prop1 at scale 1 from any folder; the weapon bone lists can
			// move them afterwards.
			if ( m_eNowEditType == eNowPlayStyle.eOpenMainWeapon || m_eNowEditType == eNowPlayStyle.eOpenSubWeapon )
			{
				Debug.Log( Path.GetDirectoryName ( str ) );

				if ( m_eNowEditType == eNowPlayStyle.eOpenMainWeapon )
				{
					AddWeapon( true , strFileName , "Bip001 Prop1" , 1f );
				}
				else
				{
					AddWeapon( false , strFileName , "Bip001 Prop1" , 1f );
				}

				HistorySaveReserve( History.HISTORY_TYPE.BASE );
			}
			

			// Parts and clips are accepted only from the directory the model was loaded from.
			if ( m_DefFullPath != Path.GetDirectoryName ( str ) )
			{
				return ;
			}

			if ( m_eNowEditType == eNowPlayStyle.eOpenPartFile )
			{
				ProcSetPart( strDirectory , strFileName );
				HistorySaveReserve( History.HISTORY_TYPE.BASE );
			}
			
			if ( m_eNowEditType == eNowPlayStyle.eOpenAniFile )
			{
				ProcSetAni( strDirectory , strFileName );
				HistorySaveReserve( History.HISTORY_TYPE.BASE );
			}
		}

		m_pUnitDraw.ChangeAniGroup( eAniGroupType.eAni_GroupBasic );
		
		m_eNowEditType = eNowPlayStyle.eNone;
	}

	/// <summary>
	/// Discards the current model and drawer and builds a new description: the chosen folder, the
	/// chosen file as base model, and one display with ID 1 at scale 1. The drawer is built from
	/// script, placed at the origin, and turned to 270 when the reversal checkbox is on, or 90
	/// otherwise.
	/// </summary>
	public void ProcNew( string strDirectory , string strFileName )
	{
		if ( m_PlayModel != null )
		{
			m_PlayModel.RemoveDefaultModel();
		}

		m_pBipedOwner = null;

		//Xml 파일 불러오기
		m_PlayModel = null;

		if ( m_pUnitDraw != null )
		{
			m_pUnitDraw.Release();
			m_pUnitDraw = null;
		}


		ClearLoopEffects();

		m_PlayModel = new ModelInfo();

		m_DefFolder = strDirectory;


		UILabel[] pLabels = m_pParent.GetComponentsInChildren<UILabel>();

		if ( pLabels == null )
		{
			return ;
		}

		InitDisplay();
		
		for ( int i = 0 ; i < pLabels.Length ; ++i )
		{
			if ( pLabels[i] == null )
			{
				continue;
			}

			if ( pLabels[i].name == "BasicModelName" )
			{
				pLabels[i].text = "Biped: "+ strFileName ;
			}


			if ( pLabels[i].name == "FolderName" )
			{
				pLabels[i].text = "Folder: "+ strDirectory ;
			}
		}

		// The stored folder uses forward slashes, while m_DefFolder keeps backslashes for
		// comparison with OpenFile paths.
		strDirectory = strDirectory.Replace( "\\" , "/" );

		
		//요 모델링어캐잡고..
		m_PlayModel.SetFolder(strDirectory);
		m_PlayModel.SetBasicModel( strFileName );

		ModelDisplayInfo pInfo = m_PlayModel.AddModelDisplayInfo(1);
		pInfo.SetScale( 1.0f );

		UIInput[] inputs = m_pParent.GetComponentsInChildren<UIInput>();
		
		if ( inputs == null )
		{
			return ;
		}
		
		for ( int i = 0 ; i < inputs.Length ; ++i )
		{
			if ( inputs[i] == null )
			{
				continue;
			}

			if ( inputs[i].name == "NewFileInput" )
			{
				// The save name starts as NEWFILE; SaveXml and ResourcesBackup read it from this
				// input.
				inputs[i].text = "NEWFILE";
				break;
			}

		}
		//렌더러 초기화
		if ( m_pUnitDraw != null )
		{
			m_pUnitDraw.Release();
		}

		m_pUnitDraw = new GameModelDraw();
		m_pUnitDraw.m_bInTool = true;
		m_pUnitDraw.Create( strFileName );
		m_pUnitDraw.SetLinkModelInfo( m_PlayModel );
		m_pUnitDraw.SetLinkModelDisplayID( 1 );
		m_pUnitDraw.CreateModelByScript();
		m_pUnitDraw.SetPosition(0.0f,0.0f,0.0f);
		if ( m_ReversalCameraCheckbox.isChecked )
		{
			m_pUnitDraw.SetRotation(270);			
		}
		else
		{
			m_pUnitDraw.SetRotation(90);
		}
		
	}

	/// <summary>
	/// Puts the file name in the save-name input, then loads the description as a TextAsset from
	/// Resources (path without extension, forward slashes) and applies it. A missing asset leaves
	/// the current model in place.
	/// </summary>
	public void ProcOpen( string strDirectory , string strFileName )
	{
		UIInput[] inputs = m_pParent.GetComponentsInChildren<UIInput>();
		
		if ( inputs == null )
		{
			return ;
		}
		
		for ( int i = 0 ; i < inputs.Length ; ++i )
		{
			if ( inputs[i] == null )
			{
				continue;
			}
			
			if ( inputs[i].name == "NewFileInput" )
			{
				inputs[i].text = strFileName;
				break;
			}
			
		}

		strFileName =  strDirectory + strFileName; 

		strFileName = strFileName.Replace ( '\\', '/' );

		TextAsset pText = Resources.Load( strFileName , typeof(TextAsset) ) as TextAsset;

		if ( pText == null )
		{
			return ;
		}

		SetXmlString(pText.ToString());
	}

	/// <summary>
	/// Rebuilds everything from a whole-model XML string. It releases the old model and drawer,
	/// parses the string into a new ModelInfo, fills the display list with its IDs, and preloads
	/// each clip's events and animation data. It then selects the first display, group 0, clip 0
	/// and part 0, and resets the queue to clip 0. ProcOpen and undo of BASE snapshots use it.
	/// </summary>
	private void SetXmlString(string Text)
	{
		//초기화
		if ( m_PlayModel != null )
		{
			m_PlayModel.RemoveDefaultModel();
		}

		m_pBipedOwner = null;

		//파일 읽어서 채우기
		m_PlayModel = null;
		
		if ( m_pUnitDraw != null )
		{
			m_pUnitDraw.Release();
			m_pUnitDraw = null;
		}

		ClearLoopEffects();


		// false leaves the display list empty so it can be filled with the loaded IDs below.
		InitDisplay(false);

		m_PlayModel = new ModelInfo();
		m_PlayModel.m_bBasicAniLoad = false;

		XmlDocument refDoc = new XmlDocument();
		// With no XmlResolver set, the parser does not fetch external resources named in the
		// document.
		refDoc.XmlResolver = null;
		refDoc.Load(new StringReader(Text));
		
		XmlNode refMeshList = refDoc.DocumentElement;
		
		m_PlayModel.Load( refMeshList );

		m_pUnitDraw = new GameModelDraw();
		m_pUnitDraw.m_bInTool = true;
		m_pUnitDraw.SetLinkModelInfo( m_PlayModel );

		UILabel[] pLabels = m_pParent.GetComponentsInChildren<UILabel>();
		
		if ( pLabels == null )
		{
			return ;
		}


		// The model stores forward slashes; the tool's folder uses backslashes and ends with one.
		m_DefFolder = m_PlayModel.GetFolder().Replace( "/" , "\\" );
		
		Debug.Log ( m_DefFolder );
		for ( int i = 0 ; i < pLabels.Length ; ++i )
		{
			if ( pLabels[i] == null )
			{
				continue;
			}
			
			if ( pLabels[i].name == "BasicModelName" )
			{
				pLabels[i].text = "Biped: " + m_PlayModel.GetBasicModel() ;
			}
			
			
			if ( pLabels[i].name == "FolderName" )
			{
				pLabels[i].text = "Folder: " + m_DefFolder ;
			}
		}

		// Dropping the trailing backslash makes this path equal Path.GetDirectoryName of a file in
		// the folder, which is the comparison OpenFile makes. For example, the folder Unit/Hero/
		// gives ...\Assets\Resources\Unit\Hero.
		m_DefFullPath =  Directory.GetCurrentDirectory()  + "\\Assets\\Resources\\" + m_DefFolder.Substring(0 , m_DefFolder.Length - 1);
		Debug.Log ( m_DefFullPath );

		//Display 넣기
		int iCount= m_PlayModel.GetModelDisplayCount();
		
		// The first display in model order becomes the selection.
		for ( int i = 0 ; i < iCount ; ++i )
		{
			if ( i == 0 )
			{
				m_iSelDisplay = m_PlayModel.GetModelDisplayID( i );
			}

			// Display list items are the IDs as text, which OnSelect parses back into numbers.
			string str = string.Empty + m_PlayModel.GetModelDisplayID( i );
			m_pDipslayList.items.Add(str);
		}
	
		for ( int i = 0 ; i < (int)eAniType.eAniType_MAX; ++i )
		{
			//이벤트 정보 불러오기
			AniEventManager.Instance().GetEvent( m_PlayModel , GameModelDraw.PlayAniNames[i] );
			

			if ( string.IsNullOrEmpty( m_PlayModel.m_AniClipNames[i] ) )
			{
				continue;
			}

			//동작을 캐싱~
			ModelManager.Instance().GetModelData( m_PlayModel.m_AniClipNames[i] , m_PlayModel.GetFolder()
			                           ,  eLoadType.eLoadAni, false , m_PlayModel , 0  );
		}

		// SelDisplay expects the drawer to have the display ID already; list position 0 matches
		// the first ID added above.
		m_pUnitDraw.SetLinkModelDisplayID(m_iSelDisplay);
		SelDisplay(m_iSelDisplay , 0);

		SelGroup(0);
		
		SelAni(0);
		
		ClearAniPlayList();

		AddAniPlayList( 0 );

		SelPart( 0 );

		//자동 셋팅
		if ( m_ReversalCameraCheckbox.isChecked )
		{
			m_pUnitDraw.SetRotation(270);			
		}
		else
		{
			m_pUnitDraw.SetRotation(90);
		}
	}


	/// <summary>
	/// Assigns the chosen clip file to the current clip in the current group, creating the group
	/// when needed, and loads the clip when the drawer has a model object. Files outside the model
	/// folder are ignored.
	/// </summary>
	public void ProcSetAni( string strDirectory, string strFileName )
	{
		if ( m_pUnitDraw == null )
		{
			return ;
		}

		if ( m_PlayModel == null )
		{
			return ;
		}
		
		//경로가 다르면 로드 안함
		if ( strDirectory != m_DefFolder )
		{
			return ;
		}

		SetAniText((int)m_eNowAniType, GetAniString((int)m_eNowAniType));


		string tempFolder = m_DefFolder.Replace( "\\" , "/" );
		
		//해당 folder에 해당 정보 불러오기
		AniGroupInfo p = m_PlayModel.GetAniGroup( m_eNowAniGroupType );
		
		if ( p == null )
		{
			p = m_PlayModel.AddAniGroup( m_eNowAniGroupType );
		}

		if ( p == null )
		{
			return ;
		}

		if ( m_pUnitDraw.GetOwnwerModel() != null )
		{
			m_pUnitDraw.ChangeAnim( m_eNowAniType , strFileName , tempFolder );
		}
		
		p.SetAni( m_eNowAniType , strFileName );
	}
	
	/// <summary>
	/// Records a weapon in the selected display's slot, 0 for main and 1 for sub, creating the slot
	/// entry when empty. It then attaches the weapon to the drawer's right hand (main) or left hand
	/// (sub) and shows its file, scale and bone in the UI. The drawer attach runs even when no
	/// display is selected.
	/// </summary>
	public void AddWeapon( bool bMain , string strFile
	                      , string biped ,float fScale)
	{
		if ( m_pUnitDraw == null || m_PlayModel == null )
		{
			return ;
		}
		
		ModelDisplayInfo pInfo = m_PlayModel.GetModelDisplayInfo( m_iSelDisplay );
		
		if ( pInfo != null )
		{
			WeaponInfo pWeaponInfo = pInfo.GetWeaponInfo(bMain);
			
			if ( pWeaponInfo == null )
			{
				if ( bMain )
				{
					pInfo.m_pWeapons[0] = new WeaponInfo();
				}
				else
				{
					pInfo.m_pWeapons[1] = new WeaponInfo();
				}

				pWeaponInfo = pInfo.GetWeaponInfo(bMain);
			}
			
			if ( pWeaponInfo != null )
			{
				pWeaponInfo.fScale = fScale;
				
				pWeaponInfo.strAttachBone = biped;
				
				pWeaponInfo.strFile = strFile;
			}
		}

		//렌더에 반영
		if ( bMain)
		{
			m_pUnitDraw.AttachWeapon( eWeaponType.eWeaponRightHandWeapon , m_PlayModel.GetFolder()
			                         , strFile , biped , fScale );
			m_pMWScaleInput.text = string.Empty + fScale;
			m_pMainList.selection = biped;
		}
		else
		{
			m_pUnitDraw.AttachWeapon( eWeaponType.eWeaponLeftHandWeapon , m_PlayModel.GetFolder()
			                         , strFile , biped , fScale );
			m_pSWScaleInput.text = string.Empty + fScale;
			m_pSubList.selection = biped;
		}
		
		UILabel[] pLabels = m_pParent.GetComponentsInChildren<UILabel>();
		
		if ( pLabels == null )
		{
			return ;
		}

		for ( int i = 0 ; i < pLabels.Length ; ++i )
		{
			if ( bMain && pLabels[i].name == "MainWeapon" )
			{
				pLabels[i].text = strFile;
				break;
			}
			else if ( !bMain && pLabels[i].name == "SubWeapon" )
			{
				pLabels[i].text = strFile;
				break;
			}
		}
	}


	/// <summary>
	/// Moves a live weapon to another bone and stores that bone in the display; nothing happens
	/// when that hand has no weapon loaded.
	/// </summary>
	public void AttachWeaponChange( bool bMain , string strAttach )
	{
		WeaponPartInfo pTemp = null;

		if ( m_pUnitDraw == null )
		{
			return ;
		}

		if ( bMain )
		{
			pTemp = m_pUnitDraw.GetWeaponModelPart( eWeaponType.eWeaponRightHandWeapon );
		}
		else
		{
			pTemp = m_pUnitDraw.GetWeaponModelPart( eWeaponType.eWeaponLeftHandWeapon );

		}

		if ( pTemp == null )
		{
			return ;
		}
		pTemp.m_AttachBiped = strAttach;
		
		m_pUnitDraw.SetWeaponAttach( pTemp );


		ModelDisplayInfo pInfo = m_PlayModel.GetModelDisplayInfo( m_iSelDisplay );
			
		if ( pInfo != null )
		{
			WeaponInfo pWeaponInfo = pInfo.GetWeaponInfo(bMain);
			
			if ( pWeaponInfo != null )
			{
				pWeaponInfo.strAttachBone = strAttach;
			}
		}
	}

	/// <summary>
	/// Removes the hand's weapon from the drawer, empties its slot in the selected display and
	/// resets its label to the default text.
	/// </summary>
	public void DeleteWeapon( bool bMain )
	{		
		UILabel[] pLabels = m_pParent.GetComponentsInChildren<UILabel>();
		
		if ( pLabels == null )
		{
			return ;
		}


		if ( bMain )
		{
			m_pUnitDraw.RemoveWeapon( eWeaponType.eWeaponRightHandWeapon );
		}
		else
		{
			m_pUnitDraw.RemoveWeapon( eWeaponType.eWeaponLeftHandWeapon );

		}

		ModelDisplayInfo pInfo = m_PlayModel.GetModelDisplayInfo( m_iSelDisplay );

		if ( pInfo != null )
		{
			WeaponInfo pWeaponInfo = pInfo.GetWeaponInfo(bMain);

			if ( pWeaponInfo != null )
			{
				if ( bMain )
				{
					pInfo.m_pWeapons[0] = null;
				}
				else
				{
					pInfo.m_pWeapons[1] = null;
				}
			}
		}

		for ( int i = 0 ; i < pLabels.Length ; ++i )
		{
			if ( bMain && pLabels[i].name == "MainWeapon" )
			{
				pLabels[i].text = "MainWeapon";
				break;
			}
			else if ( !bMain && pLabels[i].name == "SubWeapon" )
			{
				pLabels[i].text = "SubWeapon";
				break;
			}
		}
	}

	/// <summary>
	/// Removes the current clip from the current group and from the drawer, and resets its picker
	/// label to the bare clip name.
	/// </summary>
	public void ProcDeleteAni( )
	{
		//현재 동작을 찾아서 삭제한다.
		AniGroupInfo p = m_PlayModel.GetAniGroup( m_eNowAniGroupType );

		if ( p == null )
		{
			return ;
		}

		p.RemoveAni( m_eNowAniType );

		m_pUnitDraw.RemoveAnim( m_eNowAniType );
		
		int iIndex = (int)m_eNowAniType;
		
		SetAniText(iIndex , GameModelDraw.PlayAniNames[iIndex]);
	}

	/// <summary>
	/// Assigns the chosen mesh to the selected part slot of the selected display. It creates the
	/// display entry if there is none yet; a display added by ProcDisplayAdd has no entry until
	/// this runs.
	/// </summary>
	public void ProcSetPart( string strDirectory, string strFileName )
	{
		if ( m_pUnitDraw == null )
		{
			return ;
		}
		
		if ( m_PlayModel == null )
		{
			return ;
		}
		
		//경로가 다르면 로드 안함
		if ( strDirectory != m_DefFolder )
		{
			return ;
		}

		//display 정보에다가 파츠 정보 밀어넣기(display info엔 파츠별로 되있다)
		ModelDisplayInfo pInfo = m_PlayModel.GetModelDisplayInfo(m_iSelDisplay);

		if ( pInfo == null )
		{
			pInfo = m_PlayModel.AddModelDisplayInfo( m_iSelDisplay );
		}

		if ( pInfo == null )
		{
			return ;
		}


		//이름 변경
		m_pPartList.items[(int)m_eNowPartType] = GameModelDraw.PartNames[(int)m_eNowPartType]
		                                        + "- " + strFileName;

		m_pPartList.selection = m_pPartList.items[(int)m_eNowPartType];
	
		//folder 정보
		string tempFolder = m_DefFolder.Replace( "\\" , "/" );

		m_pUnitDraw.ChangePart( m_eNowPartType , strFileName , tempFolder );
		
		pInfo.SetPart( m_eNowPartType , strFileName );

	}

	/// <summary>
	/// Clears the selected part slot of the selected display in both the data and the drawer, and
	/// resets its list label to the bare part name.
	/// </summary>
	public void ProcDeletePart( )
	{
		if ( m_pUnitDraw == null )
		{
			return ;
		}
		
		if ( m_PlayModel == null )
		{
			return ;
		}


		//display 정보에다가 파츠 정보 밀어넣기(display info엔 파츠별로 되있다)
		ModelDisplayInfo pInfo = m_PlayModel.GetModelDisplayInfo(m_iSelDisplay);
		
		if ( pInfo == null )
		{
			return ;
		}

		pInfo.RemovePart(m_eNowPartType);

		m_pUnitDraw.RemovePart(m_eNowPartType);

		int iIndex = (int)m_eNowPartType;
		
		m_pPartList.items[iIndex] = GameModelDraw.PartNames[iIndex];
		m_pPartList.selection = GameModelDraw.PartNames[iIndex];
	}

	/// <summary>
	/// Adds the DisplayEdit value as a new display ID when it is a whole number from 1 to 100 that
	/// is not already listed. Only the list changes here.
	/// </summary>
	public void ProcDisplayAdd( )
	{
		UIInput[] inputs = m_pParent.GetComponentsInChildren<UIInput>();
		
		if ( inputs == null )
		{
			return ;
		}
		
		for ( int i = 0 ; i < inputs.Length ; ++i )
		{
			if ( inputs[i] == null )
			{
				continue;
			}

			if ( inputs[i].text == string.Empty )
			{
				continue;
			}

			if ( inputs[i].name == "DisplayEdit" )
			{
				int iResult;

				//초기화
				if ( !int.TryParse( inputs[i].text , out iResult ) )
				{
					return ;
				}

				if ( iResult <= 0 || iResult > 100 )
				{
					return ;
				}

				//중복체크
				for ( int j = 0 ; j < m_pDipslayList.items.Count ; ++j )
				{
					if ( m_pDipslayList.items[j] == inputs[i].text )
					{
						return ;
					}
				}

				m_pDipslayList.items.Add( inputs[i].text );
				m_pDipslayList.selection = inputs[i].text;
				return ;
			}
		}
	}

	public void ProcDisplayDel( )
	{
		//갯수가 2개 이상일 경우
		int i = 0;

		// At least one display must remain.
		if ( m_pDipslayList.items.Count <= 1 )
		{
			return ;
		}

		if ( m_PlayModel != null )
		{
			int iOut;
			
			if ( !int.TryParse( m_pDipslayList.selection , out iOut ) )
			{
				return ;
			}
			
			m_PlayModel.RemoveModelDisplayInfo( iOut );
		}

		for ( i = 0 ; i < m_pDipslayList.items.Count ; ++i )
		{
			if ( m_pDipslayList.items[i] == m_pDipslayList.selection )
			{
				m_pDipslayList.items.Remove(m_pDipslayList.selection);

				m_pDipslayList.selection = m_pDipslayList.items[0];
				
				return ;
			}
		}
	}

	/// <summary>
	/// Opens the editor on event iCount beside its button: 12 units to the right for buttons left
	/// of x 800, 250 units to the left for buttons further right, and 35 units higher in both
	/// cases.
	/// </summary>
	public void ProcEditAniEvent(int iCount)
	{
		if ( m_pEvent == null )
		{
			return ;
		}

		Vector3 v3Pos = m_pEventbuttons[iCount].transform.localPosition;

		if ( m_pEventbuttons[iCount].transform.localPosition.x < 800 )
		{
			v3Pos.x += 12.0f;
		}
		else
		{
			v3Pos.x -= 250.0f;
		}

		//할수록 윗줄에 표시
		v3Pos.y += 35;
		
		m_pEventEditUI.SetActive(true);
		
		m_pEventEditUI.transform.localPosition = v3Pos;

		m_iEventNum = iCount;
		
		EventParam pParam = m_pEvent.GetEventAni(iCount);
		
		if ( pParam == null )
		{
			return ;
		}

		ReCountButtonPos();
		
		//초기화
		ChangeAniEventUI( pParam );
	}

	/// <summary>
	/// Resets the form for the event's type, then copies only the parameters that type uses; the
	/// other inputs keep NULL from InitAniEventUI.
	/// </summary>
	public void ChangeAniEventUI( EventParam pParam )
	{
		if ( pParam == null )
		{
			return ;
		}

		InitAniEventUI(pParam.m_eEventType);

		switch( pParam.m_eEventType )
		{
		case eAniEventType.eEvent_Action:
			m_pEventFInput.text = pParam.m_StrParam;
			m_pEventSInput.text = pParam.m_StrParam2;
			break;
		case eAniEventType.eEvent_Sound:
			m_pEventFInput.text = pParam.m_StrParam;
			m_pEventSInput.text = pParam.m_StrParam2;
			m_pEventTInput.text = pParam.m_StrParam3;
			break;
		case eAniEventType.eEvent_Effect:
			m_pEventFInput.text = pParam.m_StrParam;
			m_pEventSInput.text = pParam.m_StrParam2;
			m_pEventTInput.text = pParam.m_StrParam3;
			m_pEventFrInput.text = pParam.m_StrParam4;
			break;
		case eAniEventType.eEvent_Stiff:
			m_pEventFInput.text = pParam.m_StrParam;
			break;
		case eAniEventType.eEvent_Skill:
			m_pEventFInput.text = pParam.m_StrParam;
			break;
		case eAniEventType.eEvent_FixedRotation:
			m_pEventFInput.text = pParam.m_StrParam;
			m_pEventSInput.text = pParam.m_StrParam2;
			break;
		case eAniEventType.eEVent_HideEnemy:
			m_pEventFInput.text = pParam.m_StrParam;
			break;
		case eAniEventType.eEvent_ChangeShader:
			m_pEventFInput.text = pParam.m_StrParam;
			m_pEventSInput.text = pParam.m_StrParam2;
			m_pEventTInput.text = pParam.m_StrParam3;
			break;
		case eAniEventType.eEvent_Trail:
			m_pEventFInput.text = pParam.m_StrParam;
			m_pEventSInput.text = pParam.m_StrParam2;
			break;
		case eAniEventType.eEvent_Camera:
			m_pEventFInput.text = pParam.m_StrParam;
			m_pEventSInput.text = pParam.m_StrParam2;
			break;
		case eAniEventType.eEvent_SummonSkillBack:
			m_pEventFInput.text = pParam.m_StrParam;
			break;
		case eAniEventType.eEvent_ShowWeapon:
			m_pEventFInput.text = pParam.m_StrParam;
			m_pEventSInput.text = pParam.m_StrParam2;
			break;
		case eAniEventType.eEvent_Bunshin:
			m_pEventFInput.text = pParam.m_StrParam;
			m_pEventSInput.text = pParam.m_StrParam2;
			m_pEventTInput.text = pParam.m_StrParam3;
			m_pEventFrInput.text = pParam.m_StrParam4;
			break;
		case eAniEventType.eEvent_BgmMute:
			m_pEventFInput.text = pParam.m_StrParam;
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Selects the type in the type list, sets the parameter captions for that type and fills all
	/// four inputs with NULL. Captions the type does not use stay blank.
	/// </summary>
	public void InitAniEventUI( eAniEventType eType )
	{
		m_pAniEventList.selection = AniEventManager.EventNames[(int)eType];

		m_pFParam.text = string.Empty;
		m_pSParam.text = string.Empty;
		m_pTParam.text = string.Empty;
		m_pFrParam.text = string.Empty;


		m_pEventFInput.text = "NULL";
		m_pEventSInput.text = "NULL";
		m_pEventTInput.text = "NULL";
		m_pEventFrInput.text = "NULL";

		switch( eType )
		{
		case eAniEventType.eEvent_Action:
			m_pFParam.text = "EID" ;
			m_pSParam.text = "Bone";
			break;
		case eAniEventType.eEvent_Sound:
			m_pFParam.text = "File";
			m_pSParam.text = "Stop";
			m_pTParam.text = "Type";
			break;
		case eAniEventType.eEvent_Effect:
			m_pFParam.text = "File";
			m_pSParam.text = "Bone";
			m_pTParam.text = "Link";
			m_pFrParam.text = "Loop";
			break;
		case eAniEventType.eEvent_Stiff:
			m_pFParam.text = "Time";
			break;
		case eAniEventType.eEvent_Skill:
			m_pFParam.text = "Skill";
			break;
		case eAniEventType.eEvent_FixedRotation:
			m_pFParam.text = "Rot";
			m_pSParam.text = "Return";
			break;
		case eAniEventType.eEVent_HideEnemy:
			m_pFParam.text = "Show";
			break;
		case eAniEventType.eEvent_ChangeShader:
			m_pFParam.text = "ID";
			m_pSParam.text = "Type";
			m_pTParam.text = "Time";
			break;
		case eAniEventType.eEvent_Trail:
			m_pFParam.text = "Sub";
			m_pSParam.text = "Trail";
			break;
		case eAniEventType.eEvent_Camera:
			m_pFParam.text = "Time";
			m_pSParam.text = "Power";
			break;
		case eAniEventType.eEvent_SummonSkillBack:
			m_pFParam.text = "Camera";
			break;
		case eAniEventType.eEvent_ShowWeapon:
			m_pFParam.text = "Show";
			m_pSParam.text = "Type";
			break;
		case eAniEventType.eEvent_Bunshin:
			m_pFParam.text = "Time";
			m_pSParam.text = "Scale";
			m_pTParam.text = "StartAlpha";
			m_pFrParam.text = "WaitTime";
			break;
		case eAniEventType.eEvent_BgmMute:
			m_pFParam.text = "Mute";
			break;
		default:
			break;
		}

	}

	
	/// <summary>
	/// Procs the add event.
	/// </summary>
	public void ProcAddEvent( )
	{
		// Adds an event at the play slider's position, which is the clip fraction from 0 to 1. It
		// opens the event in the editor when AddEvent returns an index within the button slots.
		if ( m_pEvent == null )
		{
			return ;
		}
		
		m_iEventNum = m_pEvent.AddEvent( m_pAniPlaySlider.sliderValue );

		//자리 재계산
		ReCountButtonPos();

		if ( m_iEventNum >= 0 && m_iEventNum < AniEventInfo.MAXANIEVENT  )
		{
			ProcEditAniEvent( m_iEventNum );
		}
	}

	/// <summary>
	/// Sets the ani event.
	/// </summary>
	public void SetAniEvent( )
	{
		// Commits the editor form to the open event, then closes the editor and relabels the
		// buttons. An event list must be loaded, because m_pEvent is used first.
		EventParam p = m_pEvent.GetEventAni(m_iEventNum);
		
		if ( p == null )
		{
			return ;
		}

		EventParam pParam = GetEventParam();

		p.m_eEventType = pParam.m_eEventType;
		p.m_StrParam = pParam.m_StrParam;
		p.m_StrParam2 = pParam.m_StrParam2;
		p.m_StrParam3 = pParam.m_StrParam3;
		p.m_StrParam4 = pParam.m_StrParam4;

		m_pEventEditUI.SetActive(false);
		
		ReCountButtonPos();
	}

	/// <summary>
	/// Builds a detached EventParam from the form. The type is the entry whose name matches the
	/// type list selection, or eEvent_None when none matches. Only that type's inputs are copied;
	/// the other parameters are empty strings.
	/// </summary>
	public EventParam GetEventParam()
	{
		EventParam pParam = new EventParam();
		eAniEventType eType = eAniEventType.eEvent_None;
		
		for ( int i = 0 ; 
		     i < (int)eAniEventType.eEvent_Max ; ++i )
		{
			if ( m_pAniEventList.selection == AniEventManager.EventNames[i])
			{
				eType = (eAniEventType)i;
			}
		}

		pParam.m_eEventType = eType;
		pParam.m_StrParam = string.Empty;
		pParam.m_StrParam2 = string.Empty;
		pParam.m_StrParam3 = string.Empty;
		pParam.m_StrParam4 = string.Empty;

		switch(pParam.m_eEventType)
		{
		case eAniEventType.eEvent_Action:
			pParam.m_StrParam = m_pEventFInput.text;
			pParam.m_StrParam2 = m_pEventSInput.text;
			break;
		case eAniEventType.eEvent_Sound:
			pParam.m_StrParam = m_pEventFInput.text;
			pParam.m_StrParam2 = m_pEventSInput.text;
			pParam.m_StrParam3 = m_pEventTInput.text;
			break;
		case eAniEventType.eEvent_Effect:
			pParam.m_StrParam = m_pEventFInput.text;
			pParam.m_StrParam2 = m_pEventSInput.text;
			pParam.m_StrParam3 = m_pEventTInput.text;
			pParam.m_StrParam4 = m_pEventFrInput.text;
			break;
		case eAniEventType.eEvent_Stiff:
			pParam.m_StrParam = m_pEventFInput.text;
			break;
		case eAniEventType.eEvent_Skill:
			pParam.m_StrParam = m_pEventFInput.text;
			break;
		case eAniEventType.eEvent_FixedRotation:
			pParam.m_StrParam = m_pEventFInput.text;
			pParam.m_StrParam2 = m_pEventSInput.text;
			break;
		case eAniEventType.eEVent_HideEnemy:
			pParam.m_StrParam = m_pEventFInput.text;
			break;
		case eAniEventType.eEvent_ChangeShader:
			pParam.m_StrParam = m_pEventFInput.text;
			pParam.m_StrParam2 = m_pEventSInput.text;
			pParam.m_StrParam3 = m_pEventTInput.text;
			break;
		case eAniEventType.eEvent_Trail:
			pParam.m_StrParam = m_pEventFInput.text;
			pParam.m_StrParam2 = m_pEventSInput.text;
			break;
		case eAniEventType.eEvent_Camera:
			pParam.m_StrParam = m_pEventFInput.text;
			pParam.m_StrParam2 = m_pEventSInput.text;
			break;
		case eAniEventType.eEvent_SummonSkillBack:
			pParam.m_StrParam = m_pEventFInput.text;
			break;
		case eAniEventType.eEvent_ShowWeapon:
			pParam.m_StrParam = m_pEventFInput.text;
			pParam.m_StrParam2 = m_pEventSInput.text;
			break;
		case eAniEventType.eEvent_Bunshin:
			pParam.m_StrParam = m_pEventFInput.text;
			pParam.m_StrParam2 = m_pEventSInput.text;
			pParam.m_StrParam3 = m_pEventTInput.text;
			pParam.m_StrParam4 = m_pEventFrInput.text;
			break;
		case eAniEventType.eEvent_BgmMute:
			pParam.m_StrParam = m_pEventFInput.text;
			break;
		default:
			break;
		}

		return pParam;
	}


	/// <summary>
	/// Shows one button per event and places it on the timeline at x = 150 + 1000 * time. A button
	/// closer than 12 units to the previous one is raised 32 units above it; otherwise it returns
	/// to y 60. For example, events at 0.300 and 0.305 give x 450 and 455, so the second goes to y
	/// 92. Each button is also relabelled with its type letter.
	/// </summary>
	public void ReCountButtonPos( )
	{
		int i  = 0;

		if ( m_pEvent == null )
		{
			for ( i = 0 ; i < AniEventInfo.MAXANIEVENT ; ++i )
			{
				m_pEventbuttons[i].SetActive(false);
			}

			return ;
		}
	
		int iTotalCount = m_pEvent.GetEventCount();

		for ( i = 0 ; i < AniEventInfo.MAXANIEVENT ; ++i )
		{
			if ( i < iTotalCount )
			{
				m_pEventbuttons[i].SetActive(true);
			}
			else
			{
				m_pEventbuttons[i].SetActive(false);
			}
		}

		Vector3 v = new Vector3();

		float fOldX = 0.0f;

		float fYpos = 60.0f;

		for ( i = 0 ; i < iTotalCount ; ++i )
		{
			EventParam pParam = m_pEvent.GetEventAni(i);

			if ( pParam == null )
			{
				continue;
			}
			
			v.x = 150.0f + ( 1150.0f - 150.0f) * pParam.m_fTime;

			if ( ( fOldX + 12.0f ) > v.x )
			{
				fYpos += 32;
			}
			else
			{
				fYpos = 60;
			}

			fOldX = v.x;

			v.x = fOldX;
			v.y = fYpos;
			v.z = 0;
			m_pEventbuttons[i].transform.localPosition = v;
			
			ChangeEventLabelText( pParam.m_eEventType , i );
		}
		
	
	}

	/// <summary>
	/// Changes the event label text.
	/// </summary>
	/// <param name="iCount">I count.</param>
	public void ChangeEventLabelText( eAniEventType eType , int iCount )
	{
		// Writes the one-letter type code into event button iCount's Label; indices outside the
		// button range are ignored.
		if ( iCount < 0 || iCount >= AniEventInfo.MAXANIEVENT  )
		{
			return ;
		}

		UILabel[] labels = m_pEventbuttons[iCount].GetComponentsInChildren<UILabel>();
		
		if ( labels == null )
		{
			return ;
		}


		for ( int i = 0 ; i < labels.Length ; ++i )
		{
			if ( labels[i].name != "Label" )
			{
				continue;
			}

			switch( eType )
			{
			case eAniEventType.eEvent_None:
				labels[i].text = "N";
			break;
			case eAniEventType.eEvent_Action:
				labels[i].text = "A";
			break;
			case eAniEventType.eEvent_Sound:
				labels[i].text = "S";
			break;
			case eAniEventType.eEvent_Effect:
				labels[i].text = "E";
			break;
			case eAniEventType.eEvent_Stiff:
				labels[i].text = "F";
			break;
			case eAniEventType.eEvent_Skill:
				labels[i].text = "K";
			break;
			case eAniEventType.eEvent_FixedRotation:
				labels[i].text = "R";
			break;
			case eAniEventType.eEVent_HideEnemy:
				labels[i].text = "I";
			break;
			case eAniEventType.eEvent_ChangeShader:
				labels[i].text = "H";
			break;
			case eAniEventType.eEvent_Camera:
				labels[i].text = "C";
			break;
			case eAniEventType.eEvent_SummonSkillBack:
				labels[i].text = "B";
			break;
			case eAniEventType.eEvent_Bunshin:
				labels[i].text = "M";
			break;
			case eAniEventType.eEvent_Trail:
				labels[i].text = "T";
			break;
			case eAniEventType.eEvent_ShowWeapon:
				labels[i].text = "W";
			break;
			case eAniEventType.eEvent_BgmMute:
				labels[i].text = "G";
			break;
			default:
			break;
			}	

		}

	}
	
	/// <summary>
	/// Writes the current clip's events into the model folder, named after the clip plus .xml, or
	/// to the file with the local voice suffix when that file already exists. Nothing is written
	/// without a model, an event list, and a file for the clip in the current group.
	/// </summary>
	public void ProcAniSaveProc( )
	{
		if ( m_PlayModel == null )
		{
			return ;
		}

		if ( m_pEvent == null )
		{
			return ;
		}
		
		AniGroupInfo pInfo = m_PlayModel.GetAniGroup( m_eNowAniGroupType );

		if ( pInfo == null )
		{
			return ;
		}

		string strTemp = pInfo.GetAni(m_eNowAniType);

		if ( strTemp == null )
		{
			return ;
		}

		string strOutput = GetAniXmlString();

		if ( DataManager.IsStringFromFile(Directory.GetCurrentDirectory() + "\\Assets\\Resources\\"
		                                  + m_DefFolder + GameModelDraw.PlayAniNames[(int)m_eNowAniType] + DataManager.Instance().GetLocalSoundCVPath() + ".xml") )
		{
			DataManager.writeStringToFile( strOutput , Directory.GetCurrentDirectory() + "\\Assets\\Resources\\"
			                              + m_DefFolder + GameModelDraw.PlayAniNames[(int)m_eNowAniType] + DataManager.Instance().GetLocalSoundCVPath() + ".xml");
		}
		else
		{
			DataManager.writeStringToFile( strOutput , Directory.GetCurrentDirectory() + "\\Assets\\Resources\\"
			                              + m_DefFolder + GameModelDraw.PlayAniNames[(int)m_eNowAniType] + ".xml");
		}
	}

	/// <summary>
	/// Serializes the current event list as an AEventInfo document with one Ev element per event in
	/// index order, skipping eEvent_None. Type holds the event name, Time the normalized time, and
	/// P1 to P4 only the parameters that type uses. SetAniXml passes this format back to
	/// AniEventInfo.Load.
	/// </summary>
	private string GetAniXmlString()
	{
		if ( m_pEvent == null )
		{
			return string.Empty;
		}
		
		string strOut = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\n<AEventInfo>\n";
		
		int i = 0;
		
		for ( i = 0 ; i < m_pEvent.GetEventCount() ; ++i )
		{
			EventParam pParam = m_pEvent.GetEventAni(i);
			
			// Events typed eEvent_None are not written.
			if ( pParam == null || pParam.m_eEventType == eAniEventType.eEvent_None )
			{
				continue;
			}
			
			strOut += "<Ev ";
			
			strOut += "Type =\"" +  AniEventManager.EventNames[((int)pParam.m_eEventType)] + "\" ";
			
			strOut += "Time =\"" + pParam.m_fTime + "\" ";
			
			//Event 파라미터 세부조정
			switch( pParam.m_eEventType )
			{
			case eAniEventType.eEvent_Action:
				strOut += "P1 =\"" + pParam.m_StrParam + "\" ";
				strOut += "P2 =\"" + pParam.m_StrParam2 + "\" ";
				break;
			case eAniEventType.eEvent_Sound:
				strOut += "P1 =\"" + pParam.m_StrParam + "\" ";
				strOut += "P2 =\"" + pParam.m_StrParam2 + "\" ";
				strOut += "P3 =\"" + pParam.m_StrParam3 + "\" ";
				break;
			case eAniEventType.eEvent_Effect:
				strOut += "P1 =\"" + pParam.m_StrParam + "\" ";
				strOut += "P2 =\"" + pParam.m_StrParam2 + "\" ";
				strOut += "P3 =\"" + pParam.m_StrParam3 + "\" ";
				strOut += "P4 =\"" + pParam.m_StrParam4 + "\" ";
				break;
			case eAniEventType.eEvent_Stiff:
				strOut += "P1 =\"" + pParam.m_StrParam + "\" ";
				break;
			case eAniEventType.eEvent_Skill:
				strOut += "P1 =\"" + pParam.m_StrParam + "\" ";

				break;
			case eAniEventType.eEvent_FixedRotation:
				strOut += "P1 =\"" + pParam.m_StrParam + "\" ";
				strOut += "P2 =\"" + pParam.m_StrParam2 + "\" ";
				break;
			case eAniEventType.eEVent_HideEnemy:
				strOut += "P1 =\"" + pParam.m_StrParam + "\" ";
				break;
			case eAniEventType.eEvent_ChangeShader:
				strOut += "P1 =\"" + pParam.m_StrParam + "\" ";
				strOut += "P2 =\"" + pParam.m_StrParam2 + "\" ";
				strOut += "P3 =\"" + pParam.m_StrParam3 + "\" ";
				break;
			case eAniEventType.eEvent_Trail:
				strOut += "P1 =\"" + pParam.m_StrParam + "\" ";
				strOut += "P2 =\"" + pParam.m_StrParam2 + "\" ";
				break;
			case eAniEventType.eEvent_ShowWeapon:
				strOut += "P1 =\"" + pParam.m_StrParam + "\" ";
				strOut += "P2 =\"" + pParam.m_StrParam2 + "\" ";
				break;
			case eAniEventType.eEvent_Camera:
				strOut += "P1 =\"" + pParam.m_StrParam + "\" ";
				strOut += "P2 =\"" + pParam.m_StrParam2 + "\" ";
				break;
			case eAniEventType.eEvent_SummonSkillBack:
				strOut += "P1 =\"" + pParam.m_StrParam + "\" ";
				break;
			case eAniEventType.eEvent_Bunshin:
				strOut += "P1 =\"" + pParam.m_StrParam + "\" ";
				strOut += "P2 =\"" + pParam.m_StrParam2 + "\" ";
				strOut += "P3 =\"" + pParam.m_StrParam3 + "\" ";
				strOut += "P4 =\"" + pParam.m_StrParam4 + "\" ";
				break;
			case eAniEventType.eEvent_BgmMute:
				strOut += "P1 =\"" + pParam.m_StrParam + "\" ";
				break;
			}
			
			strOut += ">"
					+ "</Ev>\n";
		}
		
		strOut += "</AEventInfo>";
		
		return strOut;
	}


	/// <summary>
	/// Saves the xml.
	/// </summary>
	public void SaveXml()
	{
		// Writes GetXmlString output into Unit\ModelInfo under Resources. The file is named from
		// the save-name input plus .xml, or temp.xml when that input is not found.
		if ( m_PlayModel == null )
		{
			return ;
		}

		string strXmlDat = GetXmlString();

		string tempfilename = "temp.xml";
		
		UIInput[] inputs = m_pParent.GetComponentsInChildren<UIInput>();
		
		if ( inputs != null )
		{
			for ( int i = 0 ; i < inputs.Length ; ++i )
			{
				if ( inputs[i] == null )
				{
					continue;
				}
				
				if ( inputs[i].name == "NewFileInput" )
				{
					tempfilename = inputs[i].text + ".xml";
					break;
				}
				
			}
		}
	
		DataManager.writeStringToFile( strXmlDat , Directory.GetCurrentDirectory() + "\\Assets\\Resources\\"
		                              + "Unit\\ModelInfo\\" + tempfilename );
		    
		Debug.Log(strXmlDat);
	}

	/// <summary>
	/// Serializes the model description in this order: folder, base model, and the chosen top,
	/// middle and bottom bones. Then come each animation group with at least one clip, and each
	/// display in ascending ID order with its parts, weapons and effects. A display with no parts
	/// and no weapons is left out.
	/// </summary>
	private string GetXmlString()
	{
		//xml 파일 만들기
		string strDatXml = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\n<ModelInfo>\n";
		
		string tempStr = "<Folder>" + m_PlayModel.GetFolder() + "</Folder>\n";
		strDatXml += tempStr;

		tempStr = "<Model>" + m_PlayModel.GetBasicModel()+ "</Model>\n";
		strDatXml += tempStr;
		
		// Bone is the placeholder item from InitDisplay, so a bone list left unset writes no
		// element.
		if ( !string.IsNullOrEmpty( m_pTopList.selection ) && m_pTopList.selection != "Bone" )
		{
			string strT = "<TopBone>" + m_pTopList.selection + "</TopBone>\n";
			strDatXml += strT;
		}
		
		if ( !string.IsNullOrEmpty( m_pMiddleList.selection ) && m_pMiddleList.selection != "Bone" )
		{
			string strM = "<MiddleBone>" + m_pMiddleList.selection + "</MiddleBone>\n";
			strDatXml += strM;
		}
		
		if ( !string.IsNullOrEmpty( m_pBottomList.selection ) && m_pBottomList.selection != "Bone" )
		{
			string strB = "<BottomBone>" + m_pBottomList.selection + "</BottomBone>\n";
			strDatXml += strB;
		}

		strDatXml += "\n";
		int i = 0;
		int j = 0;

		//Ani
		for ( i = 0 ; i < (int)eAniGroupType.eAniGroupType_MAX ; ++i )
		{
			AniGroupInfo pAni = m_PlayModel.GetAniGroup( (eAniGroupType)i );

			if ( pAni == null )
			{
				continue;
			}

			bool bFlag = false;

			for ( j = 0 ; j < (int)eAniType.eAniType_MAX ; ++j )
			{
				string pFilename = pAni.GetAni( (eAniType)j );
				
				if ( pFilename != null && pFilename != string.Empty )
				{
					bFlag = true;
					break;
				}
			}

			if ( !bFlag )
			{
				continue;
			}

			strDatXml = strDatXml + "<AniGroup Name=\"" + GameModelDraw.AniGroupNames[i] + "\">\n";

			for ( j = 0 ; j < (int)eAniType.eAniType_MAX ; ++j )
			{
				string pFilename = pAni.GetAni( (eAniType)j );

				if ( pFilename == null || pFilename == string.Empty )
				{
					continue;
				}

				strDatXml += "       <Ani Name =\"" + GameModelDraw.PlayAniNames[j] + "\">" + pFilename +"</Ani>\n";
			}

			strDatXml += "</AniGroup>\n\n";
		}


		// Display IDs are copied into a fixed array and ordered ascending with pairwise swaps; for
		// example, IDs 3, 1 and 2 are written as 1, 2, 3.
		int[] iArray = new int[999];
		
		int iCnt = m_PlayModel.GetModelDisplayCount();
		
		for ( i = 0 ; i < iCnt ; ++i )
		{
			iArray[i] = m_PlayModel.GetModelDisplayID(i);
		}
		
		for ( i = 0 ; i < iCnt - 1 ; ++i )
		{
			for ( int k = i +1 ; k < iCnt ; ++k )
			{
				if ( iArray[i] > iArray[k] )
				{
					int iswtemp = iArray[i];
					iArray[i] = iArray[k];
					iArray[k] = iswtemp;
				}
			}
		}
		
		for ( i = 0 ; i < iCnt ; ++i )
		{
			Debug.Log( iArray[i] );
			ModelDisplayInfo pInfo = m_PlayModel.GetModelDisplayInfo( iArray[i] );

			if ( pInfo == null )
			{
				continue;
			}

			//파츠가 하나도 없을 경우 로드하지 않는다.
			bool bFlag = false;
			
			for ( j = 0 ; j < (int)eModelPartType.eModelPartType_MAX ; ++j )
			{
				string pFilename = pInfo.GetPart( (eModelPartType)j );

				if ( pFilename != null && pFilename != string.Empty )
				{
					bFlag = true;
					break;
				}
			}

			// A display with no mesh part still counts when either weapon has a file.
			if ( !bFlag )
			{
				//Weapon
				WeaponInfo pW = pInfo.GetWeaponInfo(true);

				if ( pW != null && pW.strFile != string.Empty )
				{
					bFlag = true;
				}

				pW = pInfo.GetWeaponInfo(false);
				
				if ( pW != null && pW.strFile != string.Empty )
				{
					bFlag = true;
				}
			}

			if ( !bFlag )
			{
				continue;
			}

			// The display's scale is stored on its Part element.
			strDatXml = strDatXml + "<Part ID=\"" +iArray[i] + "\" Scale=\""+ pInfo.GetScale()  +"\">\n";
			
			for ( j = 0 ; j < (int)eModelPartType.eModelPartType_MAX ; ++j )
			{
				string pFilename = pInfo.GetPart( (eModelPartType)j );
				
				if ( pFilename == null || pFilename == string.Empty )
				{
					continue;
				}
				
				strDatXml = strDatXml + "       <Mesh Part=\"" + GameModelDraw.PartNames[j] + "\" File =\"" + pFilename +"\"></Mesh>\n";
			}
			
			//---무기 
			WeaponInfo pW2 = pInfo.GetWeaponInfo(true);
			
			if ( pW2 != null && pW2.strFile != string.Empty )
			{
				strDatXml = strDatXml + "       <MainWeapon File=\"" + pW2.strFile 
					            + "\" Scale =\"" + pW2.fScale
					            + "\" Attach =\"" + pW2.strAttachBone + "\"></MainWeapon>\n";
			}
			
			pW2 = pInfo.GetWeaponInfo(false);
			
			if ( pW2 != null && pW2.strFile != string.Empty )
			{
				strDatXml = strDatXml + "       <SubWeapon File=\"" + pW2.strFile 
					+ "\" Scale =\"" + pW2.fScale
					+ "\" Attach =\"" + pW2.strAttachBone + "\"></SubWeapon>\n";
			}
			

			Dictionary<string,string> pEffetDic = pInfo.GetEffectDic();
			
			if ( pEffetDic != null && pEffetDic.Count > 0 )
			{
				foreach ( string strKey in pEffetDic.Keys )
				{
					if ( string.IsNullOrEmpty(strKey) )
					{
						continue;
					}

					string strTemp = pInfo.Geteffect(strKey);
					
					if( string.IsNullOrEmpty(strTemp) )
					{
						continue;
					}
					
					strDatXml = strDatXml + "       <Effect ID=\"" + strKey + "\" File =\"" + strTemp +"\"></Effect>\n";
				}
			}
			
			//---

			strDatXml += "</Part>\n\n";
			
		}
		
		strDatXml += "</ModelInfo>";

		return strDatXml;
	}

	/// <summary>
	/// Sets the ani time.
	/// </summary>
	private void SetAniTime()
	{
		m_pAniTime.text = string.Format("{0:0.00}/{1:0.00}", m_pUnitDraw.GetAnimFrame() , m_pUnitDraw.GetAnimLength() );
	}


	/// <summary>
	/// One undo snapshot. Value is the XML, Index is the clip type that was current at save time,
	/// and Type says what Value holds. BASE holds a whole-model document; ANI_INFO and ANI_SEL hold
	/// one clip's events.
	/// </summary>
	private struct History
	{
		public string Value;
		public int Index;
		public HISTORY_TYPE Type;

		public enum HISTORY_TYPE
		{
			NONE,
			BASE,
			ANI_INFO,
			ANI_SEL,
		}

		public History( string _Value ,  HISTORY_TYPE _Type )
		{
			Value = _Value;
			Type = _Type;
			Index = 0;
		}

		public History( string _Value , int _Index , HISTORY_TYPE _Type )
		{
			Value = _Value;
			Type = _Type;
			Index = _Index;
		}
	}

	/// <summary>
	/// Appends a snapshot at the next index and discards any redo entries past the current one. For
	/// example, with three entries and undo back to index 0, a save moves the index to 1, removes
	/// entries 1 and 2, then appends. Once the index has reached m_HistoryMax, the oldest entry is
	/// dropped instead. Every save also writes a backup.
	/// </summary>
	private void HistorySave( History.HISTORY_TYPE Type )
	{

		if ( m_HistoryIndex < m_HistoryMax )
		{
			m_HistoryIndex++;
		}
		else
		{
			m_HistoryList.RemoveAt(0);
		}
		
		if ( m_HistoryIndex != m_HistoryList.Count )
		{
			int temp = m_HistoryIndex;	
			m_HistoryList.RemoveRange( temp , m_HistoryList.Count - temp );
		}

		switch( Type )
		{
		case History.HISTORY_TYPE.BASE:
				m_HistoryList.Add(new History(GetXmlString() , (int)m_eNowAniType , Type ));
				break;
		case History.HISTORY_TYPE.ANI_INFO:
		case History.HISTORY_TYPE.ANI_SEL:
				m_HistoryList.Add(new History(GetAniXmlString() , (int)m_eNowAniType , Type ));
				break;
		}

		ResourcesBackup();
	}

	/// <summary>
	/// Schedules a save three Updates ahead. It does nothing when a save is already scheduled, so a
	/// burst of edits yields one snapshot of the first type requested.
	/// </summary>
	private void HistorySaveReserve( History.HISTORY_TYPE Type )
	{
		if ( m_HistorySave == 0 )
		{
			m_HistorySave = 3;
			m_HistorySaveType = Type;
		}
	}


	/// <summary>
	/// One play queue entry. AniInfo holds event XML captured from edits, or null to load events
	/// from the model when the entry plays.
	/// </summary>
	struct AniData
	{
		public eAniType AniType;
		public string AniInfo;

		public AniData( eAniType Type )
		{
			AniType = Type;
			AniInfo = null;
		}

		public void SetAniInfo( string Info )
		{
			AniInfo = Info;
		}
	}



	/// <summary>
	/// Appends a clip to the queue and shows the next queue button with its label. Indices outside
	/// the picker range, or without a picker button, are ignored.
	/// </summary>
	private void AddAniPlayList( int AniIndex )
	{
		if ( m_pAniButtons.Length <= AniIndex )
		{
			return ;
		}

		if ( 0 > AniIndex )
		{
			return ;
		}

		if ( m_pAniButtons[AniIndex] == null )
		{
			return ;
		}

		int Index = m_pAniPlayList.Count;
		
		UILabel[] labels= m_pAniPlayButtons[Index].GetComponentsInChildren<UILabel>(true);
		
		for ( int i = 0 ; i < labels.Length ; ++i )
		{
			if ( labels[i].name == "Label" )
			{
				labels[i].text = GetAniString( AniIndex );
			}
		}
		m_pAniPlayButtons[Index].SetActive(true);

		AniGroupInfo pInfo = m_PlayModel.GetAniGroup( m_eNowAniGroupType );

		m_pAniPlayList.Add( new AniData( (eAniType)AniIndex ) );

		m_PlayListGrid.Reposition();
	}

	/// <summary>
	/// Hides all queue buttons and empties the queue. m_PlayIndex is left as it is, and Update
	/// wraps it back to 0.
	/// </summary>
	private void ClearAniPlayList()
	{
		for ( int i = 0 ; i < m_pAniPlayButtons.Length ; ++i )
		{
			m_pAniPlayButtons[i].SetActive(false);
		}

		m_pAniPlayList.Clear();
	}

	
	/// <summary>
	/// Label text for a clip: its name, plus a dash and the file when the current group has one.
	/// </summary>
	private string GetAniString(int AniIndex)
	{
		if ( m_PlayModel == null )
		{
			return GameModelDraw.PlayAniNames[AniIndex];
		}
		
		AniGroupInfo p = m_PlayModel.GetAniGroup( m_eNowAniGroupType );
		string strFile = null;

		if ( p != null )
		{
			strFile = p.GetAni( (eAniType)AniIndex );
		}

		if ( strFile != null )
		{
			return GameModelDraw.PlayAniNames[AniIndex] + "- "+ strFile;
		}
		else
		{
			return GameModelDraw.PlayAniNames[AniIndex];
		}
	}

	/// <summary>
	/// Stores the current event XML on the first queue entry for clip Index. AniData is a struct,
	/// so the entry is copied out, changed and written back.
	/// </summary>
	private void RenewalAniEvent( int Index )
	{
		for ( int i = 0 ; i < m_pAniPlayList.Count ; ++i )
		{
			if( (int)m_pAniPlayList[i].AniType == Index )
			{
				AniData temp = m_pAniPlayList[i];
				temp.AniInfo = GetAniXmlString();
				m_pAniPlayList[i] = temp;
				return ;
			}
		}
	}

	/// <summary>
	/// When not playing, sets the speed slider to the speed saved by AniStop, or to 0.5 (normal
	/// speed) when both the slider and the saved speed are 0. Update then plays from the non-zero
	/// speed.
	/// </summary>
	private void AniPlay()
	{
		if ( !m_bPlayAnim )
		{
			//꺼져있을땐 켜준다.
			if ( m_pAniSpeedSlider.sliderValue == 0 && m_PrevSpeed == 0 )
			{
				m_pAniSpeedSlider.sliderValue = 0.5f;
			}
			else
			{
				m_pAniSpeedSlider.sliderValue = m_PrevSpeed;
			}
		}

		// Records the clip selection when there is no history yet or when the current snapshot
		// belongs to another clip.
		if ( m_HistoryList.Count == 0 || m_HistoryList[m_HistoryIndex].Index != (int)m_eNowAniType )
		{
			HistorySaveReserve( History.HISTORY_TYPE.ANI_SEL );
		}
	}

	/// <summary>
	/// Stops by saving the speed and zeroing the slider; Update pauses on zero speed.
	/// </summary>
	public void AniStop( )
	{
		if ( m_bPlayAnim )
		{
			//프리뷰창에서 정지버튼 쓸려면 속도조절
			m_PrevSpeed = m_pAniSpeedSlider.sliderValue;
			m_pAniSpeedSlider.sliderValue = 0.0f;
		}

		if ( m_HistoryList.Count == 0 || m_HistoryList[m_HistoryIndex].Index != (int)m_eNowAniType )
		{
			HistorySaveReserve( History.HISTORY_TYPE.ANI_SEL );
		}
	}

	/// <summary>
	/// Resources Backup
	/// </summary>
	public void ResourcesBackup()
	{
		// Needs a model and a loaded event list, or nothing is written. It writes the model XML
		// into a folder under Resources\Unit\backup named from the save-name input (temp when that
		// input is not found), creating the folder when missing. When the current group has a file
		// for the current clip, that clip's event XML is written there too.
		if ( m_PlayModel == null )
		{
			return ;
		}
		
		if ( m_pEvent == null )
		{
			return ;
		}
		
		string tempfilename = "temp";
		
		UIInput[] inputs = m_pParent.GetComponentsInChildren<UIInput>();
		
		if ( inputs != null )
		{
			for ( int i = 0 ; i < inputs.Length ; ++i )
			{
				if ( inputs[i] == null )
				{
					continue;
				}
				
				if ( inputs[i].name == "NewFileInput" )
				{
					tempfilename = inputs[i].text;
					break;
				}
				
			}
		}

		string PathName = Directory.GetCurrentDirectory() + "\\Assets\\Resources\\"
			+ "Unit\\backup\\" + tempfilename;

		DirectoryInfo di = new DirectoryInfo(PathName);
		if (di.Exists == false)
		{
			di.Create();
		}
	
		
		string strXmlDat = GetXmlString();
		DataManager.writeStringToFile( strXmlDat , PathName + "\\" + tempfilename + ".xml");

		Debug.Log(strXmlDat);
		
		AniGroupInfo pInfo = m_PlayModel.GetAniGroup( m_eNowAniGroupType );
		
		if ( pInfo == null )
		{
			return ;
		}
		
		string strTemp = pInfo.GetAni(m_eNowAniType);
		
		if ( strTemp == null )
		{
			return ;
		}
		
		strXmlDat = GetAniXmlString();
		DataManager.writeStringToFile( strXmlDat , PathName + "\\" + GameModelDraw.PlayAniNames[(int)m_eNowAniType] + ".xml");
		
	}

	/// <summary>
	/// Capacity of the play queue and number of queue buttons.
	/// </summary>
	private enum ANI_PLAY
	{
		PLAY_LIST_SIZE = 20,
	}
}
