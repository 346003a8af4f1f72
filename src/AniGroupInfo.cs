using System.Collections.Generic;

/// <summary>
/// One animation group of a model: the clip name of each animation type.
/// </summary>
public class AniGroupInfo
{
	protected Dictionary<eAniType, string> m_AniDic = new Dictionary<eAniType, string>();

	public string GetAni(eAniType eType)
	{
		string strAni;
		if (m_AniDic.TryGetValue(eType, out strAni))
			return strAni;
		return null;
	}

	public void SetAni(eAniType eType, string strAni)
	{
		m_AniDic[eType] = strAni;
	}

	public void RemoveAni(eAniType eType)
	{
		m_AniDic.Remove(eType);
	}
}
