/*
 * Shows the items an exploration awarded, reading item ids and counts from the network manager's
 * search data or its end-of-voyage reward data, depending on the kind passed to SetReward. Create
 * must run first, because it finds the "RewardButton1" template that SetReward renames to
 * "Reward1" and clones for each further item. Update then re-applies every icon each frame by
 * finding the buttons by those names, and it advances a step counter that the icons receive.
 * Closing arms a five-call countdown in m_nRemoveCount, and Update removes the UI and its 2D
 * effect when that countdown reaches zero.
 */
using UnityEngine;


public class ExploreRewardUI : UIBase
{
    /// <summary>
    /// Template reward button found in Create. It becomes the first icon and is the source of every
    /// clone.
    /// </summary>
    GameObject m_pObjectReward;
    /// <summary>
    /// Parallel arrays holding the item id and count of each reward, indexed by icon position and
    /// always allocated with the same length.
    /// </summary>
    int[] m_iRewardTID;
    int[] m_iRewardCount;

    /// <summary>
    /// The time of the last step and the step counter. Update adds 16 to the counter when more than
    /// 0.033 seconds have passed, and the counter feeds the last float argument of SetIconUI.
    /// </summary>
    float m_fItemAlphaTimer;
    int m_iItemAlphaCount;

    EExploreReward m_eReward = EExploreReward.E_Search;

    /// <summary>
    /// Update calls left before the UI removes itself. Zero means no close is pending.
    /// </summary>
    int m_nRemoveCount;

    protected UI2DEffect m_pRewardEffect;


    public void SetReward(EExploreReward eReward)
    {
        m_eReward = eReward;

        GameObject RewardObject;

        int iCount = 0;
        string strEffect = string.Empty;
        // Search results and end rewards fill the same arrays. The effect name is set only on
        // these two paths, so the continue kind spawns no effect and keeps iCount at 0, which
        // builds no icons.
        if (m_eReward == EExploreReward.E_Search)
        {
            iCount = JCNetworkManager.Instance.m_pExploreSearchData.m_Data.Length;
            m_iRewardTID = new int[(int)iCount];
            m_iRewardCount = new int[(int)iCount];

            iCount = JCNetworkManager.Instance.m_pExploreSearchData.m_Data.Length;
            m_iRewardTID = new int[(int)iCount];
            m_iRewardCount = new int[(int)iCount];

            for (int iIndex = 0; iIndex < iCount; iIndex++)
            {
                m_iRewardTID[iIndex] = JCNetworkManager.Instance.m_pExploreSearchData.m_Data[iIndex].m_ItemTID;
                m_iRewardCount[iIndex] = JCNetworkManager.Instance.m_pExploreSearchData.m_Data[iIndex].m_ItemCount;
            }
            strEffect = "FxRewardResult";
        }
        else if (m_eReward == EExploreReward.E_continue)
        {
            // The continue kind shows nothing and closes at once, which arms the removal
            // countdown.
            CloseUI();
        }
        else
        {
            // An end reward list that is null or has at most one entry is not shown. The UI
            // removes itself at once and drops any effect before an icon is built.
            if (JCNetworkManager.Instance.m_pExploreEndReward.m_Data == null || JCNetworkManager.Instance.m_pExploreEndReward.m_Data.Length <= 1)
            {
                UIManager.Instance().RemoveUI("ExploreRewardUI");

                if (m_pRewardEffect != null)
                {
                    UIManager.Instance().Destroy2DEffect(m_pRewardEffect);
                    m_pRewardEffect = null;
                }

                return;
            }


            iCount = JCNetworkManager.Instance.m_pExploreEndReward.m_Data.Length;
            m_iRewardTID = new int[(int)iCount];
            m_iRewardCount = new int[(int)iCount];

            for (int iIndex = 0; iIndex < iCount; iIndex++)
            {
                m_iRewardTID[iIndex] = JCNetworkManager.Instance.m_pExploreEndReward.m_Data[iIndex].m_ItemTID;
                m_iRewardCount[iIndex] = JCNetworkManager.Instance.m_pExploreEndReward.m_Data[iIndex].m_ItemCount;
            }

            strEffect = "FxCompleteResult";
        }

        if (string.IsNullOrEmpty(strEffect) == false)
        {
            m_pRewardEffect = UIManager.Instance().Create2DEffect(strEffect, true);
            if (m_pRewardEffect != null)
            {
				// Places the effect at the UI root's local position, lowered by the converted
				// offset of -195 and moved one unit further in z.
				UIManager.Instance().SetUI2DEffectPos(m_pRewardEffect, new Vector3(m_pParent.transform.localPosition.x, m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY(-195), m_pParent.transform.localPosition.z + 1));
            }
        }

        for (int iIndex = 0; iIndex < iCount; iIndex++)
        {
            // Index 0 reuses the template itself. Later indices clone it under the same parent
            // with unit scale, and a failed clone skips that reward.
            if (iIndex == 0)
            {
                RewardObject = m_pObjectReward;
            }
            else
            {
                RewardObject = (GameObject)Object.Instantiate(m_pObjectReward);
                if (RewardObject == null)
                {
                    continue;
                }

                RewardObject.transform.parent = m_pObjectReward.transform.parent;

                RewardObject.transform.localScale = new Vector3(1f, 1f, 1f);
            }

            // Names must follow the "Reward"+(index+1) pattern that Update searches for. An icon
            // with any other name is not refreshed.
            RewardObject.name = "Reward" + (iIndex + 1);

            // The float argument is the step count divided by 100, minus the icon index, so each
            // later icon lags by one whole unit. With a count of 160, icon 0 gets 1.6 and icon 2
            // gets -0.4.
            SetIconUI(m_iRewardTID[iIndex], RewardObject, 0, 0, 0, m_iRewardCount[iIndex], 1, null, -iIndex * 1f + (float)m_iItemAlphaCount / 100f, false);
            SetIconTip(m_iRewardTID[iIndex], RewardObject, m_iRewardCount[iIndex], 0.5f);

            if (iIndex > 0)
            {
                // Clones are laid out 112 units apart to the right of the template, with z forced
                // to 0. For example, index 2 sits at the template's x + 224.
                RewardObject.transform.localPosition = new Vector3(m_pObjectReward.transform.localPosition.x + (iIndex * 112), m_pObjectReward.transform.localPosition.y, 0f);
            }
        }
    }


