/*
 * Drives a strip of gacha box banners whose order comes from the network manager's box order list.
 * SetInfo resolves each ordered id to a RandomboxMain, sets the column count and refreshes.
 * SetColumnInfo and UpdateColumnUI then fill each column with its banner, selection highlight,
 * free-draw counters and "new" badge. The selection lives in m_SelectIndex, where -1 means none,
 * and SelectState passes the chosen box id to GotchaUI. UpdateColumnUI also records whether the
 * selected column currently offers a free draw.
 */
using UnityEngine;
using System.Collections.Generic;

//===================================================
internal class GotchaTopMenuDragGrid : DragGridUI
{
    /// <summary>
    /// Index into both the order list and the column list; Init sets -1, which disables Next/Prev,
    /// hides every highlight and forces the free state off.
    /// </summary>
    int m_SelectIndex = 0;
	/// <summary>
	/// Free-draw availability of the selected column as last computed by UpdateColumnUI; read
	/// through GetFreeGotchaState.
	/// </summary>
	bool		m_FreeGotchaState = false;

	/// <summary>
	/// Parallel to m_RandomBoxOrderDataList: slot i belongs to order entry i and holds null when
	/// that id has no data.
	/// </summary>
	List<RandomboxMain>			m_RandomboxMainList = new List<RandomboxMain>();

	//===================================================
	//===================================================
	public override void Create(GameObject pParent, int Row = 1)
    {
        // The Row argument is ignored, so the grid is always a single row.
        base.Create(pParent, 1);

		SetInfo();

        Reposition(true);
    }

    //===================================================
    protected override void ReleaseColumn(GameObject Object, int Index)
    {
		// Null slots are skipped because SetColumnInfo never loads a texture for them; the path
		// must match the one built there.
		if(null != m_RandomboxMainList[Index])
			UIManager.Instance().RemoveTextureAsset("gotchashop_" + DataManager.Instance().m_Language.ToLower() + "/subbanner/" + m_RandomboxMainList[Index].GetSubImageFile());
    }
	//===================================================
	//===================================================
	public void SetInfo()
	{
		for(int i = 0; i < JCNetworkManager.Instance.m_RandomBoxOrderDataList.Count; ++i)
		{
			RandomboxMain pRandomboxMain = DataManager.Instance().GetRandomboxMainItem(JCNetworkManager.Instance.m_RandomBoxOrderDataList[i]);
			if( null != pRandomboxMain)
			{
				m_RandomboxMainList.Add(pRandomboxMain);
			}
			else
			{
				// Null is kept so column indices stay aligned with the order list.
				m_RandomboxMainList.Add(null);
			}
		}

		SetCount(JCNetworkManager.Instance.m_RandomBoxOrderDataList.Count);
		Refresh();
	}
	//===================================================
	//===================================================
	protected override void SetColumnInfo(GameObject Object, int Index)
    {
		RandomboxMain pRandomboxMain = null;
		// With an empty list the banner is left without a texture instead of indexing out of
		// range.
		if(m_RandomboxMainList.Count > 0)
			pRandomboxMain = m_RandomboxMainList[Index];

		UITexture[] Textures = Object.GetComponentsInChildren<UITexture>(true);
		for(int i = 0; i < Textures.Length; ++i)
		{
			switch(Textures[i].name)
			{
			case "BannerImg":
				UITextureInfo pUITexInfo = null;
				if(pRandomboxMain != null)
				{
					// Path is "gotchashop_" plus the lower-cased language, then "/subbanner/" and
					// the box's sub image file.
					pUITexInfo = UIManager.Instance().GetUITex("gotchashop_" + DataManager.Instance().m_Language.ToLower() + "/subbanner/" + m_RandomboxMainList[Index].GetSubImageFile());
					Textures[i].SetCustomTexture(pUITexInfo);
				}
				
				SetActive(Textures[i], true);
				break;
			}
		}

		UISprite[] Sprites = Object.GetComponentsInChildren<UISprite>(true);
		for(int i = 0; i < Sprites.Length; ++i)
		{
			switch(Sprites[i].name)
			{
			case "SelSprite":
				if(m_SelectIndex == Index)
					SetActive(Sprites[i], true);
				else
					SetActive(Sprites[i], false);
				break;
			case "HotSprite":

				#region 2020_10 China_Reform_A (Hide' hot icon for Japanese users')

				//No hot icon need to show on Japan;;
				if (DataManager.Instance().m_eLanguageType == ELanguageType.ELanguageType_Japan)
				{
					SetActive(Sprites[i], false);
				}
				else 
				{
					// With no box data the hot icon keeps whatever state it already had.
					if (pRandomboxMain != null)
					{
						if (pRandomboxMain.GetTabShow() == (int)TabShowInfo.Show)
						{
							SetActive(Sprites[i], true);
						}
						else
						{
							SetActive(Sprites[i], false);
						}
					}
				}

				#endregion 2020_10 China_Reform_A (Hide' hot icon for Japanese users')

				break;
			}
		}

		UILabel[] Labels = Object.GetComponentsInChildren<UILabel>(true);
		for(int i = 0; i < Labels.Length; ++i)
		{
			switch(Labels[i].name)
			{
			// These labels are filled by UpdateColumnUI.
			case "FreeRemainTimeLabel":
				break;
			case "FreeCountLabel":
				break;
			}
		}

	}

