/*
 * Keeps one ship row of the exploration list in step with that ship's voyage data. Copy clones a
 * template ship button and finds its child sprite, labels and status object by name. SettingData
 * then binds a MyShipData and fills the labels. Updata, called repeatedly, refreshes the remaining
 * time, marks the voyage ended when the time runs out, keeps a completion effect shown while
 * ended, and recomputes the collected reward through SetReward. ExploreBaseUIInfo groups the
 * explore screen's buttons with an array of three such slots.
 */
using UnityEngine;

public class ExploreUIShopSlot
{
    public MyShipData m_ProbeShipDesc;

    public UIButton m_pShipButton;

    public UISprite m_pRewardImg;
    public UILabel m_pRemainTimeLabel;
    public UILabel m_pRewardLabel;
    public UILabel m_SpeedLabel;

	public GameObject m_ExploreObj;
    /// <summary>
    /// Set once the remaining time reaches zero. SetActive clears it.
    /// </summary>
    public bool m_bEnd = false;

    /// <summary>
    /// Completion effect owned by this slot. Updata keeps it only while the voyage is ended and the
    /// button is active, and destroys it otherwise.
    /// </summary>
    public UI2DEffect m_pCompleteEffect;

    public void SetActive(bool bActive)
    {
        if (m_pShipButton == null)
        {
            return;
        }

        // The end state is reset even when hiding. The next Updata sets it again if the time has
        // run out.
        m_bEnd = false;

        if (m_pShipButton != null)
        {
            m_pShipButton.gameObject.SetActive(bActive);
        }

        if (m_ExploreObj != null)
        {
            m_ExploreObj.gameObject.SetActive(bActive);
        }
    }

