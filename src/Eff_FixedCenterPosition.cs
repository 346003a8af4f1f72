/*
 * Pins this object's local position each frame to a centre chosen once in Awake. In the game scene
 * it is (8, 0.05, 1000) on raid stages, or GetNowMainCameraX at z 1000 for a summoner skill, or at
 * z 0 otherwise. Elsewhere it is (0, 0.05, 0) when a camera tagged MainCamera exists; otherwise
 * the starting position is kept.
 */
using UnityEngine;

/// <summary>
/// 이펙트를 카메라 앞으로 셋팅 하기 위해 만듬.
/// </summary>
[AddComponentMenu("Effect/Eff_FixedCenterPosition")]
public class Eff_FixedCenterPosition : MonoBehaviour 
{
	protected Vector3 vCenterPos;
	
	void Awake () 
	{
		vCenterPos = gameObject.transform.localPosition;
		
		if (SceneManager.Instance().IsNowScene(SceneType.EScene_Game))
		{
			GameScene pScene = SceneManager.Instance().GetScene(SceneType.EScene_Game) as GameScene;
			
			if (pScene != null)
			{
				if (DataManager.Instance().IsRaidType(pScene.GetNowStageType()) 
					|| pScene.GetNowStageType() == EPlaySlotType.EPlaySlotType_ConquestRaid)
				{
					vCenterPos = new Vector3(8.0f, 0.05f, 1000.0f);
				}
				// 소환사 스킬의 경우는 추가로 1000.0f 만큼 Z 값을 더함.
				else if (pScene.m_bIsSummonerSkillUse)
				{
				    vCenterPos = new Vector3(pScene.GetNowMainCameraX(), 0.05f, 1000.0f);
				} else
				{
					vCenterPos = new Vector3(pScene.GetNowMainCameraX(), 0.05f, 0.0f);
				}
			}
		}
		else
		{
			Camera[] pCameras = FindObjectsOfType(typeof(Camera)) as Camera[];
			if (pCameras != null)
			{
				int i = 0;
				for (i = 0; i < pCameras.Length; ++i)
				{
					if (string.IsNullOrEmpty(pCameras[i].tag) == false
						&& pCameras[i].tag == "MainCamera")
					{
						vCenterPos = new Vector3(0, 0.05f, 0);
						break;
					}
				}
			}
		}
		
		gameObject.transform.localPosition = vCenterPos;
	}
	
	void Update()
	{
		gameObject.transform.localPosition = vCenterPos;
	}
}
