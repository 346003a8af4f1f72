using UnityEngine;

[AddComponentMenu("Effect/Eff_AnimSpeedRandomizer")]

public class Eff_AnimSpeedRandomizer : MonoBehaviour
{
	[SerializeField]
	private float m_fminSpeed = 0.7f;
	[SerializeField]
	private float m_fMaxSpeed = 1.5f;
	// Use this for initialization
	void Start () 
	{
		Animation ani = ((Animation)GetComponent<Animation>());
	   	if( ani != null )
		{
			// Speed is drawn once at Start, uniformly between min and max, and applies only to the
			// default clip.
			ani[ani.clip.name].speed = Random.Range(m_fminSpeed,m_fMaxSpeed);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
