/*
 * Shows a completion popup for an achievement, a daily mission or a special mission. Create
 * records the start time and plays a sound. SetAchievementData or SetSpecialMissionData then
 * creates a 2D effect and fills the title, text, item slots and icon. Update moves the effect
 * under the CompleteButton once, starts hiding after three seconds and removes the UI once it is
 * hidden. Clicking the button may open the level-up UI before hiding, and Release destroys the
 * effect.
 */
using UnityEngine;

public class AcheiveCompleteUI : UIBase
{
	//개체 선언
	UI2DEffect m_pEffect;
	/// <summary>
	/// Time recorded in Create; Update compares against it for the three-second auto-hide.
	/// </summary>
	private float m_fTime = 0.0f;
	/// <summary>
	/// Set by whichever of Update, CloseUI or OnClick hides first, so HideUI runs at most once.
	/// </summary>
	private bool m_bHideMode = false;

	/// <summary>
	/// Effect placement is done on the first Update in which the effect exists.
	/// </summary>
	private bool m_bFirstEffect = true;

	public override void Create()
	{
		base.Create();

		// Without a parent, m_fTime stays 0 and no sound plays.
		if (m_pParent == null)
			return;

		m_fTime = UnityEngine.Time.time;
		SoundManager.Instance().PlayEffect("ACHIEVE_COMPLETE");
	}

	public override bool Update()
	{
		// Once hiding has finished, the UI removes itself, and returning false reports that.
		if(IsHideUI())
		{
			UIManager.Instance().RemoveUI("AcheiveCompleteUI");			
			return false;
		}

		// m_pEffect stays null until one of the Set*Data methods has run.
		if(m_pEffect != null && m_pEffect.m_pEffect != null)
		{
			if(m_bFirstEffect == true)
			{
				// Inactive buttons are included, and the effect is attached to each button named
				// CompleteButton, scaled to 360 and centred.
				UIButton[] pChildren = (UIButton[])m_pParent.GetComponentsInChildren<UIButton>(true);
				for(int i = 0; i < pChildren.Length; ++i)
				{
					if(pChildren[i].name == "CompleteButton")
					{
						SetParent(m_pEffect.m_pEffect, pChildren[i].gameObject);
						SetZoom(m_pEffect.m_pEffect, 360.0f, 360.0f, 1.0f);
						SetXY(m_pEffect.m_pEffect, 0.0f, 0.0f);
					}
				}
				
				// The flag is cleared even if no button matched, so placement is not retried.
				m_bFirstEffect = false;
			}
		}
		
		if(m_bHideMode == false)
		{		
			// For example, if created at 10.0 s, hiding starts on the first Update after 13.0 s.
			if(UnityEngine.Time.time - m_fTime > 3.0f)  
			{
				m_bHideMode = true;
				HideUI();
			}
		}

		return true;
	}

	public override void Release()
	{
		UIManager.Instance().Destroy2DEffect(m_pEffect);

		base.Release();
	}

	public override bool CloseUI()
	{
		if(m_bHideMode == false)
		{		
			m_bHideMode = true;
			HideUI();
		}

		return base.CloseUI();
	}

	public override void OnClick(GameObject gs)
	{	
		if(gs == null)
			return;

		if(gs.name == "CompleteButton")
		{


			{
				// A current level above m_nDefaultLevel means the player levelled up. An event is
				// sent, and the level-up UI opens if exp data exists for the new level and it is
				// not already open.
				if(UserLevelUpUI.m_nDefaultLevel < JCNetworkManager.Instance.GetLV())
				{
					
					// Tracker errors are printed and swallowed so the click still proceeds.
					try{Kochava.Tracker.SendEvent("Level Complete", JCNetworkManager.Instance.GetLV().ToString());} catch(System.Exception e) { print("AcheiveCompleteUI.OnClick() Kochava.Tracker.SendEvent Error : " + e.Message);}
				}	

				if(UserLevelUpUI.m_nDefaultLevel < JCNetworkManager.Instance.GetLV())
				{
					if(DataManager.Instance().GetUserExpData(JCNetworkManager.Instance.GetLV()) != null)
					{
						UserLevelUpUI pUI = (UserLevelUpUI)UIManager.Instance().GetUI("UserLevelUpUI");
						if(pUI == null)
							UIManager.Instance().AddUI("UserLevelUpUI");
					}
				}		
			}

			// The level-up check runs on every click, but hiding starts only once.
			if(m_bHideMode == true)
				return;
			
			m_bHideMode = true;
			HideUI();
		}
		
		return;
	}

