/*
 * On screens whose height-to-width ratio is within 0.1 of 0.75, enlarges this object's height once
 * at start and shifts it down by half of the added 240 units. A clipped UIPanel grows its clip
 * range. An object with UIDragPanelContents has its scale multiplied. Any other object grows its
 * scale by the rule chosen in m_iType.
 */
using UnityEngine;

public class UISize : MonoBehaviour
{
    public const int NONE = 0;
    public const int PIXEL = 1;
    public const int PERCENT = 2;

	public int m_iType = 0;

	private float m_fAddHeight = 240.0f;
    /// <summary>
    /// 3 divided by 2.25f is float division, about 1.333.
    /// </summary>
    private float m_fAddScale =  3/2.25f;

	void Start ()
    {
        bool bApply = false;
        if (Mathf.Abs((float)Screen.height / (float)Screen.width - 0.75f) < Mathf.Abs(0.1f))
        {
            bApply = true;
        }

        if (bApply == false)
            return;

		UIPanel		pPanelTarget;
		UIDragPanelContents pDragPanel;

		pPanelTarget = gameObject.GetComponent<UIPanel>();
		pDragPanel = gameObject.GetComponent<UIDragPanelContents>();

		if (pPanelTarget != null && pPanelTarget.clipping != UIDrawCall.Clipping.None)
        {
			float fPositionY = pPanelTarget.clipRange.y;
			float fScale = pPanelTarget.clipRange.w + m_fAddHeight;

			if (m_iType != NONE)
			    pPanelTarget.clipRange = new Vector4(pPanelTarget.clipRange.x, fPositionY - m_fAddHeight/2.0f, pPanelTarget.clipRange.z, fScale);
		}
		else 
        if (pDragPanel != null)
		{
			float fPositionY = gameObject.transform.localPosition.y;
			float fScale = gameObject.transform.localScale.y * m_fAddScale;

			if (m_iType != NONE)
            {
				// The two-argument Vector3 sets z to 0.
				gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x, fScale);
				gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, fPositionY - m_fAddHeight/2.0f);
			}
		}
		else
        {
			float fPositionY = gameObject.transform.localPosition.y;
			float fScale = gameObject.transform.localScale.y + m_fAddHeight;
			float fScaleExtend = gameObject.transform.localScale.y * m_fAddScale;

			// PIXEL adds 240, so 600 becomes 840; PERCENT multiplies by 3/2.25, so 600 becomes
			// 800. The downward shift below applies even for NONE.
			if (m_iType == PIXEL)
				gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x, fScale);
			else
			if (m_iType == PERCENT)
				gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x, fScaleExtend);

			gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, fPositionY - m_fAddHeight/2.0f);
		}
		
	}

	void Update ()
    {
	}
}
