/*
 * Fades every UITexture, UISprite and UILabel under this object, including inactive children,
 * toward alpha 0 or 1 over time. Awake records each widget once along with its starting alpha.
 * SetAlphaUI picks a direction, and Update then moves all recorded widgets together each frame.
 * Once each widget has hit its limit, the mode resets to None and Update stops changing alpha. The
 * rate per second is divided by each widget's starting alpha, so widgets that began fainter change
 * faster.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAlpha : MonoBehaviour
{
    /// <summary>
    /// Pairs a widget with the alpha it had at Awake; that alpha is the divisor for the widget's
    /// fade rate.
    /// </summary>
    protected class UIAlphaGroup
    {
        public System.Object pObj;
        public float fOriginAlpha;
    }

    protected List<UIAlphaGroup> m_lstAlphaGroup = new List<UIAlphaGroup>();

    /// <summary>
    /// Copied into m_fAlphaSpeed only in Awake, so this class never rereads it afterwards.
    /// </summary>
    public float m_fAlphaPerTick;
    protected float m_fAlphaSpeed;
    /// <summary>
    /// Target fades out, any other value except None fades in, and None means idle.
    /// </summary>
    protected eNowMoveUIType m_eMoveType;

    void Awake()
    {
        m_fAlphaSpeed = m_fAlphaPerTick;

        Transform[] arrTransChild = GetComponentsInChildren<Transform>(true);

        for (int i = 0; i < arrTransChild.Length; i++)
        {
            UIAlphaGroup pAlphaGroup = null;
            UITexture pTemp;

            // At most one widget is taken per transform, checked in this order: texture, then
            // sprite, then label.
            if ((pTemp = arrTransChild[i].GetComponent<UITexture>()) != null)
            {
                pAlphaGroup = new UIAlphaGroup();
                pAlphaGroup.pObj = pTemp;
                pAlphaGroup.fOriginAlpha = pTemp.alpha;
            }
            else
            {
                UISprite pTemp2;

                if ((pTemp2 = arrTransChild[i].GetComponent<UISprite>()) != null)
                {
                    pAlphaGroup = new UIAlphaGroup();
                    pAlphaGroup.pObj = pTemp2;
                    pAlphaGroup.fOriginAlpha = pTemp2.alpha;
                }
                else
                {
                    UILabel pTemp3;

                    if ((pTemp3 = arrTransChild[i].GetComponent<UILabel>()) != null)
                    {
                        pAlphaGroup = new UIAlphaGroup();
                        pAlphaGroup.pObj = pTemp3;
                        pAlphaGroup.fOriginAlpha = pTemp3.alpha;
                    }
                }
            }

            if (pAlphaGroup != null)
            {
                m_lstAlphaGroup.Add(pAlphaGroup);
            }
        }
    }

    void Start()
    {
    }

	void Update()
    {
        if (m_eMoveType == eNowMoveUIType.None)
            return;

        UITexture pTex;
        UISprite pSpr;
        UILabel pLab;
        float fResultAlpha;
        // Starts true and is ANDed with each widget's result, so one unfinished widget keeps the
        // fade going; with no widgets it ends on the first frame.
        bool bFinish = true;

        for (int i = 0; i < m_lstAlphaGroup.Count; i++)
        {
            if (m_lstAlphaGroup[i].pObj != null)
            {
                if ((pTex = m_lstAlphaGroup[i].pObj as UITexture) != null)
                {
                    bFinish &= SetAlphaValue(pTex.alpha, m_lstAlphaGroup[i].fOriginAlpha, out fResultAlpha);
                    pTex.alpha = fResultAlpha;
                }
                else if ((pSpr = m_lstAlphaGroup[i].pObj as UISprite) != null)
                {
                    bFinish &= SetAlphaValue(pSpr.alpha, m_lstAlphaGroup[i].fOriginAlpha, out fResultAlpha);
                    pSpr.alpha = fResultAlpha;
                }
                else if ((pLab = m_lstAlphaGroup[i].pObj as UILabel) != null)
                {
                    bFinish &= SetAlphaValue(pLab.alpha, m_lstAlphaGroup[i].fOriginAlpha, out fResultAlpha);
                    pLab.alpha = fResultAlpha;
                }
            }
        }

        // The fade stops when every element checked reports it has reached its limit.
        if (bFinish)
        {
            m_eMoveType = eNowMoveUIType.None;
        }
    }

    bool SetAlphaValue(float fInAlpha, float fOriginAlpha, out float fOutAlpha)
    {
        bool bFinish = false;

        if (m_eMoveType == eNowMoveUIType.Target)
        {
            // Example: speed 0.5, original alpha 0.5 and deltaTime 0.02 give a drop of 0.02 per
            // frame, so alpha goes from 0.5 to 0 in 25 frames.
            fOutAlpha = fInAlpha - ((Time.deltaTime) * (m_fAlphaSpeed / fOriginAlpha));

            if (fOutAlpha <= 0.0f)
            {
                fOutAlpha = 0.0f;
                bFinish = true;
            }
        }
        else
        {
            // Clamps at 1.0 rather than the original alpha, so a widget that started at 0.5 ends
            // fully opaque.
            fOutAlpha = fInAlpha + ((Time.deltaTime) * (m_fAlphaSpeed / fOriginAlpha));

            if (fOutAlpha >= 1.0f)
            {
                fOutAlpha = 1.0f;
                bFinish = true;
            }
        }

        return bFinish;
    }

    /// <param name="eMoveType">Normmal: 원래대로, Target: 사라진다</param>
    public void SetAlphaUI(eNowMoveUIType eMoveType)
    {
        // None is ignored, so this call cannot stop a fade that is already running.
        if (eMoveType == eNowMoveUIType.None)
            return;

        m_eMoveType = eMoveType;
    }
}
