/*
 * Scrolls the "_MainTex" offset of one material slot on this object's Renderer at speeds rolled at
 * random for each loop. Start rolls the first speeds. Each Update first runs down any pause, then
 * advances the loop timer; when a loop ends it rolls new speeds and maybe a new pause. Offsets
 * keep accumulating across loops.
 */
using UnityEngine;
#pragma warning disable 108
//=============================================================================
// class Eff_RandomUVScroller
//      : Special Effect Class
//=============================================================================
[AddComponentMenu("Effect/Eff_RandomUVScroller")]
public class Eff_RandomUVScroller : Eff_Base
{
	//=========================================================================
	// Public, Serializable Member Variables
	//=========================================================================
	[SerializeField]
	int targetMaterialSlot;

	[SerializeField]
	float speedMinX = 0.5f;
	[SerializeField]
	float speedMaxX = 0.5f;

	[SerializeField]
	float speedMinY = 0.5f;
	[SerializeField]
	float speedMaxY = 0.5f;

	[SerializeField]
	float LoopTime = 1f;

	[SerializeField]
	float fDelay;

	[SerializeField]
	float fWaitMinTime;

	[SerializeField]
	float fWaitMaxTime;

	//=========================================================================
	// Non serializable mMember variables
	//=========================================================================
	private float fSpeedX;
	private float fSpeedY;
	private float timeWentX = 0.0f;
	private float timeWentY = 0.0f;
	private float fTime = 0;

	//=========================================================================
	// Public/Protected/Private member methods
	//=========================================================================

	//-------------------------------------------------------------------------
	// Start()
	//-------------------------------------------------------------------------
	void Start()
	{
		SetSpeed();
	}

	void Update ()
	{
		if (fDelay > 0)
		{
			fDelay -= GetDeltaTime();
			if (fDelay > 0)
			{
				return;
			}
			fDelay = 0;
		}
		fTime += GetDeltaTime();
		// With LoopTime 1, the frame that pushes fTime past 1 rolls new speeds and a wait in
		// [fWaitMinTime, fWaitMaxTime]. A wait of zero or less means no pause. This frame still
		// scrolls; the pause starts on the next one.
		if (fTime > LoopTime)
		{
			fTime = 0;
			SetSpeed();
			float fWaitTime = Random.Range(fWaitMinTime, fWaitMaxTime);
			if (fWaitTime > 0)
			{
				fDelay = fWaitTime;
			}
		}

	    // The speed rolled from the X range moves the vertical offset, and the Y range moves the
	    // horizontal one.
	    timeWentY += GetDeltaTime() * fSpeedX;
        timeWentX += GetDeltaTime() * fSpeedY;
		Renderer curRenderer = GetComponent<Renderer>();
        if (curRenderer == null || curRenderer.material == null)
        {
            return;
        }
        // targetMaterialSlot must be below the renderer's material count.
        curRenderer.materials[targetMaterialSlot].SetTextureOffset("_MainTex", new Vector2(timeWentX, timeWentY));
	}

	void SetSpeed()
	{
		// With the defaults, min equals max, so each roll returns 0.5.
		fTime = 0;
        fSpeedX = Random.Range(speedMinX, speedMaxX);
        fSpeedY = Random.Range(speedMinY, speedMaxY);
	}
}
