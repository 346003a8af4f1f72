/*
 * Base class whose virtual hooks SceneManager calls as scenes change: Create once when built,
 * SceneStart, Update each frame, and SceneEnd with the next scene type. The defaults do nothing
 * except Create's log. It also offers mouse raycast helpers for picking objects and mapping screen
 * points to world points.
 */
using UnityEngine;

public class SceneBase
{
	protected SceneType m_eNowScene;

	public SceneBase()
	{
	}
	
	public virtual void Create()
	{
		DataManager.Log("create base");
	}
	
	public virtual void Update()
	{
	}

	public virtual void SceneStart()
	{
	}

	public virtual void CreateSceneUI()
	{

	}

	public virtual bool IsLoadSceneUI()
	{
		return true;
	}

	public virtual void SceneEnd(SceneType eChangeScene)
	{
	}

	public virtual void DestroySceneUI()
	{

	}
	public SceneType GetNowType()
	{
		return m_eNowScene;
	}

	public GameObject[] GetHitUnitList(Camera pCamera)
	{
		if (pCamera == null)
		{
			return null;
		}

		RaycastHit[] hitList = null;
		GameObject[] go;

		Ray ray = pCamera.ScreenPointToRay(Input.mousePosition);
		hitList = Physics.RaycastAll(ray);
		if (hitList == null || hitList.Length <= 0)
			return null;

		go = new GameObject[hitList.Length];
		int iIndex = 0;
		foreach (RaycastHit hit in hitList)
		{
			go[iIndex] = hit.collider.gameObject;
			iIndex++;
		}
		return go;

	}

	public GameObject GetHitUnit(Camera pCamera)
	{
		if (pCamera == null)
		{
			return null;
		}

		RaycastHit hit;

		Ray ray = pCamera.ScreenPointToRay(Input.mousePosition);

		if (Physics.Raycast(ray.origin, ray.direction * 10, out hit))
		{
			return hit.collider.gameObject;
		}
		return null;
	}

	public Vector3 ScreenToWorld(Camera pCamera, Vector2 screenPos, bool bFind = true)
	{
		Ray ray = pCamera.ScreenPointToRay(screenPos);

		RaycastHit hit;
		if (bFind && Physics.Raycast(ray, out hit))
		{
			return hit.point;
		}
		else
		{
			// With no hit, or when bFind is false, the ray is met with the plane y = 0: origin y
			// 10 and direction y -0.5 give t = 20.
			float t = -ray.origin.y / ray.direction.y;
			return ray.GetPoint(t);
		}
	}
}
