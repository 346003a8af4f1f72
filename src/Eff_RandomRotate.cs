using UnityEngine;
#pragma warning disable 108
//=============================================================================
// class Eff_RandomRotate
//      : Special Effect Class
//=============================================================================
[AddComponentMenu("Effect/Eff_RandomRotate")]
public class Eff_RandomRotate : MonoBehaviour
{
	//=========================================================================
	// Public, Serializable Member Variables
	//=========================================================================
	/// <summary>
	///maximum rotation value on the x-axis
	/// </summary>
	[SerializeField]
	float m_fRotMaxX;

	/// <summary>
	///maximum rotation value on the z-axis
	/// </summary>
	[SerializeField]
	float m_fRotMaxZ;

	/// <summary>
	///maximum rotation value on the y-axis
	/// </summary>
	[SerializeField]
	float m_fRotMaxY = 360;


	//=========================================================================
	// Public/Protected/Private member methods
	//=========================================================================

	//-------------------------------------------------------------------------
	// Start()
	//-------------------------------------------------------------------------
	void Start()
	{
		// Each angle lies between minus and plus its maximum, so a maximum of 0 leaves that axis
		// unchanged.
		float xPos = Random.Range(-m_fRotMaxX, m_fRotMaxX);
		float yPos = Random.Range(-m_fRotMaxY, m_fRotMaxY);
		float zPos = Random.Range(-m_fRotMaxZ, m_fRotMaxZ);
		// The rotation is added to the existing one and is applied only once, at start.
		transform.Rotate(xPos, yPos, zPos);
	}
}
