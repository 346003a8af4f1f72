/*
 * Holds one asset request and the object it resolves to. DataManager.bLoadAssetBundle chooses the
 * source. With bundles, the asset comes from the ModelAssetData at index iRefCount of the owner's
 * m_pAssetObjs. Without them, Resources.Load reads folder plus name. Animation entries are matched
 * as AnimationClip and all others as GameObject. Each failed attempt adds to iLoadFailCount, and
 * RemoveLinkData clears the link and resets that count.
 */
using UnityEngine;

/// <summary>
/// One model asset to load (biped, part, weapon, animation clip or skill camera), from Resources or,
/// with asset bundles, from its model's loaded bundle.
/// </summary>
public class ModelLoadData
{
	public string strModelName;
	public string strModelFolder;
	public eLoadType eLoadDataType;
	public bool bLoadNow;
	public ModelInfo pRefInfo;
	public int iRefCount;
	public int iModelUseCount;
	public int iLoadFailCount;

	protected GameObject m_pLinkObj;
	protected AnimationClip m_pLinkAnimClip;

	public void LoadData()
	{
		// An asset that is already loaded returns at once, so repeated calls neither reload it nor
		// count a failure.
		if (IsLoadLinkObj())
			return;

		System.Type pType = (eLoadDataType == eLoadType.eLoadAni) ? typeof(AnimationClip) : typeof(GameObject);
		Object pObj = null;

		if (DataManager.bLoadAssetBundle)
		{
			// A missing owner, array or slot, or an index out of range, leaves pObj null, which
			// counts as a failure below.
			if (pRefInfo != null && pRefInfo.m_pAssetObjs != null && iRefCount < pRefInfo.m_pAssetObjs.Length && pRefInfo.m_pAssetObjs[iRefCount] != null)
				pObj = pRefInfo.m_pAssetObjs[iRefCount].GetObj(strModelName, pType);
		}
		else
		{
			pObj = Resources.Load(strModelFolder + strModelName, pType);
		}

		// pObj is a single object, so at most one of these two casts is non-null.
		m_pLinkObj = pObj as GameObject;
		m_pLinkAnimClip = pObj as AnimationClip;

		if (IsLoadLinkObj() == false)
			iLoadFailCount++;
	}

	public bool IsLoadLinkObj()
	{
		if (eLoadDataType == eLoadType.eLoadAni)
			return m_pLinkAnimClip != null;
		return m_pLinkObj != null;
	}

	public GameObject GetLinkObj()
	{
		return m_pLinkObj;
	}

	public AnimationClip GetLinkAnimClip()
	{
		return m_pLinkAnimClip;
	}

	public void RemoveLinkData()
	{
		m_pLinkObj = null;
		m_pLinkAnimClip = null;
		iLoadFailCount = 0;
	}
}