    public override void Create()
    {
        base.Create();

        if (m_pParent == null)
        {
            return;
        }

        m_fItemAlphaTimer = Time.time;

        // Inactive children are included, so a hidden template is still found. If several children
        // match, the last one wins.
        Transform[] TransformAry = m_pParent.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < TransformAry.Length; ++i)
        {
            if (TransformAry[i].gameObject.name == "RewardButton1")
            {
                m_pObjectReward = TransformAry[i].gameObject;
            }
        }
    }


    public override bool Update()
    {
        // The countdown is armed by OnClick or CloseUI. Starting from 5, the UI is removed on the
        // fifth call, and that call returns false instead of true.
        if (m_nRemoveCount > 0)
        {
            m_nRemoveCount--;
            if (m_nRemoveCount <= 0)
            {
                UIManager.Instance().RemoveUI("ExploreRewardUI");

                if (m_pRewardEffect != null)
                {
                    UIManager.Instance().Destroy2DEffect(m_pRewardEffect);
                    m_pRewardEffect = null;
                }

                return false;
            }
        }


        // iCount is re-read from the current network data on every call rather than taken from the
        // arrays. It stays 0 for the continue kind.
        int iCount = 0;
        if (m_eReward == EExploreReward.E_Search)
        {
            iCount = JCNetworkManager.Instance.m_pExploreSearchData.m_Data.Length;
        }
        else if (m_eReward != EExploreReward.E_continue)
        {
            iCount = JCNetworkManager.Instance.m_pExploreEndReward.m_Data.Length;
        }

        UIButton[] ButtonAry = m_pParent.GetComponentsInChildren<UIButton>(true);

        for (int i = 0; i < ButtonAry.Length; ++i)
        {
            for (int j = 0; j < iCount; j++)
            {
                if (ButtonAry[i].name == "Reward" + (j + 1))
                {
                    SetIconUI(m_iRewardTID[j], ButtonAry[i].gameObject, 0, 0, 0, m_iRewardCount[j], 1, null, -j * 1f + (float)m_iItemAlphaCount / 100f, false);
                    SetIconTip(m_iRewardTID[j], ButtonAry[i].gameObject, m_iRewardCount[j],0.5f);
                }
            }
        }

        // The counter advances at most one step of 16 per call, so its real rate depends on how
        // often Update runs once 0.033 seconds have passed.
        if (Time.time - m_fItemAlphaTimer > 0.033f)
        {
            m_iItemAlphaCount += 16;
            m_fItemAlphaTimer = Time.time;
        }


        return true;
    }


    public override void SetActive(bool bActive)
    {
        base.SetActive(bActive);
    }


    public override void OnClick(GameObject gs)
    {
        // Clicks are ignored for the continue kind and while removal is pending. Only CloseButton
        // arms the countdown.
        if (m_eReward == EExploreReward.E_continue)
        {
            return;
        }

        if (m_nRemoveCount > 0)
        {
            return;
        }

        if(gs.name == "CloseButton")
        {
            m_nRemoveCount = 5;
        }
    }


    public override bool CloseUI()
    {
        // A second close during the countdown returns true without calling the base close again.
        if (m_nRemoveCount > 0)
        {
            return true;
        }

        m_nRemoveCount = 5;

        return base.CloseUI();
    }
}
