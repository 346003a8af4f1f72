using UnityEngine;

[AddComponentMenu("Effect/Eff_FixedRotation")]
public class Eff_FixedRotation : MonoBehaviour 
{
	public Vector3 vEulerAngles = Vector3.zero;
	
	void Awake ()
	{	
		gameObject.transform.localEulerAngles = vEulerAngles;
	}
	
	// Use this for initialization
	void Start () 
	{
		gameObject.transform.localEulerAngles = vEulerAngles;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Set in Awake, Start and every frame, so the local rotation always stays vEulerAngles.
		gameObject.transform.localEulerAngles = vEulerAngles;
	}
}
