/*
 * Acts as the single UI manager for a Unity game. It keeps a registry of panel IDs and asset
 * paths, filled by Start, LoadUIList and AddUIList. It loads panel prefabs through AssetManager,
 * and Update, via PlayCreateUI, turns them into live panels. A request flows from AddUI into
 * m_AddUIDics while the asset loads. SetCreateUI then moves it to m_CreateUIs, and PlayCreateUI
 * instantiates the prefab, wraps it in the UIBase subclass chosen by CreateUI, wires its buttons
 * to m_Parent and stores it in m_UIDic. Input handlers route events to the panels in m_UIDic,
 * gated by tutorial, payment and pending-load state. The same object also runs popups and purchase
 * dialogs, attached sub-panels, 2D effects, piece textures, letterbox cameras, item icons and the
 * escape key.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;

public class UIManager : MonoBehaviour
{	 
	/// <summary>
	/// Receives the named messages that SettingUIPannel and FindOrCreateButtonMessage wire onto
	/// buttons and checkboxes. Panels wired before SetParent is called get a null target.
	/// </summary>
	protected GameObject			m_Parent;		
	/// <summary>
	/// Keyed by the full texture path passed to GetUITex. In bundle mode an entry is stored before
	/// its texture arrives, and TextureLoadCallback fills it later.
	/// </summary>
	protected Dictionary<string, UITextureInfo>		m_UITexDic							= new Dictionary<string, UITextureInfo>();
	/// <summary>
	/// Keyed by asset name, which is the part of a texture path before its last slash.
	/// TextureLoadCallback fills it, and RemoveTextureAsset drops entries from it.
	/// </summary>
	protected Dictionary<string, AssetBundle>		m_PieceBundleDic					= new Dictionary<string, AssetBundle>();
	
	/// <summary>
	/// Effect definitions keyed by effect ID and filled by AddEffectData. m_pObj on each entry is
	/// the loaded prefab that every instance of that effect is cloned from.
	/// </summary>
	protected Dictionary<string, UI2DEffectData>	m_UI2DEFfectDatas					= new Dictionary<string, UI2DEffectData>();//리소스 정보
	/// <summary>
	/// Live effect instances. An entry whose m_fCreateTime is 0 has not been instantiated yet, and
	/// Update2DEffect finishes it once the prefab is available.
	/// </summary>
	protected List<UI2DEffect>						m_UI2DEffects						= new List<UI2DEffect>();//실제 만들어진 이펙트 정보

    /// <summary>
    /// Panel ID to "ui/"-prefixed asset path. AddUIList keeps the first path registered for an ID,
    /// and AddUI and UIAttach both refuse IDs missing from this map.
    /// </summary>
    protected Dictionary<string, string> m_UIList						    = new Dictionary<string, string>();//UI LIST
	/// <summary>
	/// Keyed by panel ID. Only PlayCreateUI and AddUIChTool add entries, and RemoveUI removes them.
	/// All input routing enumerates this dictionary, so its enumeration order decides which panel
	/// OnClick picks.
	/// </summary>
	protected Dictionary<string, UIBase>			m_UIDic							= new Dictionary<string, UIBase>();//생성만 되어 있는 UI DIC. GetActive() false 인 UI 도 포함 됨.

    /// <summary>
    /// Caches the first prefab loaded per class name, so a later AddUI for the same class skips
    /// AssetManager. RemoveUI does not clear it; only ClearUIObjDic does.
    /// </summary>
    protected Dictionary<string, GameObject>		m_UIObjDics						= new Dictionary<string, GameObject>(); //UI를 한번 생성하면 GameObject를 저장해두는 Dictoinary 입니다.

	public ReplayInfo								m_pReplayInfo						= new ReplayInfo();

	/// <summary>
	/// Records the colliders that SetTutorialUIEnable(…, false) disabled, so the matching enable
	/// call turns back on exactly those.
	/// </summary>
	protected List<BoxCollider>						m_pUITutorialCheckBox				= new List<BoxCollider>();//튜토리얼 체크용 UI

    /// <summary>
    /// Assigned in Start rather than Awake, so Instance() returns null until the first Start has
    /// run.
    /// </summary>
    private static UIManager m_Instance = null;

    /// <summary>
    /// Pending loads keyed by class name. A node stays here from AddUI until SetCreateUI moves it
    /// to m_CreateUIs, and IsInputPossible reads each node's fCreatetime from here.
    /// </summary>
    private Dictionary<string, UIAssetNode>			m_AddUIDics							= new Dictionary<string, UIAssetNode> ();
	/// <summary>
	/// Fades of newly created panels. IsInputPossible blocks input until they finish or become more
	/// than 5 seconds old.
	/// </summary>
	private List< CreateFadeUI >					m_CreateFadeUIs						= new List< CreateFadeUI >();
	/// <summary>
	/// Nodes whose prefab is in hand and that wait for the next PlayCreateUI pass.
	/// </summary>
	protected List<UIAssetNode>						m_CreateUIs							= new List<UIAssetNode> ();
	/// <summary>
	/// Class names requested through AddUI, without duplicates. A name stays here from the request,
	/// before the panel exists, until RemoveUI, and the tutorial checks read this list.
	/// </summary>
	private List<string>							m_UINameList						= new List<string>();

    /// <summary>
    /// Frames counted since the last accepted back key or the last panel creation. Update requires
    /// more than 10 frames before it accepts escape.
    /// </summary>
    private static int								m_iBackKeyUpdate					= 0;
    /// <summary>
    /// realtimeSinceStartup of the last accepted back key or panel creation. The value 0 means no
    /// such event has happened yet.
    /// </summary>
    private static float							m_fBackKeyTime						= 0.0f;
	/// <summary>
	/// Counts AddUI requests whose prefab has not arrived. SetCreateUI decrements it with a floor
	/// of 0, and OnClick drops every click while it is above 0.
	/// </summary>
	public int										m_iAddUICnt							= 0;
    
    /// <summary>
    /// Slots 0 to 3 are indexed by the cast value of UILabel.eFontRefType, as GetUIFont does.
    /// </summary>
    protected UIFont[]								m_pUIFonts							= new UIFont[4];//LabelRef Font
    protected UIFont[]								m_pUIGlobalFont						= new UIFont[4];//LabelRef Font
    protected UIFont[]								m_pUIThaiFont						= new UIFont[4];//LabelRef Font

	//2d이펙트 공용 로드
	protected AssetBundle							m_pNoneUIEffect						= null;
	protected AssetBundle							m_pLangUIEffect						= null;
	protected string								m_pLangUIEffectFilename				= null;

	private int										m_iCreateCount						= 0;

	/// <summary>
	/// Set by ShowAchievement and cleared by OnAcheiveCompleteUI. While this field or
	/// m_pSpecialMissionShow is non-null, ShowAchievement does nothing, so only one completion
	/// panel is in flight at a time.
	/// </summary>
	private AchievementData							m_pAchievementDataShow				= null;
	private SpecialMission							m_pSpecialMissionShow				= null;

	/// <summary>
	/// Attached sub-panels keyed by panel ID. UIAttach adds a node before the asset loads, and
	/// UIAttachAssetCallback fills its pChildObj.
	/// </summary>
	private Dictionary<string, UIAttachAssetNode>	m_pDicAttachNode					= new Dictionary<string, UIAttachAssetNode>();//UI On Top

	/// <summary>
	/// Returns the instance stored in Start, or null before that.
	/// </summary>
	public static UIManager Instance()
	{
		return m_Instance;
	}

	void Awake()
	{
		if( m_iCreateCount == 0 )
		{
			DontDestroyOnLoad( this.gameObject );//한번만 생성되게 하기 위해,
		}
		else
		{
			Destroy( this.gameObject );
		}
		
		m_iCreateCount++;
	}
	

	/// <summary>
	/// Registers the panels needed before any JSON list is loaded and picks the four label fonts
	/// for the current language.
	/// </summary>
	void Start()
	{
		m_Instance = this;

        // The aspect ratio picks the title variant. A 2340x1080 screen gives about 2.167 and
        // registers TitleUI. An exact 16:9 screen such as 1920x1080 gives 1.7778, which is not
        // above 1.7787777, so it registers TitleSmallSizeUI.
        float f = (float)Screen.width / (float)Screen.height;
        if (f > 1.7787777f)
        {
            AddUIList("TitleUI", "common/titleUI");
        }
        else
        {
            AddUIList("TitleSmallSizeUI", "common/titlesmallsizeui");
        }

        AddUIList("LoadingUI", "common/loadingUI");
        AddUIList("PopupUI",	"common/popupUI");
		AddUIList("NoInput", "common/noInput");
		AddUIList("FloatingNoInput", "common/floatingnoInput");
		AddUIList("ServerReconnectUI", "common/serverreconnectui");
		AddUIList("AgreementUI", "common/agreementui");
		AddUIList("NoticeUI", "common/noticeui");
	
		// DataManager may not exist yet at Start, and then the non-Japanese set is loaded.
		if(DataManager.Instance() != null && DataManager.Instance().m_eLanguageType == ELanguageType.ELanguageType_Japan)
		{
			m_pUIFonts[0] = Resources.Load("Common/Font/JSmallFont", typeof(UIFont)) as UIFont;
			m_pUIFonts[1] = Resources.Load("Common/Font/JMediumFont", typeof(UIFont)) as UIFont;
			m_pUIFonts[2] = Resources.Load("Common/Font/JLargeFont", typeof(UIFont)) as UIFont;
			m_pUIFonts[3] = Resources.Load("Common/Font/JMoneyFont", typeof(UIFont)) as UIFont;
		}
		else
		{
			m_pUIFonts[0] = Resources.Load("Common/Font/KSmallFont", typeof(UIFont)) as UIFont;
			m_pUIFonts[1] = Resources.Load("Common/Font/KMediumFont", typeof(UIFont)) as UIFont;
			m_pUIFonts[2] = Resources.Load("Common/Font/KLargeFont", typeof(UIFont)) as UIFont;
			m_pUIFonts[3] = Resources.Load("Common/Font/KMoneyFont", typeof(UIFont)) as UIFont;
		}
	}

	/// <summary>
	/// Reloads the four fonts for the current language and retargets existing labels. Unlike Start,
	/// it calls DataManager.Instance() without a null check, so DataManager must exist.
	/// </summary>
	public void ChangeFont()
	{
		if( DataManager.Instance().m_eLanguageType == ELanguageType.ELanguageType_Japan )
		{
			m_pUIFonts[0] = Resources.Load("Common/Font/JSmallFont", typeof(UIFont)) as UIFont;
			m_pUIFonts[1] = Resources.Load("Common/Font/JMediumFont", typeof(UIFont)) as UIFont;
			m_pUIFonts[2] = Resources.Load("Common/Font/JLargeFont", typeof(UIFont)) as UIFont;
			m_pUIFonts[3] = Resources.Load("Common/Font/JMoneyFont", typeof(UIFont)) as UIFont;
		}
		else
		{
			m_pUIFonts[0] = Resources.Load("Common/Font/KSmallFont", typeof(UIFont)) as UIFont;
			m_pUIFonts[1] = Resources.Load("Common/Font/KMediumFont", typeof(UIFont)) as UIFont;
			m_pUIFonts[2] = Resources.Load("Common/Font/KLargeFont", typeof(UIFont)) as UIFont;
			m_pUIFonts[3] = Resources.Load("Common/Font/KMoneyFont", typeof(UIFont)) as UIFont;
		}

		// FindObjectsOfType returns only active objects, so labels inside inactive panels keep
		// their old font until they are rebuilt.
		UILabel[] l = GameObject.FindObjectsOfType(typeof(UILabel)) as UILabel[];
		for( int i = 0; i < l.Length; i++ )
		{
			UIFont pFont = UIManager.Instance().GetUIFont(l[i].eRefType);
			// Labels whose reference type falls outside slots 0 to 3 get null from GetUIFont and
			// keep their font.
			if( pFont == null ) continue;
			l[i].font = pFont;
		}
	}

	/// <summary>
	/// Requests the language-neutral effect bundle with value 0 and then the language bundle with
	/// value 1. EffectLoadCallback uses that value to decide which field receives each bundle.
	/// </summary>
	public void MakeFirstEffect()
	{
		AssetManager.Instance().Add("TUIEffect_NONE", "uifx/uifx_none", new AccestCallback( EffectLoadCallback), 0, AssetManager.eLoadType.eAssetOnly, false);
		
		MakeLanguageEffect();
	}
	
	public void MakeLanguageEffect()
	{		
		// Maps the current language to a bundle suffix. Any language not listed falls back to
		// "eng".
		string Lang = string.Empty;
		switch(DataManager.Instance().m_eLanguageType )
		{
		case ELanguageType.ELanguageType_Korea:	Lang = "kor";	break;
		case ELanguageType.ELanguageType_English: Lang = "eng";	break;
		case ELanguageType.ELanguageType_Japan: Lang = "jpn";	break;
		case ELanguageType.ELanguageType_China: Lang = "chi";	break;
		case ELanguageType.ELanguageType_Taiwan: Lang = "twn";	break;
		case ELanguageType.ELanguageType_Thailand: Lang = "tha";	break;
		case ELanguageType.ELanguageType_France: Lang = "fra";	break;
		case ELanguageType.ELanguageType_Germany: Lang = "deu";	break;
		default:	Lang = "eng";	break;
		}
		// Value 1 sends the result to m_pLangUIEffect, and EffectLoadCallback records the filename
		// so ReLoadLanguageEffect can release it later.
		AssetManager.Instance().Add("TUIEffect_LANG" , "uifx/uifx_"+Lang, new AccestCallback( EffectLoadCallback ), 1, AssetManager.eLoadType.eAssetOnly, false);
	}
	
	/// <summary>
	/// Walks the JSON token stream instead of building objects. Within one loop pass it expects the
	/// property names ID, then PATH, then an optional SDK. For example
	/// {"ID":"ShopUI","PATH":"lobby/shopui","SDK":"1"} registers ShopUI with
	/// "ui/ui_jpn/lobby/shopui". Keys in any other order leave uiID or uiPath empty in that pass,
	/// and the entry is dropped.
	/// </summary>
	public void LoadUIList( string txt )
	{
		if( string.IsNullOrEmpty(txt) == true ) return;

		JsonReader pJson = new JsonReader(txt);
		string uiID = string.Empty;
		string uiPath = string.Empty;
		while( pJson.Read() )
		{
			uiID = string.Empty;
			uiPath = string.Empty;

			if( pJson.Token.ToString() == "PropertyName" )
				if( pJson.Value.ToString() == "ID" )
			{
					// A stream that ends in the middle of an entry stops the whole parse, so
					// partial trailing entries are ignored.
					if( pJson.Read() == false ) break;
					if( pJson.Token.ToString() == "String" )
					uiID = pJson.Value.ToString();

					// This extra Read moves onto the next property name, so the PATH check below
					// sees it in the same pass. Without it, PATH would be handled in the next
					// pass, after uiID had been reset.
					if( pJson.Read() == false ) break;
				}
			
			if( pJson.Token.ToString() == "PropertyName" )
				if( pJson.Value.ToString() == "PATH" )
				{
					if( pJson.Read() == false ) break;
					if( pJson.Token.ToString() == "String" )
						uiPath = pJson.Value.ToString();
					
					if( pJson.Read() == false ) break;
				}
			
			if( pJson.Token.ToString() == "PropertyName" )
				if( pJson.Value.ToString() == "SDK" )
			{
				if( pJson.Read() == false ) break;
				if( pJson.Token.ToString() == "String" )
				{
					// Any string value other than "0" adds the "ui_jpn/" prefix. A numeric or
					// boolean SDK token is not a String and leaves the path unchanged.
					if( pJson.Value.ToString() != "0" )
					uiPath = "ui_jpn/"+uiPath;
				}
			}
			
			// An entry missing either field is skipped, and AddUIList ignores IDs that are already
			// registered.
			if( uiID != string.Empty && uiPath != string.Empty )
			{
				AddUIList( uiID, uiPath );
			}
		}
		
		pJson.Close();
	}

    /// <summary>
    /// Casts the label's reference type to an index and returns null outside 0 to 3, so callers
    /// must handle a missing font.
    /// </summary>
    public UIFont GetUIFont(UILabel.eFontRefType eRefType)
	{
		int iType = (int)eRefType;
		if( iType < 0 || iType >= 4 )
		{
			return null;
		}

		return m_pUIFonts[iType];
	}

    /// <summary>
    /// Uses the same token walk as LoadUIList, with keys ID, PATH and then an optional LOCAL. LOCAL
    /// must be a string. Text that does not parse as an integer, or a non-string token, leaves
    /// iLocal at 0. Elsewhere only the value 1 is treated as localized.
    /// </summary>
    public void LoadUI2DEffectList( string txt )
    {
        if( string.IsNullOrEmpty(txt) == true ) return;

		JsonReader pJson = new JsonReader(txt);
        string strID = string.Empty;
        string strPath = string.Empty;
        int iLocal = 0;
      
		while( pJson.Read() )
        {
            strID = string.Empty;
            strPath = string.Empty;
            iLocal = 0;
            
			if( pJson.Token.ToString() == "PropertyName" )
			    if( pJson.Value.ToString() == "ID" )
			    {
				    if( pJson.Read() == false ) break;
				    if( pJson.Token.ToString() == "String" )
					    strID = pJson.Value.ToString();
                        
				    if( pJson.Read() == false ) break;
			    }
			
			    if( pJson.Token.ToString() == "PropertyName" )
				    if( pJson.Value.ToString() == "PATH" )
				    {
					    if( pJson.Read() == false ) break;
					    if( pJson.Token.ToString() == "String" )
						    strPath = pJson.Value.ToString();
					    
					    if( pJson.Read() == false ) break;
				    }
			
			    if( pJson.Token.ToString() == "PropertyName" )
				    if( pJson.Value.ToString() == "LOCAL" )
				    {
					    if( pJson.Read() == false ) break;
					    if( pJson.Token.ToString() == "String" )
                        {
                            if( int.TryParse( pJson.Value.ToString(), out iLocal ) == false )
                            {
                                iLocal = 0;
                            }
                        }
				    }
				
			    // Registers only when both ID and PATH were read in this pass, and AddEffectData
			    // ignores IDs it already holds.
			    if( strID != string.Empty && strPath != string.Empty )
			    {
				    AddEffectData( strID, strPath, iLocal );
			    }
        }
	
		
		pJson.Close();
	}

	public int GetUIListcount()
	{
		return this.m_UIList.Count;
	}

	/// <summary>
	/// The first registration for an ID wins, and later calls with a different path are ignored.
	/// For example AddUIList("PopupUI", "common/popupUI") stores "ui/common/popupUI", which AddUI
	/// later tests for "common/".
	/// </summary>
	public void AddUIList(string strID, string Path)
	{
        string tmp;
        if( this.m_UIList.TryGetValue(strID, out tmp) == true )
        {
            return;
        }

        this.m_UIList.Add(strID, "ui/"+Path);
	}

	/// <summary>
	/// Must be called before panels are created, because the wiring done at creation copies the
	/// current value of m_Parent.
	/// </summary>
	public void SetParent(GameObject parent)
	{
		m_Parent = parent;
	}

	/// <summary>
	/// Calls Update on each active panel in dictionary order. The first panel that returns false
	/// stops the rest for this call.
	/// </summary>
	public void UpdateUI()
	{
		foreach( UIBase pUI in m_UIDic.Values )
		{
			if(pUI == null) 							continue;
			if( pUI.GetActive() == false )				continue;
            
            if (pUI.Update() == false)
            {
                return;
            }
		}
	}

	/// <summary>
	/// Returns the live dictionary, not a copy, so callers that add or remove panels while
	/// enumerating it will break the enumeration.
	/// </summary>
	public Dictionary<string, UIBase> GetUIDic()
	{
		return this.m_UIDic;
	}

	public List<string> GetUINameList()
	{
		return this.m_UINameList;
	}

	/// <summary>
	/// Applies the popup settings that an Open… call stored on the asset node. PlayCreateUI calls
	/// it after PostCreate and before the caller's UICallback, so that callback can still override
	/// any field. Panels that are not PopupUI are ignored.
	/// </summary>
	private void UiPopupAccestCallback(AddPopupInfo pPopupInfo, UIBase pUI)
	{
		if( pUI == null )
		{
			return;
		}

		PopupUI pTagetUI = pUI as PopupUI;
		
		if( pTagetUI == null )
		{
			return;
		}

        // The panel's root object is activated before its content is set, so the popup becomes
        // visible even if its prefab was saved inactive.
        pTagetUI.GetParentUI().SetActive(true);
		pTagetUI.SetFunction( pPopupInfo.pCall );
		pTagetUI.SetPopupType( pPopupInfo.eType, pPopupInfo.eButtonType, pPopupInfo.iPayType );
		pTagetUI.SetText( pPopupInfo.sText );
		pTagetUI.SetTitle( pPopupInfo.sTitle );
		pTagetUI.SetActionType( pPopupInfo.ActionType );
		pTagetUI.SetActionIndex( pPopupInfo.ActionIndex );
		pTagetUI.SetPaymentInfo( pPopupInfo.iPayType, pPopupInfo.iPay );
		pTagetUI.SetEtcValue1( pPopupInfo.EtcValue1 );
		pTagetUI.SetNetCall(pPopupInfo.pNetCall);
	}

	/// <summary>
	/// Looks up the price for the action and checks it with the shortage popup enabled.
	/// </summary>
	public bool IsBuyCheck(EUserActionType type, int ActionIndex)
	{
		PriceData pPriceData = DataManager.Instance().GetUserActionPrice(type, ActionIndex);
		return IsBuyCheck(pPriceData.GetType(), pPriceData.GetAmount());
	}

	/// <summary>
	/// Succeeds when the held amount is at least the price: holding 100 against a price of 100
	/// passes, against 101 it fails. On failure the listed pay types get a plain OK popup with
	/// their own text key. Every other type opens EnoughMoneyPoupUI with the type and amount.
	/// </summary>
	public bool IsBuyCheck(int PayType, int PayVaule, bool EnoughPopupOpen = true)
	{		
		int havenum = DataManager.Instance().GetHaveNum(PayType);

		if( PayVaule > havenum )
		{
			if(EnoughPopupOpen == true)
			{
				switch(PayType)
				{
				case 3394: 
					Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EErrorType_NotEnoughGuildPoint"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
					break;
				case 2009:
					Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EErrorType_NotEnoughConquestPoint"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
					break;
				case 2008:
					Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EErrorType_NotEnoughRaidPoint"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
					break;
				case 2007:
					Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EErrorType_NotEnoughArenaPoint"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
					break;
				case 2006:
					Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EErrorType_NotEnoughSocialPoint"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
					break;
				case 20169:
					Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EErrorType_pickaxShortage"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
					break;
				default:
					// AddUI returns null when EnoughMoneyPoupUI is already open or not registered.
					// The method then returns false without updating the open popup's settings.
					UIAssetNode pUINode = Instance().AddUI("EnoughMoneyPoupUI", null);

					if( pUINode == null ) {
						return false;
					}
					
					// The node may be a pending one reused from m_AddUIDics, so a second shortage
					// before the first popup loads overwrites its type and amount.
					if( pUINode.pPopUpInfo == null )
					{
						pUINode.pPopUpInfo = new AddPopupInfo();
					}
					
					if( pUINode.pPopUpInfo != null )
					{
						pUINode.pPopUpInfo.pCall		= null;
						pUINode.pPopUpInfo.eType		= ePopupType.ePopup_EnoughMoney;
						pUINode.pPopUpInfo.sTitle		= string.Empty;
						pUINode.pPopUpInfo.sText		= string.Empty;
						pUINode.pPopUpInfo.eButtonType	= ePopupButtonType.eOKCancel;
						pUINode.pPopUpInfo.iPayType		= PayType;
						pUINode.pPopUpInfo.iPay			= PayVaule;
					}
					break;
				}
						
			}	

			return false;
		}

		return true;
	}
	
	/// <summary>
	/// Opens PaymentPopupUI with default values and the buy check enabled.
	/// </summary>
	public void OpenBuyPopup(EUserActionType ActionType, int ActionIndex = 0)
	{
		OpenBuyPopup("PaymentPopupUI", ActionType, ActionIndex, 0, null, null, null, true);
	}

	/// <summary>
	/// Opens PaymentPopupUI with the given callbacks and EtcValue1 set to 0.
	/// </summary>
	public void OpenBuyPopup(EUserActionType ActionType, int ActionIndex, PopupCallBack pCall = null, UICallback pAssetCall = null, JCCallbackFunc pNetCall= null, bool BuyCheck = true)
	{
		OpenBuyPopup("PaymentPopupUI", ActionType, ActionIndex, 0, pCall, pAssetCall, pNetCall, BuyCheck);
	}

	/// <summary>
	/// Same as the overload above, but passes EtcValue1 through.
	/// </summary>
	public void OpenBuyPopup(EUserActionType ActionType, int ActionIndex, int EtcValue1 = 0, PopupCallBack pCall = null, UICallback pAssetCall = null, JCCallbackFunc pNetCall= null, bool BuyCheck = true)
	{
		OpenBuyPopup("PaymentPopupUI", ActionType, ActionIndex, EtcValue1, pCall, pAssetCall, pNetCall, BuyCheck);
	}
	/// <summary>
	/// Builds a payment confirmation popup for a user action. It resolves the price, optionally
	/// rejects the request when the player cannot pay, picks title and text keys for the action
	/// type, then stores everything on the PaymentPopupUI node for PlayCreateUI to apply.
	/// </summary>
	public void OpenBuyPopup(string ClassName,EUserActionType ActionType, int ActionIndex = 0, int EtcValue1 = 0, PopupCallBack pCall = null, UICallback pAssetCall = null, JCCallbackFunc pNetCall= null, bool BuyCheck = true)
	{
		PriceData price = DataManager.Instance().GetUserActionPrice(ActionType, ActionIndex);
		List<BillingInfo> BillingInfos = DataManager.Instance().GetBillingInfo(ActionType);
		BillingInfo Info = DataManager.Instance().GetBillingInfo(ActionType)[ActionIndex];

		// The affordability check is skipped when BuyCheck is false or a tutorial is visible. When
		// it fails, IsBuyCheck may already have opened a shortage popup, and the payment popup is
		// never requested.
		if(BuyCheck == true && TutorialManager.IsVisible() == false && IsBuyCheck(ActionType, ActionIndex) == false)
		{
			return;
		}

		// Requested before the text is chosen; the null result from an already open or
		// unregistered panel is handled after the switch.
		UIAssetNode NoticeUI = Instance ().AddUI(ClassName, pAssetCall);

		//Title & Text
		string title = string.Empty;
		string text = string.Empty;
		// Action types not listed here leave both title and text empty.
		switch(ActionType)
		{
			case EUserActionType.EUserActionType_StageBossCountReset: //보스스테이지
				title = DataManager.Instance().GetGameText("PurchaseUI_TicketBuy");
				text = DataManager.Instance().GetGameText("PurchaseUI_BossStageEntryBuy");
				break;
			case EUserActionType.EUserActionType_ArenaPointRecharge: //아레나
				title = DataManager.Instance().GetGameText("PurchaseUI_EnterBuy");
				text = DataManager.Instance().GetGameText("PopupUI_ArenaCoolTime");
				break;
			case EUserActionType.EUserActionType_RaidCountReset: // 레이드 티켓
				title = DataManager.Instance().GetGameText("PurchaseUI_EnterBuy");
				text = DataManager.Instance().GetGameText("PurchaseUI_RaidEntryBuy");
				break;
			case EUserActionType.EUserActionType_RaidTimeReset: // 레이드 시간
				title = DataManager.Instance().GetGameText("PurchaseUI_DelayTimeInit");
				text = DataManager.Instance().GetGameText("PurchaseUI_RaidDelayInit");
				break;
			case EUserActionType.EUserActionType_ShopLobbyRefresh: // 로비상점
			case EUserActionType.EUserActionType_ShopArenaRefresh: // 투기장상점
			case EUserActionType.EUserActionType_ShopRaidRefresh : // 레이드상점
			case EUserActionType.EUserActionType_ShopConquestRefresh: // 정복상점
			case EUserActionType.EUserActionType_ShopGuildRefresh: // 길드상점
				title = string.Empty;
				text = DataManager.Instance().GetGameText("PurchaseUI_ItemLish_Reflush");
				break;
			case EUserActionType.EUserActionType_SkillPointRecharge: // 스킬포인트
				title = DataManager.Instance().GetGameText("PurchaseUI_SkillPointChage");
				text = DataManager.Instance().GetGameText("PurchaseUI_SkillPointMaxChage");
				break;
			case EUserActionType.EUserActionType_RechargeExplorePoint: // 탐험
				title = DataManager.Instance().GetGameText("PurchaseUI_CompassChage");
				// Only this case inserts the price into its text, through a format placeholder.
				text = string.Format(DataManager.Instance().GetGameText("PurchaseUI_CashPointUseCompassChage"), price.m_Amount);
				break;
			case EUserActionType.EUserActionType_MineRecharge: // 채석장
				title = DataManager.Instance().GetGameText("PurchaseUI_pickaxChage");
				text = DataManager.Instance().GetGameText("PurchaseUI_CashPointUsepickaxChage");
				break;
			case EUserActionType.EUserActionType_WorldArenaCoinRecharge: // 세계수호전
				title = DataManager.Instance().GetGameText("PurchaseUI_WarofhonorpointChage");
				text = DataManager.Instance().GetGameText("PurchaseUI_CashUseWarofhonorpoint");

				break;
			case EUserActionType.EUserActionType_EquipmentCancel: // 장비 장착 해제
				title = string.Empty;
				text = DataManager.Instance().GetGameText("SlotRemoveYesNo");
				break;
			case EUserActionType.EUserActionType_UnEquipment: // 아이템 장착 해제
				title = string.Empty;
				text = DataManager.Instance().GetGameText("Equip_Popup2");
				break;
			case EUserActionType.EUserActionType_BuyGamePoint: // 골드 구매
				// For these two types the title comes from the billing entry at ActionIndex rather
				// than a fixed key.
				title = DataManager.Instance().GetGameText(Info.m_NameID);
				text = DataManager.Instance().GetGameText("Totalshop_popup_title01");
				break;
			case EUserActionType.EUserActionType_BuyEnergy: // 스태미너 구매
				title = DataManager.Instance().GetGameText(Info.m_NameID);
				text = DataManager.Instance().GetGameText("Totalshop_popup_title01");
				break;
		}

		// Null means PaymentPopupUI is already open or not registered, and the new request is
		// dropped.
		if( NoticeUI == null ) {
			return;
		}
		
		if( NoticeUI.pPopUpInfo == null )
		{
			NoticeUI.pPopUpInfo = new AddPopupInfo();
		}
		
		if( NoticeUI.pPopUpInfo != null )
		{
			// Every field is overwritten, including ones reused from a pending node, so the last
			// request before the panel loads wins.
			NoticeUI.pPopUpInfo.pCall			= pCall;
			NoticeUI.pPopUpInfo.eType			= ePopupType.ePopup_Payment;
			NoticeUI.pPopUpInfo.sText			= text;
			NoticeUI.pPopUpInfo.sTitle			= title;
			NoticeUI.pPopUpInfo.eButtonType		= ePopupButtonType.eOKCancel;
			NoticeUI.pPopUpInfo.iPayType		= price.GetType();
			NoticeUI.pPopUpInfo.iPay			= price.GetAmount();
			NoticeUI.pPopUpInfo.ActionType		= ActionType;
			NoticeUI.pPopUpInfo.ActionIndex		= ActionIndex;
			NoticeUI.pPopUpInfo.EtcValue1		= EtcValue1;
			NoticeUI.pPopUpInfo.pNetCall		= pNetCall;
		}
	}

	/// <summary>
	/// Opens the shared PopupUI with the given text and buttons. Only one PopupUI exists at a time:
	/// if it is already open, AddUI only passes the open popup to pAssetCall and returns null, so
	/// the new text is not shown.
	/// </summary>
	public void OpenPopup(PopupCallBack pCall,
		UICallback pAssetCall,
		string sText, 
		ePopupType eType = ePopupType.ePopup_Basic, 
		ePopupButtonType eButtonType = ePopupButtonType.eOKCancel,
		int iPayType = 0, 
		int iPay = 0, 
		string sTitle = "")
	{
		// A one-shot suppression flag: the first popup request after it is set is swallowed and
		// the flag is cleared.
		if( TutorialManager.m_bForceNotPopup == true )
		{
			TutorialManager.m_bForceNotPopup = false;
			return;
		}

		UIAssetNode NoticeUI = Instance ().AddUI ("PopupUI", pAssetCall);
		
		if( NoticeUI == null ) {
			return;
		}
		
		if( NoticeUI.pPopUpInfo == null )
		{
			NoticeUI.pPopUpInfo = new AddPopupInfo();
		}
		
		if( NoticeUI.pPopUpInfo != null )
		{
			// Unlike OpenBuyPopup, this leaves ActionType, ActionIndex, EtcValue1 and pNetCall at
			// their previous values when a pending node is reused.
			NoticeUI.pPopUpInfo.pCall			= pCall;
			NoticeUI.pPopUpInfo.eType			= eType;
			NoticeUI.pPopUpInfo.sTitle			= sTitle;
			NoticeUI.pPopUpInfo.sText			= sText;
			NoticeUI.pPopUpInfo.eButtonType		= eButtonType;
			NoticeUI.pPopUpInfo.iPayType		= iPayType;
			NoticeUI.pPopUpInfo.iPay			= iPay;
		}
	}

	/// <summary>
	/// Runs once the data update popup exists. It sets the patch kind before adding
	/// FilePatchManager to the popup's root object, so the patcher shares that object's lifetime.
	/// </summary>
	public void UICallback_OpenDataUpdatePopup(UIBase pUi, int nSel)
	{
		FilePatchManager.m_ePatchFileKind = ePatchFileKind.eCVPatch;
		pUi.GetParentUI().gameObject.AddComponent<FilePatchManager>();			
	}

	/// <summary>
	/// Runs after UiPopupAccestCallback has set the empty text, so the message written by
	/// SettingShutdownMessage is the one shown.
	/// </summary>
	public void UICallback_OpenPopupServerShutdown(UIBase pUi, int iSel)
	{
		PopupUI pPopupUI = pUi as PopupUI;
		if( pPopupUI == null )
		{
			return;
		}

		pPopupUI.SettingShutdownMessage();
	}

	/// <summary>
	/// Opens PopupUI in the server shutdown mode, with a fixed title and empty text that the
	/// creation callback fills.
	/// </summary>
	public void OpenPopupServerShutdown()
	{
		UIAssetNode NoticeUI = Instance ().AddUI ("PopupUI", new UICallback(UICallback_OpenPopupServerShutdown));
		
		if( NoticeUI == null ) {
			return;
		}
		
		if( NoticeUI.pPopUpInfo == null )
		{
			NoticeUI.pPopUpInfo = new AddPopupInfo();
		}
		
		if( NoticeUI.pPopUpInfo != null )
		{
			NoticeUI.pPopUpInfo.pCall			= null;
			NoticeUI.pPopUpInfo.eType			= ePopupType.EPopup_ServerShutdown;
			NoticeUI.pPopUpInfo.sTitle			= "Notification";
			NoticeUI.pPopUpInfo.sText			= string.Empty;
			NoticeUI.pPopUpInfo.eButtonType		= ePopupButtonType.eOKCancel;
			NoticeUI.pPopUpInfo.iPayType		= 0;
			NoticeUI.pPopUpInfo.iPay			= 0;
		}
	}

    /// <summary>
    /// Opens PopupUI in the data update mode with a single OK button.
    /// UICallback_OpenDataUpdatePopup then starts the patcher once the popup is created.
    /// </summary>
    public void OpenDataUpdatePopup(string sText, string sTitle = "")
    {
        UIAssetNode NoticeUI = Instance().AddUI("PopupUI", new UICallback(UICallback_OpenDataUpdatePopup));

        if (NoticeUI == null)
        {
            return;
        }

        if (NoticeUI.pPopUpInfo == null)
        {
            NoticeUI.pPopUpInfo = new AddPopupInfo();
        }

        if (NoticeUI.pPopUpInfo != null)
        {
            NoticeUI.pPopUpInfo.pCall = null;
            NoticeUI.pPopUpInfo.eType = ePopupType.ePopup_DataUpdate;
            NoticeUI.pPopUpInfo.sTitle = sTitle;
            NoticeUI.pPopUpInfo.sText = sText;
            NoticeUI.pPopUpInfo.eButtonType = ePopupButtonType.eOK;
            NoticeUI.pPopUpInfo.iPayType = 0;
            NoticeUI.pPopUpInfo.iPay = 0;
        }
    }
    
	/// <summary>
	/// Registers a UIBase built elsewhere under the given name, bypassing asset loading. It refuses
	/// null and names already in use. It runs SettingUIPannel and PostCreate but not Create, and
	/// leaves m_fCameraDepth at its default.
	/// </summary>
	public bool AddUIChTool( string strPanelName, UIBase pAddUI )
	{
		if(pAddUI == null) {
			return false;
		}
		
		UIBase pBaseUI = GetUI(strPanelName);
		if(pBaseUI != null) {
			return false;
		}

        m_UIDic.Add(strPanelName, pAddUI);
		
        SettingUIPannel(pAddUI.GetParentUI());
        pAddUI.PostCreate();
		return true;
	}

	/// <summary>
	/// Factory from panel ID to UIBase subclass, called by PlayCreateUI with the node's ID. The
	/// string must equal the class name used in AddUI, and several IDs map to classes with
	/// different spellings. An unknown ID logs an error and returns null. PlayCreateUI then drops
	/// the node, so that prefab is never instantiated.
	/// </summary>
	public UIBase CreateUI( string strPanelName )
	{
		switch(strPanelName)
		{
		case "GameUI":
            {
                GameUI pClass = new GameUI();
                return pClass;
            }
        case "NoticeUI":
            {
                NoticeUI pClass = new NoticeUI();
                return pClass;
            }
        case "DropItemUI":
            {
                DropItemUI pClass = new DropItemUI();
                return pClass;
            }

		case "ALLBG":
			{
				AllBGUI pClass = new AllBGUI();
				return pClass;
			}

        case "LobbyUI":
            {
                LobbyUI pClass = new LobbyUI();
                return pClass;
            }
	
        case "HeroUI":
            {
                HeroUI pClass = new HeroUI();
                return pClass;
            }
		
        case "LoadingUI":
            {
                LoadingUI pClass = new LoadingUI();
                return pClass;
            }

        case "CharacterInfoUI":
            {
                CharacterInfoUI pClass = new CharacterInfoUI();
                return pClass;
            }

        case "CreditUI":
            {
                CreditUI pClass = new CreditUI();
                return pClass;
            }

        case "OptionUI":
            {
                OptionUI pClass = new OptionUI();
                return pClass;
            }

        case "CouponUI":
            {
                CouponUI pClass = new CouponUI();
                return pClass;
            }

        case "OptionChangeUI":
            {
                OptionChagneUI pClass = new OptionChagneUI();
                return pClass;
            }

        case "AttendUI":
            {
                AttendUI pClass = new AttendUI();
                return pClass;
            }

        case "AchievementUI":
            {
                AchievementUI pClass = new AchievementUI();
                return pClass;
            }

        case "AgreementUI":
            {
                AgreementUI pClass = new AgreementUI();
                return pClass;
            }

        case "AchievementAceptAllUI":
            {
                AchievementAceptAllUI pClass = new AchievementAceptAllUI();
                return pClass;
            }

        case "AcheiveCompleteUI":
            {
                AcheiveCompleteUI pClass = new AcheiveCompleteUI();
                return pClass;
            }
		case "RaidUI":
			{
				RaidUI pClass = new RaidUI();
				return pClass;
			}
		case "RaidRankingUI":
			{
				RaidRankingUI pClass = new RaidRankingUI();
				return pClass;
			}

		case "MyInfoUI":
			{
				MyInfoUI pClass = new MyInfoUI();
				return pClass;
			}

        case "GotchaResultUI":
            {
                GotchaResultUI pClass = new GotchaResultUI();
                return pClass;
            }

        case "GotchaSelectUI":
            {
                GotchaSelectUI pClass = new GotchaSelectUI();
                return pClass;
            }

        case "GotchaUI":
            {
                GotchaUI pClass = new GotchaUI();
                return pClass;
            }

		case "MapSelUI":
			{
				MapSelUI pClass = new MapSelUI();
				return pClass;
			}

        case "InvenUI":
            {
                InvenUI pClass = new InvenUI();
                return pClass;
            }

		case "InvenBreakAllUI":
			{
				InvenBreakAllUI pClass = new InvenBreakAllUI();
				return pClass;
			}

        case "ConquestFriendUI":
            {
                ConquestFriendUI pClass = new ConquestFriendUI();
                return pClass;
            }

        case "DungeonUI":
            {
                DungeonUI pClass = new DungeonUI();
                return pClass;
            }

		case "DungeonSelUI":
			{
				DungeonSelUI pClass = new DungeonSelUI();
				return pClass;
			}

		case "DailyDungeonUI":
			{
				DailyDungeonUI pClass = new DailyDungeonUI();
				return pClass;
			}
			
		case "DailyDungeonSelUI":
			{
				DailyDungeonSelUI pClass = new DailyDungeonSelUI();
				return pClass;
			}

		case "GuildCreatePopupUI":
			{
				GuildCreatePopupUI pClass = new GuildCreatePopupUI();
				return pClass;
			}

        case "GuildNameChangeUI":
            {
                GuildNameChangeUI pClass = new GuildNameChangeUI();
                return pClass;
            }

		case "GuildWarFriendInfoPopupUI":
			{
				GuildWarFriendInfoPopupui pClass = new GuildWarFriendInfoPopupui();
				return pClass;
			}

        case "GuildUI":
            {
                GuildUI pClass = new GuildUI();
                return pClass;
            }

        case "GuildInfoUI":
            {
                GuildInfoUI pClass = new GuildInfoUI();
                return pClass;
            }

        case "GuildShopUI":
            {
                GuildShopUI pClass = new GuildShopUI();
                return pClass;
            }

		case "GuildManagePopupUI":
			{
				GuildManagePopupUI pClass = new GuildManagePopupUI();
				return pClass;
			}

		case "GuildWarUI":
			{
				GuildWarUI pClass = new GuildWarUI();
				return pClass;
			}

		case "GuildWarStartUI":
			{
				GuildWarStartUI pClass = new GuildWarStartUI();
				return pClass;
			}

		case "GuildWarResultUI":
			{
				GuildWarResultUI pClass = new GuildWarResultUI();
				return pClass;
			}

		case "GuildWarReadyUI":
			{
				GuildWarReadyUI pClass = new GuildWarReadyUI();
				return pClass;
			}

		case "GuildWarLobbyUI":
			{
				GuildWarLobbyUI pClass = new GuildWarLobbyUI();
				return pClass;
			}
		case "GuildRewardPopupUI":
			{
				GuildRewardPopupUI pClass = new GuildRewardPopupUI();
				return pClass;
			}

        case "MailUI":
            {
                MailUI pClass = new MailUI();
                return pClass;
            }

		case "AcceptAllUI":
			{
				AcceptAllUI pClass = new AcceptAllUI();
				return pClass;
			}

        case "VipAccepAlltUI":
            {
                VipAccepAlltUI pClass = new VipAccepAlltUI();
                return pClass;
            }

        case "CharacterEnhanceUI":
			{
				CharacterEnhanceUI pClass = new CharacterEnhanceUI();
				return pClass;
			}

		case "FriendUI":
			{
				FriendUI pClass = new FriendUI();
				return pClass;
			}

        case "FriendGiftAllUi":
            {
                FriendGiftAllUi pClass = new FriendGiftAllUi();
                return pClass;
            }

		case "ArenaUI":
			{
				ArenaUI pClass = new ArenaUI();
				return pClass;
			}

		case "ArenaRecordUI":
			{
				ArenaRecordUI pClass = new ArenaRecordUI();
				return pClass;
			}

		case "ArenaRankingUI":
			{
				ArenaRankingUI pClass = new ArenaRankingUI();
				return pClass;
			}

        case "ShopItemUI":
            {
                ShopItemUI pClass = new ShopItemUI();
                return pClass;
            }

		case "CombineUI":
			{
				CombineUI pClass = new CombineUI();
				return pClass;
			}

		case "RaidResultUI":
			{
				RaidResultUI pClass = new RaidResultUI();
				return pClass;
			}

		case "ConquestResultUI":
			{
				ConquestResultUI pClass = new ConquestResultUI();
				return pClass;
			}

		case "ArenaResultUI":
			{
				ArenaResultUI pClass = new ArenaResultUI();
				return pClass;
			}

		case "DungeonResultUI":
			{
				DungeonResultUI pClass = new DungeonResultUI();
				return pClass;
			}

		case "GameResultUI":
			{
				GameResultUI pClass = new GameResultUI();
				return pClass;
			}

		case "MapStartUI":
			{
				MapStartUI pClass = new MapStartUI();
				return pClass;
			}

		case "EventStartUI":
			{
				EventStartUI pClass = new EventStartUI();
				return pClass;
			}
		
		case "SMissionUI":
			{
				SMissionUI pClass = new SMissionUI();
				return pClass;	
			}	

		case "HaienBlessUI":
			{
				HaienBlessUI pClass = new HaienBlessUI();
				return pClass;	
			}

		case "ServerSelUI":
			{
				ServerSelUI pClass = new ServerSelUI();
				return pClass;	
			}

        case "NickRegisterUI":
            {
                NickRegisterUI pClass = new NickRegisterUI();
                return pClass;
            }

        case "NickChangeUI":
            {
                NickChangeUI pClass = new NickChangeUI();
                return pClass;
            }

			case "TitleUI":
			{
				TitleUI pClass = new TitleUI();
				return pClass;
			}
        case "TitleSmallSizeUI":
            {
                TitleSmallSizeUI pClass = new TitleSmallSizeUI();
                return pClass;
            }

        case "ServerReconnectUI":
            {
                ServerReconnectUI pClass = new ServerReconnectUI();
                return pClass;
            }

        case "ForgeUI":
            {
                ForgeUI pClass = new ForgeUI();
                return pClass;
            }

		case "ContinueUI":
			{
				ContinueUI pClass = new ContinueUI();
				return pClass;
			}

        case "ContinueOptionOtherUI":
            {
                ContinueOptionOtherUI pClass = new ContinueOptionOtherUI();
                return pClass;
            }

        case "ContinueOptionStageUI":
            {
                ContinueOptionStageUI pClass = new ContinueOptionStageUI();
                return pClass;
            }
        case "ContinueResultPopupUI":
            {
                ContinueResultPopupUI pClass = new ContinueResultPopupUI();
                return pClass;
            }


        // Both IDs produce a SynthesisUI, so the same class serves two prefabs.
        case "EvolutionUI":
        case "SynthesisUI":
			{
				SynthesisUI pClass = new SynthesisUI();
				return pClass;
			}

        case "PurchaseUI":
        {
            PurchaseUI pClass = new PurchaseUI();
            return pClass;
        }

        case "PurchaseGemUI":
            {
                PurchaseGemUI pClass = new PurchaseGemUI();
                return pClass;
            }
        case "ChatUI":
            {
                ChatUI pClass = new ChatUI();
                return pClass;
            }


        case "SummonCharacterUI":
            {
                SummonCharacterUI pClass = new SummonCharacterUI();
                return pClass;
            }

        case "VisitUI":
            {
                VisitUI pClass = new VisitUI();
                return pClass;
            }

        case "VisitPartyInfoUI":
            {
                VisitPartyInfoUI pClass = new VisitPartyInfoUI();
                return pClass;
            }
		case "LoginUI":
			{
				LoginUI pClass = new LoginUI();
				return pClass;
			}
        case "LoginSmallSizeUI":
            {
                LoginSmallSizeUI pClass = new LoginSmallSizeUI();
                return pClass;
            }
        case "FriendSelUI":
            {
                FriendSelUI pClass = new FriendSelUI();
                return pClass;
            }

        case "ShopUI":
            {
                ShopUI pClass = new ShopUI();
                return pClass;
            }

        case "ConquestShopUI":
            {
                ConquestShopUI pClass = new ConquestShopUI();
                return pClass;
            }

        case "ArenaShopUI":
            {
                ArenaShopUI pClass = new ArenaShopUI();
                return pClass;
            }

        case "RaidShopUI":
            {
                RaidShopUI pClass = new RaidShopUI();
                return pClass;
            }

        case "EquipCombineUI":
            {
                EquipCombineUI pClass = new EquipCombineUI();
                return pClass;
            }

        case "StageInstanceCompleteUI":
            {
                StageInstanceCompleteUI pClass = new StageInstanceCompleteUI();
                return pClass;
            }

        case "ConquestStartUI":
            {
                ConquestStartUI pClass = new ConquestStartUI();
                return pClass;
            }

        case "ConquestRewardUI":
            {
                ConquestRewardUI pClass = new ConquestRewardUI();
                return pClass;
            }

        case "RaidPartyUI":
            {
                RaidPartyUI pClass = new RaidPartyUI();
                return pClass;
            }

        case "DungeonStartUI":
            {
                DungeonStartUI pClass = new DungeonStartUI();
                return pClass;
            }

        case "RaidStartUI":
            {
                RaidStartUI pClass = new RaidStartUI();
                return pClass;
            }

        case "FormationUI":
            {
                FormationUI pClass = new FormationUI();
                return pClass;
            }

        case "PopupUI":
            {
                PopupUI pClass = new PopupUI();
                return pClass;
            }
        case "CharacterPopupUI":
            {
                CharacterPopupUI pClass = new CharacterPopupUI();
                return pClass;
            }

        case "LocationUI":
            {
                LocationUI pClass = new LocationUI();
                return pClass;
            }

        case "ItemUI":
            {
                ItemUI pClass = new ItemUI();
                return pClass;
            }

        case "ArenaStartUI":
            {
                ArenaStartUI pClass = new ArenaStartUI();
                return pClass;
            }

        case "InvenSellUI":
            {
                InvenSellUI pClass = new InvenSellUI();
                return pClass;
            }

        case "InvenPopupUI":
            {
                InvenPopupUI pClass = new InvenPopupUI();
                return pClass;
            }

		case "ArenaPartyUI":
			{
				ArenaPartyUI pClass = new ArenaPartyUI();
				return pClass;
			}

		case "UserLevelUpUI":
			{
				UserLevelUpUI pClass = new UserLevelUpUI();
				return pClass;
			}

		case "InvenExpUI":
			{
				InvenExpUI pClass = new InvenExpUI();
				return pClass;
			}

        case "NoInput":
            {
                NoInput pClass = new NoInput();
                return pClass;
            }

		case "FloatingNoInput":
			{
				FloatingNoInput pClass = new FloatingNoInput();
				return pClass;
			}

		case "GuildMemberSettingUI":
			{
				GuildMemberSettingUI pClass = new GuildMemberSettingUI();
				return pClass;
			}

		case "GuildPopupUI":
			{
				GuildPopupUI pClass = new GuildPopupUI();
				return pClass;
			}

		case "GuildScriptoriumUI":
			{
				GuildScriptoriumUI pClass = new GuildScriptoriumUI();
				return pClass;
			}

		case "TutorialUI":
			{
				TutorialUI pClass = new TutorialUI();
				return pClass;
			}

		case "GuildOptionUI":
			{
				GuildOptionUI pClass = new GuildOptionUI();
				return pClass;
			}

		case "GuildFormationUI":
			{
				GuildFormationUI pClass = new GuildFormationUI();
				return pClass;
			}

		case "ArenaReadyUI":
			{
				ArenaReadyUI pClass = new ArenaReadyUI();
				return pClass;
			}

		case "EnchantPopupUI":
			{
				EnchantPopupUI pClass = new EnchantPopupUI();
				return pClass;
			}

		case "ExploreUI":
			{
				ExploreUI pClass = new ExploreUI();
				return pClass;
			}

		case "ExplorePopupUI":
			{
				ExplorePopupUI pClass = new ExplorePopupUI();
				return pClass;
			}

		case "ExploreStartUI":
			{
				ExploreStartUI pClass = new ExploreStartUI();
				return pClass;
			}

		case "RewardUI":
			{
				RewardUI pClass = new RewardUI();
				return pClass;
			}

		case "EventUI":
			{
				EventUI pClass = new EventUI();
				return pClass;
			}

		case "SearchStartUI":
			{
				SearchStartUI pClass = new SearchStartUI();
				return pClass;
			}

		case "SearchPopupUI":
			{
				SearchPopupUI pClass = new SearchPopupUI();
				return pClass;
			}
		case "ExploreRewardUI":
			{
				ExploreRewardUI pClass = new ExploreRewardUI();
				return pClass;
			}

		case "ShipInfoUI":
			{
				ShipInfoUI pClass = new ShipInfoUI();
				return pClass;
			}

		case "ShopAutoSellItemsUI":
			{
				ShopAutoSellItemsUI pClass = new ShopAutoSellItemsUI();
				return pClass;
			}

		case "ExploreRecordUI":
			{
				ExploreRecordUI pClass = new ExploreRecordUI();
				return pClass;
			}
		case "ExploreResultUI":
			{
				ExploreResultUI pClass = new ExploreResultUI();
				return pClass;
			}
		
		case "IntroUI":
			{
				IntroUI pClass = new IntroUI();
				return pClass;
			}

		case "RuleUI":
			{
				RuleUI pClass = new RuleUI();
				return pClass;
			}
        case "ConnectionRewardUI":
            {
                ConnectionRewardUI pClass = new ConnectionRewardUI();
                return pClass;
            }

		case "RankingUI":
			{
				RankingUI pClass = new RankingUI();
				return pClass;
			}
        case "DailyResetUI":
            {
                DailyResetUI pClass = new DailyResetUI();
                return pClass;
            }

        case "PackageShopUI":
            {
                PackageShopUI pClass = new PackageShopUI();
                return pClass;
            }
        case "BuyPopupUI":
            {
                BuyPopupUI pClass = new BuyPopupUI();
                return pClass;
            }
        case "LimitedEdition":
            {
                LimitedEdition pClass = new LimitedEdition();
                return pClass;
            }
        case "PackageResultUI":
            {
                PackageResultUI pClass = new PackageResultUI();
                return pClass;
            }

		case "LanguageUI":
			{
				LanguageUI pClass = new LanguageUI();
				return pClass;
			}

		case "PurchaseEventUI":
			{
				PurchaseEventUI pClass = new PurchaseEventUI();
				return pClass;
			}
		case "ChatPopupUI":
			{
				ChatPopupUI pClass = new ChatPopupUI();
				return pClass;
			}

		case "MineResultUI":
			{
				MineResultUI pClass = new MineResultUI();
				return pClass;
			}

		case "ForgeEquipSelectUI":
			{
				ForgeEquipSelectUI pClass = new ForgeEquipSelectUI();
				return pClass;
			}

		case "ForgeMaterialSelectUI":
			{
                ForgeMaterialSelectUI pClass = new ForgeMaterialSelectUI();
				return pClass;
			}

		case "EquipEnhanceMagicUI":
			{
				EquipEnhanceMagicUI pClass = new EquipEnhanceMagicUI();
				return pClass;
			}

		case "EquipEnhanceTranscendUI":
			{
				EquipEnhanceTranscendUI pClass = new EquipEnhanceTranscendUI();
				return pClass;
			}

		case "EquipEnhanceNormalUI":
			{
				EquipEnhanceNormalUI pClass = new EquipEnhanceNormalUI();
				return pClass;
			}

		case "EventNewYearUI":
			{
				EventNewyearUI pClass = new EventNewyearUI();
				return pClass;
			}
        
		case "NewconquestUI":
            {
                NewconquestUI pClass = new NewconquestUI();
                return pClass;
            }

		case "ConquestRaidStartUI":
			{
				NewconquestRaidStartUI pClass = new NewconquestRaidStartUI();
				return pClass;
			}
			
		case "ConquestPopupUI":
			{
				NewconquestPopupUI pClass = new NewconquestPopupUI();
				return pClass;
			}

		case "CombineArenaLobbyUI":
			{
				CombineArenaLobbyUI pClass = new CombineArenaLobbyUI();
				return pClass;
			}

		case "CombineArenaRewardPopupUI":
			{
				CombineArenaRewardPopupUI pClass = new CombineArenaRewardPopupUI();
				return pClass;
			}

		case "CombineArenaStartUI":
			{
				CombineArenaStartUI pClass = new CombineArenaStartUI();
				return pClass;
			}

		case "CombineArenaReadyUI":
			{
				CombineArenaReadyUI pClass = new CombineArenaReadyUI();
				return pClass;
			}

		case "CombineArenaResultUI":
			{
				CombineArenaResultUI pClass = new CombineArenaResultUI();
				return pClass;
			}

		case "CombineArenaPopupUI":
			{
                CombineArenaPopupUI pClass = new CombineArenaPopupUI();
				return pClass;
			}

		case "CombineArenaPartyUI":
			{
				CombineArenaPartyUI pClass = new CombineArenaPartyUI();
				return pClass;
			}
		case "VotePopupUI":
			{
				VotePopupUI pClass = new VotePopupUI();
				return pClass;
			}
        case "AddCoinPopupUI":
            {
                AddCoinPopupUI pClass = new AddCoinPopupUI();
                return pClass;
            }
        case "ItemConfigUI":
            {
                ItemConfigUI pClass = new ItemConfigUI();
                return pClass;
            }
        case "ForgePopupUI":
            {
                ForgePopupUI pClass = new ForgePopupUI();
                return pClass;
            }

		case "EventThanksGivingUI":
			{
				EventThanksGivingUI pClass = new EventThanksGivingUI();
				return pClass;
			}
		case "EventNewYearDiceUI":
			{
				EventNewYearDiceUI pClass = new EventNewYearDiceUI();
				return pClass;
			}

		case "FileUpdateUI":
			{
				FileUpdateUI pClass = new FileUpdateUI();
				return pClass;
			}

		case "AchievementSelUI":
			{
				AchievementSelUI pClass = new AchievementSelUI();
				return pClass;
			}

		case "AttendSelUI":
			{
				AttendSelUI pClass = new AttendSelUI();
				return pClass;
			}

		case "ContinentUI":
			{
				ContinentUI pClass = new ContinentUI();
				return pClass;
			}

		case "MenuPopupUI":
			{
				MenuPopupUI pClass = new MenuPopupUI();
				return pClass;
			}

		case "PvpSelUI":
			{
				PvpSelUI pClass = new PvpSelUI();
				return pClass;
			}

		case "MaterialDungeonselUI":
			{
				MaterialDungeonselUI pClass = new MaterialDungeonselUI();
				return pClass;
			}

		case "ExpUpPopupUI":
			{
				ExpUpPopupUI pClass = new ExpUpPopupUI();
				return pClass;
			}

		case "GuildMazeStartUI":
			{
				GuildMazeStartUI pClass = new GuildMazeStartUI();
				return pClass;
			}

		case "GuildMazeLobbyUI":
			{
				GuildMazeLobbyUI pClass = new GuildMazeLobbyUI();
				return pClass;
			}

		case "GuildSoldierRegisterUI":
			{
				GuildSoldierRegisterUI pClass = new GuildSoldierRegisterUI();
				return pClass;
			}

		case "GuildMazeRewardPopupUI":
			{
				GuildMazeRewardPopupUI pClass = new GuildMazeRewardPopupUI();
				return pClass;
			}

        case "GuildTestSoldierUI":
            {
                GuildTestSoldierUI pClass = new GuildTestSoldierUI();
                return pClass;
            }


        case "SpecialEquipUI":
            {
                SpecialEquipUI pClass = new SpecialEquipUI();
                return pClass;
            }

        case "RatingPopupUI":
            {
                RatingPopupUI pClass = new RatingPopupUI();
                return pClass;
            }

        case "StageRewardPopupUI":
            {
                StageRewardPopupUI pClass = new StageRewardPopupUI();
                return pClass;
            }

        case "PaymentPopupUI":
            {
                PaymentPopupUI pClass = new PaymentPopupUI();
                return pClass;
            }

        case "EnoughMoneyPoupUI":
            {
                EnoughMoneyPoupUI pClass = new EnoughMoneyPoupUI();
                return pClass;
            }

		case "PurchasePopupUI":
			{
				PurchasePopupUI pClass = new PurchasePopupUI();
				return pClass;
			}

        case "RewardNoMonthUI":
            {
                RewardNoMonthUI pClass = new RewardNoMonthUI();
                return pClass;
            }

        case "MagicSynthesisUI":
            {
                MagicSynthesisUI pClass = new MagicSynthesisUI();
                return pClass;
            }

        case "MagicSynthesisHeroUI":
            {
                MagicSynthesisHeroUI pClass = new MagicSynthesisHeroUI();
                return pClass;
            }

        case "MagicSynthesisSelectUI":
            {
                MagicSynthesisSelectUI pClass = new MagicSynthesisSelectUI();
                return pClass;
            }

        case "StorySelPopupUI":
            {
                StorySelPopupUI pClass = new StorySelPopupUI();
                return pClass;
            }
        case "StoryMessageUI":
            {
                StoryMessageUI pClass = new StoryMessageUI();
                return pClass;
            }


        case "ShopSelPopupUI":
            {
                ShopSelPopupUI pClass = new ShopSelPopupUI();
                return pClass;
            }

        case "GuestPopupUI":
            {
                GuestPopupUI pClass = new GuestPopupUI();
                return pClass;
            }

        case "PackagePopupUI":
            {
                PackagePopupUI pClass = new PackagePopupUI();
                return pClass;
            }

        case "GameAgreementUI":
            {
                GameAgreementUI pClass = new GameAgreementUI();
                return pClass;
            }

        case "FriendAddPopupUI":
            {
                FriendAddPopupUI pClass = new FriendAddPopupUI();
                return pClass;
            }
		}
		print("Err : [" + strPanelName + "] UIBase CreateUI(string UIName)");
		return null;
	}

	/// <summary>
	/// Uses the panel name as the class name too, which is the case for almost every caller.
	/// </summary>
	public UIAssetNode AddUI( string strPanelName, UICallback pCallback = null, int nSel = 0 )
	{
		return AddUI(strPanelName, pCallback, strPanelName, nSel);
	}

	//AssetManager Accest CallBack
	private void UIAttachAssetCallback( UnityEngine.Object pObj, string pID, string pFilename, int iValue ) 
	{
		// pID is the attach panel ID. A node missing from m_pDicAttachNode was removed while its
		// load was in flight, so the late result is ignored. UIAttach also calls this directly
		// with the existing child object and a null filename.
		GameObject pAssetBundle = pObj as GameObject;
		UIAttachAssetNode pAttatchAssetNode = null;
		if( m_pDicAttachNode.TryGetValue(pID, out pAttatchAssetNode) == false )
		{
			return; //이미 삭제되었다고 보면 된다.
		}

		if( pAssetBundle == null )
		{
			// A failed load removes the node and reports a null object to the caller, so a later
			// UIAttach retries the load.
			m_pDicAttachNode.Remove(pID);
			//없다면 return null 을 이용해서 호출을 하자.
			pAttatchAssetNode.pUICallback(pAttatchAssetNode.m_pParent, null, pAttatchAssetNode.iValue);
			return;
		}
		

		
		// The clone goes under the UIAttachParent, among the parent panel's children, including
		// inactive ones, whose ChildName equals pID.
		UIAttachParent[] pp = pAttatchAssetNode.m_pParent.GetParentUI().GetComponentsInChildren<UIAttachParent>(true);
		GameObject pParent = null;
		for( int i = 0; i < pp.Length; i++ )
		{
			if( pp[i].ChildName == pID )
			{
				pParent = pp[i].gameObject;
				break;
			}
		}

		// The name is saved because Instantiate appends "(Clone)"; restoring it keeps lookups by
		// the prefab's own name working.
		string NameTemp = pAssetBundle.transform.name;
		
		GameObject pAssetBundleTemp = (GameObject) GameObject.Instantiate(pAssetBundle);
		
		// Only loads coming from AssetManager carry a filename. On the direct path from UIAttach
		// the filename is null, so the copy is neither marked persistent nor released from
		// AssetManager.
		if(string.IsNullOrEmpty(pFilename) == false)
		{//DontDestroy 처리.
			DontDestroyOnLoad(pAssetBundleTemp);
		}

		pAssetBundle = pAssetBundleTemp;


		pAssetBundle.transform.name = NameTemp;		
		pAssetBundle.transform.parent = pParent.transform;
		// On the direct path the new copy replaces pChildObj, so later removal by ID destroys this
		// copy.
		pAttatchAssetNode.pChildObj = pAssetBundle;

		//imageButton, label, tweenButton .. 기타등등 셋팅해준다.
		SettingUIPannel( pAssetBundle );
		
		//강제로 삭제.
		if(string.IsNullOrEmpty(pFilename) == false) 
		{
			// The instantiated copy is independent of the loaded asset, so AssetManager's entry is
			// released right away.
			AssetManager.Instance().RemoveData(pFilename);
		}

		if (pAttatchAssetNode.pUICallback != null)
		{
			pAttatchAssetNode.pUICallback(pAttatchAssetNode.m_pParent, pAssetBundle, pAttatchAssetNode.iValue);
		}
	}

	/// <summary>
	/// Collects first and removes afterwards, because removing from the dictionary inside its
	/// foreach would break the enumeration.
	/// </summary>
	public void RemoveAttachUI(UIBase pParentUI)
	{		
		List<UIAttachAssetNode> pRemoveList = new List<UIAttachAssetNode>();
		foreach(UIAttachAssetNode pAttach in m_pDicAttachNode.Values)
		{
			if( pAttach.m_pParent == pParentUI )
			{
				pRemoveList.Add(pAttach);
			}
		}

		for(int i = 0; i < pRemoveList.Count; i++)
		{
			RemoveAttachUI(pRemoveList[i].pID);
		}
	}
	/// <summary>
	/// Linear search by child object. It removes at most the first node holding that object.
	/// </summary>
	public void RemoveAttachUI(GameObject pChildObj)
	{
		UIAttachAssetNode pAttach = null;
		foreach(UIAttachAssetNode pAttachTemp in m_pDicAttachNode.Values)
		{
			if( pAttachTemp.pChildObj == pChildObj )
			{
				pAttach = pAttachTemp;
				break;
			}
		}

		if( pAttach != null )
		{
			//파괴.
			RemoveAttachUI(pAttach.pID);
		}
	}

	/// <summary>
	/// Destroys the attached child and forgets its node. An unknown name is ignored.
	/// </summary>
	public void RemoveAttachUI(string strPanelName)
	{
		UIAttachAssetNode pAttach = null;
		if(m_pDicAttachNode.TryGetValue(strPanelName, out pAttach))
		{
			DestroyObject(pAttach.pChildObj);
			m_pDicAttachNode.Remove(strPanelName);
		}
	}

	/// <summary>
	/// Loads a registered panel into a slot of an existing panel. The parent must contain a
	/// UIAttachParent whose ChildName equals strPanelName. An unregistered name or a missing slot
	/// returns silently, and pCallback is never called.
	/// </summary>
	public void UIAttach( UIBase pParantUI, string strPanelName, UIAttackCallback pCallback, int nSel = 0)
    {	
        string Path;
        if (this.m_UIList.TryGetValue(strPanelName, out Path) == false)
        {
            return;
        }

		if(string.IsNullOrEmpty(Path) == true) {
            return;
        }

		//로드가 유효한지 검사한다.
		UIAttachParent[] pAttachParent = pParantUI.GetParentUI().GetComponentsInChildren<UIAttachParent>(true);
		if(pAttachParent == null) {
			return;
		}
		if(pAttachParent.Length == 0) {
			return;
		}

		bool IsAttach = false;
		for(int i= 0; i< pAttachParent.Length; i++)
		{
			if( pAttachParent[i].ChildName == strPanelName )
			{
				IsAttach = true;
				break;
			}
		}

		if(IsAttach == false)
		{
			return;//어태치 되는 UI가 아니다.
		}
		

        //중복 UI 방지
		UIAttachAssetNode pUIAttachAssetNode = null;

		//있으면 바로 호출.
		if( m_pDicAttachNode.TryGetValue(strPanelName, out pUIAttachAssetNode) == true )
		{
			// A node already exists, so its current child is cloned again and the callback fires
			// at once with the new nSel.
			UIAttachAssetCallback(pUIAttachAssetNode.pChildObj, strPanelName, null, nSel);
			return;
		}
		

		//m_pDicAttachNode 에 없기 때문에 새로 생성한다.
		pUIAttachAssetNode = new UIAttachAssetNode();
		pUIAttachAssetNode.pID			= strPanelName;
		pUIAttachAssetNode.iValue		= nSel;
		pUIAttachAssetNode.m_pParent	= pParantUI;
		pUIAttachAssetNode.pUICallback	= pCallback;
		pUIAttachAssetNode.fCreatetime	= Time.realtimeSinceStartup;

		//추가
		m_pDicAttachNode.Add(pUIAttachAssetNode.pID, pUIAttachAssetNode);

		AssetManager.eLoadType eLoadType = AssetManager.eLoadType.eMainAsset;
		// Passes the panel ID as the asset ID, so the callback can find the node under the same
		// key.
		AssetManager.Instance().Add(strPanelName, Path, new AccestCallback( UIAttachAssetCallback ), 0, eLoadType, false);

		return;
	}

	/// <summary>
	/// Starts creating a panel. An existing panel gets pCallback at once and null is returned.
	/// Otherwise the node returned lets the caller attach popup settings before PlayCreateUI
	/// creates the panel on a later Update. The panel name selects the path; ClassName keys the
	/// node, the prefab cache and the factory.
	/// </summary>
	public UIAssetNode AddUI( string strPanelName, UICallback pCallback, string ClassName, int nSel = 0 )
	{
		//기존 생성된 UI확인
		UIBase pBaseUI = GetUI(strPanelName);
		
		if(pBaseUI != null) {
			if(pCallback != null) {
				pCallback( pBaseUI, nSel );
			}
			return null;
		}

		//Add 시 파일의 유효성 확인.
		string Path;
        if (this.m_UIList.TryGetValue(strPanelName, out Path) == false)
        {
            return null;
        }

		if(string.IsNullOrEmpty(Path) == true) {
            return null;
        }

		// Counted before the load starts; SetCreateUI takes it back when the asset arrives, and
		// OnClick ignores clicks until then.
		m_iAddUICnt++;

		UIAssetNode pUIAssetNode = null;
		
		//중복 UI 방지
		if( m_AddUIDics.TryGetValue(ClassName, out pUIAssetNode) == false )
		{
			pUIAssetNode = new UIAssetNode();
			m_AddUIDics.Add( ClassName, pUIAssetNode );
		}
		else if( pUIAssetNode == null )
		{
			return null;
		}



		pUIAssetNode.pID				= ClassName;
		pUIAssetNode.iValue				= nSel;
		pUIAssetNode.pUICallback		= pCallback;
		pUIAssetNode.fCreatetime		= Time.realtimeSinceStartup;

		
		AssetManager.eLoadType eLoadType = AssetManager.eLoadType.eMainAsset;
		// Paths containing "common/" but not "ui_common/" load as shared UI. "ui/common/popupUI"
		// gets eLoadCommonUI, while "ui/ui_common/x" also contains "common/" but stays eMainAsset.
		if( Path.IndexOf("common/") != (-1) )
		{	//공용 UI
			if(Path.IndexOf("ui_common/") == (-1))
			{
				eLoadType = AssetManager.eLoadType.eLoadCommonUI;
			}
		}
		
		GameObject pFindUI = null;
		// A cached prefab is queued immediately through SetCreateUI. The returned node is the same
		// object, so settings written on it after this return still reach PlayCreateUI.
		if( m_UIObjDics.TryGetValue(ClassName, out pFindUI) == false )
		{
			//Asset 로드
			AssetManager.Instance().Add(ClassName, Path, new AccestCallback( UIAssetCallback ), 0, eLoadType, false);
		}
		else
		{
			SetCreateUI( pFindUI, ClassName );
		}

		bool bAdd = false;
		// Keeps m_UINameList free of duplicates, so one RemoveUI takes the name out completely.
		for(int i = 0; i < m_UINameList.Count; i++)
		{
			if(ClassName == m_UINameList[i])
			{
				bAdd = true;
				break;
			}
		}

		if(bAdd == false)
		{
			m_UINameList.Add(ClassName);
		}

		return pUIAssetNode;
	}

	//AssetManager Accest CallBack
	private void UIAssetCallback( UnityEngine.Object pObj, string pID, string pFilename, int iValue ) 
	{
		// pID is the class name that AddUI passed to AssetManager. SetCreateUI runs even for a
		// null asset so that m_iAddUICnt is still decremented.
		GameObject pAssetBundle = pObj as GameObject;
		
		SetCreateUI( pAssetBundle, pID );
		
		if( pAssetBundle == null ) {
			return;
		}
		
		//강제로 삭제.
		AssetManager.Instance().RemoveData(pFilename);
	}
	
	/// <summary>
	/// Moves a pending node to the ready queue with its prefab. An ID with no pending node is
	/// ignored. A null prefab leaves the node pending in m_AddUIDics, where IsInputPossible blocks
	/// input until that node is 5 seconds old.
	/// </summary>
	void SetCreateUI( GameObject pObj, string pID )
	{
		m_iAddUICnt--;
		if( m_iAddUICnt < 0 ) {
			m_iAddUICnt = 0;
		}

		UIAssetNode pNode;
		if( m_AddUIDics.TryGetValue( pID, out pNode ) == false )
		{
			return;
		}
		
		if(pObj == null) {
			return;
		}
		
		GameObject pFindUI = null;
		if( m_UIObjDics.TryGetValue(pID, out pFindUI) == false )
		{
			// Only the first prefab per class is cached; a later one is used for this creation but
			// not stored.
			m_UIObjDics.Add(pID, pObj);
		}
		
		
		m_AddUIDics.Remove( pID );
        m_CreateUIs.Add(pNode);

		pNode.pUIObj = pObj;
	}

	/// <summary>
	/// After this, the next AddUI for any class goes back through AssetManager.
	/// </summary>
	public void ClearUIObjDic()
	{
		m_UIObjDics.Clear();
	}

	/// <summary>
	/// Tears down a panel: its attached sub-panels are destroyed first, then Release and object
	/// destruction run, and its asset is released when bundles are in use. The cached prefab in
	/// m_UIObjDics is kept. The name leaves the dictionary and name list even when the panel had no
	/// root object.
	/// </summary>
	public void RemoveUI( string strPanelName )
	{
		UIBase pUI = GetUI( strPanelName );

		if(pUI == null) {
			return;
		}
			
		if(pUI.GetParentUI() != null)
		{
			RemoveAttachUI(pUI);
			pUI.Release();
			DestroyObject(pUI.GetParentUI());

			string Path;
			if( this.m_UIList.TryGetValue(strPanelName, out Path) == true )
			{
				if( DataManager.bLoadAssetBundle == true )
				{
					AssetManager.Instance().RemoveData(Path);
                }
			}
		}

		m_UIDic.Remove(strPanelName);
        m_UINameList.Remove(strPanelName);
	}

	/// <summary>
	/// Copies the keys first because RemoveUI edits m_UIDic. The listed panels survive scene
	/// changes and every other panel is removed.
	/// </summary>
	public void RemoveSceneUI()
	{
		List<string> pRemoveKey = new List<string>();

		foreach(string key in m_UIDic.Keys)
		{
			pRemoveKey.Add(key);
		}

		for(int i = 0; i< pRemoveKey.Count; i++)
		{//예외처리
			if(pRemoveKey[i] == "LoadingUI" || pRemoveKey[i] == "AcheiveCompleteUI"
				|| pRemoveKey[i] == "TutorialUI" || pRemoveKey[i] == "NoInput" || pRemoveKey[i] == "FloatingNoInput"
				|| pRemoveKey[i] == "ContinueUI" || pRemoveKey[i] == "ChatUI" )
			{
				continue;
			}
			RemoveUI(pRemoveKey[i]);
		}

		pRemoveKey.Clear();
		pRemoveKey = null;
	}

	public UIBase GetUI( string strPanelName )
	{
        UIBase pUI = null;
        if(m_UIDic.TryGetValue(strPanelName, out pUI))
        {
			return pUI;
        }

        return null;
    }

	/// <summary>
	/// Checks m_UINameList, so a panel that was requested but is still loading already counts.
	/// </summary>
	public bool IsUIName(string strPanelName)
	{
		for(int i = 0; i < m_UINameList.Count; i++)
		{
			if(strPanelName == m_UINameList[i])
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns false as soon as one menu panel has been requested or is open, and true for an empty
	/// list.
	/// </summary>
	public bool IsMenuSelUI()
	{
		for(int i = 0; i < m_UINameList.Count; i++)
		{
			string strName = m_UINameList[i];
			if(strName == "AchievementSelUI" || strName == "AttendSelUI" || strName == "ContinentUI"
				|| strName == "MaterialDungeonselUI" || strName == "MenuPopupUI" || strName == "PvpSelUI")
			{//Menu UI가 하나라도 있음 튜토리얼 실행하면 안된다.
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Blocks a new tutorial while one is visible or while any listed panel is requested or open.
	/// </summary>
	public bool IsExecuteTutorial()
	{
		if(TutorialManager.IsVisible() == true)
		{
			return false;
		}

		for(int i = 0; i < m_UINameList.Count; i++)
		{
			string strName = m_UINameList[i];
			if(strName == "AttendUI" || strName == "NoticeUI" || strName == "PurchaseUI" || strName == "PutchaseGemUI" || strName =="OptionUI"
				|| strName == "DailyResetUI" || strName == "RewardUI" || strName == "ConnectionRewardUI"  || strName == "EventUI" || strName == "PackageUI"
				|| strName == "MailUI" || strName == "AchievementUI" || strName == "SMissionUI" || strName == "RankingUI" || strName == "AcceptAllUI" 
				|| strName == "ChatUI" || strName == "PopupUI" || strName == "UserLevelUpUI" || strName == "LimitedEdition" || strName == "LoadingUI")
			{
				return false;
			}
		}

		return true;
	}
	
	/// <summary>
	/// Drops releases during a payment or a no-input lock. While a tutorial is visible only the
	/// tutorial panel sees the release; otherwise every panel gets it.
	/// </summary>
	public void OnRelease(GameObject gs) 
	{
		if(gs == null) {
			return;
		}

		if(PayManager.Intance().GetPayProcess() == true)
		{
			return;
		}

		if(TutorialManager.m_bNoInput == true)
		{
			return;
		}

		if(TutorialManager.IsVisible() == true)
		{
			TutorialUI pTUI = TutorialManager.GetTutorialUI();
			if(pTUI != null)
			{
				pTUI.OnGameRelease(gs);
            }
        }
        else
        {
			foreach( UIBase pUI in m_UIDic.Values )
			{
				if(pUI == null) 	continue;

				pUI.OnRelease(gs);
			}
		}
	}

	/// <summary>
	/// Checkbox events reach only the panels sharing the sender's root transform, and are ignored
	/// entirely while a tutorial is visible.
	/// </summary>
	public void OnActivate(GameObject gs) 
    {
        if(gs == null) {
			return;
		}

		if(TutorialManager.m_bNoInput == true)
		{
			return;
		}
				
        if (PayManager.Intance().GetPayProcess() == true)
        {
            return;
        }
        
		if(TutorialManager.IsVisible() == false)
		{
			Transform tr = gs.transform.root;

			foreach( UIBase pUI in m_UIDic.Values )
			{
				if(pUI == null) 	continue;

				if( pUI.GetRootTransform() != tr) continue;

				pUI.OnActivate(gs);
			}
		}
	}


	/// <summary>
	/// Hover is not gated by the tutorial; every panel receives it unless a payment is in progress.
	/// </summary>
	public void OnMouseOver(GameObject gs) 
	{
		if(gs == null) {
			return;
		}
		
		if(PayManager.Intance().GetPayProcess() == true)
		{
			return;
		}

		foreach( UIBase pUI in m_UIDic.Values )
		{
			if(pUI == null) 	continue;

			pUI.OnMouseOver(gs);
		}
	}


	/// <summary>
	/// Clicks are dropped while any AddUI load is pending, during a no-input lock, or during a
	/// payment. During a tutorial the click goes to the tutorial panel: game-side handling when its
	/// work UI is GameUI, menu handling otherwise.
	/// </summary>
	public void OnClick(GameObject gs) 
    {
		if(gs == null) {
            return;
        }
		
		if(m_iAddUICnt > 0)
		{
			return;
		}

		if(TutorialManager.m_bNoInput == true)
		{
			return;
		}
		
		if(PayManager.Intance().GetPayProcess() == true)
		{
			return;
		}

		
		if(TutorialManager.IsVisible() == true)
		{
			TutorialUI pTUI = TutorialManager.GetTutorialUI();
			if(pTUI != null) {
				if(TutorialManager.m_pWorkUI != null && TutorialManager.m_pWorkUI.m_strUIPanelName == "GameUI")
				{
					pTUI.OnGameClick(gs);
				}
				else
				{
					pTUI.OnMenuClick(gs);
				}
			}
        }
        else
        {
			// Only the first panel in dictionary order whose root matches the clicked object's
			// root gets the click, so each click is handled once.
			Transform pRootGs = gs.transform.root;
			
			foreach( UIBase pUI in m_UIDic.Values )
			{
				if(pUI == null) continue;
				if( pUI.GetRootTransform() != pRootGs ) continue;
				
				pUI.OnClick(gs);
				break;
			} 
		}
	}

	/// <summary>
	/// Press has the same gates as release; outside a tutorial it is broadcast to every panel.
	/// </summary>
	public void OnPress(GameObject gs) 
	{
		if(gs == null) {
			return;
		}
		
		if(TutorialManager.m_bNoInput == true)
		{
			return;
		}
		
		if(PayManager.Intance().GetPayProcess() == true)
		{
			return;
		}
		
		
		if(TutorialManager.IsVisible() == true)
		{
			TutorialUI pTUI = TutorialManager.GetTutorialUI();
			if(pTUI != null) {
				pTUI.OnPress( gs );
			}
		}
		else
		{
			foreach( UIBase pUI in m_UIDic.Values )
			{
				if(pUI == null) 	continue;
				
				pUI.OnPress(gs);
			} 
		}
	}


	/// <summary>
	/// Mouse-out is gated only by the payment state.
	/// </summary>
	public void OnMouseOut(GameObject gs) 
	{
		if(gs == null) {
			return;
		}
		
		if(PayManager.Intance().GetPayProcess() == true)
		{
			return;
		}

		foreach( UIBase pUI in m_UIDic.Values )
		{
			if(pUI == null) 	continue;
			
			pUI.OnMouseOut(gs);
		}
	}


	/// <summary>
	/// Hooked to each popup list's onSelectionChange by SettingUIPannel. Only the empty string is
	/// filtered, so null still reaches the panels.
	/// </summary>
	public void OnSelect(string selString)
	{
        if(selString == string.Empty) {
			return;
		}

		foreach( UIBase pUI in m_UIDic.Values )
		{
			if(pUI == null) 	continue;
			
			pUI.OnSelect(selString);
		}
	}

	/// <summary>
	/// Wires a panel so its widgets report back. Every UIButton, inactive ones included, gets five
	/// trigger messages aimed at m_Parent. Checkboxes send "OnActivate" to m_Parent. Popup lists
	/// send "OnSelect" to the panel object itself and also call this manager's OnSelect.
	/// </summary>
	public void SettingUIPannel( GameObject gs )
	{
        if (gs == null)
        {
			return;
		}

		UIButton[] UIp = gs.GetComponentsInChildren<UIButton>( true );
		if(UIp != null)
		{
			for(int i=0; i< UIp.Length; i++)
			{
				if(UIp[i] == null) continue;

				FindOrCreateButtonMessage(UIp[i].gameObject, UIButtonMessage.Trigger.OnClick);
				FindOrCreateButtonMessage(UIp[i].gameObject, UIButtonMessage.Trigger.OnPress);
				FindOrCreateButtonMessage(UIp[i].gameObject, UIButtonMessage.Trigger.OnRelease);
				FindOrCreateButtonMessage(UIp[i].gameObject, UIButtonMessage.Trigger.OnMouseOut);
				FindOrCreateButtonMessage(UIp[i].gameObject, UIButtonMessage.Trigger.OnMouseOver);
			}
		}

		//체크박스도 클릭 메시지 바꿔줌.
		UICheckbox[] uiCheckboxs = gs.GetComponentsInChildren<UICheckbox>( true );
		if( uiCheckboxs != null )
		{
			for( int i=0; i< uiCheckboxs.Length; i++)
			{
				if( uiCheckboxs[i] == null )	continue;
				uiCheckboxs[i].functionName = "OnActivate";
				uiCheckboxs[i].eventReceiver = m_Parent;
			}
		}

		//popupList
		UIPopupList[] uiPop = gs.GetComponentsInChildren<UIPopupList>( true );
		if(uiPop != null)
		{
			for(int i=0; i<uiPop.Length; i++)
			{
				if(uiPop[i] == null) continue;
				uiPop[i].eventReceiver = gs;
				uiPop[i].functionName = "OnSelect";
				uiPop[i].onSelectionChange = OnSelect;
			}
		}
	}

	/// <summary>
	/// Returns the highest camera depth under the object, with a floor of 0. Cameras at depths -1
	/// and 5 give 5, and a single camera at -1 gives 0. The escape handler uses this value to find
	/// the topmost panel.
	/// </summary>
	public float GetPostCameraDepth( GameObject gs )
	{
		if(gs == null) {
			return 0.0f;
		}
		
		float fDepthMax = 0.0f;
		Camera[] ccp = gs.GetComponentsInChildren<Camera>( true );
		if(ccp != null)
		{
			for(int i=0; i<ccp.Length; i++)
			{
				if(ccp[i] == null) continue;
				if( ccp[i].depth > fDepthMax )
				{
					fDepthMax = ccp[i].depth;
				}
			}
		}

		return fDepthMax;
	}

	/// <summary>
	/// Returns true only when UICamera reports no hovered object.
	/// </summary>
	public bool IsNotOverUI()
	{
		if(UICamera.hoveredObject == null)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// The search covers the button's children too. The first message with the same trigger is
	/// retargeted to m_Parent and keeps its function name, so a nested child's message also
	/// satisfies the parent button. Otherwise a new message named after the trigger is added.
	/// </summary>
	public void FindOrCreateButtonMessage(GameObject pGs, UIButtonMessage.Trigger Type)
	{
		int i = 0;
		UIButtonMessage[] tweenButton2 = pGs.GetComponentsInChildren<UIButtonMessage>( true );
		if(tweenButton2 != null)
		{
			for(i=0; i<tweenButton2.Length; i++)

			{
				if(tweenButton2[i] == null) continue;
				if(tweenButton2[i].trigger != Type) continue;
				tweenButton2[i].target = m_Parent;
				return;
			}
		}

		UIButtonMessage pButtonMessage = pGs.AddComponent(typeof(UIButtonMessage)) as UIButtonMessage;
		if(pButtonMessage == null) return;//Error
		pButtonMessage.trigger = Type;
		switch(Type)
		{
		case UIButtonMessage.Trigger.OnMouseOut: pButtonMessage.functionName = "OnMouseOut"; break;
		case UIButtonMessage.Trigger.OnPress: pButtonMessage.functionName = "OnPress";	break;
		case UIButtonMessage.Trigger.OnClick: pButtonMessage.functionName = "OnClick";	break;
		case UIButtonMessage.Trigger.OnRelease: pButtonMessage.functionName = "OnRelease";	break;
		case UIButtonMessage.Trigger.OnMouseOver: pButtonMessage.functionName = "OnMouseOver";	break;
		}
		pButtonMessage.target = m_Parent;
	}
	
    // Update is called once per frame
    public void Update()
	{
		// Creation of any panel restarts the back-key debounce, so escape is ignored for the next
		// frames while the new panel settles.
		if(PlayCreateUI() == true)
		{
			m_fBackKeyTime = Time.realtimeSinceStartup;
			m_iBackKeyUpdate = 0;
		}

		Update2DEffect();
		
		// Wraps the frame counter before it can overflow.
		m_iBackKeyUpdate++;
		if( m_iBackKeyUpdate >= Int32.MaxValue - 1 ) {
			m_iBackKeyUpdate = 0;
		}

        if (Input.GetKeyUp(KeyCode.Escape) == true)
		{
			// Escape is accepted after more than 10 frames and, unless no key was accepted yet,
			// more than 0.3 seconds since the last reset. After a panel appears at t=5.0, an
			// escape at frame 8 is ignored, and one at frame 12 with t=5.4 is accepted.
			if( m_iBackKeyUpdate > 10 && (m_fBackKeyTime == 0.0f || Time.realtimeSinceStartup - m_fBackKeyTime > 0.3f ))
			{
				m_fBackKeyTime = Time.realtimeSinceStartup;
				m_iBackKeyUpdate = 0;

				// Without a NoInput panel, and while it is active as an input blocker, escape does
				// nothing.
				NoInput pNoInput = GetUI("NoInput") as NoInput;
				if(pNoInput == null) return;
				if(pNoInput.GetActive() == true)
				{
					return;
				}

				if(TutorialManager.IsVisible() == true)
				{
					return;
				}
				
				if(PayManager.Intance().GetPayProcess() == true)
				{
					return;
				}

				// In the lobby, escape offers to quit when only default panels are open; otherwise
				// it closes the topmost other panel.
				if(SceneManager.Instance().IsNowScene(SceneType.EScene_Lobby) == true)
				{
					if(Instance().IsApplicationQuitPossible() == true)
					{
						Instance().OpenPopup(EndGameFunc, null, DataManager.Instance().GetGameText("AppClose_ReqGameEnd"), ePopupType.ePopup_Basic);
					}
					else
					{
						// Picks the active non-default panel with the greatest camera depth; on
						// equal depth the first one found is kept.
						UIBase pPlayUI = null;
						foreach( UIBase pUI in m_UIDic.Values )
						{
							if(pUI == null) continue;
							if(pUI.GetActive() == false)
							{
								continue;
							}
							if(Instance().IsLobbyDefaultUI(pUI.m_strUIPanelName) == true)
							{
								continue;	
							}
							if(pPlayUI == null || pUI.m_fCameraDepth > pPlayUI.m_fCameraDepth)
							{
								pPlayUI = pUI;
							}
						}

						// Two panels replace a plain close with their own step: SummonCharacterUI
						// advances to the next hero and GotchaResultUI runs its close button
						// handler.
						if(pPlayUI != null && pPlayUI.IsPossibleClose() == true)
                        {
							if(pPlayUI.m_strUIPanelName == "SummonCharacterUI") {
                                SummonCharacterUI pUI = (SummonCharacterUI)pPlayUI;
                                if (pUI != null)
                                {
                                    pUI.NextHero();
                                }
                            }
							else if(pPlayUI.m_strUIPanelName == "GotchaResultUI") {
                                GotchaResultUI pUI = (GotchaResultUI)pPlayUI;
                                if (pUI != null)
                                {
                                    pUI.CloseButton();
                                }
                            }
                            else
                            {
                                pPlayUI.CloseUI();
                            }
						}
					}
				}
				else if(SceneManager.Instance().IsNowScene(SceneType.EScene_Game) == true)
				{
					
					//팝업 UI가 있으면 팝업 닫아라,
					ChatPopupUI pChatPopup = Instance().GetUI("ChatPopupUI") as ChatPopupUI;
                    // In the game scene, chat popups and chat close first, then any popup, and
                    // only then result panels or the game itself.
                    if (pChatPopup != null)
                    {
						pChatPopup.CloseUI();
                        return;
					}

					ChatUI pChat = Instance().GetUI("ChatUI") as ChatUI;
					if( pChat != null )
					{
						pChat.CloseUI();
						return;
					}

					GameUI pGameUI = Instance().GetUI("GameUI") as GameUI;
					if( pGameUI != null )
					{
						// Falls back to FriendAddPopupUI, which counts only if that panel derives
						// from PopupUI.
						PopupUI pPopup = Instance().GetUI("PopupUI") as PopupUI;
						if(pPopup == null)
						{
							pPopup = Instance().GetUI("FriendAddPopupUI") as PopupUI;
						}
						if(pPopup != null)
						{
							// With the game paused, the popup is removed and the game UI's end
							// handler runs with false instead of a plain close.
							if(pGameUI.IsPauseGame() == true)
							{
								Instance().RemoveUI("PopupUI");
								pGameUI.EndGameFunc(false);
							}
							else
							{
								pPopup.CloseUI();
							}
                            return;
						}

						ResultUI pResult = null;

						// Closes the first result panel found in this order. With none open and no
						// ready panel up, it asks the game UI to close the game.
						if( (pResult = Instance().GetUI("ArenaResultUI") as ResultUI) != null
							|| (pResult = Instance().GetUI("ConquestResultUI") as ResultUI) != null
							|| (pResult = Instance().GetUI("DungeonResultUI") as ResultUI) != null
							|| (pResult = Instance().GetUI("ExploreResultUI") as ResultUI) != null
							|| (pResult = Instance().GetUI("GameResultUI") as ResultUI) != null
							|| (pResult = Instance().GetUI("GuildWarResultUI") as ResultUI) != null
							|| (pResult = Instance().GetUI("MineResultUI") as ResultUI) != null
							|| (pResult = Instance().GetUI("RaidResultUI") as ResultUI) != null
							|| (pResult = Instance().GetUI("CombineArenaResultUI") as ResultUI) != null
							)
						{
							pResult.CloseUI();
						}
						else if(Instance().GetUI("ArenaReadyUI") == null
							&& Instance().GetUI("CombineArenaReadyUI") == null
							&& Instance().GetUI("GuildWarReadyUI") == null)
						{
							pGameUI.RequstCloseGame();
						}                        
					}
				}
				else if(SceneManager.Instance().IsNowScene(SceneType.EScene_Login) == true)
				{
					// In the login scene, escape closes server selection first. Otherwise it
					// offers to quit only while a login panel is active.
					UIBase pServerSel = GetUI("ServerSelUI");
                    if (pServerSel != null)
                    {
						pServerSel.CloseUI();
                        return;
                    }
					
					TitleUI pTitle = Instance().GetUI("TitleUI") as TitleUI;
					if(pTitle == null)
					{
						pTitle = Instance().GetUI("TitleSmallSizeUI") as TitleUI;
					}


					LoginUI pLogin = Instance().GetUI("LoginUI") as LoginUI;
					if(pLogin == null)
					{
						pLogin = Instance().GetUI("LoginSmallSizeUI") as LoginUI;
					}

					if(pLogin != null && pLogin.GetActive() == true)
					{
						Instance().OpenPopup(EndGameFunc, null, DataManager.Instance().GetGameText("AppClose_ReqGameEnd"), ePopupType.ePopup_Basic);
					}
				}
			}
		}
	}

	/// <summary>
	/// Instantiates queued panels; Update calls it once per frame. If a ready PopupUI is queued,
	/// only popups are handled in that pass and the other nodes stay queued. If a PopupUI is
	/// already open and neither PopupUI nor NoticeUI is queued, nothing is created until it closes.
	/// Returns true when at least one panel was created.
	/// </summary>
	protected bool PlayCreateUI()
	{
		if(m_CreateUIs.Count == 0)
		{
			return false;
		}

		bool bSave = false;
		int i = 0;

		bool IsPopup = false;
		for(i = 0; i < m_CreateUIs.Count; i++)
		{
			if(m_CreateUIs[i] == null || m_CreateUIs[i].pUIObj == null)
			{
				continue;
			}
			if(m_CreateUIs[i].pID == "PopupUI")
			{
				IsPopup = true;
				break;
			}
		}

		bool IsNoticeUI = false;
		for(i = 0; i < m_CreateUIs.Count; i++)
		{
			if(m_CreateUIs[i] == null || m_CreateUIs[i].pUIObj == null)
			{
				continue;
			}
			if(m_CreateUIs[i].pID == "NoticeUI")
			{
				IsNoticeUI = true;
				break;
			}
		}
		

		//팝업이 생성된 상태면 팝업이 생성 될때까지 기다린다.
		if( IsPopup == false && IsNoticeUI == false && Instance().GetUI("PopupUI") != null )
		{
			return false;
		}
		
		List<UIAssetNode> pRemoveList = new List<UIAssetNode>();
		for(i = 0; i < m_CreateUIs.Count; i++)
		{
			if(m_CreateUIs[i] == null || m_CreateUIs[i].pUIObj == null)
			{
				// Nodes without a prefab are discarded here.
				pRemoveList.Add(m_CreateUIs[i]);
				continue;
			}


			//팝업이 아니면 넘어간다.
			if(IsPopup == true && m_CreateUIs[i].pID != "PopupUI")
			{
				continue;
			}
			
			UIBase pUI = null;
			
			//이미 생성된 UI 라면 처리하지 않는다.
			pRemoveList.Add(m_CreateUIs[i]);
			if(m_UIDic.TryGetValue(m_CreateUIs[i].pID, out pUI) == true)
			{
				continue;
			}

			pUI = CreateUI(m_CreateUIs[i].pID);
			// An ID unknown to CreateUI loses its node here, since it is already on the removal
			// list.
			if(pUI == null) continue;


			GameObject ins = (GameObject)GameObject.Instantiate(m_CreateUIs[i].pUIObj);
			if(ins == null)	continue;
			
			// Panels outlive scene loads; RemoveSceneUI and RemoveUI decide when they go.
			DontDestroyOnLoad(ins);



			pUI.m_strUIPanelName = m_CreateUIs[i].pID;
			pUI.SetParentUI(ins);
			
			//Create
			pUI.Create();

			// Registered before SettingUIPannel and PostCreate, so code run from PostCreate can
			// already find this panel with GetUI.
			m_UIDic.Add(m_CreateUIs[i].pID, pUI);
			
			SettingUIPannel(pUI.GetParentUI());
			
			pUI.PostCreate();

			// Depth is read after PostCreate, which may add or adjust cameras.
			pUI.m_fCameraDepth = GetPostCameraDepth( pUI.GetParentUI() );

			if(m_CreateUIs[i].pPopUpInfo != null)
			{
				UiPopupAccestCallback(m_CreateUIs[i].pPopUpInfo, pUI);
			}

			if (m_CreateUIs[i].pUICallback != null)
			{
				m_CreateUIs[i].pUICallback(pUI, m_CreateUIs[i].iValue);
            }
			
			AddCreateUIFade(pUI);

			bSave = true;
		}

		// A popup pass removes only what it handled; the other panels stay queued for a later
		// frame.
		if(IsPopup == true)
		{
			for(i = 0; i < pRemoveList.Count; i++)
			{
				m_CreateUIs.Remove(pRemoveList[i]);
			}
		}
		else
		{
			m_CreateUIs.Clear();
		}

		return bSave;
	}

	/// <summary>
	/// Tracks the first active UIFade under the panel so IsInputPossible can wait for it. A panel
	/// without one is not tracked.
	/// </summary>
	public void AddCreateUIFade(UIBase pUI)
	{
		GameObject pGs = pUI.GetParentUI();
		
		UIFade pFade = pGs.GetComponentInChildren<UIFade>();
		if(pFade == null)
		{
			return;
		}

		CreateFadeUI pFadeUI = new CreateFadeUI();
		pFadeUI.pFade			= pFade;
		pFadeUI.fCreateTime		= Time.realtimeSinceStartup;
		
		m_CreateFadeUIs.Add(pFadeUI);
	}

	/// <summary>
	/// Receives a loaded piece bundle under its asset name. The bundle is stored, then every
	/// unresolved texture entry for that asset takes its piece from it. A null bundle marks all
	/// those entries as failed. When the asset name already has a bundle, the call returns before
	/// touching any entry.
	/// </summary>
	public void TextureLoadCallback(UnityEngine.Object pObj, string pID, string pFilename, int iValue)
	{
		AssetBundle pBundle;
		if( m_PieceBundleDic.TryGetValue(pID, out pBundle) == true )
		{
			return;
		}
		
		pBundle = pObj as AssetBundle;

		if(pBundle != null)
		{
			m_PieceBundleDic.Add(pID, pBundle);
		}

		foreach( UITextureInfo pTex in m_UITexDic.Values )
		{
			if(pTex == null) continue;
			if(pTex.m_pUITex != null) continue;

			if(pTex.m_strAssetName != pID) continue;

			if(pBundle != null)
			{
				if(string.IsNullOrEmpty(pTex.m_strPieceName))
				{
					pTex.m_pUITex = null;
				}
				else
				{
					pTex.m_pUITex = pBundle.LoadAsset(pTex.m_strPieceName) as Texture2D;
				}
			}
			
			if(pTex.m_pUITex == null)
			{
				pTex.SetLoadFail();
			}
		}
	}

	/// <summary>
	/// Returns the cached entry for a path, retrying the load when its texture is still missing. In
	/// Resources mode a failed load is not cached, so each call tries again. In bundle mode the
	/// path splits at its last slash: "icon/item_01" becomes asset "icon" and piece "item_01". The
	/// entry is cached before the bundle arrives.
	/// </summary>
	public UITextureInfo GetUITex(string pStrFile)
	{
		UITextureInfo pTexInfo = null;
		if( m_UITexDic.TryGetValue(pStrFile, out pTexInfo) == true )
		{
			if(DataManager.bLoadAssetBundle == true)
			{
				if( pTexInfo.m_pUITex == null )
				{
					SetTexBundleData(pTexInfo);
				}
			}
			else
			{
				if( pTexInfo.m_pUITex == null )
				{	
					pTexInfo.m_pUITex = Resources.Load( "imgpiece/" + pTexInfo.GetFileName(), typeof(Texture2D) ) as Texture2D;
				}
			}

			return pTexInfo;
		}

		if(DataManager.bLoadAssetBundle == false )
		{
			pTexInfo = new UITextureInfo();
			pTexInfo.SetTexFile(pStrFile);
			pTexInfo.m_pUITex = Resources.Load( "imgpiece/" + pTexInfo.GetFileName(), typeof(Texture2D) ) as Texture2D;
			if(pTexInfo.m_pUITex != null)
			{
				m_UITexDic.Add(pStrFile, pTexInfo);
			}
			else
			{
				pTexInfo.SetLoadFail();
			}
		}
		else
		{
			int iFind = pStrFile.LastIndexOf("/");
			// A bundle-mode path without a slash has no asset name and yields null.
			if(iFind < 0) return null;
			
			string strAssetName	= pStrFile.Substring(0, iFind);
			string strPieceName	= pStrFile.Substring(iFind+1, pStrFile.Length - (iFind+1));

			pTexInfo = new UITextureInfo();
			pTexInfo.m_strAssetName = strAssetName;
			pTexInfo.m_strPieceName = strPieceName;
			
			// A trailing slash leaves an empty piece name; this is logged and null is returned
			// without caching.
			if(string.IsNullOrEmpty(strPieceName) == true)
			{
				DataManager.LogError(string.Format("Err : GetUITex(), strAssetName-\"{0}\", strPieceName-\"{1}\"", strAssetName, strPieceName));
				return null;
			}
			
			pTexInfo.SetTexFile(pStrFile);
			SetTexBundleData(pTexInfo);
			m_UITexDic.Add(pStrFile, pTexInfo);
		}
	    return pTexInfo;
	}

	/// <summary>
	/// Pulls the piece from an already loaded bundle, or requests the bundle so TextureLoadCallback
	/// can fill the entry later. It does nothing in Resources mode.
	/// </summary>
	public void SetTexBundleData(UITextureInfo pTex)
	{
		if(DataManager.bLoadAssetBundle == false || pTex == null)
		{
			return;
		}

		AssetBundle pBundle;
		if( m_PieceBundleDic.TryGetValue(pTex.m_strAssetName, out pBundle) == true )
		{
			if(string.IsNullOrEmpty(pTex.m_strPieceName))
			{
				pTex.m_pUITex = null;
			}
			else
			{
				pTex.m_pUITex = pBundle.LoadAsset(pTex.m_strPieceName) as Texture2D;
			}

			if(pTex.m_pUITex == null)
			{
				pTex.SetLoadFail();
			}
			return;
		}
		
		LoadTexBundle(pTex.m_strAssetName);
	}

	/// <summary>
	/// Tries two keys in turn: the full string, then the part before the first slash. For
	/// "icon/item_01" the first pass usually finds nothing, and the second drops bundle "icon" and
	/// releases "imgpiece/icon". The split uses the first slash, while GetUITex splits at the last.
	/// </summary>
	public void RemoveTextureAsset(string pStrFile)
	{
		if( string.IsNullOrEmpty(pStrFile) == true ) return;
		string strAssetName = pStrFile;
		for(int j = 0; j< 2; j++)
		{
			if( j == 1 )
			{
				int iFind = pStrFile.IndexOf("/");
				if(iFind > 0) {
					strAssetName = pStrFile.Substring(0, iFind);
				}
			}
			
			AssetBundle pBundle;
			if( m_PieceBundleDic.TryGetValue(strAssetName, out pBundle) == true )
			{
				m_PieceBundleDic.Remove(strAssetName);
			}
			else
			{
				continue;
			}
			
			strAssetName = "imgpiece/" + strAssetName;

			AssetManager.Instance().RemoveData(strAssetName);
		}
	}

	/// <summary>
	/// The asset name doubles as the load ID, which TextureLoadCallback uses to match waiting
	/// entries.
	/// </summary>
	public void LoadTexBundle(string strAssetName)
	{
		if( string.IsNullOrEmpty(strAssetName) ) {
			return;
		}
		
		AssetManager.Instance().Add(strAssetName, "imgpiece/" + strAssetName, new AccestCallback(TextureLoadCallback), 0, AssetManager.eLoadType.eAssetOnly, false);
	}

	/// <summary>
	/// Releases every cached texture entry. Loaded piece bundles in m_PieceBundleDic are kept.
	/// </summary>
	public void ClearPieceTexture()
	{
		foreach( UITextureInfo pTex in m_UITexDic.Values )
		{
			pTex.ReleaseData();
		}
		m_UITexDic.Clear();
	}

	/// <summary>
	/// True removes the NoInput blocker and false shows it. Without a NoInput panel nothing
	/// happens.
	/// </summary>
	public void SetUIInteractiveEnable(bool bEnable, bool bEffectView = true)
	{
		NoInput pNoInput = GetUI("NoInput") as NoInput;
		if(pNoInput == null)
		{
			return;
		}
		
		if(bEnable == true)
		{
			pNoInput.SetActive(false);
		}
		else
		{
			pNoInput.SetActive(true);
		}

		pNoInput.SetEffectView(bEffectView);
	}

	/// <summary>
	/// Same inverted switch for the floating blocker, without the effect option.
	/// </summary>
	public void SetFloatingUIInteractiveEnable(bool bEnable)
	{
		FloatingNoInput pFloatingNoInput = GetUI("FloatingNoInput") as FloatingNoInput;
		if(pFloatingNoInput == null)
		{
			return;
		}
		
		if(bEnable == true)
		{
			pFloatingNoInput.SetActive(false);
		}
		else
		{
			pFloatingNoInput.SetActive(true);
		}
	}

	/// <summary>
	/// Switches every box collider under the panel, inactive ones included, which blocks or
	/// restores all its buttons at once.
	/// </summary>
	public void SetUIPanelInputEnable(UIBase pUI, bool bEnable)
	{
		if(pUI == null) {
			return;
		}
		int i = 0;
		BoxCollider[] cc = pUI.GetParentUI().GetComponentsInChildren<BoxCollider>( true );
		if(cc == null) {
        	return;
		}

		for(i=0; i<cc.Length; i++)
		{
			cc[i].enabled = bEnable;
		}
	}
	
	/// <summary>
	/// With bEnable true, re-enables only the colliders recorded by the last disabling call. With
	/// false, it goes through every panel: colliders belonging to pCheckUI stay enabled only when
	/// the tutorial's work UI is GameUI and are not recorded. All others are recorded and disabled,
	/// except popup OK/Cancel and TargetButton, which follow their own rules.
	/// </summary>
	public void SetTutorialUIEnable(GameObject pCheckUI, bool bEnable)
	{
		int i = 0;
		int j = 0;
		if(bEnable == true)
		{
			for(i = 0; i < m_pUITutorialCheckBox.Count; i++)
			{
				if(m_pUITutorialCheckBox[i] == null)
				{
					continue;
				}
				
				m_pUITutorialCheckBox[i].enabled = true;
			}

			// Clearing after re-enabling makes a second enable call a no-op.
			m_pUITutorialCheckBox.Clear();
			return;
		}
		
		m_pUITutorialCheckBox.Clear();

		BoxCollider[] pCheckBox = null;
		
		if(pCheckUI != null)
        {
			pCheckBox = pCheckUI.GetComponentsInChildren<BoxCollider>(true);
		}

		
		foreach( UIBase pUI in m_UIDic.Values )
		{
			GameObject pParent = pUI.GetParentUI();
			
			if(pParent == null) 	continue;


			
			BoxCollider[] cc = pParent.GetComponentsInChildren<BoxCollider>( true );
			
			for(i = 0; i < cc.Length; i++)
			{
				bool bInput = false;
				if(pCheckBox != null) {
					for(j = 0; j < pCheckBox.Length; j++)
					{
						if(cc[i] == pCheckBox[j])
						{//체크박스가 꺼지면 튜토리얼에 필요한것도 꺼지니 

							// Reads the work UI without a null check, so a tutorial work UI must
							// be set whenever pCheckUI is passed.
							if(TutorialManager.m_pWorkUI.m_strUIPanelName == "GameUI")
							{
								cc[i].enabled = true;
							}
							else
							{
								cc[i].enabled = false;
							}
							
							bInput = true;
							break;
						}
					}
				}
				if(bInput == false)
				{
					m_pUITutorialCheckBox.Add(cc[i]);

					// During a tutorial, popup buttons stay clickable only while a
					// ServerReconnectUI is open; outside a tutorial they stay enabled.
					if(cc[i].name == "PopupCancelButton" || cc[i].name == "PopupOKButton") {
						if(TutorialManager.IsVisible() == true)
						{
							if(Instance().GetUI("ServerReconnectUI") != null)
							{
								cc[i].enabled = true;
							}
							else
							{
								cc[i].enabled = false;
							}
						}
						else
						{
							cc[i].enabled = true;
						}
					}
					else if(cc[i].name == "TargetButton") {
						// TargetButton is disabled in game-side tutorials and when no check UI is
						// given, and enabled otherwise.
						if(TutorialManager.m_pWorkUI != null && TutorialManager.m_pWorkUI.m_strUIPanelName == "GameUI")
						{
							cc[i].enabled = false;
                        }
                        else if (pCheckUI == null)
                        {
                            cc[i].enabled = false;
                        }
                        else
                        {
							cc[i].enabled = true;
                        }
					}
					else {
						cc[i].enabled = false;
					}
				}
                // Checked after the rules above for every collider, so the skip button becomes
                // clickable in replay or stage talk mode even if it was just disabled.
                if (cc[i].name == "SkipButton")
                {
                    if (TutorialManager.IsVisible() == true)
                    {
                        if (TutorialManager.IsReplayMode() == true || TutorialManager.IsStageTalkMode() == true)
                        {
                            cc[i].enabled = true;
                        }
                    }
                }
			}
		}
	}

	public int GetUICount()
	{
		return m_UIDic.Count;
	}

	//2D Effect
	public static float Get2DEffectPosX(int iPos)
	{
		// Converts a pixel offset to units at 360 per unit, so 180 gives 0.5. The Y version below
		// negates, so 180 gives -0.5 with screen Y growing downward.
		return ((float)iPos/360.0f);
	}

	public static float Get2DEffectPosY(int iPos)
	{
		return (-(float)iPos/360.0f);
	}
	
	/// <summary>
	/// Resolves the effect's path and loads its prefab in Resources mode, so the first
	/// Create2DEffect need not wait. In bundle mode only the path is computed and nothing is
	/// loaded. Unknown IDs are ignored.
	/// </summary>
	public void PreLoad2DEffect(string EffectName)
	{
		UI2DEffectData pEffectData = null;
		string Path = string.Empty;
		if( m_UI2DEFfectDatas.TryGetValue(EffectName, out pEffectData) == true )
		{
			Path = pEffectData.strPath;

			// Localized effects get a language suffix, and unknown languages log a message and
			// fall back to "_eng".
			if(pEffectData.iLocal == 1)
			{
				switch( DataManager.Instance().m_eLanguageType )
				{
				case ELanguageType.ELanguageType_Korea: Path += "_kor"; break;
				case ELanguageType.ELanguageType_English: Path += "_eng"; break;
				case ELanguageType.ELanguageType_Japan: Path += "_jpn"; break;
				case ELanguageType.ELanguageType_China: Path += "_chi"; break;
				case ELanguageType.ELanguageType_Taiwan: Path += "_twn"; break;
				case ELanguageType.ELanguageType_Thailand: Path += "_tha"; break;
				case ELanguageType.ELanguageType_France: Path += "_fra"; break;
				case ELanguageType.ELanguageType_Germany: Path += "_deu"; break;
				default:								Debug.Log("NotFindLangage, PreLoad2DEffect() : " + DataManager.Instance().m_eLanguageType.ToString());	Path += "_eng"; break;
				}
			}
			
			if( DataManager.bLoadAssetBundle == false )
			{
				if(pEffectData.m_pObj == null)
				{
					pEffectData.m_pObj = Resources.Load( Path, typeof(GameObject) ) as GameObject;
					
					if(pEffectData.m_pObj != null)
					{
						pEffectData.m_bLoad = true;
					}
					else
					{//한국말 로드가 안됨.
						// When the localized prefab is missing, the English variant of the base
						// path is tried.
						Path = pEffectData.strPath;
						Path += "_eng";
						pEffectData.m_pObj = Resources.Load( Path, typeof(GameObject) ) as GameObject;
						
						if(pEffectData.m_pObj != null)
						{
							pEffectData.m_bLoad = true;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Registers a new effect instance and returns it, even when its prefab is not yet available.
	/// In that case m_fCreateTime stays 0 and Update2DEffect instantiates it once m_pObj is set. In
	/// bundle mode, non-localized effects load from the neutral bundle and localized ones from the
	/// language bundle. Both bundles must be loaded first; MakeFirstEffect requests them.
	/// </summary>
	public UI2DEffect Create2DEffect(string EffectName, bool IsLoop = false)
	{
		if(string.IsNullOrEmpty(EffectName) == true)
		{
			return null;
		}

		UI2DEffectData pEffectData = null;
		string Path = string.Empty;
		if( m_UI2DEFfectDatas.TryGetValue(EffectName, out pEffectData) == true )
		{
			Path = pEffectData.strPath;

			if(pEffectData.iLocal == 1)
			{
				switch( DataManager.Instance().m_eLanguageType )
				{
				case ELanguageType.ELanguageType_Korea: Path += "_kor"; break;
				case ELanguageType.ELanguageType_English: Path += "_eng"; break;
				case ELanguageType.ELanguageType_Japan: Path += "_jpn"; break;
				case ELanguageType.ELanguageType_China: Path += "_chi"; break;
				case ELanguageType.ELanguageType_Taiwan: Path += "_twn"; break;
				case ELanguageType.ELanguageType_Thailand: Path += "_tha"; break;
				case ELanguageType.ELanguageType_France: Path += "_fra"; break;
				case ELanguageType.ELanguageType_Germany: Path += "_deu"; break;
				default:								Path += "_eng"; break;
				}
			}

			if( DataManager.bLoadAssetBundle == false )
			{
				if(pEffectData.m_pObj == null)
				{
					pEffectData.m_pObj = Resources.Load( Path, typeof(GameObject) ) as GameObject;
					if(pEffectData.m_pObj != null)
					{
						pEffectData.m_bLoad = true;
					}
					else
					{//한국말 로드가 안됨.
						Path = pEffectData.strPath;
						Path += "_eng";
						pEffectData.m_pObj = Resources.Load( Path, typeof(GameObject) ) as GameObject;
						
						if(pEffectData.m_pObj != null)
						{
							pEffectData.m_bLoad = true;
						}
					}
				}
			}
			else
			{
				if( pEffectData.m_pObj == null )
				{
					if(pEffectData.iLocal == 0)
					{
						pEffectData.m_pObj = m_pNoneUIEffect.LoadAsset(Path, typeof(GameObject)) as GameObject;
					}
					else
					{
						pEffectData.m_pObj = m_pLangUIEffect.LoadAsset(Path, typeof(GameObject)) as GameObject;
                    }
				    
				    // When the localized prefab is missing, the English name is looked up in the
				    // language bundle.
				    if(pEffectData.m_pObj == null)
				    {//한국말 로드가 안됨.
						Path = pEffectData.strPath;
						Path += "_eng";
						pEffectData.m_pObj = m_pLangUIEffect.LoadAsset(Path, typeof(GameObject)) as GameObject;
				    }

					if(pEffectData.m_pObj != null)
					{
						pEffectData.m_bLoad = true;
						pEffectData.m_bAccess = true;
					}
				}
			}
		}
		else
		{
			return null;
		}

		UI2DEffect pEffect = new UI2DEffect();
		pEffect.m_fCreateTime	= 0.0f;
		pEffect.m_pEffect 		= null;
		pEffect.m_strName 		= EffectName;
		pEffect.m_bIsLoop 		= IsLoop;
		pEffect.m_vScale        = Vector3.one;
		pEffect.m_vPos          = Vector3.zero;
		pEffect.m_pLinkEffect 	= pEffectData;
		// Listed before instantiation, so position and scale set through the setters are stored on
		// the instance and applied when it finally appears.
		m_UI2DEffects.Add(pEffect);

		// A prefab already in hand is cloned immediately; otherwise Update2DEffect does it later.
		if(pEffectData.m_pObj != null)
		{//이미 로드되어 있었다면, 여기에서 생성.
			pEffect.m_pEffect 		= (GameObject) GameObject.Instantiate( pEffectData.m_pObj );
			SetEffectData( pEffect );
		}
		
		return pEffect;
	}

	/// <summary>
	/// Stamps the creation time, which also marks the instance as instantiated for Update2DEffect.
	/// It then reapplies the stored position and scale to the new object.
	/// </summary>
	public void SetEffectData( UI2DEffect pEffect )
	{
		if(pEffect == null || pEffect.m_pEffect == null) return;
		pEffect.m_fCreateTime	= Time.realtimeSinceStartup;

		SetUI2DEffectPos(pEffect, pEffect.m_vPos);
		SetUI2DEffectScale(pEffect, pEffect.m_vScale);
	}

	/// <summary>
	/// Stores the parent and reparents a live object right away. For an effect still pending, only
	/// m_pParent is set here.
	/// </summary>
	public void SetUI2DEffectParent( UI2DEffect pEffect, GameObject pParent )
	{
		if(pEffect == null) return;
		
		pEffect.m_pParent = pParent;
		
		if(pEffect.m_pEffect != null)
		{
			pEffect.m_pEffect.transform.parent = pParent.transform;
		}
	}

	/// <summary>
	/// Stores the position so it survives until instantiation, and moves a live object right away.
	/// </summary>
	public void SetUI2DEffectPos( UI2DEffect pEffect, Vector3 vPos )
	{
		if(pEffect == null) return;
		
		pEffect.m_vPos = vPos;
		
		if(pEffect.m_pEffect != null)
		{
			pEffect.m_pEffect.transform.localPosition = vPos;
		}
	}

	public void SetUI2DEffectScale( UI2DEffect pEffect, Vector3 vScale )
	{
		if(pEffect == null) return;
		
		pEffect.m_vScale = vScale;
		
		if(pEffect.m_pEffect != null)
		{
			pEffect.m_pEffect.transform.localScale = vScale;
		}
	}

	/// <summary>
	/// Destroys the object, if any, and unlists the first matching instance.
	/// </summary>
	public void Destroy2DEffect( UI2DEffect pEffect )
	{
		if(pEffect == null) return;
		
		if(pEffect.m_pEffect != null)
		{
			Destroy( pEffect.m_pEffect );
		}
		
		for(int i = 0; i < m_UI2DEffects.Count; i++)
		{
			if( m_UI2DEffects[i] == pEffect )
			{
				m_UI2DEffects.RemoveAt(i);
				break;
			}
		}
	}

	/// <summary>
	/// Destroys every live object and empties the list, pending entries included.
	/// </summary>
	public void DestroyAll2DEffect()
	{
		for(int i = 0; i < m_UI2DEffects.Count; i++)
		{
			if(m_UI2DEffects[i].m_pEffect == null) continue;
			
			Destroy( m_UI2DEffects[i].m_pEffect );
		}
		
		m_UI2DEffects.RemoveRange(0, m_UI2DEffects.Count);
	}

	/// <summary>
	/// Drops references to localized prefabs only, so the next Create2DEffect loads them for the
	/// current language.
	/// </summary>
	public void RemoveLocal2dEffects()
	{
		foreach(UI2DEffectData pEffectData in m_UI2DEFfectDatas.Values)
		{
			if(pEffectData.m_pObj != null && pEffectData.iLocal == 1)
			{//언어별은 지워준다.
				pEffectData.m_pObj = null;
				pEffectData.m_bLoad = false;
                pEffectData.m_bAccess = false;
			}
		}
	}
	
	/// <summary>
	/// In bundle mode, releases the previous language bundle by its recorded filename and requests
	/// the new one. Until EffectLoadCallback runs, m_pLangUIEffect still holds the old bundle.
	/// </summary>
	public void ReLoadLanguageEffect()
	{
		RemoveLocal2dEffects();

		if( DataManager.bLoadAssetBundle == true )
		{
			AssetManager.Instance().RemoveData(m_pLangUIEffectFilename);
			MakeLanguageEffect();
		}
	}

	/// <summary>
	/// Value 0 stores the neutral bundle and any other value stores the language bundle. A null
	/// result is ignored, so the previous bundle stays in place.
	/// </summary>
	public void EffectLoadCallback(UnityEngine.Object pObj, string pID, string pFilename, int iValue)
	{
		if(pObj == null) return;
		
		if(iValue == 0)
		{
			m_pNoneUIEffect = pObj as AssetBundle;
		}
		else
		{
			m_pLangUIEffect = pObj as AssetBundle;
			m_pLangUIEffectFilename = pFilename;
		}
	}
	
	/// <summary>
	/// The first definition for an ID wins. In Resources mode the path gets a folder prefix:
	/// "fx/levelup" becomes "uiimg/uifx/fx/levelup". In bundle mode only the last segment,
	/// "levelup", is kept. A path without a slash is kept whole, because LastIndexOf returns -1.
	/// </summary>
	public void AddEffectData(string strID, string strPath, int iLocal)
	{
		UI2DEffectData pEffectData = null;
		if(this.m_UI2DEFfectDatas.TryGetValue(strID, out pEffectData) == true)
		{
			return;
		}

		pEffectData = new UI2DEffectData();
		if( DataManager.bLoadAssetBundle == false )
		{
			pEffectData.strPath = "uiimg/uifx/" + strPath;
		}
		else
		{
			int iFind = strPath.LastIndexOf("/");
			pEffectData.strPath = strPath.Substring(iFind+1, strPath.Length - (iFind+1) );
		}
		pEffectData.strID = strID;
		pEffectData.iLocal = iLocal;
		m_UI2DEFfectDatas.Add(strID, pEffectData);
	}
	
	/// <summary>
	/// Forgets every loaded effect prefab, neutral and localized, so each effect loads again on
	/// next use.
	/// </summary>
	public void Remove2DEffectDatas()
	{
		foreach(UI2DEffectData pEffectData in m_UI2DEFfectDatas.Values)
		{
			if(pEffectData == null)							continue;
			if(pEffectData.m_pObj == null)					continue;
			
			pEffectData.m_pObj = null;
			pEffectData.m_bAccess = false;
			pEffectData.m_bLoad = false;
		}
	}

	/// <summary>
	/// Advances each instance through three states. A pending instance is cloned once its prefab
	/// exists. An instance whose object was destroyed elsewhere is unlisted. A live non-looping
	/// instance is destroyed once its first Animator's current clip has run its length: a 1.5 s
	/// clip created at t=10.0 goes on the first frame after 11.5. Instances without an Animator
	/// stay until destroyed explicitly.
	/// </summary>
	public void Update2DEffect()
	{
		for(int i= 0; i< m_UI2DEffects.Count; i++)
		{
			if( m_UI2DEffects[i].m_fCreateTime == 0.0f )
			{
				if(m_UI2DEffects[i].m_pLinkEffect == null)
				{
					m_UI2DEffects.RemoveAt(i);
				}
				else if(m_UI2DEffects[i].m_pLinkEffect.m_pObj != null)
				{
					m_UI2DEffects[i].m_pEffect 	= (GameObject) GameObject.Instantiate( m_UI2DEffects[i].m_pLinkEffect.m_pObj );
					SetEffectData( m_UI2DEffects[i] );
				}
			}
			else if(m_UI2DEffects[i].m_pEffect == null)
			{
				m_UI2DEffects.RemoveAt(i);
			}
			else
			{
				Animator[] aa = m_UI2DEffects[i].m_pEffect.GetComponentsInChildren<Animator>(); 
				if(aa != null && aa.Length > 0)
				{
				    AnimatorClipInfo[] pInfo = aa[0].GetCurrentAnimatorClipInfo(0);
				    if(pInfo != null && pInfo.Length > 0)
				    {
				        if(m_UI2DEffects[i].m_bIsLoop == false && Time.realtimeSinceStartup-m_UI2DEffects[i].m_fCreateTime > pInfo[0].clip.length )
				        {
				            Destroy(m_UI2DEffects[i].m_pEffect);
				            m_UI2DEffects.RemoveAt(i);
				        }
				    }
				}
			}
		}
	}

	/// <summary>
	/// Refreshes every label in every created panel, inactive ones included, after a language
	/// change. It then lifts the NoInput blocker without its effect.
	/// </summary>
	public void ReLocalizeUI()
	{
		int i = 0;
		//재로딩 해줌.
		foreach( UIBase pUI in m_UIDic.Values )
		{
			if(pUI == null) 	continue;
			
			GameObject go = pUI.GetParentUI();
			if(go == null) continue;
			
			UILabel[] uilp = go.GetComponentsInChildren<UILabel>( true );
			if(uilp == null || uilp.Length < 0)
			{
				continue;
			}
			
			for(i = 0; i < uilp.Length; i++)
			{
				uilp[i].ReLocalizeString();
			}
		}

		SetUIInteractiveEnable(true, false);
	}

	/// <summary>
	/// Shows at most one completion panel at a time. It scans the first 200 slots of the daily,
	/// total and guild show lists, which must each have at least 200 entries. The first slot whose
	/// ShowTID matches an achievement of that list's main type (0, 1 or 3) at or below the player's
	/// level wins. That ShowTID is cleared so it is shown only once. If none matches, the first
	/// queued special mission is shown.
	/// </summary>
	public void ShowAchievement()
	{	
		if(m_pAchievementDataShow != null || m_pSpecialMissionShow != null)
		{
			return;
		}

		if(Instance().GetUI("AcheiveCompleteUI") != null)
		{
			return;
		}

		for(int i = 0; i < 200; i++)
		{
			if(JCNetworkManager.Instance.m_AchievementDailyShow[i] != null && JCNetworkManager.Instance.m_AchievementDailyShow[i].TID > 0 && JCNetworkManager.Instance.m_AchievementDailyShow[i].ShowTID > 0)
			{
				foreach(AchievementData pData in DataManager.Instance().m_AchievementDic.Values)
				{
					if(pData == null) continue;
					if(pData.AchievementMainType != 0) continue;
					
					if(JCNetworkManager.Instance.m_AchievementDailyShow[i].ShowTID == pData.TID
						&& pData.TID > 0
						&& pData.UserLevel <= JCNetworkManager.Instance.GetLV() )
					{
						JCNetworkManager.Instance.m_AchievementDailyShow[i].ShowTID = 0;
						m_pAchievementDataShow = pData;
						// Only the daily case passes the slot index as the selection value.
						Instance().AddUI("AcheiveCompleteUI", OnAcheiveCompleteUI, i);
						
						return;
					}
				}
			}

			if(JCNetworkManager.Instance.m_AchievementTotalShow[i] != null && JCNetworkManager.Instance.m_AchievementTotalShow[i].TID > 0 && JCNetworkManager.Instance.m_AchievementTotalShow[i].ShowTID > 0)
			{
				foreach(AchievementData pData in DataManager.Instance().m_AchievementDic.Values)
				{
					if(pData == null) continue;
					if(pData.AchievementMainType != 1) continue;
					
					if(JCNetworkManager.Instance.m_AchievementTotalShow[i].ShowTID == pData.TID
						&& pData.TID > 0
						&& pData.UserLevel <= JCNetworkManager.Instance.GetLV() )
					{
						JCNetworkManager.Instance.m_AchievementTotalShow[i].ShowTID = 0;
						m_pAchievementDataShow = pData;
						Instance().AddUI("AcheiveCompleteUI", OnAcheiveCompleteUI);
						
						return;
					}
				}
			}

			if(JCNetworkManager.Instance.m_AchievementGuildShow[i] != null && JCNetworkManager.Instance.m_AchievementGuildShow[i].TID > 0 && JCNetworkManager.Instance.m_AchievementGuildShow[i].ShowTID > 0)
			{
				foreach(AchievementData pData in DataManager.Instance().m_AchievementDic.Values)
				{
					if(pData == null) continue;
					if(pData.AchievementMainType != 3) continue;
					
					if(JCNetworkManager.Instance.m_AchievementGuildShow[i].ShowTID == pData.TID
						&& pData.TID > 0
						&& pData.UserLevel <= JCNetworkManager.Instance.GetLV() )
					{
						JCNetworkManager.Instance.m_AchievementGuildShow[i].ShowTID = 0;
						m_pAchievementDataShow = pData;
						Instance().AddUI("AcheiveCompleteUI", OnAcheiveCompleteUI);
						
						return;
					}
				}
			}
		}

		// Special missions are considered only after no achievement slot matched, and are taken
		// from the front of the queue.
		if(JCNetworkManager.Instance.m_pSMissionShow.Count > 0 && JCNetworkManager.Instance.m_pSMissionShow[0] != null)
		{//특별임무
			m_pSpecialMissionShow = DataManager.Instance().GetSpecialMission( JCNetworkManager.Instance.m_pSMissionShow[0].ShowTID );
			JCNetworkManager.Instance.m_pSMissionShow.RemoveAt(0);
			
			Instance().AddUI("AcheiveCompleteUI", OnAcheiveCompleteUI);
		}
	}
	
	/// <summary>
	/// Fills the completion panel, preferring the achievement over the special mission. An
	/// achievement with a non-empty GoogleID is also reported through SNS.
	/// </summary>
	public void OnAcheiveCompleteUI(UIBase pUI, int iSel)
	{
		if(m_pAchievementDataShow != null)
			{
			((AcheiveCompleteUI)pUI).SetAchievementData(m_pAchievementDataShow);
			if( !string.IsNullOrEmpty( m_pAchievementDataShow.GoogleID ) )
				{
                    SNS.Google().UnllockAchievements( m_pAchievementDataShow );
				}
			}
			else if(m_pSpecialMissionShow != null)
			{
			((AcheiveCompleteUI)pUI).SetSpecialMissionData(m_pSpecialMissionShow);
			}
		
		// Both are cleared so the next ShowAchievement call can pick another entry.
		m_pSpecialMissionShow = null;
		m_pAchievementDataShow = null;
	}

	/// <summary>
	/// Quitting is offered only when every active panel is a lobby default and both LobbyUI and
	/// ALLBG are active. It requires both of those panels to exist.
	/// </summary>
	public bool IsApplicationQuitPossible()
	{
		foreach(var ui in m_UIDic.Values)
		{
			if( ui.GetActive() == true && IsLobbyDefaultUI(ui.m_strUIPanelName) == false )
			{
				return false;
			}
		}
		
		LobbyUI Lobby = Instance().GetUI("LobbyUI") as LobbyUI;
		if(Lobby.GetActive() == false)
		{
			return false;
		}
			
		AllBGUI pBgUi = Instance().GetUI("ALLBG") as AllBGUI;
		
		if(pBgUi.GetActive() == false)
		{
			return false;
		}

		return true;
	}

	public bool IsLobbyDefaultUI( string strName )
	{
		if(strName == "NoInput" || strName == "LobbyUI" || strName == "ALLBG" || strName == "FloatingNoInput")
		{
			return true;
		}

		return false;
	}

	public void EndGameFunc(bool bOK)
	{
		if(bOK == true)
		{
            Application.Quit();
		}
	}

	/// <summary>
	/// True only when the named panel is active and no other panel is active apart from ALLBG,
	/// FloatingNoInput and NoInput. An active LobbyUI counts as another panel here, unlike in
	/// IsLobbyDefaultUI.
	/// </summary>
	public bool IsActiveOne(string strUIName)
	{
		bool bret = false;
		foreach(var ui in m_UIDic.Values)
		{
			if(ui.m_strUIPanelName == strUIName)
			{
				bret = ui.GetActive();
			}
			else
			{
				if(ui.m_strUIPanelName == "ALLBG" || ui.m_strUIPanelName == "FloatingNoInput" || ui.m_strUIPanelName == "NoInput")
				{
				}
				else
				{
					if(ui.GetActive() == true)
					{
						return false;
					}
				}
			}
		}

		return bret;
	}

	/// <summary>
	/// Returns play to normal stage mode with no stage selected and clears the replay record.
	/// </summary>
	public void SetReplayTypeNone()
	{
		JCNetworkManager.Instance.m_PlayStageType = EPlaySlotType.EPlaySlotType_Stage;
		JCNetworkManager.Instance.SetSelStage(-1);
		this.m_pReplayInfo.Init();
    }

	/// <summary>
	/// Decides whether input may proceed. Queued panels block it unless a PopupUI exists. Pending
	/// loads younger than 5 seconds block it. Creation fades with m_iType above 0 block it until
	/// they complete or become more than 5 seconds old. Finished or destroyed fade entries are
	/// pruned as the loop runs.
	/// </summary>
	public bool IsInputPossible()
	{
		if(m_CreateUIs.Count > 0)
		{
			if(Instance().GetUI("PopupUI") != null)
			{
				return true;
			}
			return false;
		}

		if(m_AddUIDics.Count > 0)
		{
			foreach(UIAssetNode pNode in this.m_AddUIDics.Values)
			{
				if(pNode == null) continue;
				if(Time.realtimeSinceStartup - pNode.fCreatetime < 5.0f)
				{
					return false;
				}
			}
		}

		if(m_CreateFadeUIs.Count > 0)
		{
			for(int i = 0; i < m_CreateFadeUIs.Count; i++)
			{
				if(m_CreateFadeUIs[i].pFade == null)
				{
					m_CreateFadeUIs.RemoveAt(i);
					// Steps the index back after RemoveAt so the next entry, which shifted into
					// this slot, is not skipped.
					i--;
					continue;
				}

				if(m_CreateFadeUIs[i].pFade.m_iType <= 0)
				{
					continue;
				}

				if(m_CreateFadeUIs[i].pFade.IsCompleted() || Time.realtimeSinceStartup - m_CreateFadeUIs[i].fCreateTime > 5.0f)
				{
					m_CreateFadeUIs.RemoveAt(i);
					i--;
					continue;
				}

				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// Treats a height-to-width ratio within 0.1 of 0.75 as this layout. 2048x1536 gives 0.75 and
	/// returns true; 1920x1080 gives 0.5625 and returns false.
	/// </summary>
	public bool IsiPad()
	{
		if(Mathf.Abs(((float)Screen.height)/((float)Screen.width)-0.75f) < Mathf.Abs(0.1f))
		{
			return true;
		}
		return false;
	}


	//인게임 화면 비율 조정에 맞게 임시수정
	public static void InitLetterBox()
	{
		// For screens no wider than the threshold, adds two persistent black cameras at depth 100
		// that cover the top and bottom bands. On 1280x960, fAspect is 1.333/1.778 = 0.75, so each
		// band is 0.125 high, at y 0.875 and y 0. This matches the 0.75-high centred viewport that
		// SetLetterBox gives the other cameras.
		if((float)Screen.width / (float)Screen.height > 1.7787777f)
		{
			return;
		}

		Camera cTop		= new GameObject("CameraTop").AddComponent<Camera>();
		Camera cBottom	= new GameObject("CameraBottom").AddComponent<Camera>();

		//배경 카메라 안보이는 곳으로 빼줌.
		cTop.transform.localPosition = new Vector3(10000f, 10000f, 0f);
		cBottom.transform.localPosition = new Vector3(10000f, 10000f, 0f);
		
		cTop.clearFlags = CameraClearFlags.SolidColor;
		cBottom.clearFlags = CameraClearFlags.SolidColor;

		cTop.depth = 100;
		cBottom.depth = 100;

		cTop.backgroundColor = Color.black;
		cBottom.backgroundColor = Color.black;
		
		// 적용 할(높이를 조정) 비율
		const float fIdealRatio = 1280f/720f;
		// 화면의 비율
		float fScr = ((float)Screen.width) / ((float)Screen.height);
		
		// 비율 조정
		float fAspect = fScr / fIdealRatio;
		float fAspect2 = 1f / fAspect;
		cTop.rect = new Rect(0, fAspect + ((1f - fAspect)/ 2f), 1, (1f - fAspect) / 2f );
		cBottom.rect = new Rect(0, 0, 1, (1f - fAspect) / 2f);

		DontDestroyOnLoad(cTop);
		DontDestroyOnLoad(cBottom);
	}

	/// <summary>
	/// Snapshot of a camera's orthographic size and viewport, taken the first time SetLetterBox
	/// sees that camera.
	/// </summary>
	private class CLetterBoxCameraValue
	{
		public float fSize;
		public Rect pRect;
		public CLetterBoxCameraValue(float fS, Rect pR)
		{
			fSize = fS;
			pRect = new Rect(pR.x, pR.y, pR.width, pR.height);
		}
	}
	/// <summary>
	/// Keyed by camera instance ID and static, so snapshots survive scene loads until the camera
	/// disappears.
	/// </summary>
	static Dictionary<int, CLetterBoxCameraValue> m_pDicCameraRect = new Dictionary<int, CLetterBoxCameraValue>();

	/// <summary>
	/// Fits every other camera into the ideal 1280x720 shape. Entries for cameras no longer found
	/// are dropped first; FindObjectsOfType skips inactive cameras, so their snapshots go too.
	/// Below the ideal ratio a camera gets full width and a centred height of fAspect. Otherwise it
	/// gets a centred width of 1/fAspect.
	/// </summary>
	public static void SetLetterBox()
	{//Scene이 변경 될때 마다 호출.
		if((float)Screen.width / (float)Screen.height > 1.7787777f)
		{
			return;
		}

		Camera[] pCameras = FindObjectsOfType(typeof(Camera)) as Camera[];

		CLetterBoxCameraValue pCameValue;

		//현재 만들어진 카메라를 사용해서 가비지 컬렉션을 처리한다.
		List<int> pGarbage = new List<int>();
		foreach(int I32ID in m_pDicCameraRect.Keys)
		{
			bool bFind = false;
			for (int i = 0; i< pCameras.Length ; i++) {
				if(pCameras[i].GetInstanceID() == I32ID)
				{
					bFind = true;
					break;
				}
			}

			if(bFind == false)
			{
				pGarbage.Add(I32ID);
			}
		}

		//가비지 컬렉션으로 인해 존재하지 않는 카메라들을 삭제한다.
		for(int i= 0; i< pGarbage.Count; i++)
		{
			m_pDicCameraRect.Remove(pGarbage[i]);
		}
		

		
		for (int i = 0; i< pCameras.Length ; i++)
		{
			// Skips the band cameras from InitLetterBox, so they keep their full-width strips.
			if(pCameras[i].name == "CameraTop" || pCameras[i].name == "CameraBottom") continue;

			if(m_pDicCameraRect.TryGetValue(pCameras[i].GetInstanceID(), out pCameValue) == false)
			{
				pCameValue = new CLetterBoxCameraValue(pCameras[i].orthographicSize, pCameras[i].rect);
				m_pDicCameraRect.Add(pCameras[i].GetInstanceID(), pCameValue);
			}

			// 적용 할(높이를 조정) 비율
			const float fIdealRatio = 1280f/720f;
			// 화면의 비율
			float fScr = ((float)Screen.width) / ((float)Screen.height);
			
			// 비율 조정
			float fAspect = fScr / fIdealRatio;
			float fAspect2 = 1f / fAspect;

			// This one camera is scaled by orthographic size instead of viewport. With fAspect
			// 0.75 the ratio is 1.333, so its size goes from 0.75 to 1.0.
			if(pCameras[i].name == "Ch_Camera" && pCameras[i].transform.parent != null && pCameras[i].transform.parent.name == "combinearenalobbyui(Clone)")
			{
				float fOrgSize = 0.75f; // 여기는 기존 ch 카메라 사이즈.
				float fRatio = 1.0f;

				if(fAspect < 1.0f)
				{
					fRatio = 1.0f / fAspect;
				}
				else
				{
					fRatio = 1.0f / fAspect2;
				}
				
				pCameras[i].orthographicSize = fOrgSize * fRatio;
			}
			else if( fAspect < 1.0f )
			{
				// All four rect fields are overwritten. On 1280x960 the result is height 0.75 at y
				// 0.125.
				Rect pRectTmp = pCameValue.pRect;
				pRectTmp.width = 1f;
				pRectTmp.height = fAspect;
				pRectTmp.x = 0f;
				pRectTmp.y = (1f - fAspect) / 2f;
				pCameras[i].rect = pRectTmp;
			}
			else
			{
				Rect pRectTmp = pCameValue.pRect;
				pRectTmp.width = fAspect2;
				pRectTmp.height = 1f;
				pRectTmp.x = (1f - fAspect2) / 2f;
				pRectTmp.y = 0f;
				pCameras[i].rect = pRectTmp;
			}
		}
	}

    /// <summary>
    /// Forces every fade under the object, inactive ones included, to complete. IsInputPossible
    /// then stops waiting on any of them it tracks.
    /// </summary>
    public void ResetUIFade(GameObject pParent)
    {
        if (pParent == null) return;

        UIFade[] pArray = pParent.GetComponentsInChildren<UIFade>(true);
        for (int j = 0; j < pArray.Length; j++)
        {
            pArray[j].SetCompleted();
        }
    }

    /// <summary>
    /// The coroutine runs on this object, and OnDisable stops it, so disabling the manager
    /// mid-transition abandons the scene change.
    /// </summary>
    public void ChangeCIScene()
    {
        StartCoroutine(_ChangeCIScene());
    }
    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator _ChangeCIScene()
    {
        // Music stops first, then the empty scene is loaded and awaited. Only after that are the
        // network state reset and the login scene requested, and unused assets unloaded last.
        SoundManager.Instance().StopBGM();

        AsyncOperation async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("empty");
        yield return async;
        JCNetworkManager.ResetNetwork();
        SceneManager.Instance().ChangeScene(SceneType.EScene_Login);

        Resources.UnloadUnusedAssets();
    }

	//아이템아이콘 세팅
	public bool SetIconUI(ItemBase pData, GameObject pUI, int iLevel, int iGrade, int iRare, int iCount = 0, int iCostumeID = 1, Shader pChangeShader = null, float fAlpha = 1.0f, bool bPiece = false, float fRareSize = 16f)
	{
		// Fills an item icon widget by child name: BoxSprite, SelectSprite and RareImg sprites,
		// the ItemCard texture, and the Quantity, Enhance, Name and Level labels. Null data hides
		// the widget and returns false. Outside piece mode, a count of 999 or more switches to the
		// icon file without grade art and to the hero frame and stars for characters.
		if(pUI == null)
		{
			return false;
		}

		if(pData == null)
		{
			pUI.SetActive(false);
			return false;
		}
		
		pUI.SetActive(true);


        bool bGradeImg = true;

		if(bPiece == false && iCount >= 999)
		{
			bGradeImg = false;
		}

		string sFileName = pData.GetIconFileName(false, bGradeImg, iCostumeID);

		int i = 0;

		UISprite[] uisp = pUI.GetComponentsInChildren<UISprite>( true );
		if(uisp!=null)
		{
			for(i=0; i<uisp.Length; i++)
			{
				if(uisp[i].name == "BoxSprite")
				{
					if(pData.iItemGroup == 4 ) // 소스
					{
						ItemUpgradeRequirementData pUpgrade = pData as ItemUpgradeRequirementData;
						if(pUpgrade != null) {
							// Frame sprites are named by prefix plus the grade index returned by
							// DataManager; a failed cast falls back to frame 1.
							uisp[i].spriteName = "SourceIcon"+ DataManager.Instance().GetGradeIconIndex(pUpgrade.iGrade);
						}
						else {
							uisp[i].spriteName = "SourceIcon1";
						}
					}
					else if(pData.iItemGroup == 3 ) // 장비
					{
						ItemEquipData pEquip = pData as ItemEquipData;
						if(pEquip != null) {
                            if (pEquip.EquipmentDivision == 1)
                            {
                                uisp[i].spriteName = "EquipSIcon" + DataManager.Instance().GetGradeIconIndex(pEquip.iRare);
                            }
                            else
                            {
							    uisp[i].spriteName = "EquipIcon"+ DataManager.Instance().GetGradeIconIndex(pEquip.iRare);
                            }
						}
						else {
							uisp[i].spriteName = "EquipIcon1";
						}
					}
					else if(pData.iItemGroup == 2 ) // 기타아이템
					{
						ItemEtcData pEtc = pData as ItemEtcData;
						if(pEtc != null) {
							if(pEtc.iRare == 0)
							{
								uisp[i].spriteName = "SourceIcon1";
							}
							else
							{
								uisp[i].spriteName = "SourceIcon"+DataManager.Instance().GetGradeIconIndex(pEtc.iRare);
							}
						}
						else {
							uisp[i].spriteName = "SourceIcon1";
						}
					}
					else if(pData.iItemGroup == 1 )
					{
						if(bPiece)
						{
							uisp[i].spriteName = "CharIcon";
						}
						else
						{
							if(iCount < 999)
							{
								uisp[i].spriteName = "CharIcon";
							}
							else
							{
								// Grade 0 uses the bare "HeroIcon" frame; any other grade appends
								// its number.
								if(iGrade == 0) {
									uisp[i].spriteName = "HeroIcon";
								}
								else {
									uisp[i].spriteName = "HeroIcon"+iGrade;
								}
							}
						}
					}
				}
				else if(uisp[i].name == "SelectSprite")
				{
					if(pData.iItemGroup != 1)
					{
						uisp[i].spriteName = "SourceIconSelect";
					}
					else
					{
						uisp[i].spriteName = "CharIconSelect";
					}
				}
				else if(uisp[i].name == "RareImg")
				{
					if(pData.iItemGroup == 1 ) // 캐릭터
					{
						if(bPiece)
						{
							uisp[i].gameObject.SetActive(false);
						}
						else
						{
							// Stars show only for whole characters, with rarity taken from data
							// when iRare is 0 and from the given rarity otherwise;
							// MakePixelPerfect resizes the sprite to its new art.
							if(iCount >= 999)
							{
								int iIconRare = 0;
								
								if(iRare == 0)
								{
									iIconRare = DataManager.Instance().GetCharRare(pData.iID);
								}
								else
								{
									iIconRare = DataManager.Instance().GetCharRare(pData.iID, iRare);
								}
								
								uisp[i].spriteName = "StarSmall"+iIconRare;
								uisp[i].MakePixelPerfect();
								
								uisp[i].gameObject.SetActive(true);
							}
							else
							{
								uisp[i].gameObject.SetActive(false);
							}
						}
					}
					else {
						uisp[i].gameObject.SetActive(false);
					}
				}
			}
		}

		UITexture[] uitx = pUI.GetComponentsInChildren<UITexture>( true );
		if(uitx !=null)
		{
			for(i=0; i<uitx.Length; i++)
			{
				if(uitx[i].name == "ItemCard")
				{
					// The texture entry may still be loading in bundle mode. It is assigned
					// anyway, and a replacement material gets the texture only if it is already
					// loaded.
					UITextureInfo pTex = UIManager.Instance().GetUITex(sFileName);
					
					if(pTex != null)
					{
						// An alpha of exactly 1 uses a white base colour. Any other value freezes
						// the base colour at alpha 0, so the fade applied below controls
						// visibility.
						if(fAlpha == 1)
						{
							uitx[i].m_OriginColor = Color.white;
						}
						else
						{
							uitx[i].SetNotUpdateOriginColor(true);
							uitx[i].m_OriginColor = new Color(1, 1, 1, 0);
						}
						
						uitx[i].SetCustomTexture(pTex);

						if(pChangeShader != null)
						{
							uitx[i].shader = pChangeShader;
							
							Material pNewMat = new Material(pChangeShader);
							pNewMat.hideFlags = HideFlags.DontSave;
							uitx[i].material = pNewMat;

							if (pTex.IsLoad())
							{
								pNewMat.mainTexture = pTex.GetTex();
							}
						}
					}
					else
					{
						uitx[i].gameObject.SetActive(false);
					}
				}
            }
        }
    
	    UILabel[] ui = pUI.GetComponentsInChildren<UILabel>( true );
	    if(ui!=null)
	    {
			for(i=0; i<ui.Length;i++)
			{
				if(ui[i].name == "QuantityLabel" )
				{
                    //가격 표시 관련해서. ( 보석상자 구입 팝업!!!!)
					//개수
					//장비 아이템은 개수 라벨 숨김.
					if(pData.iItemGroup == 3)
					{
						ui[i].gameObject.SetActive (false);
					}
					else
					{
						// Equipment never shows a count; other groups show the label only for
						// positive counts.
						ui[i].gameObject.SetActive (iCount > 0);
					}

					if(pData.iItemGroup == 1)
					{//캐릭터 카드는 색다름.
						if(bPiece)
						{
							ui[i].text = "x" + iCount;
						}
						else
						{
							// A whole character with count 5 shows "x5", while counts of 0 or 999
							// and above show nothing; piece cards always show "x" plus the count.
							if(iCount == 0 || iCount >= 999)
							{
								ui[i].text = string.Empty;
							}
							else
							{
								ui[i].text = "x" + iCount;
							}
						}
					}
					else
					{
						if(iCount == 0)
						{
							ui[i].text = string.Empty;
						}
						else
						{//gem item(돈이랑 조각으로 나누어 쓰는 것들)
							// These two item IDs show the bare number, such as "5", while other
							// items show "x5".
							if(pData.iID == 2004 || pData.iID == 2278)
							{
								ui[i].text = string.Empty + iCount;
							}//money.
							else
							{
								ui[i].text = "x" + iCount;
							}
						}
					}
				}
				else if( ui[i].name == "EnhanceLabel" )
				{
					if(pData.iItemGroup == 3 && iLevel > 0)
					{
						ui[i].gameObject.SetActive (true);
						ui[i].text = "+"+iLevel;
					}
					else
					{
						ui[i].gameObject.SetActive (false);
						ui[i].text = string.Empty;
					}
				}
				else if( ui[i].name == "NameLabel" )
				{
					ui[i].text = pData.GetItemColorName();
				}
				else if( ui[i].name == "LevelLabel" )
				{
					// The level label is written only for positive levels, so otherwise it keeps
					// whatever text it had.
					if(iLevel > 0)
					{
						ui[i].text = DataManager.Instance().GetGameText("Word_LV") + iLevel;
					}
				}

			}
		}//UILabel end.

		// Alpha is clamped to 0..1. Any value other than 1 is then applied to every texture,
		// sprite and label in the widget: 0.5 halves all their opacity, while 1.5 clamps to 1 and
		// changes nothing.
		if( fAlpha < 0) { fAlpha = 0; } if( fAlpha > 1) { fAlpha = 1; }
		if(fAlpha != 1)
		{
			UITexture[] us = pUI.GetComponentsInChildren<UITexture>(true);
			for(i= 0; i< us.Length; i++)
			{
				us[i].color = new Color(us[i].color.r, us[i].color.g, us[i].color.b, fAlpha);
			}
			
			UISprite[] u = pUI.GetComponentsInChildren<UISprite>(true);
			for(i= 0; i< u.Length; i++)
			{
				u[i].color = new Color(u[i].color.r, u[i].color.g, u[i].color.b, fAlpha);
			}
			
			UILabel[] uii = pUI.GetComponentsInChildren<UILabel>(true);
			for(i= 0; i< uii.Length; i++)
			{
				uii[i].color = new Color(uii[i].color.r, uii[i].color.g, uii[i].color.b, fAlpha);
			}
		}
		return true;
	}

	/// <summary>
	/// Refreshes only the first open panel in this priority order, so a panel lower in the list is
	/// skipped when one above it is open.
	/// </summary>
	public void RefreshItemInfo()
	{
		MapStartUI pMapStartUI = (MapStartUI)GetUI("MapStartUI");

		if(pMapStartUI != null) {
			pMapStartUI.Refresh();
			return;
		}

		GotchaUI pGotchaUI = (GotchaUI)GetUI("GotchaUI");

		if(pGotchaUI != null)
		{
			(pGotchaUI).RefreshItemInfo();
		    return;
		}

        ArenaShopUI pArenaUI = (ArenaShopUI)GetUI("ArenaShopUI");
        if (pArenaUI != null)
        {
            pArenaUI.RefreshItemInfo();
            return;
        }

        ConquestShopUI pConquestUI = (ConquestShopUI)GetUI("ConquestShopUI");
        if (pConquestUI != null)
        {
            pConquestUI.RefreshItemInfo();
            return;
        }

        RaidShopUI pRaidUI = (RaidShopUI)GetUI("RaidShopUI");
        if (pRaidUI != null)
        {
            pRaidUI.RefreshItemInfo();
            return;
        }

		GuildShopUI pGuildUI = (GuildShopUI)GetUI("GuildShopUI");
		if(pGuildUI != null)
		{
			pGuildUI.RefreshItemInfo();
			return;
		}

        EquipEnhanceNormalUI pEquipSoulpiceUI = (EquipEnhanceNormalUI)GetUI("EquipEnhanceNormalUI");
        if (pEquipSoulpiceUI != null)
        {
            pEquipSoulpiceUI.RefreshItemInfo();
            return;
        }

		InvenUI pInvenUI = (InvenUI)GetUI("InvenUI");

		if(pInvenUI != null)
        {
			pInvenUI.RefreshItemInfo();
		    return;
		}

		CharacterInfoUI pCharInfoUI = (CharacterInfoUI)GetUI("CharacterInfoUI");
		
		if(pCharInfoUI != null)
		{
			(pCharInfoUI).RefreshItemInfo();
			return;
		}

		HeroUI pHeroUI = (HeroUI)GetUI("HeroUI");

		if(pHeroUI != null)
		{
			(pHeroUI).RefreshItemInfo();
			return;
		}
	}

	/// <summary>
	/// Enters character info mode. The first open shop found in the order below receives the
	/// character ID, then every panel except the listed persistent ones and HeroUI is closed, the
	/// shop included. The panels are copied to an array first because CloseUI may change the
	/// dictionary.
	/// </summary>
	public void OpenCharInfo(int iTID)
	{
        TutorialManager.m_bBlock = true;

		Dictionary<string, UIBase> pUIDic = Instance().GetUIDic();
		UIBase[] uib = new UIBase[pUIDic.Count];
		int i = 0;
		foreach(UIBase pUI in pUIDic.Values)
		{
			uib[i] = pUI;
			++i;
		}

		ShopUI pShopUI = (ShopUI)Instance().GetUI("ArenaShopUI");
		if(pShopUI == null) pShopUI = (ShopUI)Instance().GetUI("ConquestShopUI");
		if(pShopUI == null) pShopUI = (ShopUI)Instance().GetUI("GuildShopUI");
		if(pShopUI == null) pShopUI = (ShopUI)Instance().GetUI("RaidShopUI");
		if(pShopUI == null) pShopUI = (ShopUI)Instance().GetUI("ShopUI");

		
		if(pShopUI != null) {
			pShopUI.SetCharInfoMode(iTID);
		}


		HeroUI pHeroUI = null;
		for(i = 0; i < uib.Length; i++)
		{
			if(uib[i].m_strUIPanelName == "ServerReconnectUI")
			{
				continue;
			}
			
			if(uib[i].m_strUIPanelName == "LobbyUI")
			{
				continue;
			}

			if(uib[i].m_strUIPanelName == "ALLBG")
			{
				continue;
			}
			if(uib[i].m_strUIPanelName == "TutorialUI")
			{
				continue;
			}
			if(uib[i].m_strUIPanelName == "UserLevelUpUI")
			{
				continue;
			}

			if(uib[i].m_strUIPanelName == "HeroUI")
			{
				pHeroUI = uib[i] as HeroUI;
				continue;
			}
			uib[i].CloseUI();
		}
	}

	public void ShowWebView(string sURL)
	{
		// Reuses an existing object and component by name, so repeated calls share one web view.
		GameObject WebViewObject = GameObject.Find("WebViewObject");
		if(WebViewObject == null)
		{
			WebViewObject = new GameObject("WebViewObject");
		}

		WebViewObject pWebView = WebViewObject.GetComponent<WebViewObject>();
		if(pWebView == null) {
			pWebView = WebViewObject.AddComponent<WebViewObject>();
		}
		
		pWebView.Init(
			(msg) => {
				if(string.IsNullOrEmpty(msg) == false){
					DataManager.Log(string.Format("## CallFromJS[{0}]", msg));
				}
			},
			false,
			"Mozilla/5.0 (iPhone; CPU iPhone OS 7_1_2 like Mac OS X) AppleWebKit/537.51.2 (KHTML, like Gecko) Version/7.0 Mobile/11D257 Safari/9537.53",
			(msg) => {
				if(string.IsNullOrEmpty(msg) == false){
					DataManager.Log(string.Format("CallOnError[{0}]", msg));
				}
			},
			(msg) => {
				if(string.IsNullOrEmpty(msg) == false){
					DataManager.Log(string.Format("CallOnLoaded[{0}]", msg));
				}
			},
			true);
		pWebView.LoadURL(sURL);

		// Margins are scaled from a 1280x720 layout inside the letterbox offsets. With zero
		// offsets on a 1280x720 screen they come out as 37, 84, 37 and 28 pixels, in the order
		// passed.
		float MloesX = DataManager.ScreenStartX+37*(Screen.width)/1280f;
		float MloesY = DataManager.ScreenStartY+84*(Screen.height-DataManager.ScreenStartY*2f)/720f;
		float MmaxX = DataManager.ScreenStartX+37*(Screen.width)/1280f;
		float MmaxY = DataManager.ScreenStartY+28*(Screen.height-DataManager.ScreenStartY*2f)/720f;
		pWebView.SetMargins((int)MloesX,(int)MloesY,(int)MmaxX,(int)MmaxY);

		pWebView.SetVisibility(true);
	}
	
	/// <summary>
	/// Destroys the web view object found by name; nothing happens when none exists.
	/// </summary>
	public void CloseWebView()
	{
		GameObject pGs = GameObject.Find("WebViewObject");
		if(pGs != null) {
			DestroyObject(pGs);
			pGs = null;
		}
	}
	
	/// <summary>
	/// Reports whether an object with the web view's name exists.
	/// </summary>
	public bool IsWebView()
	{
		GameObject pGs = GameObject.Find("WebViewObject");
		if(pGs == null) {
			return false;
		}
		return true;
	}
}
