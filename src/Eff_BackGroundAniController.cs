/*
 * Plays a clip chosen by weighted random from animInfo on the legacy Animation component at Start,
 * and again whenever that component stops playing, so the animations keep cycling.
 */
using UnityEngine;

[System.Serializable]
class AniInfo
{
	[SerializeField]
	public AnimationClip anim;
	[SerializeField]
	public int iPlayRate = 50;
}

[System.Serializable]
public class Eff_BackGroundAniController : MonoBehaviour 
{	
	[SerializeField]
	private AniInfo[] animInfo;
	
	// Use this for initialization
	void Start () 
	{
		PlayAnim();
	}
	
	// Update is called once per frame
	void Update ()
	{
		Animation ani = GetComponent<Animation>();
		
		if (ani != null)
		{
			if (ani.isPlaying == false)
			{
				PlayAnim();
			}
		}
	}
	
	void PlayAnim()
	{
		if (animInfo == null || animInfo.Length == 0)
		{
			return;
		}
		
		AnimationClip curruntClip = null;
		
		int Total = 0;
		int i = 0;
		
		// 전체 합계 구하기.
		for (i = 0; i < animInfo.Length; ++i)
		{
			if (animInfo[i].anim != null)
			{
				Total += animInfo[i].iPlayRate;
				curruntClip = animInfo[i].anim;
			}
		}
		
		int index = Random.Range(0, Total);
		Total = 0;
		
		// 구해진 최대 최소 범위를 이용해서 확률 구하기.
		
		for (i = 0; i < animInfo.Length; ++i)
		{
			if (animInfo[i].anim == null)
			{
				continue;
			}
			
			Total += animInfo[i].iPlayRate;
			
			// Entries with no clip are skipped. The roll runs from 0 to Total - 1, and an entry
			// wins when the roll is at most the running sum: with rates 50 and 50, rolls 0–50 pick
			// the first and 51–99 the second.
			if (index <= Total)
			{	
				curruntClip = animInfo[i].anim;
				
				break;
			}
		}

		
		if (curruntClip != null)
		{
			Animation ani = GetComponent<Animation>();
			
			if (ani != null)
			{
				ani.Play(curruntClip.name);
			}
		}
	}
}