    public override void ClickColumn(GameObject gs, int index)
    {
		SelectState(index);
    }

	public void NextSelectState()
	{
		if(m_SelectIndex == -1)
			return;

		// Wraps forward, e.g. with 4 columns index 3 goes to 0.
		if(ObjectList.Count <= m_SelectIndex + 1)
		{
			SelectState(0);
		}
		else
		{
			SelectState(m_SelectIndex + 1);
		}

		// Scroll target is the index over the last index, e.g. index 2 of 5 columns gives 0.5.
		Reposition(true, false, (float)m_SelectIndex / (float)(ObjectList.Count - 1));
	}

	public void PrevSelectState()
	{
		if(m_SelectIndex == -1)
			return;

		// Wraps backward, so index 0 goes to the last column.
		if(0 > m_SelectIndex - 1)
		{
			SelectState(ObjectList.Count - 1);
		}
		else
		{
			SelectState(m_SelectIndex - 1);
		}

		Reposition(true, false, (float)m_SelectIndex / (float)(ObjectList.Count - 1));
	}

	public void SelectState(int Index)
	{
		// Refresh runs before GotchaUI is looked up, so the highlight moves even when that UI is
		// absent.
		m_SelectIndex = Index;
		Refresh();

		GotchaUI pUI = (GotchaUI)UIManager.Instance().GetUI("GotchaUI");
		if(null == pUI)
			return;
		pUI.SetGotchaType(JCNetworkManager.Instance.m_RandomBoxOrderDataList[Index]);

	}

	public int GetSelectState()
	{
		// Returns the selected box id, or -1 when the order list is empty or nothing is selected.
		if(JCNetworkManager.Instance.m_RandomBoxOrderDataList.Count == 0 || m_SelectIndex < 0)
			return -1;

		return JCNetworkManager.Instance.m_RandomBoxOrderDataList[m_SelectIndex];
	}	

