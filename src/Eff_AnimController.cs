/*
 * Plays Animator clips in a loop, choosing each next clip by a weighted random roll over clipList
 * and scheduling AnimationEnd again after the chosen clip's length. Reset, run in the editor,
 * fills an empty clipList from the controller's clips. Update starts the cycle once the base layer
 * reports a playing clip. OnEnable replays the current clip and OnDisable cancels the pending
 * call.
 */
using UnityEngine;
using System.Collections.Generic;

public class Eff_AnimController : MonoBehaviour 
{
	private Animator m_pAnim;

	private AnimationClip curruntClip;
	[SerializeField]
	private List<UIAnimData> clipList = new List<UIAnimData> ();

	void Awake ()
	{
		m_pAnim = gameObject.GetComponent<Animator>();
	}

	void FindAnimClip()
	{
		if(!m_pAnim)
		{
			m_pAnim = gameObject.GetComponent<Animator>();
		}
		
		if(m_pAnim != null && clipList.Count <= 0)
		{
			var ac= m_pAnim.runtimeAnimatorController;

			for( int i = 0; i < ac.animationClips.Length; ++i)
			{
				UIAnimData p = new UIAnimData();
				
				p.m_iIndex = i;
				p.m_pCip = ac.animationClips[i];

				clipList.Add(p);
			}
		}
	}

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		if( curruntClip == null)
		{
			int nLayerIndex = m_pAnim.GetLayerIndex ("Base Layer");

			AnimatorClipInfo[] currentClips = m_pAnim.GetCurrentAnimatorClipInfo( nLayerIndex );

			if ( currentClips.Length > 0 )
			{
				AnimationEnd();
				
				curruntClip = currentClips[0].clip;

				Invoke("AnimationEnd",curruntClip.length);
			}
		}
	}

	void Reset ()
	{
		FindAnimClip ();
	}

	void AnimationEnd()
	{
		CancelInvoke("AnimationEnd");

		int theRandom = Random.Range(0, 100);

		int index = 0;
		for( int i = 0; i < clipList.Count; ++i)
		{
			UIAnimData p = clipList[i];

			// Each entry owns the roll range [index, index + m_iRatio): with ratios 30 and 70, a
			// roll of 45 picks the second. If the ratios sum below 100 and the roll lands past
			// them, curruntClip keeps its previous clip.
			if( theRandom >= index && theRandom < index + p.m_iRatio)
			{
				curruntClip = clipList[i].m_pCip;
				break;
			}

			index += p.m_iRatio;
		}
		
		if (curruntClip != null)
		{
			m_pAnim.Play(curruntClip.name);
			Invoke("AnimationEnd",curruntClip.length);
		}
	}

	void OnEnable()
	{
		if (m_pAnim != null && curruntClip != null)
		{
			m_pAnim.Play(curruntClip.name);
			Invoke("AnimationEnd",curruntClip.length);
		}
	}

	void OnDisable()
	{
		CancelInvoke("AnimationEnd");
	}
}
