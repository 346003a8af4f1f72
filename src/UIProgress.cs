/*
 * Drives a horizontally filled sprite as a gauge whose target may exceed 1, each whole unit above
 * 1 standing for one more full bar. SetPosition sets the target and either applies it at once or
 * starts a smooth run. Update then steps the fill toward the target, wrapping to 0 each time the
 * bar fills. Callers poll the run through IsProcessing and IsCompleted.
 */
using UnityEngine;

class UIProgress : MonoBehaviour
{
    private UISprite m_pSprite = null;
    private float m_fPercentLast;
    /// <summary>
    /// Negative only before the first SetPosition, which then starts from the previous target, 0.
    /// </summary>
    private float m_fPercentPos = -1;
    private float m_fTimer;
    private bool m_bSmooth;
    private bool m_bLevelUp;
    private float m_fSpeed;
    private bool m_bCompleted;
    private bool m_bProcessing;

	public void SetPosition(bool bLevelUp, UISprite pSprite, float fPercentLast, bool bSmooth, float fSpeed)
    {
		if (pSprite == null)	return;

		pSprite.type 			= UISprite.Type.Filled;
		pSprite.fillDirection 	= UISprite.FillDirection.Horizontal;

		// Tests the smooth flag left by the previous call, since m_bSmooth is assigned further
		// down.
		if (m_bSmooth)
        {
			if (fPercentLast > 0 && !pSprite.gameObject.activeSelf)
            {
				pSprite.fillAmount = 0;
			   pSprite.gameObject.SetActive(true);
			}
		}
        else
        {
			if (fPercentLast > 0 )
            {
				if (!pSprite.gameObject.activeSelf)
                {
					pSprite.fillAmount = 0;
					pSprite.gameObject.SetActive(true);
				}
			}
            else
            {
				if (pSprite.gameObject.activeSelf)
                {
					pSprite.gameObject.SetActive(false);
				}
			}
		}

        m_bLevelUp = bLevelUp;
        m_pSprite = pSprite;

        if (m_fPercentPos < 0)
            m_fPercentPos = m_fPercentLast;

		m_fPercentLast= fPercentLast;
		m_bSmooth	  = bSmooth;
		// Divided by the sprite's width in hundreds, so wider bars fill a smaller fraction per
		// step; for example, fSpeed 0.02 on a 200-wide sprite gives 0.01.
		m_fSpeed	  = fSpeed / (pSprite.transform.localScale.x / 100.0f);

		if (m_fPercentPos > 1.0f)
			m_fPercentPos = 0.0f;
		else
		if (m_fPercentPos < 0.0f)
			m_fPercentPos = 0.0f;

		if (!m_bSmooth)
        {
			m_fPercentPos = m_fPercentLast;

			// Drops whole bars: 2.3 becomes 0.3, while exactly 2.0 stops at 1.0.
			if (m_fPercentPos > 1.0f)
            {
				while (m_fPercentPos > 1.0f)
					m_fPercentPos--;
			}

			if (m_fPercentPos <= 0.0f)
            {
				m_fPercentPos = 0.0f;
			}

			if (m_fPercentPos <= 0.0f && m_pSprite.gameObject.activeSelf)
            {
				m_pSprite.gameObject.SetActive(false);
			}

			m_pSprite.fillAmount = m_fPercentPos;

			m_bProcessing	= false;
			m_bCompleted	= true;
		}
        else
        {
			m_bCompleted	= false;
			m_bProcessing	= true;
		}
	}

	public bool IsProcessing()
	{
		return m_bProcessing;
	}

	public float GetPercentLast()
	{
		return m_fPercentLast;
	}

	public bool  IsCompleted()
	{
		// One-shot: reports completion once, then clears it.
		if (m_bCompleted)
        {
			m_bCompleted = false;
			return true;
		}

		return false;
	}

    void Update()
    {
        if (m_bProcessing == false)
            return;

        if (m_pSprite.name == "ConquestGaugeSprite")
        {
            m_pSprite = m_pSprite;
        }

		if (m_bCompleted) return;

		// Steps are paced by Time.time, at most one per 1/60 s, and m_fTimer advances only when a
		// step runs.
		if (m_bSmooth && Time.time - m_fTimer > (1.0f/60.0f))
        {
			if (m_fPercentPos < m_fPercentLast)
            {
				// Rising moves at half speed; falling moves at full speed.
				m_fPercentPos += m_fSpeed / 2.0f;
	
                // On reaching the target, a target above 1, or a position above 1 when levelling
                // up, wraps to the next bar; otherwise the run ends exactly on the target.
                if (m_fPercentPos >= m_fPercentLast)
                {
                    if (m_bLevelUp && m_fPercentPos > 1.0f)
                    {
                        --m_fPercentLast;
                        m_fPercentPos = 0.0f;
                    }
                    else if (m_fPercentLast > 1.0f)
                    {
                        --m_fPercentLast;
                        m_fPercentPos = 0.0f;
                    }
                    else
                    {
                        m_fPercentPos = m_fPercentLast;
                         
			            m_bProcessing	= false;
			            m_bCompleted	= true;
                    }
				}
                else
                {
                    // Example: from 0.8 toward 1.4, reaching 1.0 makes the target 0.4 and restarts
                    // at 0, and the run ends at 0.4.
                    if (m_fPercentLast >= 1.0f && m_fPercentPos >= 1.0)
                    {
                        --m_fPercentLast;
                        m_fPercentPos = 0.0f;
                    }
                }
			}
            else
            {
				m_fPercentPos -= m_fSpeed;
				
                if (m_fPercentPos <= m_fPercentLast)
                {
					m_fPercentPos = m_fPercentLast;
		
					m_bProcessing	= false;
					m_bCompleted	= true;
				}
			}

			m_fTimer = Time.time;

			// The sprite is hidden only once a run ends at or below 0.
			if (m_fPercentPos <= 0.0f && !m_bProcessing && m_pSprite.gameObject.activeSelf)
            {
				m_pSprite.gameObject.SetActive(false);
			}
		
			m_pSprite.fillAmount = m_fPercentPos;
		}
	}
}