	public void SetAchievementData(AchievementData pData)
	{
		// Main type 0 uses the daily-mission effect; any other value uses the achievement effect.
		if(pData.AchievementMainType == 0)
			m_pEffect = UIManager.Instance().Create2DEffect("FxDailyMissionComplete");
		else
			m_pEffect = UIManager.Instance().Create2DEffect("FxAcheiveComplete");

		UILabel[] pLabels = (UILabel[])m_pParent.GetComponentsInChildren<UILabel>(true);
		for(int i = 0; i < pLabels.Length; ++i)
		{		
			if(pLabels[i].name == "AcheiveTitleLabel")
			{
				pLabels[i].text = pData.Title;
			}
			else if(pLabels[i].name == "AcheiveContentLabel")
			{
				pLabels[i].text = pData.Description;
			}
		}

		Transform[] pPanels = (Transform[])m_pParent.GetComponentsInChildren<Transform>(true);
		for(int i = 0; i < pPanels.Length; ++i)
		{
			if(pPanels[i].name == "Item1")
			{
				// An item TID of 0 means an empty slot, which is hidden.
				if(pData.ItemTID1 == 0)
				{
					SetActive(pPanels[i].gameObject, false);
				}
				else
				{
					SetIconUI(pData.ItemTID1, pPanels[i].gameObject, 0, 0, 0, pData.ItemCount1);
					SetIconTip(pData.ItemTID1, pPanels[i].gameObject, pData.ItemCount1, 0.5f);
				}
			}
			
			if(pPanels[i].name == "Item2")
			{
				if(pData.ItemTID2 == 0)
				{
					SetActive(pPanels[i].gameObject, false);
				}
				else
				{
					SetIconUI(pData.ItemTID2, pPanels[i].gameObject, 0, 0, 0, pData.ItemCount2);
					SetIconTip(pData.ItemTID2, pPanels[i].gameObject, pData.ItemCount2, 0.5f);
				}
			}
			
			if(pPanels[i].name == "AcheivementIcon")
			{
				UITexture pSprite = pPanels[i].GetComponent<UITexture>();
				if(pSprite != null)
				{
					// The icon path zero-pads the sub type to four digits, so sub type 7 gives
					// acheiveicon/icon_0007. If no texture is found, the current one is kept.
					UITextureInfo tcInfo = UIManager.Instance().GetUITex(string.Format("acheiveicon/icon_{0:0000}", pData.AchievementSubType));
					if(tcInfo != null)
						pSprite.SetCustomTexture(tcInfo);
				}
			}
		}
	}
	
	public void SetSpecialMissionData(SpecialMission pData)
	{
		// A special mission carries a single item, so Item2 is always hidden below.
		m_pEffect = UIManager.Instance().Create2DEffect("FxMissionComplete");

		UILabel[] pLabels = (UILabel[])m_pParent.GetComponentsInChildren<UILabel>(true);
		for(int i = 0; i < pLabels.Length; ++i)
		{		
			if(pLabels[i].name == "AcheiveTitleLabel")
			{
				pLabels[i].text = pData.m_MissionName;
			}
			else if(pLabels[i].name == "AcheiveContentLabel")
			{
				pLabels[i].text = pData.m_MissionDesc;
			}
		}

		
		Transform[] pPanels = (Transform[])m_pParent.GetComponentsInChildren<Transform>(true);
		for(int i = 0; i < pPanels.Length; ++i)
		{
			if(pPanels[i].name == "Item1")
			{
				if(pData.m_iItemID == 0)
				{
					SetActive(pPanels[i].gameObject, false);
				}
				else
				{
					SetIconUI(pData.m_iItemID, pPanels[i].gameObject, 0, 0, 0, pData.m_iItemCount);
					SetIconTip(pData.m_iItemID, pPanels[i].gameObject, pData.m_iItemCount, 0.5f);
				}
			}
			else if(pPanels[i].name == "Item2")
			{
				SetActive(pPanels[i].gameObject, false);
			}
			else if(pPanels[i].name == "AcheivementIcon")
			{
				UITexture pSprite = pPanels[i].GetComponent<UITexture>();
				if(pSprite != null)
				{
					UITextureInfo tcInfo = UIManager.Instance().GetUITex(string.Format("acheiveicon/icon_{0:0000}", pData.m_iIconID));
					if(tcInfo != null)
						pSprite.SetCustomTexture(tcInfo);
				}
			}
		}
	}
}
