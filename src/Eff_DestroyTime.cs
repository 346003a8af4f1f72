using UnityEngine;

[AddComponentMenu("Effect/Eff_DestroyTime")]
public class Eff_DestroyTime : Eff_Base
{
	[SerializeField]
	private float m_fDestroyTime = 1.0f;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_fDestroyTime -= GetDeltaTime();
		
		// The object lasts m_fDestroyTime seconds of effect time, and Destroy is requested every
		// frame until it goes.
		if( m_fDestroyTime <= 0 )
		{
			Destroy(gameObject, 0.01f);
		}
	}
}
