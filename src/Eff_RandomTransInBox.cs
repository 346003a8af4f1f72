using UnityEngine;
#pragma warning disable 108
//=============================================================================
// class Eff_RandomTransInBox
//      : Special Effect Class
//=============================================================================
[AddComponentMenu("Effect/Eff_RandomTransInBox")]
public class Eff_RandomTransInBox : Eff_Base
{
	//=========================================================================
	// Public, Serializable Member Variables
	//=========================================================================
	/// <summary>
	///the speed value for the x-axis
	/// </summary>
	[SerializeField]
	float fXspeed = 1.0f;
	/// <summary>
	///the speed value for the y-axis
	/// </summary>
	[SerializeField]
	float fYspeed = 1.5f;
	/// <summary>
	///the speed value for the z-axis
	/// </summary>
	[SerializeField]
	float fZspeed = 2.0f;
	/// <summary>
	///the maximum dimention value
	/// </summary>
	[SerializeField]
	float fxDim = 0.3f;
	/// <summary>
	///the maximum dimention value
	/// </summary>
	[SerializeField]
	float fyDim = 0.3f;
	/// <summary>
	///the maximum dimention value
	/// </summary>
	[SerializeField]
	float fzDim = 0.3f;
	/// <summary>
	///the maximum speed deviation
	/// </summary>
	[SerializeField]
	float fspeedDeviation;

	//=========================================================================
	// Public/Protected/Private member methods
	//=========================================================================

	//-------------------------------------------------------------------------
	// Start()
	//-------------------------------------------------------------------------
	void Start()
	{
		// The drift is measured from the parent's origin, so the object is moved back to it first.
		transform.localPosition = new Vector3(0, 0, 0);
		// Each speed is changed by up to plus or minus fspeedDeviation, e.g. 1.5 with a deviation
		// of 0.5 gives a value from 1.0 to 2.0.
		fXspeed += Random.Range(-1f, 1f) * fspeedDeviation;
		fYspeed += Random.Range(-1f, 1f) * fspeedDeviation;
		fZspeed += Random.Range(-1f, 1f) * fspeedDeviation;
	}

	//-------------------------------------------------------------------------
	// Update()
	//-------------------------------------------------------------------------
	void Update()
	{
		// The motion is applied in the parent's axes, the same axes the limits below test.
		transform.localPosition += new Vector3(fXspeed, fYspeed, fZspeed) * GetDeltaTime();

		// Abs sets the sign toward the box instead of flipping it, so an object just past the edge
		// cannot flip back and forth and get stuck outside.
		if (transform.localPosition.x > fxDim)
		{
			fXspeed = -Mathf.Abs(fXspeed);
		}
		if (transform.localPosition.x < -fxDim)
		{
			fXspeed = Mathf.Abs(fXspeed);
		}
		if (transform.localPosition.y > fyDim)
		{
			fYspeed = -Mathf.Abs(fYspeed);
		}
		if (transform.localPosition.y < -fyDim)
		{
			fYspeed = Mathf.Abs(fYspeed);
		}
		if (transform.localPosition.z > fzDim)
		{
			fZspeed = -Mathf.Abs(fZspeed);
		}
		if (transform.localPosition.z < -fzDim)
		{
			fZspeed = Mathf.Abs(fZspeed);
		}
	}
}
