using UnityEngine;

/// <summary>
/// The assets of one loaded model bundle; GetObj finds one by name and type.
/// </summary>
public class ModelAssetData
{
	public Object[] m_pObjs;

	public Object GetObj(string strName, System.Type pType)
	{
		if (m_pObjs == null || string.IsNullOrEmpty(strName))
			return null;

		for (int i = 0; i < m_pObjs.Length; i++)
		{
			if (m_pObjs[i] == null)
				continue;

			if (string.Compare(m_pObjs[i].name, strName, true) != 0)
				continue;

			if (pType == null || pType.IsAssignableFrom(m_pObjs[i].GetType()))
				return m_pObjs[i];
		}

		return null;
	}
}
