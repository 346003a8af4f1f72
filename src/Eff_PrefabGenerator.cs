using UnityEngine;
#pragma warning disable 108
//=============================================================================
// class Eff_PrefabGenerator
//      : Special Effect Class
//=============================================================================
[AddComponentMenu("Effect/Eff_PrefabGenerator")]
public class Eff_PrefabGenerator : Eff_Base
{
	//=========================================================================
	// Public, Serializable Member Variables
	//=========================================================================
	/// <summary>
	///a list of prefabs to be spawned.
	/// </summary>
	[SerializeField]
	GameObject[] m_CreateThis;

	/// <summary>
	///the delay time before the begin spawning.
	/// </summary>
	[SerializeField]
	float m_fDelayTime;

	/// <summary>
	///the generation width on the x-axis.
	/// </summary>
	[SerializeField]
	float m_fXWidth;
	/// <summary>
	///the generation width on the y-axis
	/// </summary>
	[SerializeField]
	float m_fYWidth;
	/// <summary>
	///the generation width on the z-axis
	/// </summary>
	[SerializeField]
	float m_fZWidth;
	/// <summary>
	///the maximum rotation value on the x-axis for each prefab
	/// </summary>
	[SerializeField]
	float m_fXRotMax;
	/// <summary>
	///the maximum rotation value on the z-axis for each prefab
	/// </summary>
	[SerializeField]
	float m_fZRotMax;
	/// <summary>
	///check if the generated prefabs will be using the same rotation.
	/// </summary>
	[SerializeField]
	bool m_ballUseSameRotation;
	/// <summary>
	///check if the generated prefabs will set free (in world) or depends on the parent.
	/// </summary>
	[SerializeField]
	bool m_bdetachToWorld;

	/// <summary>
	///enable random time
	/// </summary>
	[SerializeField]
	bool m_bRandomTime;

	/// <summary>
	///Begin, min time
	/// </summary>
	[SerializeField]
	float m_fBeginTime;


	/// <summary>
	///the number of prefabs to be generated.
	/// </summary>
	[SerializeField]
	int m_iThisManyTimes = 3;

	/// <summary>
	///you want to generate the prefabs how many seconds
	/// </summary>
	[SerializeField]
	float m_fOverThisTimes = 1.0f;

	/// <summary>
	///the maximum rotation value on the y-axis for each prefab
	/// </summary>
	[SerializeField]
	float m_fYRotMax = 180;
	/// <summary>
	///the min scale value
	/// </summary>
	[SerializeField]
	float m_fScaleMin = 1.0f;
	/// <summary>
	///the max scale value
	/// </summary>
	[SerializeField]
	float m_fScaleMax = 1.0f;


	/// <summary>
	///End, max time
	/// </summary>
	[SerializeField]
	float m_fEndTime = 0.5f;



	//=========================================================================
	// Non serializable mMember variables
	//=========================================================================
	float m_fRndNr = 0;

	/// <summary>
	///check if the all prefabs are going to have the same rotation.
	/// </summary>
	bool m_bAllRotationDecided = false;
	float m_fTimeCounter = 0;
	int m_iEffectCounter = 0;
	/// <summary>
	///time to trigger to generated prefab.
	/// </summary>
	float m_fTrigger = 0;
	float m_fXRotCur = 0;
	float m_fYRotCur = 0;
	float m_fZRotCur = 0;

	/// <summary>
	///the wait time for each generation
	/// </summary>
	protected float m_fFireRandomTime;
	//=========================================================================
	// Public/Protected/Private member methods
	//=========================================================================

	//-------------------------------------------------------------------------
	// Start()
	//-------------------------------------------------------------------------
	void Start()
	{
		// Clamping to at least one keeps the division below from dividing by zero and guarantees
		// at least one spawn.
		if (m_iThisManyTimes < 1)
		{
			m_iThisManyTimes = 1;
		}
		
		// Even spacing between spawns, e.g. 1 second over 3 prefabs gives one spawn every 0.333
		// seconds.
		m_fTrigger = m_fOverThisTimes / m_iThisManyTimes;


		// In random-time mode the first spawn waits a random time between m_fBeginTime and
		// m_fEndTime instead of the even spacing.
		if (m_bRandomTime == true)
		{
			m_fFireRandomTime = UnityEngine.Random.Range(m_fBeginTime, m_fEndTime);
		}
	}

