using UnityEngine;
#pragma warning disable 108
//=============================================================================
// class Eff_RandomScale
//      : Special Effect Class
//=============================================================================
[AddComponentMenu("Effect/Eff_RandomScale")]
public class Eff_RandomScale : MonoBehaviour
{
	//=========================================================================
	// Public, Serializable Member Variables
	//=========================================================================
	/// <summary>
	/// the minimum random scale
	/// </summary>
	[SerializeField]
	float fMinScale = 1.0f;
	/// <summary>
	/// the maximum random scale
	/// </summary>
	[SerializeField]
	float fMaxScale = 2.0f;


	//=========================================================================
	// Non serializable mMember variables
	//=========================================================================
	protected float m_fRandomScale;

	protected bool m_bScale;

	//=========================================================================
	// Public/Protected/Private member methods
	//=========================================================================

	//-------------------------------------------------------------------------
	// Start()
	//-------------------------------------------------------------------------
	void Start()
	{

		// When the minimum is larger than the maximum, Random.Range still returns a value between
		// the two.
		m_fRandomScale = Random.Range(fMinScale,fMaxScale);

		//change it to the scale
		transform.localScale = new Vector3(m_fRandomScale, m_fRandomScale, m_fRandomScale);
	}

	//-------------------------------------------------------------------------
	// Update()
	//-------------------------------------------------------------------------
	void Update()
	{

		// On the first frame the scale is written again, so it overrides a scale that another
		// Start set after this one ran.
		if (false == m_bScale)
		{
			//change it to the scale
			transform.localScale = new Vector3(m_fRandomScale, m_fRandomScale, m_fRandomScale);
			m_bScale = true;
		}
	}
}
