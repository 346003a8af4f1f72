/*
 * Holds one animation's events sorted by time, at most MAXANIEVENT. Both loaders clear the list
 * first; the model loader finds the event text under Resources and hands it to the XML loader,
 * which places each Ev element through AddEvent. Indexes follow time order, so they shift after
 * each AddEvent or RemoveAniEvent.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// The events of one animation, kept in time order. Loaded from the animation's event file:
/// &lt;AEventInfo&gt; with one &lt;Ev Type Time P1 P2 P3 P4&gt; per event.
/// </summary>
public class AniEventInfo
{
	public const int MAXANIEVENT = 30;

	protected List<EventParam> m_Events = new List<EventParam>();

	public int GetEventCount()
	{
		return m_Events.Count;
	}

	public EventParam GetEventAni(int iIndex)
	{
		if (iIndex < 0 || iIndex >= m_Events.Count)
			return null;
		return m_Events[iIndex];
	}

	public int GetActionCount()
	{
		int iCount = 0;
		for (int i = 0; i < m_Events.Count; i++)
		{
			if (m_Events[i].m_eEventType == eAniEventType.eEvent_Action)
				iCount++;
		}
		return iCount;
	}

	// 시간 순서 자리에 빈 이벤트를 넣고 그 번호를 돌려준다. 가득 차면 -1.
	public int AddEvent(float fTime)
	{
		if (m_Events.Count >= MAXANIEVENT)
			return -1;

		int iIndex = 0;
		// The scan passes events of equal time, so an event at 0.5 added to times 0.2, 0.5, 0.9
		// goes to index 2, after the earlier 0.5.
		while (iIndex < m_Events.Count && m_Events[iIndex].m_fTime <= fTime)
			iIndex++;

		EventParam pParam = new EventParam();
		pParam.m_fTime = fTime;
		m_Events.Insert(iIndex, pParam);
		return iIndex;
	}

	public void RemoveAniEvent(int iIndex)
	{
		if (iIndex >= 0 && iIndex < m_Events.Count)
			m_Events.RemoveAt(iIndex);
	}

	public bool Load(string strXml)
	{
		m_Events.Clear();
		if (string.IsNullOrEmpty(strXml))
			return false;

		XmlDocument pDoc = new XmlDocument();
		pDoc.XmlResolver = null;
		pDoc.Load(new StringReader(strXml));

		foreach (XmlNode pNode in pDoc.DocumentElement.ChildNodes)
		{
			XmlElement pElement = pNode as XmlElement;
			if (pElement == null || pElement.Name != "Ev")
				continue;

			float fTime;
			// A missing or unreadable Time leaves fTime at 0, so the event sorts among the
			// earliest.
			float.TryParse(pElement.GetAttribute("Time"), out fTime);
			int iIndex = AddEvent(fTime);
			// Once the list is full, the remaining elements are dropped and Load still returns
			// true.
			if (iIndex < 0)
				break;

			EventParam pParam = m_Events[iIndex];
			string strType = pElement.GetAttribute("Type");
			// An unknown Type name keeps the type a new EventParam starts with.
			for (int i = 0; i < AniEventManager.EventNames.Length; i++)
			{
				if (AniEventManager.EventNames[i] == strType)
					pParam.m_eEventType = (eAniEventType)i;
			}
			pParam.m_StrParam = pElement.GetAttribute("P1");
			pParam.m_StrParam2 = pElement.GetAttribute("P2");
			pParam.m_StrParam3 = pElement.GetAttribute("P3");
			pParam.m_StrParam4 = pElement.GetAttribute("P4");
		}
		return true;
	}

	// 모델 폴더의 애니메이션 이벤트 파일 (음성 언어판이 있으면 그것)
	public bool Load(ModelInfo pModel, string strAniName)
	{
		m_Events.Clear();
		if (pModel == null || string.IsNullOrEmpty(strAniName))
			return false;

		string strPath = pModel.GetFolder() + strAniName;
		TextAsset pText = Resources.Load(strPath + DataManager.Instance().GetLocalSoundCVPath(), typeof(TextAsset)) as TextAsset;
		if (pText == null)
			pText = Resources.Load(strPath, typeof(TextAsset)) as TextAsset;
		// The list was already cleared, so a missing file leaves it empty.
		if (pText == null)
			return false;

		return Load(pText.text);
	}
}