	//-------------------------------------------------------------------------
	// Update()
	//-------------------------------------------------------------------------
	void Update()
	{
		// The delay counts down only while positive, so once it reaches zero or below this block
		// is skipped for good.
		if (m_fDelayTime > 0)
		{
			m_fDelayTime -= GetDeltaTime();
			if (m_fDelayTime > 0)
			{
				return;
			}
		}
		// Time keeps accumulating even when there is nothing to spawn, so spawns may catch up
		// quickly once prefabs are assigned.
		m_fTimeCounter += GetDeltaTime();

		if (m_CreateThis == null || m_CreateThis.Length == 0)
		{
			return;
		}


		float xPos = 0.0f;
		float yPos = 0.0f;
		float zPos = 0.0f;

		bool bCreate = false;
		if (m_bRandomTime == true)
		{
			// Random-time mode still stops after m_iThisManyTimes spawns.
			if (m_iEffectCounter < m_iThisManyTimes)
			{
				m_fFireRandomTime -= GetDeltaTime();
				if (m_fFireRandomTime < 0)
				{
					m_fFireRandomTime = UnityEngine.Random.Range(m_fBeginTime, m_fEndTime);
					bCreate = true;
				}

			}
		}
		else
		{
			// At most one prefab is created per frame, so a short trigger interval with a long
			// frame spreads spawns over several frames.
			if (m_fTimeCounter > m_fTrigger && m_iEffectCounter < m_iThisManyTimes)
			{
				bCreate = true;
			}
		}


		if (bCreate == true)
		{
			//randomly pick up a prefab to create.
			m_fRndNr = Mathf.Floor(Random.value * m_CreateThis.Length);
			//get the object's xyz position
			xPos = transform.position.x + ((Random.value * (float)m_fXWidth) - m_fXWidth * 0.5f);
			// Each offset is centred on the object, e.g. a width of 2 gives an offset between -1
			// and +1.
			yPos = transform.position.y + ((Random.value * (float)m_fYWidth) - m_fYWidth * 0.5f);
			zPos = transform.position.z + ((Random.value * (float)m_fZWidth) - m_fZWidth * 0.5f);

			//generate the same rotaion or generate differently
			if(m_ballUseSameRotation == false && m_bAllRotationDecided == true)
			{
				// This branch runs only from the second spawn on, giving each later prefab its own
				// rotation; with shared rotation the first one is kept.
				m_fXRotCur = transform.rotation.x + ((Random.value * m_fXRotMax) * 2.0f - m_fXRotMax);
				m_fYRotCur = transform.rotation.y + ((Random.value * m_fYRotMax) * 2.0f - m_fYRotMax);
				m_fZRotCur = transform.rotation.z + ((Random.value * m_fZRotMax) * 2.0f - m_fZRotMax);
			}
			// The first spawn always decides a rotation, and with shared rotation every later
			// prefab reuses it.
			if (m_bAllRotationDecided == false)
			{
				m_bAllRotationDecided = true;
				// transform.rotation.x is a quaternion component, not an angle; the random part
				// spans -m_fXRotMax to +m_fXRotMax.
				m_fXRotCur = transform.rotation.x + ((Random.value * m_fXRotMax) * 2.0f - m_fXRotMax);
				m_fYRotCur = transform.rotation.y + ((Random.value * m_fYRotMax) * 2.0f - m_fYRotMax);
				m_fZRotCur = transform.rotation.z + ((Random.value * m_fZRotMax) * 2.0f - m_fZRotMax);
			}

			//instantiate the object
			GameObject objCreated = (GameObject)Instantiate(m_CreateThis[(int)m_fRndNr], new Vector3(xPos, yPos, zPos), transform.rotation);
			//rotate the object
			if (objCreated != null)
			{
				// The extra rotation is applied on top of the spawner's rotation that was given at
				// instantiation.
				objCreated.transform.Rotate(m_fXRotCur, m_fYRotCur, m_fZRotCur);
				//check if the object should be detach from the object tree.
				if (false == m_bdetachToWorld)
				{
					// Parenting comes before the scale is set, so the random scale below is
					// relative to this spawner.
					objCreated.transform.parent = transform;
				}
				//generate random scale
				float fRandomScale = Random.Range(m_fScaleMin, m_fScaleMax);
				objCreated.transform.localScale = new Vector3(fRandomScale, fRandomScale, fRandomScale);

			}
			// Subtracting instead of resetting carries leftover time into the next interval, so
			// the average rate stays steady.
			m_fTimeCounter -= m_fTrigger;
			m_iEffectCounter++;
		}
	}
}