	//===================================================
	protected override void UpdateColumnUI(GameObject Object, int Index)
    {
		RandomboxMain pRandomboxMain = DataManager.Instance().GetRandomboxMainItem(JCNetworkManager.Instance.m_RandomBoxOrderDataList[Index]);
		if(null == pRandomboxMain)
			return;

		#region 2020-06-29 ContinuousLogin
		int iCount = 0;
		int iTotal = 0;
		long lTime = 0;
		bool bNew = false;
		// Character and equipment boxes set bNew when the player can afford the single or the ten
		// draw; normal boxes read the server's free count against a total of 5; premium boxes
		// allow one free draw once their timer runs out.
		switch(pRandomboxMain.GetBoxType())
		{
			case (int)ERandomBoxType.RandomBoxType_Character:
			bNew = isBuyCheck(EUserActionType.EUserActionType_RandomBoxCharacterOne, 0) || isBuyCheck(EUserActionType.EUserActionType_RandomBoxCharacterTen, 0);
			break;
			case (int)ERandomBoxType.RandomBoxType_Equipment:
			bNew = isBuyCheck(EUserActionType.EUserActionType_RandomBoxEquipmentOne, 0) || isBuyCheck(EUserActionType.EUserActionType_RandomBoxEquipmentTen, 0);
			break;
			case (int)ERandomBoxType.RandomBoxType_Normal:
			lTime = JCNetworkManager.Instance.m_RandomBoxInfo.m_RandomBoxNormalTime;
			iCount = JCNetworkManager.Instance.m_RandomBoxInfo.m_RandomBoxNormalCount;
			// Other box types keep iTotal at 0, which hides FreeCountLabel and blocks bFreeNew.
			iTotal = 5;
			break;
			case (int)ERandomBoxType.RandomBoxType_Premium:
			lTime = JCNetworkManager.Instance.m_RandomBoxInfo.m_RandomBoxPremiumTime;
			if(DataManager.Instance().GetRemainTime(lTime) <= 0)
			{
				iCount = 1;
			}
			else
			{
				iCount = 0;
			}
			
			iTotal = 1;
			break;
		}

		bool bFreeNew = false;
		// lTime stays 0 for character and equipment boxes, so bFree there depends on what
		// GetRemainTime returns for 0.
		bool bFree = ( DataManager.Instance().GetRemainTime(lTime) <= 0);
		// E.g. a normal box with its timer run out and count 3 gives true; count 0 gives false.
		if(bFree && iTotal > 0 && iCount > 0)
		{
			bFreeNew = true;
		}
		else
		{
			bFreeNew = false;
		}
		#endregion
		
		UILabel[] Labels = Object.GetComponentsInChildren<UILabel>(true);
		for(int i = 0; i < Labels.Length; ++i)
		{
			switch(Labels[i].name)
			{
			case "FreeRemainTimeLabel":
				string strRemainCountText = DataManager.Instance().GetGameText("GotchaUI_RemainCount");
				if(!string.IsNullOrEmpty(strRemainCountText))
				{
					Labels[i].text = string.Format(strRemainCountText, DataManager.Instance().GetRemainTimeString(lTime));
					Labels[i].gameObject.SetActive(true);
				}				
				else
				{
					Labels[i].gameObject.SetActive(false);
				}
				break;
			case "FreeCountLabel":
				string strFreeGatchaCountText = DataManager.Instance().GetGameText("GotchaUI_FreeGatchaCount");
				if(!string.IsNullOrEmpty(strFreeGatchaCountText))
				{
					if(0 < iTotal)
					{
						// The template gets the free count first and the total second, e.g. 3 and
						// 5.
						Labels[i].text = string.Format(strFreeGatchaCountText, iCount, iTotal);
						SetActive(Labels[i], true);
					}
					else
					{
						SetActive(Labels[i], false);
					}
				}
				break;
			}
		}

		Transform[] Trans = Object.GetComponentsInChildren<Transform>(true);
		for(int i = 0; i < Trans.Length; ++i)
		{
			switch(Trans[i].name)
			{
			// SummonInfo1 shows while a draw is free and SummonInfo2 otherwise, so only one of
			// them is visible.
			case "SummonInfo1":
				if(bFree)
				{
					SetActive(Trans[i], true);
				}
				else
				{
					SetActive(Trans[i], false);
				}
				break;
			case "SummonInfo2":
				if(bFree)
				{	
					SetActive(Trans[i], false);
				}
				else
				{
					SetActive(Trans[i], true);
				}
				break;
			}
		}
		
		UISprite[] Sprites = Object.GetComponentsInChildren<UISprite>(true);
		for(int i = 0; i < Sprites.Length; ++i)
		{
			switch(Sprites[i].name)
			{
				case "GotchaNew":
					// The badge shows for a free draw, else when an affordable paid draw exists.
					if( bFreeNew == true)				
						SetActive(Sprites[i], true);
					else
						SetActive(Sprites[i], bNew);
					break;
			}
		}		

		// Only the selected column writes the state, so the order in which columns update does not
		// matter.
		if(bFreeNew == true)
		{
			if(Index == m_SelectIndex)
				m_FreeGotchaState = true;
		}
		else
		{
			if(Index == m_SelectIndex)
				m_FreeGotchaState = false;
		}

		if (m_SelectIndex == -1)
		{
			m_FreeGotchaState = false;
		}
					
	}

	public bool GetFreeGotchaState()
	{
		return m_FreeGotchaState;
	}

	
	/// <summary>
	/// True when the player's holding of the price's first currency covers its first amount;
	/// ActionIndex picks the price entry.
	/// </summary>
	public static bool isBuyCheck(EUserActionType type, int ActionIndex)
	{
		PriceData tPriceInfo = DataManager.Instance().GetUserActionPrice(type, ActionIndex);
		if (tPriceInfo.GetAmount1() > DataManager.Instance().GetHaveNum(tPriceInfo.GetType1()))
		{
			return false;
		}

		return true;
	
	}

	public override void SetActive(bool bActive)
	{
		// Repeated calls with the same value do nothing; Refresh runs before m_bActive changes.
		if (bActive == m_bActive)
			return;
		
		Refresh();
		m_bActive = bActive;
	}

	public void Init()
	{
		m_SelectIndex = -1;
		Refresh();
	}
}

//===================================================
//===================================================
public class GotchaData
{
	/// <summary>
	/// Plain holder for one draw's box type, price, item count, open and animation types and
	/// rewards, with no behaviour of its own.
	/// </summary>
	public ERandomBoxType 		m_eERandomBoxType;
	public PriceData		m_pPriceData;					//Price
	public int				m_iItemCnt;
	public EOpenType		m_eOpenType;
	public eAniType			m_eAniType;

	public RewardInfo[] pRewardInfo;

	public GotchaData()
	{}


}
