/*
 * Shifts this object down by m_BottomY once at start, and only on screens whose height-to-width
 * ratio is within 0.1 of 0.75.
 */
using UnityEngine;

public class UIPos : MonoBehaviour
{
    public const int NONE = 0;
    public const int BOTTOM = 1;
    public const int HARF = 2;

	public int m_BottomY = 240;


	void Start ()
    {
        bool bApply = false;
        if (Mathf.Abs((float)Screen.height / (float)Screen.width - 0.75f) < Mathf.Abs(0.1f))
        {
            bApply = true;
        }

        if (bApply == false)
            return;

		// The two-argument Vector3 sets z to 0.
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y -m_BottomY);
	}

	void Update ()
    {
	
	}
}
