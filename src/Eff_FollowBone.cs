/*
 * Finds at Start a transform named Follow among the parent's descendants, with the last match
 * winning, and copies its world position onto this object every frame.
 */
using UnityEngine;

[System.Serializable]
public class Eff_FollowBone : MonoBehaviour 
{
	protected Transform pFollow;
	[SerializeField]
	private string Follow = "Bip001";
	
	void Start () 
	{
		if (this.transform.parent == null)
		{
			return;
		}
		
		Transform[] pChilds = this.transform.parent.GetComponentsInChildren<Transform>();
		
		int i = 0;
		for (i = 0; i < pChilds.Length; ++i)
		{
			if (pChilds[i].name == Follow)
			{
				pFollow = pChilds[i];
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (pFollow != null)
		{
			transform.position = pFollow.position;
		}
	}
}
