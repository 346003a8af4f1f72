using System.Collections.Generic;

/// <summary>
/// Loads and keeps the animation events of each model's animations, once per model and animation.
/// An animation without an event file gets an empty event list.
/// </summary>
public class AniEventManager
{
	public static string[] EventNames;

	static AniEventManager m_Instance;

	protected Dictionary<string, AniEventInfo> m_EventDic = new Dictionary<string, AniEventInfo>();

	static AniEventManager()
	{
		SetEventNames();
	}

	public static AniEventManager Instance()
	{
		if (m_Instance == null)
			m_Instance = new AniEventManager();
		return m_Instance;
	}

	// 이벤트 종류 이름 (eEvent_ 를 뗀 이름)
	public static void SetEventNames()
	{
		EventNames = new string[(int)eAniEventType.eEvent_Max];
		for (int i = 0; i < EventNames.Length; i++)
		{
			string strName = System.Enum.GetName(typeof(eAniEventType), i);
			if (strName == null)
				strName = string.Empty;
			int iIndex = strName.IndexOf('_');
			EventNames[i] = (iIndex >= 0) ? strName.Substring(iIndex + 1) : strName;
		}
	}

	public AniEventInfo GetEvent(ModelInfo pModel, string strAniName)
	{
		string strKey = ((pModel != null) ? pModel.m_pStrFile : string.Empty) + "/" + strAniName;

		AniEventInfo pInfo;
		if (m_EventDic.TryGetValue(strKey, out pInfo))
			return pInfo;

		pInfo = new AniEventInfo();
		pInfo.Load(pModel, strAniName);
		m_EventDic.Add(strKey, pInfo);
		return pInfo;
	}
}
