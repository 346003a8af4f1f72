using UnityEngine;
#pragma warning disable 108
//=============================================================================
// class Eff_Rotate
//      : Special Effect Class
//=============================================================================
[AddComponentMenu("Effect/Eff_Rotate")]
public class Eff_Rotate : Eff_Base
{
	//=========================================================================
	// Public, Serializable Member Variables
	//=========================================================================
	/// <summary>
	///rotation speed on the x-axis
	/// </summary>
	[SerializeField]
	float m_RotateSpeedX;
	/// <summary>
	///rotation speed on the z-axis
	/// </summary>
	[SerializeField]
	float m_RotateSpeedZ;
	/// <summary>
	///check if the rotation using local or world.
	/// </summary>
	[SerializeField]
	bool m_bLocal = true;
	/// <summary>
	///rotation speed on the y-axis
	/// </summary>
	[SerializeField]
	float m_RotateSpeedY = 1.0f;

	//=========================================================================
	// Public/Protected/Private member methods
	//=========================================================================

	//-------------------------------------------------------------------------
	// Start()
	//-------------------------------------------------------------------------
	void Start()
	{
		
	}

	//-------------------------------------------------------------------------
	// Update()
	//-------------------------------------------------------------------------
	void Update()
	{
		if(true == m_bLocal)
		{
			// The speeds are in degrees per second about the object's own axes.
			transform.Rotate(new Vector3(m_RotateSpeedX, m_RotateSpeedY, m_RotateSpeedZ ) * GetDeltaTime() );
		}
		if (false == m_bLocal)
		{
			// Here the rotation is about the world axes, so the spin direction stays fixed however
			// the object is turned.
			transform.Rotate(new Vector3(m_RotateSpeedX, m_RotateSpeedY, m_RotateSpeedZ) * GetDeltaTime(),Space.World );
		}
	}
}
