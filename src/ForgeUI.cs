/*
 * Runs the equipment forge screen. Create finds its widgets by name in the parent hierarchy. The
 * player then picks equipment, which arrives through SelectEquipComplete, and sacrifice materials,
 * which arrive through SelectMaterialComplete, and presses create; this sends an upgrade request
 * whose reply comes back in OnEquipmentProduce. On success a copied fire effect plays, and after
 * 2.8 seconds Update calls HideResultEffect to reset the slots and ShowResultPopup to list the
 * item given earlier through SetResultEquipUID. The selected item, material requirement, sacrifice
 * arrays and mode flags are shared fields that these steps read and reset in turn, while
 * m_bServerWait blocks clicks between the request and the popup.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ForgeUI : UIBase
{
	protected const int MENU_HEIGHT = 65;
	protected const int SUB_HEIGHT = 60;
	protected const int MAX_SACRIFICEITEM = 10;

	/// <summary>
	/// Two accessory-skill labels. ShowResultPopup fills slot 1 when any stat line is shown above
	/// it, otherwise slot 0.
	/// </summary>
	private UILabel[] m_pLabelAccSkill = new UILabel[2];
	/// <summary>
	/// Extra label objects produced for the accessory skill text. ReleasePlstLabel destroys them
	/// before each result popup and on Release.
	/// </summary>
	protected List<UILabel> m_plstLabelExpand0 = new List<UILabel>();

	protected UIButton m_pButtonEquip = null;
	protected UIButton m_pButtonStone = null;
	protected UIButton m_pButtonCube = null;
	protected UIButton m_pButtonCreate = null;
	protected UIButton m_pButtonOk = null;

	protected UILabel m_pLabelStoneCount = null;
	protected UILabel m_pLabelStep0 = null;
	protected UILabel m_pLabelStep1 = null;
	protected UILabel m_pLabelPrice = null;
	protected UILabel m_pLabelGaugePercent = null;
	protected UILabel m_pCompleteLabel = null;

	protected UISprite m_pSpriteEquipEmpty = null;
	protected UISprite m_pSpriteStoneEmpty = null;

	protected GameObject m_pObjectMessage = null;
	protected GameObject m_pObjectTable = null;

	protected GameObject m_pEffectSelectFire = null;
	protected GameObject m_pEffectCreateFire = null;
	protected GameObject m_pEffectResult = null;
	protected GameObject m_pCopyCreateFire = null;
	protected GameObject m_pCopyResult = null;
	protected GameObject m_pEffectStep1_1 = null;
	protected GameObject m_pEffectStep1_2 = null;
	protected GameObject m_pEffectStep2 = null;

	protected GameObject m_pObjectResultBG = null;
	protected GameObject m_pObjectResultPanel = null;
	protected GameObject m_pObjectResultIcon = null;
	protected GameObject m_pObjectSelectEquip = null;
	protected GameObject m_pObjectSelectStone = null;
	protected GameObject m_pObjectCaution = null;
	protected GameObject m_pObjectCube = null;
	protected GameObject m_pObjectStoneDisable = null;
	protected GameObject m_pObjectGaugeBox = null;
	protected GameObject m_pObjectGaugeBar = null;

	protected MeshRenderer m_pMeshCube = null;

	/// <summary>
	/// Result popup widgets are looked up from the result panel only on first use; this flag keeps
	/// later results from searching again.
	/// </summary>
	protected bool m_bResultPopupCreate = false;
	protected UILabel m_pResultNameLabel = null;
	protected UILabel[] m_pResultStatLabel = null;
	protected UILabel[] m_pResultEnchantLabel = null;
	protected UISprite m_pResultSpriteRare = null;
	protected UISprite[] m_pResultSpriteEnchant = null;
	/// <summary>
	/// The upgraded item shown by ShowResultPopup. It is set through SetResultEquipUID and cleared
	/// by HideResultPopup.
	/// </summary>
	JCItemEquip m_iResultUIDItem = null;

	/// <summary>
	/// When true, m_pItem was handed in by the caller, and SetItem leaves it alone instead of
	/// looking the UID up in the inventory.
	/// </summary>
	protected bool m_bEquipedItem = false;
	/// <summary>
	/// The selected equipment that the getters, IsItem and the popups read. It is null until an
	/// item is set.
	/// </summary>
	private JCItemEquip m_pItem = null;

	/// <summary>
	/// -1 means no equipment is selected. The cube click and Update's pulse need a value above 0,
	/// while the create button accepts 0 or more.
	/// </summary>
	protected int m_iEquipUID = -1;
	/// <summary>
	/// Parallel arrays of sacrifice material TIDs and counts, sent as they are with the upgrade
	/// request. Zeros mark unused slots, and every reset clears all ten.
	/// </summary>
	protected int[] m_pSendItemsID = new int[MAX_SACRIFICEITEM];
	protected int[] m_pSendNumber = new int[MAX_SACRIFICEITEM];

	/// <summary>
	/// The requirement for the current forge row: material TID and count, gold price and required
	/// gauge. SetForgeInfo or SetMaterialSelectIndex fills them.
	/// </summary>
	public int m_iMaterialTID = 0;
	public int m_iMaterialCount = 0;
	public int m_iUpgradePrice = 0;
	public int m_iRequiredGuage = 0;
	/// <summary>
	/// True while the result effect plays. During it Update stops the cube pulse and watches
	/// m_fResultTimer.
	/// </summary>
	protected bool m_bResultEffectMode = false;
	/// <summary>
	/// True while the result popup is shown; only then does an OK button click close it.
	/// </summary>
	protected bool m_bResultPopupMode = false;

	protected bool m_bSelectEquipComplete = false;
	protected bool m_bSelectMaterialComplete = false;

	/// <summary>
	/// Time.time when the result effect started; Update measures the 2.8 second wait from it.
	/// </summary>
	protected float m_fResultTimer = 0.0f;

	/// <summary>
	/// Set just before an upgrade request is sent. OnClick ignores every click while it is set, and
	/// it is cleared on an error reply or when the result popup appears.
	/// </summary>
	bool m_bServerWait = false;
	/// <summary>
	/// Set with each upgrade request. While it is set, CloseUI only hides the result popup and
	/// keeps the forge open; HideResultPopup clears it.
	/// </summary>
	bool m_bCreateMode = false;

	protected GameUnit m_pUnit = null;
	protected CharacterData m_pClientData = null;
	protected SpeechBoxUI m_pSpeechBoxUI = null;
	/// <summary>
	/// False when the forge row needs no gauge, so materials can no longer be chosen through the
	/// cube.
	/// </summary>
	protected bool m_bCubeClickPossable = true;

	protected UILabel m_pMaterialSelect = null;
	/// <summary>
	/// Which alternative material row the player chose. It is sent with the request and reset to 0
	/// on every equipment selection.
	/// </summary>
	protected int m_MaterialSelectIndex = 0;


	/// <summary>
	/// Character TID sent with the confirmed upgrade request. It is nonzero only when the item came
	/// through the three-argument SelectEquipComplete.
	/// </summary>
	int m_CharacterTID = 0;


	public ForgeUI() : base()
	{
	}

	public override void Create()
	{
		base.Create();

		if (m_pParent == null)
			return;

		// Includes inactive children so that hidden effects and popups are found. Each child is
		// classified by its first matching component: label, then button, then sprite. The
		// name-only checks at the end are reached only by children with none of those three, so
		// adding a UISprite to one of those effect objects would stop it being found.
		Transform[] children = m_pParent.GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < children.Length; i++)
		{
			UILabel pLabel = children[i].GetComponent<UILabel>();
			if (pLabel != null)
			{
				if (pLabel.name == "PriceLabel")
				{
					m_pLabelPrice = pLabel;
				}
				else if (pLabel.name == "Step0Label")
				{
					m_pLabelStep0 = pLabel;
				}
				else if (pLabel.name == "Step1Label")
				{
					m_pLabelStep1 = pLabel;
				}
				else if (pLabel.name == "GaugeLabel")
				{
					m_pLabelGaugePercent = pLabel;
					// The gauge starts at 0% until an item is ready.
					m_pLabelGaugePercent.text = "0%";
				}
				else if (pLabel.name == "SkillLabel1")
				{
					m_pLabelAccSkill[0] = pLabel;
				}
				else if (pLabel.name == "SkillLabel2")
				{
					m_pLabelAccSkill[1] = pLabel;
				}
				else if (pLabel.name == "SelectChangeLabel")
				{
					m_pMaterialSelect = pLabel;
				}
				else if (pLabel.name == "CautionLabel")
				{
					m_pObjectCaution = pLabel.gameObject;
					SetActive(m_pObjectCaution, false);
				}
				else if (pLabel.name == "CompleteLabel")
				{
					m_pCompleteLabel = pLabel;
				}
				continue;
			}

			UIButton pButton = children[i].GetComponent<UIButton>();
			if (pButton != null)
			{
				if (pButton.name == "EquipItem")
				{
					m_pButtonEquip = pButton;

					// The icon holder and empty-slot sprite are nested under the button, so they
					// are searched for inside it.
					Transform[] btn_children = pButton.GetComponentsInChildren<Transform>(true);
					for (int j = 0; j < btn_children.Length; j++)
					{
						if (btn_children[j].name == "ItemIcon")
						{
							m_pObjectSelectEquip = btn_children[j].gameObject;
						}
					}

					UISprite[] btn_sprites = pButton.GetComponentsInChildren<UISprite>(true);
					for (int j = 0; j < btn_sprites.Length; j++)
					{
						if (btn_sprites[j].name == "EmptySlot")
						{
							m_pSpriteEquipEmpty = btn_sprites[j];
						}
					}
				}
				else if (pButton.name == "StoneItemIcon")
				{
					m_pButtonStone = pButton;

					Transform[] btn_children = pButton.GetComponentsInChildren<Transform>(true);
					for (int j = 0; j < btn_children.Length; j++)
					{
						if (btn_children[j].name == "StoneIcon")
						{
							m_pObjectSelectStone = btn_children[j].gameObject;
						}
					}

					UISprite[] btn_sprites = pButton.GetComponentsInChildren<UISprite>(true);
					for (int j = 0; j < btn_sprites.Length; j++)
					{
						if (btn_sprites[j].name == "EmptyStone")
						{
							m_pSpriteStoneEmpty = btn_sprites[j];
						}
						else if (btn_sprites[j].name == "DisabledSprite")
						{
							m_pObjectStoneDisable = btn_sprites[j].gameObject;
						}
						else if (btn_sprites[j].name == "BlankX")
						{
							SetActive(btn_sprites[j].gameObject, false);
						}
					}

					UILabel[] btn_labels = pButton.GetComponentsInChildren<UILabel>(true);
					for (int j = 0; j < btn_labels.Length; j++)
					{
						if (btn_labels[j].name == "QuantityLabel")
						{
							m_pLabelStoneCount = btn_labels[j];
						}
					}
				}
				else if (pButton.name == "CreatButton")
				{
					m_pButtonCreate = pButton;
					// Create starts disabled; SetActive enables it only once equipment and
					// materials are ready.
					SetEnabled(m_pButtonCreate, false);
				}
				else if (string.Equals(pButton.name, "OkButton", StringComparison.OrdinalIgnoreCase))
				{
					m_pButtonOk = pButton;
				}
				else if (pButton.name == "Material ItemButton")
				{
					m_pButtonCube = pButton;
				}
				continue;
			}

			UISprite pSprite = children[i].GetComponent<UISprite>();
			if (pSprite != null)
			{
				if (pSprite.name == "EffBg")
				{
					m_pObjectResultBG = pSprite.gameObject;
				}
			}
			else if (children[i].name == "eff_forge_fire")
			{
				m_pEffectSelectFire = children[i].gameObject;
				SetActive(m_pEffectSelectFire, false);
			}
			else if (children[i].name == "eff_forge_create_fire")
			{
				m_pEffectCreateFire = children[i].gameObject;
				SetActive(m_pEffectCreateFire, false);
			}
			else if (children[i].name == "eff_forge_result")
			{
				m_pEffectResult = children[i].gameObject;
			}
			else if (children[i].name == "CompleteItemInfo")
			{
				m_pObjectResultPanel = children[i].gameObject;
			}
			else if (children[i].name == "GetItemIcon")
			{
				m_pObjectResultIcon = children[i].gameObject;
			}
			else if (children[i].name == "Material ItemBox")
			{
				m_pObjectCube = children[i].gameObject;
				// The cube's material is driven through the "_Bias" and "_TintColor" shader
				// properties by Update, ForgeInit and the result methods.
				m_pMeshCube = m_pObjectCube.GetComponent<MeshRenderer>();
			}
			else if (children[i].name == "Gauge")
			{
				m_pObjectGaugeBox = children[i].gameObject;
				SetActive(m_pObjectGaugeBox, false);
			}
			else if (children[i].name == "EnhanceBar")
			{
				m_pObjectGaugeBar = children[i].gameObject;
			}
			else if (children[i].name == "messege")
			{
				m_pObjectMessage = children[i].gameObject;
			}
			else if (children[i].name == "TableBackSprite")
			{
				m_pObjectTable = children[i].gameObject;
				SetActive(m_pObjectTable, true);
			}
			else if (children[i].name == "eff_forge_item_select")
			{
				m_pEffectStep1_1 = children[i].gameObject;
			}
			else if (children[i].name == "eff_forge_item_arrow")
			{
				m_pEffectStep1_2 = children[i].gameObject;
			}
			else if (children[i].name == "eff_forge_item_make")
			{
				m_pEffectStep2 = children[i].gameObject;
			}
		}

		// Order matters: ForgeInit uses widgets found above and dereferences the mesh cube, cube
		// button, price, step and material-select labels directly.
		ForgeInit();
		ModelInit();
	}

	/// <summary>
	/// Returns the forge to its empty state: no equipment UID, cleared sacrifice arrays, empty-slot
	/// sprites, a disabled create button, an unpulsed cube and the first-step effect. It leaves
	/// m_pItem and m_bSelectEquipComplete as they are.
	/// </summary>
	private void ForgeInit()
	{
		m_iEquipUID = -1;
		for (int i = 0; i < MAX_SACRIFICEITEM; i++)
		{
			m_pSendItemsID[i] = 0;
			m_pSendNumber[i] = 0;
		}

		SetActive(m_pSpriteEquipEmpty, true);
		SetActive(m_pSpriteStoneEmpty, true);

		m_bSelectMaterialComplete = false;
		SetEnabled(m_pButtonCreate, false);

		SetActive(m_pObjectSelectEquip, false);
		SetActive(m_pObjectSelectStone, false);
		SetActive(m_pEffectSelectFire, false);
		m_pMeshCube.material.SetFloat("_Bias", 0.0f);
		m_pMeshCube.material.SetColor("_TintColor", Color.white);
		m_pButtonCube.transform.localScale = Vector3.one;

		SetActive(m_pEffectStep1_1, true);
		SetActive(m_pEffectStep1_2, false);
		SetActive(m_pEffectStep2, false);

		// Any open material picker belongs to the previous selection, so it is closed.
		if (UIManager.Instance().GetUI("ForgeMaterialSelectUI") != null)
		{
			UIManager.Instance().RemoveUI("ForgeMaterialSelectUI");
		}

		m_pLabelPrice.text = string.Empty;

		SetActive(m_pObjectGaugeBox, false);
		m_pLabelStep0.text = DataManager.Instance().GetGameText("EquipmentUpgrade_Info_Text6");
		m_pLabelStep1.text = DataManager.Instance().GetGameText("EquipmentUpgrade_Info_Text1");

		SetActive(m_pMaterialSelect.gameObject, false);		
	}

	/// <summary>
	/// Builds the speech box and the shop model. If the character data or model is missing, m_pUnit
	/// stays null and the null-checked model code in Update and OnPress does nothing.
	/// </summary>
	private void ModelInit()
	{
		m_pSpeechBoxUI = new SpeechBoxUI(m_pParent);

		// 모델
		m_pClientData = DataManager.Instance().GetCharacterData(DataManager.FORGESHOPMODEL);

		if (m_pClientData == null)
			return;

		ModelInfo pSrcModel = ModelManager.Instance().GetModel(m_pClientData.pResoureceFileName);
		if (pSrcModel != null)
		{
			m_pUnit = new GameUnit();
			m_pUnit.Create();
			int iModelIndex = m_pClientData.iDisplayID;
			// Display IDs below 1 are treated as 1.
			if (iModelIndex < 1)
				iModelIndex = 1;
			pSrcModel.PrepareLoadAniData(false);
			pSrcModel.PrepareLoadData(iModelIndex);
			pSrcModel.PrepareDataDefAni(iModelIndex);

			m_pUnit.CreateModelDrawData(m_pClientData.iID, 0.9f);
			Vector3 pos = new Vector3(-1995.52f, -1031.4f, 10.0f);
			m_pUnit.SetPosition(pos.x, pos.y, pos.z);
			m_pUnit.SetRotation(180);

			// The model starts hidden. Update polls SetActiveCount until the unit reports itself
			// active, then plays its appearance animation.
			m_pUnit.SetActive(false);
		}
	}

	/// <summary>
	/// Frees the dynamic skill labels, the speech box and the model before the base release.
	/// </summary>
	public override void Release()
	{
		ReleasePlstLabel();

		m_pSpeechBoxUI.Release();

		if (m_pUnit != null)
		{
			m_pUnit.Release();
			m_pUnit = null;
		}

		base.Release();
	}

	/// <summary>
	/// Counts entries in the equipment-material dictionary whose level has reached iUpgradeMaxLevel
	/// and that have forge upgrade info. It returns true when at least one qualifies, so an empty
	/// dictionary gives false.
	/// </summary>
	public bool IsExistEquipment()
	{
		int UpgradeEquipment = 0;

		Dictionary<int, JCItemEquip> pInvenList = JCNetworkManager.Instance.GetEquipItemMaterialDic();
		foreach (JCItemEquip pItem in pInvenList.Values)
		{
			ItemEquipData pItemData = DataManager.Instance().GetItemEquipData(pItem.m_TID);
			if (pItemData != null)
			{
				if (pItem.m_Level >= pItemData.iUpgradeMaxLevel)
				{
						ForgeBase pForgeBase = DataManager.Instance().GetEquipForgeUpgradeInfo(pItemData);
						if (pForgeBase != null)
						{
							UpgradeEquipment++;
						}
				}
			}
		}

		return (UpgradeEquipment > 0);
	}

	/// <summary>
	/// Stores the upgraded item for ShowResultPopup; it must be set before the 2.8 second effect
	/// ends, or the popup shows no item details.
	/// </summary>
	public void SetResultEquipUID(JCItemEquip Data)
	{
		m_iResultUIDItem = Data;
	
	}


	/// <summary>
	/// Tapping the touch area over the model reacts only while the model exists. When the model is
	/// idling, it plays Skill1 on an even random number from 0 to 99 and Skill2 on an odd one,
	/// about half each. The click speech plays in every case.
	/// </summary>
	public override void OnPress(GameObject gs)
	{
		if (gs.name == "TouchUI")
		{
			if (m_pUnit != null && m_pUnit.GetDraw() != null)
			{
				if (m_pUnit.GetDraw().GetAnimType() == eAniType.eAni_AttackIdle)
				{
					if (UnityEngine.Random.Range(0, 100) % 2 == 0)
					{
						m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Skill1, true, false);
					}
					else
					{
						m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Skill2, true, false);
					}
				}

				m_pSpeechBoxUI.SetSpeech(SpeechBoxUI.ESPEECH.E_CLICK);
			}
		}

	}

	/// <summary>
	/// Buttons are matched by object name. The result-popup OK and stone-icon checks sit outside
	/// the main else-if chain, so they run after it for any click.
	/// </summary>
	public override void OnClick(GameObject gs)
	{
		if (gs == null)
			return;

		if (m_bServerWait)
			return;

		if (gs.name == "CloseButton")
		{
			if (UIManager.Instance().GetUI("ForgeMaterialSelectUI") != null)
			{
				UIManager.Instance().RemoveUI("ForgeMaterialSelectUI");
			}
			CloseUI();
		}
		else if (gs.name == "EquipItem")
		{
			// If nothing can be forged, a message is shown instead of an empty picker.
			if (!IsExistEquipment())
			{
				UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("EquipmentUpgrade_Popup3"), ePopupType.ePopup_Basic, ePopupButtonType.eOK);
			}
			else
			{
				UIManager.Instance().AddUI("ForgeEquipSelectUI", new UICallback(OnForgeEquipSelectUI));
			}
		}
		else if (gs.name == "StoneItemIcon")
		{
		}
		else if (gs.name == "Material ItemButton")
		{
            // The material cube needs clicks allowed, an equipment UID above 0 and enough game
            // points for m_iUpgradePrice. An already open picker is refreshed through the same
            // callback instead of a second one being added.
            if (!m_bCubeClickPossable)
                return;
			if (m_iEquipUID > 0)
			{
                if (m_iUpgradePrice > GameMoney.Instance().GamePoint)
                {
                    UIManager.Instance().OpenPopup(null, null, string.Empty, ePopupType.ePopup_EnoughMoney, ePopupButtonType.eOKCancel, 2004);
                }
                else
                {
                    UIBase pUI = UIManager.Instance().GetUI("ForgeMaterialSelectUI");

                    if (pUI != null)
                    {
                        OnForgeMaterialSelectUI(pUI, 0);
                    }
                    else
                    {

                        UIManager.Instance().AddUI("ForgeMaterialSelectUI", new UICallback(OnForgeMaterialSelectUI));
                    }
                }
			}
		}
		else if (gs.name == "CreatButton")
		{
			// Create needs an equipment UID and both selections complete. If IsBuyCheck refuses
			// the price, nothing happens; otherwise a confirmation popup is shown, and on OK the
			// request goes out with FixedOption false, the material row index and m_CharacterTID.
			if (m_iEquipUID >= 0 && m_bSelectEquipComplete && m_bSelectMaterialComplete)
			{

                if (UIManager.Instance().IsBuyCheck(2004, m_iUpgradePrice, true) == false)
                {
                    return;
                }

                if (IsItem())
                {
                    UIManager.Instance().OpenPopup(new PopupCallBack((bool bOk) =>
                    {

                        if (bOk == true)
                        {

                            ItemEquipData pItemData = DataManager.Instance().GetItemEquipData(GetTID());
                            if (pItemData != null)
                            {
                                EItemRankType eRank = (EItemRankType)pItemData.iRare;
                                // Set before sending, so every click until the reply is ignored.
                                m_bServerWait = true;
                                m_bCreateMode = true;
                                JCNetworkManager.Instance.SendForgeUpgradeReq(new JCCallbackFunc(OnEquipmentProduce), m_iEquipUID, m_pSendItemsID, m_pSendNumber, false, m_MaterialSelectIndex, m_CharacterTID);
                            }
                        }

                    }), null, DataManager.Instance().GetGameText("Forge_Item_Option_Change_Info_Popup_Text"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0, DataManager.Instance().GetGameText("Forge_Item_Option_Change_Info_Popup_Title"));
                }
			}
		}
		// Only while the result popup is up: closes it, then plays the buy speech and the Skill4
		// animation.
		if (m_bResultPopupMode)
		{
			if (string.Equals(gs.name, "OKButton", StringComparison.OrdinalIgnoreCase))
			{
				HideResultPopup();
				m_pSpeechBoxUI.SetSpeech(SpeechBoxUI.ESPEECH.E_BUY);
				m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Skill4, true, false);
			}
		}

		// The material-choice popup opens only while the material-select label is visible.
		// SetActive turns that label on when the forge row has a second material.
		if (gs.name == "StoneItemIcon")
		{
			if (m_pMaterialSelect.gameObject.active)
				UIManager.Instance().AddUI("ForgePopupUI", new UICallback(OnMaterialSelectPopup));
		}
	}

	/// <summary>
	/// While an upgrade is in progress or its result is shown, closing only dismisses the popup and
	/// the forge stays open. Otherwise it removes this UI and reactivates the inventory,
	/// reselecting the item's slot or slot 0 if it is gone, along with character info. If neither
	/// is open, the lobby is shown instead.
	/// </summary>
	public override bool CloseUI()
	{
		if (m_bCreateMode)
		{
			if (m_bResultPopupMode)
			{
				HideResultPopup();
			}
			return true;
		}

		UIManager.Instance().RemoveUI("ForgeUI");

		InvenUI pInven = (InvenUI)UIManager.Instance().GetUI("InvenUI");
		if (pInven != null)
		{
			pInven.SetActive(true);
			pInven.RefreshEquip(false);
			int slotIndex = pInven.GetFindSlot(pInven.GetSelectItemUID());
			if (slotIndex < 0)
				slotIndex = 0;
			pInven.SelectEquipSlot(slotIndex);
		}
		CharacterInfoUI pCharInfo = (CharacterInfoUI)UIManager.Instance().GetUI("CharacterInfoUI");
		if (pCharInfo != null)
		{
			pCharInfo.SetActive(true);
			pCharInfo.RefreshNowChInfo(true);
		}

		if (pInven == null && pCharInfo == null)
		{
            LobbyUI pLobbyUI = UIManager.Instance().GetUI("LobbyUI") as LobbyUI;
            if (pLobbyUI != null)
            {
                pLobbyUI.SetActive(true);
            }
		}

		return true;
	}

	public override bool Update()
	{
		if (m_iEquipUID > 0)
		{
			if (!m_bResultEffectMode)
			{
				// The cube pulse takes time in hundredths modulo 0.58 and folds it into a V. For
				// example, Time.time 10.0 gives 1000 % 58 = 14, so 0.14; that is not above 0.29,
				// so it becomes |0.14 - 0.29| = 0.15, for a bias of 0.15 and a scale of 1.075.
				// Values fall from 0.29 to 0 and rise back to 0.28.
				float fValue = (int)(Time.time * 100.0f % 58.0f) / 100.0f;
				if (fValue > 0.29f)
				{
					fValue -= 0.29f;
				}
				else
				{
					fValue = Math.Abs(fValue - 0.29f);
				}
				m_pMeshCube.material.SetFloat("_Bias", fValue);
				m_pButtonCube.transform.localScale = new Vector3(1.0f + fValue / 2.0f, 1.0f + fValue / 2.0f, 1.0f + fValue / 2.0f);
			}
		}

		if (m_bResultEffectMode)
		{
			// After 2.8 seconds of result effect, the tutorial builds its fixed popup, and the
			// normal path resets the slots and shows the real result. Both paths go through
			// HideResultEffect, which clears the mode, so this runs once per effect.
			if (UnityEngine.Time.time - m_fResultTimer >= 2.8f)
			{
                if(TutorialManager.IsVisible())
                {
                    ShowResultTutorial();
                }
                else
                {
				    HideResultEffect();
				    ShowResultPopup();
                }
			}
		}

		if (m_pUnit != null)
		{
			// SetActiveCount is polled each frame while the model is hidden; the first frame it
			// reports active plays the appearance animation and the greeting speech.
			if (!m_pUnit.GetActive())
			{      
				m_pUnit.SetActiveCount();
				if (m_pUnit.GetActive())
				{
					m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Appearance, false, false);
					m_pUnit.SetActive(true);
					m_pSpeechBoxUI.SetSpeech(SpeechBoxUI.ESPEECH.E_INN);
				}
			}

			if (m_pUnit.GetDraw().GetOwnwerModel() != null)
			{
				// Falls back to the looping idle animation with a 0.5 blend whenever nothing
				// plays, so one-shot reactions return to idle.
				if (!m_pUnit.GetDraw().IsPlayAnimation())
				{
					m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_AttackIdle, true, false, 0.5f);
				}
			}

			m_pUnit.Update();
		}

		m_pSpeechBoxUI.Updata();

		return true;
	}

	/// <summary>
	/// When shown with an item selected, redraws the slots from the current fields: material icon
	/// and count, a tinted cube, the equipment icon and fire, and the gauge at 0% or 100%. Hiding,
	/// or having no item, does nothing beyond the base call.
	/// </summary>
	public override void SetActive(bool bActive)
	{
		base.SetActive(bActive);

		if (bActive)
		{
			JCItemMaterial pItem = JCNetworkManager.Instance.GetItemMaterialInfo(m_iMaterialTID);
			int itemCount = 0;
			// Missing material info counts as zero owned.
			if (pItem != null)
				itemCount = (int)pItem.m_Count;

			if (IsItem() == true)
			{
				SetStoneIcon(m_iMaterialTID, m_iMaterialCount);
				m_pMeshCube.material.SetColor("_TintColor", new Color32(128, 32, 32, 255));
				SetActive(m_pObjectGaugeBox, true);
				SetActive(m_pObjectGaugeBar, false);
				m_pLabelGaugePercent.text = "0%";

				SetActive(m_pObjectSelectEquip, true);
				SetIconUI(GetTID(), m_pButtonEquip.gameObject, GetLv(), GetGrade(), GetRare(), 0, 1);
				SetActive(m_pEffectSelectFire, true);

				if (m_bSelectMaterialComplete)
				{
					SetActive(m_pObjectGaugeBar, true);
					m_pLabelGaugePercent.text = "100%";
					// Create is enabled only when the owned count reaches the required count. For
					// example, owning 2 of 3 leaves it disabled and the ready effect off.
					if (itemCount >= m_iMaterialCount)
					{
						SetEnabled(m_pButtonCreate, true);
						SetActive(m_pEffectStep2, true);
						m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Skill3, true);

						m_pSpeechBoxUI.SetSpeech(SpeechBoxUI.ESPEECH.E_READY);

					}
					else
					{
						SetEnabled(m_pButtonCreate, false);
						SetActive(m_pEffectStep2, false);
					}

					SetActive(m_pEffectStep1_2, false);
				}
				else
				{
					SetEnabled(m_pButtonCreate, false);
					SetActive(m_pEffectStep2, false);
				}

				

				// The material-select label appears only when the forge row has a second required
				// material.
				ForgeBase pForgeBase = DataManager.Instance().GetForgeUpgrade(GetTID());

				if (pForgeBase != null)
				{
					if(pForgeBase.iRequiredMaterial2 > 0)
					{
						SetActive(m_pMaterialSelect, true);
					}
					else
					{
						SetActive(m_pMaterialSelect, false);
					}
				}
				else
				{
					SetActive(m_pMaterialSelect, false);
				}
			}
		}
	}

	/// <summary>
	/// Shows the count as owned/required. For example, 3 owned of 5 gives "3/5" with the disabled
	/// overlay and caution on, while owning 5 or more turns both off. Unknown material info shows
	/// "0/5" with both on. An ID of 0 or less then shows the empty-stone sprite and hides the
	/// caution, overriding the branches above.
	/// </summary>
	public void SetStoneIcon(int iMatID, int iMatCount)
	{
		SetIconUI(iMatID, m_pObjectSelectStone, 0, 0, 0, 0, 1);

		JCItemMaterial pItem = JCNetworkManager.Instance.GetItemMaterialInfo(iMatID);
		if (pItem != null)
		{
			m_pLabelStoneCount.text = pItem.m_Count + "/" + iMatCount;
			SetActive(m_pSpriteEquipEmpty, false);
			SetActive(m_pObjectStoneDisable, pItem.m_Count < iMatCount);
			SetActive(m_pObjectCaution, pItem.m_Count < iMatCount);
			SetActive(m_pLabelStoneCount, true);

		}
		else
		{
			SetActive(m_pLabelStoneCount, true);
			m_pLabelStoneCount.text = string.Format("0/{0}", iMatCount);
			SetActive(m_pObjectStoneDisable, true);
			SetActive(m_pObjectCaution, true);

		}

		if (iMatID <= 0)
		{
			SetActive(m_pSpriteStoneEmpty, true);
			SetActive(m_pObjectCaution, false);
		}
	}

	/// <summary>
	/// Refreshes m_pItem, then copies the first material set, price and gauge from the forge row
	/// for the item's TID. Without a row, the previous requirement fields are kept and still drawn.
	/// With no item it returns before changing anything.
	/// </summary>
	public void SetForgeInfo()
	{
		SetItem(m_iEquipUID);
		if (!IsItem())
		{
			return;
		}

		m_bCubeClickPossable = true;
		ItemEquipData pData = DataManager.Instance().GetItemEquipData(GetTID());
		ForgeBase pForgeBase = null;

		pForgeBase = DataManager.Instance().GetForgeUpgrade(GetTID());

		if (pForgeBase != null)
		{
			m_iMaterialTID = pForgeBase.iRequiredMaterial1;
			m_iMaterialCount = pForgeBase.iRequiredMaterialCount1;
			m_iUpgradePrice = pForgeBase.iPayGoldAmount1;
			m_iRequiredGuage = pForgeBase.iRequiredGuage1;
			m_pLabelStep0.text = DataManager.Instance().GetGameText(pForgeBase.InfoDesc);
			if (m_iMaterialTID > 0)
			{
				// The tooltip is set only for a real material; otherwise the UITip is disabled.
				SetIconTip(m_iMaterialTID, m_pButtonStone.gameObject, 0, 0.5f);
			}
			UITip pTip = m_pButtonStone.GetComponent<UITip>();
			if (pTip != null)
			{
				pTip.enabled = m_iMaterialTID > 0;
			}

			// A required gauge of 0 or less means no sacrifices are needed. Material selection
			// counts as done, the cube stops accepting clicks, and SetActive(true) runs again so
			// the create button can light up.
			if (pForgeBase.iRequiredGuage1 <= 0)
			{
				m_pLabelStep1.text = DataManager.Instance().GetGameText("FORGE_Info1_Text1");
				m_bCubeClickPossable = false;
				m_bSelectMaterialComplete = true;
				SetActive(true);
			}
		}
		SetStoneIcon(m_iMaterialTID, m_iMaterialCount);
		m_pLabelPrice.text = m_iUpgradePrice.ToString();
	}

	/// <summary>
	/// For an item passed in directly. It stores the item first and passes EquipedItem true so that
	/// SetItem won't replace it. It sets m_CharacterTID afterwards because the other overload
	/// resets it to 0.
	/// </summary>
	public void SelectEquipComplete(int iEquipUID, JCItemEquip Data, int CharacterTID)
	{
		m_pItem = Data;
		SelectEquipComplete(iEquipUID,true);
		m_CharacterTID = CharacterTID;
	}

	/// <summary>
	/// Records the chosen equipment. Picking a different UID discards the sacrifice selection,
	/// while reselecting the same one keeps it. Then SetItem runs, SetActive(true) draws the slots,
	/// SetForgeInfo loads the requirement and redraws the stone icon, and the material row index
	/// goes back to 0.
	/// </summary>
	public void SelectEquipComplete(int iEquipUID, bool EquipedItem = false)
	{
		m_bEquipedItem = EquipedItem;

		m_CharacterTID = 0;

		if (m_iEquipUID != iEquipUID)
		{
			m_bSelectMaterialComplete = false;
			for (int i = 0; i < MAX_SACRIFICEITEM; i++)
			{
				m_pSendItemsID[i] = 0;
				m_pSendNumber[i] = 0;
			}
		}
		m_iEquipUID = iEquipUID;
		m_bSelectEquipComplete = true;
		m_pLabelStep1.text = DataManager.Instance().GetGameText("EquipmentUpgrade_Info_Text2");
		SetActive(m_pSpriteEquipEmpty, false);
		SetActive(m_pSpriteStoneEmpty, false);
		SetActive(m_pEffectStep1_1, false);

		if (!m_bSelectMaterialComplete)
		{
			SetActive(m_pEffectStep1_2, true);
		}
	
		SetItem(m_iEquipUID);
		SetActive(true);
		SetForgeInfo();

		m_MaterialSelectIndex = 0;
	}

	/// <summary>
	/// Copies the chosen materials into the send arrays. MaterialTID may hold at most
	/// MAX_SACRIFICEITEM (10) entries and MaterialNumber must be at least as long, or the loop
	/// throws. Slots past the input length keep their earlier values, and nothing is redrawn here.
	/// </summary>
	public void SelectMaterialComplete(int[] MaterialTID, int[] MaterialNumber)
	{
		for (int i = 0; i < MaterialTID.Length; i++)
		{
			m_pSendItemsID[i] = MaterialTID[i];
			m_pSendNumber[i] = MaterialNumber[i];
		}
		m_bSelectMaterialComplete = true;
		m_pLabelStep1.text = DataManager.Instance().GetGameText("FORGE_Info1_Text1");
	}


	/// <summary>
	/// Plays copies of the create-fire and result effects under the same parents, so the template
	/// objects stay inactive for later runs; HideResultPopup hides the copies. It also resets the
	/// cube and starts the 2.8 second timer that Update watches.
	/// </summary>
	public void ShowResultEffect()
	{
		SoundManager.Instance().PlayEffect("FORGE_MAKE", false);
		m_pCopyCreateFire = CopyObject(m_pEffectCreateFire, m_pEffectCreateFire.transform.parent.gameObject);
		m_pCopyResult = CopyObject(m_pEffectResult, m_pEffectResult.transform.parent.gameObject);

		SetActive(m_pCopyCreateFire, true);
		SetActive(m_pCopyResult, true);

		m_pMeshCube.material.SetFloat("_Bias", 0.0f);
		m_pMeshCube.material.SetColor("_TintColor", Color.white);
		m_pButtonCube.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		m_fResultTimer = UnityEngine.Time.time;
		m_bResultEffectMode = true;
	}

	/// <summary>
	/// Ends effect mode and empties the slots through ForgeInit; the selected fire effect is turned
	/// off first.
	/// </summary>
	public void HideResultEffect()
	{
        SetActive(m_pEffectSelectFire, false);

		m_bResultEffectMode = false;
		ForgeInit();
	}

	/// <summary>
	/// Ends the wait started by the request, re-enables the UI input disabled in
	/// OnEquipmentProduce, and shows the result panel. Without m_iResultUIDItem it stops after
	/// showing the panel, and the labels keep their earlier text.
	/// </summary>
	public void ShowResultPopup()
	{
		bool bAcc = false;
		ReleasePlstLabel();
	
		m_bServerWait = false;
		m_bResultPopupMode = true;
		UIManager.Instance().SetUIInteractiveEnable(true);
		SoundManager.Instance().PlayEffect("FORGE_COMPLETE", false);
		SetActive(m_pObjectResultBG, true);
		SetActive(m_pObjectResultPanel, true);
		SetActive(m_pButtonOk, true);
		SetActive(m_pObjectSelectEquip, false);
		SetActive(m_pObjectMessage, false);

		SetActive(m_pEffectStep1_1, false);
		SetActive(m_pEffectStep1_2, false);
		SetActive(m_pEffectStep2, false);
		SetActive(m_pObjectStoneDisable, true);

		//고도화 결과 나온
		JCItemEquip pEquipData = m_iResultUIDItem;
		if (pEquipData == null)
			return;
		int iLevel = pEquipData.m_Level;
		DB_EQUIPMENT_OPTION_DATA[] DefaultOption = pEquipData.m_DefaultOption;
		DB_EQUIPMENT_OPTION_DATA[] ExpandOption = pEquipData.m_ExpandOption;
		ItemEquipData	m_pItem = DataManager.Instance().GetItemEquipData(pEquipData.m_TID );
		if (m_pItem != null)
		{
			SetIconUI(m_pItem.iID, m_pObjectResultIcon, pEquipData.m_Level, pEquipData.m_Grade, pEquipData.m_Rare, 0, 1);
			if(m_pItem.EquipmentDivision == 1)
			{
				m_pCompleteLabel.text = DataManager.Instance().GetGameText("FORGE_BlessSUCCESS");
			}
			else
			{
				m_pCompleteLabel.text = DataManager.Instance().GetGameText("FORGE_SUCCESS");
			}
			
			// Widget references are looked up once and reused for later results.
			if (!m_bResultPopupCreate)
			{
				m_pResultStatLabel = new UILabel[3];
				m_pResultEnchantLabel = new UILabel[3];
				m_pResultSpriteEnchant = new UISprite[3];

				UILabel[] labels = m_pObjectResultPanel.GetComponentsInChildren<UILabel>(true);
				for (int i = 0; i < labels.Length; i++)
				{
					if (labels[i].name == "ItemNameLabel")
					{
						m_pResultNameLabel = labels[i];
					}
					else if (labels[i].name == "StatLabel1")
					{
						m_pResultStatLabel[0] = labels[i];
					}
					else if (labels[i].name == "StatLabel2")
					{
						m_pResultStatLabel[1] = labels[i];
					}
					else if (labels[i].name == "StatLabel3")
					{
						m_pResultStatLabel[2] = labels[i];
					}
					else if (labels[i].name == "EnchantStatLabel1")
					{
						m_pResultEnchantLabel[0] = labels[i];
					}
					else if (labels[i].name == "EnchantStatLabel2")
					{
						m_pResultEnchantLabel[1] = labels[i];
					}
					else if (labels[i].name == "EnchantStatLabel3")
					{
						m_pResultEnchantLabel[2] = labels[i];
					}
				}

				UISprite[] sprites = m_pObjectResultPanel.GetComponentsInChildren<UISprite>(true);
				for (int i = 0; i < sprites.Length; i++)
				{
					if (sprites[i].name == "EnchantSlot1")
					{
						m_pResultSpriteEnchant[0] = sprites[i];
					}
					else if (sprites[i].name == "EnchantSlot2")
					{
						m_pResultSpriteEnchant[1] = sprites[i];
					}
					else if (sprites[i].name == "EnchantSlot3")
					{
						m_pResultSpriteEnchant[2] = sprites[i];
					}
				}
				m_bResultPopupCreate = true;
			}
			if (m_pResultNameLabel != null)
			{
				m_pResultNameLabel.text = m_pItem.GetItemColorName();
			}

			if (m_pResultSpriteRare != null)
			{
				m_pResultSpriteRare.spriteName = "EquipIcon" + DataManager.Instance().GetGradeIconIndex(m_pItem.iRare);
			}

			// Reads three default and three expand options. Each default option with a type above
			// 0 shows its base, plus expand times level when both are nonzero; for example, base
			// 100, expand 5 and level 3 give ": 100 [1FFFFC]+15". The bracketed hex codes are
			// label colour tags.
			for (int i = 0; i < 3; i++)
			{
				if (DefaultOption[i].m_Type > 0)
				{
					if (DefaultOption[i].m_Expand == 0 || iLevel == 0)
					{
						m_pResultStatLabel[i].text = "[FFFFFF]" + DataManager.Instance().GetStatString(DefaultOption[i].m_Type) + " : " + DefaultOption[i].m_Base;
					}
					else
					{
						m_pResultStatLabel[i].text = "[FFFFFF]" + DataManager.Instance().GetStatString(DefaultOption[i].m_Type) + " : " + DefaultOption[i].m_Base + " [1FFFFC]" + "+" + (DefaultOption[i].m_Expand * iLevel);
					}
					SetActive(m_pResultStatLabel[i], true);
					bAcc = true;
				}
				else
				{
					SetActive(m_pResultStatLabel[i], false);
				}

				// Accessories hide the enchant slots. Other items show the slots below
				// iExpandOptionCount: empty ones read "EnchantSlot" plus the slot number at alpha
				// 125, and filled ones show their stat and base at full alpha.
				if (m_pItem.iItemType == (int)ItemEquipData.EITEMTYPE.ACC)
				{
					SetActive(m_pResultEnchantLabel[i], false);
					SetActive(m_pResultSpriteEnchant[i], false);
				}
				else
				{
					if (i < m_pItem.iExpandOptionCount)
					{
						SetActive(m_pResultEnchantLabel[i], true);
						SetActive(m_pResultSpriteEnchant[i], true);

						if (ExpandOption[i].m_Type == 0)
						{
							m_pResultEnchantLabel[i].text = DataManager.Instance().GetGameText("EnchantSlot") + (i + 1);
							SetColor(m_pResultEnchantLabel[i], new Color32(31, 255, 252, 125));

						}
						else
						{
							m_pResultEnchantLabel[i].text = DataManager.Instance().GetStatString(ExpandOption[i].m_Type) + " : " + ExpandOption[i].m_Base;
							SetColor(m_pResultEnchantLabel[i], new Color32(31, 255, 252, 255));
						}
					}
					else
					{
						SetActive(m_pResultEnchantLabel[i], false);
						SetActive(m_pResultSpriteEnchant[i], false);
					}
				}
			}
			// Both skill labels are hidden first, so only the accessory branch below can show one.
			for (int i = 0; i < m_pLabelAccSkill.Length; i++)
			{
				if (m_pLabelAccSkill[i] != null)
					m_pLabelAccSkill[i].gameObject.SetActive(false);
			}

			// The accessory skill text goes in the second label when any stat line was shown,
			// otherwise the first. The skill is described at level iLevel + 1, followed by its
			// description when one exists.
			if (m_pItem.iItemType == (int)ItemEquipData.EITEMTYPE.ACC)
			{
                UILabel pLabel = m_pLabelAccSkill[0];
                if (bAcc)
                    pLabel = m_pLabelAccSkill[1];

                SkillData pSkillData = DataManager.Instance().GetSkillData(m_pItem.iAddtiveSkill);
                if (pSkillData != null && pLabel != null)
                {
                    pLabel.gameObject.SetActive(true);
                    List<string> lstText = new List<string>();
                    TooTip_SkillInfo.AddSkillAbilityText(lstText, pSkillData, iLevel + 1, false, true);
                    if (!string.IsNullOrEmpty(pSkillData.pSkillDesc))
                    {
                        lstText.Add(pSkillData.pSkillDesc);
                    }

					SettingLabelLines(pLabel, m_plstLabelExpand0, lstText);
                }
                else
                {
					SetActive(pLabel, false);
                }
			}
		}
	}

	/// <summary>
	/// Returns to the first-step texts and clears the equipment UID, the result item and create
	/// mode, so CloseUI closes normally again. The effect copies are hidden, not destroyed.
	/// </summary>
	public void HideResultPopup()
	{
		m_bResultPopupMode = false;
		SetActive(m_pObjectGaugeBox, false);

		SetActive(m_pCopyCreateFire, false);
		SetActive(m_pCopyResult, false);
		SetActive(m_pObjectResultBG, false);
		SetActive(m_pObjectResultPanel, false);
		SetActive(m_pButtonOk, false);
		SetActive(m_pObjectMessage, true);
		SetActive(m_pEffectStep1_1, true);
		SetActive(m_pObjectStoneDisable, false);

		m_pMeshCube.material.SetFloat("_Bias", 0.0f);
		m_pMeshCube.material.SetColor("_TintColor", Color.white);
		m_pButtonCube.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		m_pLabelStep0.text = DataManager.Instance().GetGameText("EquipmentUpgrade_Info_Text6");
		m_pLabelStep1.text = DataManager.Instance().GetGameText("EquipmentUpgrade_Info_Text1");
		m_iEquipUID = -1;
		m_iResultUIDItem = null;

		m_bCreateMode = false;
		m_bEquipedItem = false;

		UIManager.Instance().SetUIInteractiveEnable(true);
	}

	/// <summary>
	/// Once the picker is built, preselects the current equipment when its list contains it. A UID
	/// of -1, or one that is not found, leaves the picker's own selection.
	/// </summary>
	private void OnForgeEquipSelectUI(UIBase pUI, int iSel)
	{
		ForgeEquipSelectUI pForgeEquipSelectUI = (ForgeEquipSelectUI)pUI;
		if (pForgeEquipSelectUI == null)
			return;

		int slotIndex = pForgeEquipSelectUI.GetFindSlot(m_iEquipUID);
		if (slotIndex >= 0)
		{
			((ForgeEquipSelectUI)pUI).SelectEquipSlot(slotIndex);
		}
	}

	/// <summary>
	/// Passes the item, the current send arrays and the required gauge to the picker, then shows
	/// it.
	/// </summary>
	private void OnForgeMaterialSelectUI(UIBase pUI, int iSel)
	{
		ForgeMaterialSelectUI pForgeMaterial = pUI as ForgeMaterialSelectUI;
		if (pForgeMaterial != null)
		{
			pForgeMaterial.SetMainItem(m_pItem, m_pSendItemsID, m_pSendNumber, m_iRequiredGuage);
			pForgeMaterial.SetActive(true);
		}
	}


	/// <summary>
	/// A nonzero error clears the wait and resets both result states, leaving the forge empty. On
	/// success it clears the selection, starts the effect, closes the picker and disables UI input
	/// until ShowResultPopup re-enables it 2.8 seconds later.
	/// </summary>
	public void OnEquipmentProduce(short sError)
	{
		if (sError != 0)
		{
			m_bServerWait = false;
			HideResultPopup();
			HideResultEffect();
			return;
		}

		m_iEquipUID = -1;
		for (int i = 0; i < m_pSendItemsID.Length; i++)
		{
			m_pSendItemsID[i] = 0;
			m_pSendNumber[i] = 0;
		}

		ShowResultEffect();

		m_bSelectEquipComplete = false;
		m_bSelectMaterialComplete = false;

		if (UIManager.Instance().GetUI("ForgeMaterialSelectUI") != null)
		{
			UIManager.Instance().RemoveUI("ForgeMaterialSelectUI");
		}

		UIManager.Instance().SetUIInteractiveEnable(false);
	}

	/// <summary>
	/// Destroys every collected label object and empties the list. An empty list is left untouched.
	/// </summary>
	public void ReleasePlstLabel()
	{
		if (m_plstLabelExpand0 != null && m_plstLabelExpand0.Count > 0)
		{
			for (int i = 0; i < m_plstLabelExpand0.Count; i++)
			{
				UnityEngine.Object.Destroy(m_plstLabelExpand0[i].gameObject);
				m_plstLabelExpand0[i] = null;
			}
			m_plstLabelExpand0.Clear();
		}
	}

	/// <summary>
	/// Sends the upgrade request without a confirmation popup. It uses the caller's FixedOption,
	/// the current material row index and character TID 0, and m_bServerWait is set first.
	/// </summary>
	public void Creat(bool FixedOption)
	{
		m_bServerWait = true;

		m_bCreateMode = true;

		ItemEquipData pItemData = DataManager.Instance().GetItemEquipData(GetTID());
		if (pItemData != null)
		{
			EItemRankType eRank = (EItemRankType)pItemData.iRare;

			JCNetworkManager.Instance.SendForgeUpgradeReq(new JCCallbackFunc(OnEquipmentProduce), m_iEquipUID, m_pSendItemsID, m_pSendNumber, FixedOption, m_MaterialSelectIndex, 0);
		}


		SetActive(m_pEffectStep1_1, false);
		SetActive(m_pEffectStep2, false);
	}

	/// <summary>
	/// Callback that tells the popup which item TID it is about, when an item is selected.
	/// </summary>
	private void OnForgePopup(UIBase pUI, int iSel)
	{
		ForgePopupUI pForgePopupUI = pUI as ForgePopupUI;
		if (pForgePopupUI != null)
		{
			if (IsItem())
			{
				pForgePopupUI.SetItemId(GetTID());
			}
		}
	}

	/// <summary>
	/// Callback that opens the popup's material choice for the selected item's TID.
	/// </summary>
	private void OnMaterialSelectPopup(UIBase pUI, int iSel)
	{
		ForgePopupUI pForgePopupUI = pUI as ForgePopupUI;
		if (pForgePopupUI != null)
		{
			if (IsItem())
			{
				pForgePopupUI.OpenMaterialSelectPopup(GetTID());
			}
		}
	}

	/// <summary>
	/// Switches the requirement to the alternative material row chosen in the popup. Sacrifices
	/// chosen for the old row are cleared, the arrow effect prompts a new selection, and the index
	/// is kept for the request.
	/// </summary>
	public void SetMaterialSelectIndex(int PayGoldAmount, int iRequiredGuage1, int RequiredMaterial, int RequiredMaterialCount, int SelectIndex)
	{
		m_iMaterialTID = RequiredMaterial;
		m_iMaterialCount = RequiredMaterialCount;
		m_iUpgradePrice = PayGoldAmount;
		m_iRequiredGuage = iRequiredGuage1;
		m_pLabelPrice.text = m_iUpgradePrice.ToString();

		m_bSelectMaterialComplete = false;
		for (int i = 0; i < MAX_SACRIFICEITEM; i++)
		{
			m_pSendItemsID[i] = 0;
			m_pSendNumber[i] = 0;
		}

		if (!m_bSelectMaterialComplete)
		{
			SetActive(m_pEffectStep1_2, true);
		}

		m_MaterialSelectIndex = SelectIndex;
	}




	/// <summary>
	/// The getters below return 0 when no item is selected.
	/// </summary>
	public int GetTID()
	{
		if (m_pItem != null)
		{
			return (int)m_pItem.m_TID;
		}

		return 0;
	}

	public int GetLv()
	{
		if (m_pItem != null)
		{
			return (int)m_pItem.m_Level;
		}

		return 0;
	}

	public int GetGrade()
	{
		if (m_pItem != null)
		{
			return (int)m_pItem.m_Grade;
		}

		return 0;
	}

	public int GetRare()
	{
		if (m_pItem != null)
		{
			return (int)m_pItem.m_Rare;
		}

		return 0;
	}


	public bool IsItem()
	{
		if (m_pItem != null)
			return true;

		return false;
	}


    /// <summary>
    /// Replaces m_pItem with the inventory lookup for uid, unless the item was supplied as
    /// equipped.
    /// </summary>
    public void SetItem(int uid)
	{
		if (!m_bEquipedItem)
			m_pItem = JCNetworkManager.Instance.GetEquipItemInfo(uid);
	}

	public void SelectEquipCompleteTutorial(int iEquipUID, bool EquipedItem = false)
	{
		SelectEquipComplete(iEquipUID, EquipedItem);
	}

	/// <summary>
	/// Puts the screen straight into the ready-to-create state with tutorial items, a fixed "1/1"
	/// count and a full gauge, without using inventory or network data.
	/// </summary>
	public void SetShowItemTutorial()
	{
		SetIconUI(TutorialManager.TID_BREAK_MATERIAL2, m_pObjectSelectStone, 0, 0, 0, 0, 1);
		m_pLabelStoneCount.text = "1/1";
		SetActive(m_pSpriteEquipEmpty, false);
		SetActive(m_pObjectStoneDisable, false);
		SetActive(m_pObjectCaution, false);
		SetActive(m_pLabelStoneCount, true);

		m_pMeshCube.material.SetColor("_TintColor", new Color32(128, 32, 32, 255));
		SetActive(m_pObjectGaugeBox, true);
		SetActive(m_pObjectGaugeBar, false);
		m_pLabelGaugePercent.text = "0%";

		SetActive(m_pObjectSelectEquip, true);
		SetIconUI(TutorialManager.TID_FORGE_EQUIP1, m_pButtonEquip.gameObject, 9, 1, 1, 0, 1);
		SetActive(m_pEffectSelectFire, true);

		SetActive(m_pObjectGaugeBar, true);
		m_pLabelGaugePercent.text = "100%";
		SetEnabled(m_pButtonCreate, true);
		SetActive(m_pEffectStep2, true);
		m_pUnit.GetDraw().PlayAnimAction(eAniType.eAni_Skill3, true, false);
		m_pSpeechBoxUI.SetSpeech(SpeechBoxUI.ESPEECH.E_READY);

		SetActive(m_pEffectStep1_2, false);
		SetActive(m_pMaterialSelect, false);
	}

	/// <summary>
	/// Like ShowResultEffect, but it also clears the selection flags, closes the picker and
	/// disables input itself, since no server reply follows. While the tutorial is visible, Update
	/// then calls ShowResultTutorial.
	/// </summary>
	public void ShowUpgradeTutorial()
	{
		SoundManager.Instance().PlayEffect("FORGE_MAKE", false);
		m_pCopyCreateFire = CopyObject(m_pEffectCreateFire, m_pEffectCreateFire.transform.parent.gameObject);
		m_pCopyResult = CopyObject(m_pEffectResult, m_pEffectResult.transform.parent.gameObject);

		SetActive(m_pCopyCreateFire, true);
		SetActive(m_pCopyResult, true);

		m_pMeshCube.material.SetFloat("_Bias", 0.0f);
		m_pMeshCube.material.SetColor("_TintColor", Color.white);
		m_pButtonCube.transform.localScale = Vector3.one;

		m_bSelectEquipComplete = false;
		m_bSelectMaterialComplete = false;

		if (UIManager.Instance().GetUI("ForgeMaterialSelectUI") != null)
		{
			UIManager.Instance().RemoveUI("ForgeMaterialSelectUI");
		}

		UIManager.Instance().SetUIInteractiveEnable(false);

		m_fResultTimer = UnityEngine.Time.time;
		m_bResultEffectMode = true;
	}

	/// <summary>
	/// Builds the result popup for the tutorial from a fixed item and fixed stat lines. When the
	/// widgets are first looked up here, the enchant labels are hidden directly.
	/// </summary>
	public void ShowResultTutorial()
	{
		HideResultEffect();

		ReleasePlstLabel();

		m_bServerWait = false;
		m_bResultPopupMode = true;
		UIManager.Instance().SetUIInteractiveEnable(true);
		SoundManager.Instance().PlayEffect("FORGE_COMPLETE", false);
		SetActive(m_pObjectResultBG, true);
		SetActive(m_pObjectResultPanel, true);
		SetActive(m_pButtonOk, true);
		SetActive(m_pObjectSelectEquip, false);
		SetActive(m_pObjectMessage, false);

		SetActive(m_pEffectStep1_1, false);
		SetActive(m_pEffectStep1_2, false);
		SetActive(m_pEffectStep2, false);
		SetActive(m_pObjectStoneDisable, true);

		ItemEquipData pItemData = DataManager.Instance().GetItemEquipData(TutorialManager.TID_FORGE_EQUIP2);
		if (pItemData == null)
			return;

		SetIconUI(TutorialManager.TID_FORGE_EQUIP2, m_pObjectResultIcon, 0, 1, 1, 0, 1);
		if (pItemData.EquipmentDivision == 1)
		{
			m_pCompleteLabel.text = DataManager.Instance().GetGameText("FORGE_BlessSUCCESS");
		}
		else
		{
			m_pCompleteLabel.text = DataManager.Instance().GetGameText("FORGE_SUCCESS");
		}

		if (!m_bResultPopupCreate)
		{
			m_pResultStatLabel = new UILabel[3];
			m_pResultEnchantLabel = new UILabel[3];
			m_pResultSpriteEnchant = new UISprite[3];

			UILabel[] labels = m_pObjectResultPanel.GetComponentsInChildren<UILabel>(true);
			for (int i = 0; i < labels.Length; i++)
			{
				string strName = labels[i].name;
				if (strName == "ItemNameLabel")
				{
					m_pResultNameLabel = labels[i];
				}
				else if (strName == "StatLabel1")
				{
					m_pResultStatLabel[0] = labels[i];
				}
				else if (strName == "StatLabel2")
				{
					m_pResultStatLabel[1] = labels[i];
				}
				else if (strName == "StatLabel3")
				{
					m_pResultStatLabel[2] = labels[i];
				}
				else if (strName == "EnchantStatLabel1" || strName == "EnchantStatLabel2" || strName == "EnchantStatLabel3")
				{
					labels[i].gameObject.SetActive(false);
				}
			}

			UISprite[] sprites = m_pObjectResultPanel.GetComponentsInChildren<UISprite>(true);
			for (int i = 0; i < sprites.Length; i++)
			{
				if (sprites[i].name == "EnchantSlot1")
				{
					m_pResultSpriteEnchant[0] = sprites[i];
				}
				else if (sprites[i].name == "EnchantSlot2")
				{
					m_pResultSpriteEnchant[1] = sprites[i];
				}
				else if (sprites[i].name == "EnchantSlot3")
				{
					m_pResultSpriteEnchant[2] = sprites[i];
				}
			}
			m_bResultPopupCreate = true;
		}

		if (m_pResultNameLabel != null)
		{
			m_pResultNameLabel.text = pItemData.GetItemColorName();
		}

		if (m_pResultSpriteRare != null)
		{
			m_pResultSpriteRare.spriteName = "EquipIcon" + DataManager.Instance().GetGradeIconIndex(pItemData.iRare);
		}

		m_pResultStatLabel[0].text = "[FFFFFF]" + DataManager.Instance().GetStatString(2) + " : " + 425;
		m_pResultStatLabel[1].text = "[FFFFFF]" + DataManager.Instance().GetStatString(7) + " : " + 159;
		m_pResultStatLabel[2].text = "[FFFFFF]" + DataManager.Instance().GetStatString(8) + " : " + 276;

		for (int i = 0; i < m_pLabelAccSkill.Length; i++)
		{
			if (m_pLabelAccSkill[i] != null)
				m_pLabelAccSkill[i].gameObject.SetActive(false);
		}
	}
}