    /// <summary>
    /// The clone keeps the template's parent and transform and is named the template's name plus
    /// idx. It is searched, inactive children included, for RewardImg, the three labels and
    /// ExploreStatus. A child that is not found leaves its field null.
    /// </summary>
    public void Copy(UIButton pShipButton, int idx)
    {
        if (pShipButton == null)
        {
            return;
        }

        GameObject pNewObject = (GameObject)Object.Instantiate(pShipButton.gameObject);
        if (pNewObject == null)
        {
            return;
        }


        m_pShipButton = (UIButton)pNewObject.GetComponent<UIButton>();
        if (m_pShipButton == null)
        {
            return;
        }

        m_pShipButton.transform.parent = pShipButton.transform.parent;
        // World position is copied before local position, so the local copy decides where the
        // clone ends up.
        m_pShipButton.transform.position = pShipButton.transform.position;
        m_pShipButton.transform.localRotation = pShipButton.transform.localRotation;
        m_pShipButton.transform.localPosition = pShipButton.transform.localPosition;
        m_pShipButton.transform.localScale = pShipButton.transform.localScale;

        m_pShipButton.name = pShipButton.name + idx;

        Transform[] objs = (Transform[])m_pShipButton.transform.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < objs.Length; ++i)
        {
            UISprite SpriteObject = objs[i].GetComponent<UISprite>();
            if (SpriteObject != null && SpriteObject.name == "RewardImg")
            {
                m_pRewardImg = SpriteObject;
            }
            else
            {
                UILabel LabelObject = objs[i].GetComponent<UILabel>();
                if (LabelObject != null)
                {
                    switch (LabelObject.name)
                    {
                        case "RemainTimeLabel":
                            m_pRemainTimeLabel = LabelObject;
                            break;
                        case "RewardLabel":
                            m_pRewardLabel = LabelObject;
                            break;
                        case "SpeedLabel":
                            m_SpeedLabel = LabelObject;
                            break;
                    }
                }


                if (objs[i].name == "ExploreStatus")
                {
                    m_ExploreObj = objs[i].gameObject;
                }
            }
        }
    }

    public void SettingData(MyShipData pProbeShipDesc)
    {
        if (pProbeShipDesc == null)
        {
            return;
        }

        DataManager pDataMgr = DataManager.Instance();

        

        m_ProbeShipDesc = pProbeShipDesc;

        // Area type 1 shows gold and area type 2 shows potions. Any other type leaves the sprite
        // as it was.
        if (m_ProbeShipDesc.m_AreaType == 1)
        {
            m_pRewardImg.spriteName = "GoldIcon";
        }
        else if (m_ProbeShipDesc.m_AreaType == 2)
        {
            m_pRewardImg.spriteName = "PotionIcon";
        }


        // Relies on Copy having found the labels and sprite. The +1 matches the one used in
        // Updata.
        m_pRemainTimeLabel.text = pDataMgr.GetRemainTimeString(m_ProbeShipDesc.m_VoyageFinishTime + 1);
        m_pRewardLabel.text = string.Empty;

        // The speed label shows the reward quantity per hour, so a quantity of 50 gives "50/1h".
        m_SpeedLabel.text = m_ProbeShipDesc.m_RewardQuantity + "/1h";

        if( m_pShipButton != null )
        {
            m_pShipButton.gameObject.SetActive(true);
        }

        SetReward();

        

    }

    public void EffectOnOff(bool bOn)
    {
        // The effect is created and placed only when bOn is true and the voyage has ended. Every
        // other call destroys it.
        if (bOn == true && m_bEnd)
        {
            if (m_pCompleteEffect == null)
            {
                m_pCompleteEffect = UIManager.Instance().Create2DEffect("FxExploreCompleteB", true);
            }

            if (m_pCompleteEffect != null)
            {
                UIBase pUI = UIManager.Instance().GetUI("ExploreUI");
                if (pUI != null)
                {
                    GameObject pBase = pUI.GetParentUI();
                    Vector3 vUIPos = pUI.GetUIPos(m_ExploreObj, "InfoPanel");
                    // The position of ExploreStatus within InfoPanel is shifted by -640 and -360,
                    // converted with the 2D-effect helpers, and added to the ExploreUI root, one
                    // unit further in z.
                    UIManager.Instance().SetUI2DEffectPos(m_pCompleteEffect, new Vector3(pBase.transform.localPosition.x + UIManager.Get2DEffectPosX((int)(vUIPos.x) - 640),
                                                                                         pBase.transform.localPosition.y + UIManager.Get2DEffectPosY((int)(vUIPos.y) - 360),
                                                                                         pBase.transform.localPosition.z + 1f));
                }
            }
        }
        else
        {
            if (m_pCompleteEffect != null)
            {
                UIManager.Instance().Destroy2DEffect(m_pCompleteEffect);
                m_pCompleteEffect = null;
            }
        }
    }

    public void Updata()
    {       
        // If the button is missing or inactive, the effect is dropped and all updates are skipped.
        if (m_pShipButton.gameObject == null || m_pShipButton.gameObject.activeSelf == false)
        {
            if (m_pCompleteEffect != null)
            {
                UIManager.Instance().Destroy2DEffect(m_pCompleteEffect);
                m_pCompleteEffect = null;
            }

            return;
        }
        
        DataManager pDataMgr = DataManager.Instance();

        long nTime = GetTime();

        // When the time is out, the status object is hidden once, on the first ended call, and the
        // time label stops updating.
        if (nTime <= 0)
        {
            if (m_bEnd == false && m_ExploreObj != null)
            {
                m_ExploreObj.gameObject.SetActive(false);
            }

            m_bEnd = true;
            nTime = 0;
        }
        else
        {
            if (m_pRemainTimeLabel != null && m_ProbeShipDesc != null)
            {
                m_pRemainTimeLabel.text = pDataMgr.GetRemainTimeString(m_ProbeShipDesc.m_VoyageFinishTime + 1);// +1초를 하는 이유는, 정확하게 계산할경우 종료시간 보다 늦게 넘어가는 경우가 있기 때문
            }
        }


        // Uses the same placement as EffectOnOff, redone on each call so that the effect follows
        // the status object.
        if (m_bEnd)
        {
            if (m_pCompleteEffect == null)
            {
                m_pCompleteEffect = UIManager.Instance().Create2DEffect("FxExploreCompleteB", true);
            }

            if (m_pCompleteEffect != null)
            {
                UIBase pUI = UIManager.Instance().GetUI("ExploreUI");
                if (pUI != null)
                {
                    GameObject pBase = pUI.GetParentUI();
                    Vector3 vUIPos = pUI.GetUIPos(m_ExploreObj, "InfoPanel");
                    UIManager.Instance().SetUI2DEffectPos(m_pCompleteEffect, new Vector3(pBase.transform.localPosition.x + UIManager.Get2DEffectPosX((int)(vUIPos.x) - 640),
                                                                                         pBase.transform.localPosition.y + UIManager.Get2DEffectPosY((int)(vUIPos.y) - 360),
                                                                                         pBase.transform.localPosition.z + 1f));
                }
            }
        }
        else
        {
            if (m_pCompleteEffect != null)
            {
                UIManager.Instance().Destroy2DEffect(m_pCompleteEffect);
                m_pCompleteEffect = null;
            }
        }

        

        SetReward();
    }

    public void SetReward()
    {
        if (m_pRewardLabel == null)
        {
            return;
        }

        // Hour types 1, 2 and 3 give 60, 180 and 600 minutes. Any other type gives 0, which caps
        // the reward at 0.
        int nHour = 0;
        switch(m_ProbeShipDesc.m_HourType)
        {
            case 1:
                nHour = 60;
                break;
            case 2:
                nHour = 60 * 3;
                break;
            case 3:
                nHour = 60 * 10;
                break;
        }

	
        if (m_ProbeShipDesc != null)
        {
            // Elapsed hours are the duration in minutes minus the remaining time divided by 60,
            // all over 60, so the remaining time is treated as seconds. Example: type 2 with 3600
            // left and a quantity of 50 gives (180 - 60) / 60 = 2 hours, a reward of 100 and a cap
            // of 150; with 30 plundered the label shows 70.
            float fTime = (nHour - (DataManager.Instance().GetRemainTime(m_ProbeShipDesc.m_VoyageFinishTime) / 60.0f)) / 60.0f;
            int nReward = (int)(fTime * m_ProbeShipDesc.m_RewardQuantity);

            if (nReward < 0)
            {
                nReward = 0;
            }
            else if (nReward >= m_ProbeShipDesc.m_RewardQuantity * (nHour / 60))
            {
                nReward = m_ProbeShipDesc.m_RewardQuantity * (nHour / 60);
            }

            // Plunder is subtracted after the cap is applied, and the result is floored at 0.
            nReward = nReward - m_ProbeShipDesc.m_PlunderQuantity;
            if (nReward <= 0)
            {
                nReward = 0;
            }

            m_pRewardLabel.text = nReward.ToString();
        }

	}

    /// <summary>
    /// Remaining time until the finish time plus 1. Updata treats a result of 0 or less as ended.
    /// </summary>
    public long GetTime()
    {
        return DataManager.Instance().GetRemainTime(m_ProbeShipDesc.m_VoyageFinishTime + 1);
    }
}

/// <summary>
/// Groups the explore screen's buttons, its center position and the ExploreNone object together
/// with three ship slots. The slot array starts with three null entries.
/// </summary>
public class ExploreBaseUIInfo
{
    public UIButton pSearchButton;
    public UIButton pContinueButton;
	public UIButton pContinueOptionButton;
    public UIButton pExploreButton;
    public UIButton pShipButton;

    public Vector3 vCenterPos;
    public GameObject pExploreNone;

    public ExploreUIShopSlot[] pShipSlot = new ExploreUIShopSlot[3];
};
