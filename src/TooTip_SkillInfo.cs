using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Skill tooltip on a button: while the button is held past the delay, the skill tip window
/// (ButtonTipSkill of the tip screen) shows the skill's name, level, cool time, description and
/// ability lines; release or a drag hides it.
/// </summary>
public class TooTip_SkillInfo : MonoBehaviour
{
	static bool m_bVisible = false;

	GameObject m_pToolTip = null;
	GameObject m_pObject = null;
	SkillData m_pSkillData = null;
	int m_iSkillLevel = 0;
	bool m_bNextLevel = false;
	bool m_bFixX = false;
	float m_fx = 0.0f;
	float m_fy = 0.0f;
	float m_fDelay = 0.5f;

	int m_iPressCount = 0;
	float m_fPressTime = 0.0f;
	bool m_bShow = false;
	Vector3 m_vPush;

	public static bool IsVisible()
	{
		return m_bVisible;
	}

	public void Create(GameObject pToolTip)
	{
		m_pToolTip = pToolTip;
	}

	public SkillData GetSkillData()
	{
		return m_pSkillData;
	}

	/// <summary>
	/// bNextLevel also shows the next level's abilities; fx, fy place the window (0,0 beside the
	/// button), bFixX keeps fx as is.
	/// </summary>
	public void SetTip(GameObject pObject, SkillData pSkillData, int iSkillLevel, bool bNextLevel, float fx, float fy, bool bFixX, float fDelay)
	{
		m_pObject = pObject;
		m_pSkillData = pSkillData;
		m_iSkillLevel = iSkillLevel;
		m_bNextLevel = bNextLevel;
		m_fx = fx;
		m_fy = fy;
		m_bFixX = bFixX;
		m_fDelay = fDelay;
	}

	/// <summary>
	/// The ability line of the skill: a colour tag of eight characters when bColor, then the
	/// ability's name (ItemUI puts its own value after it). bNextLevel adds the line of the next
	/// level with its value.
	/// </summary>
	public static void AddSkillAbilityText(List<string> lstText, SkillData pSkillData, int iLevel, bool bNextLevel, bool bColor)
	{
		if (lstText == null || pSkillData == null) return;

		string strName = DataManager.Instance().GetGameText("SkillAbnormal_" + pSkillData.byAbnormalType) + " ";
		lstText.Add((bColor ? "[ffffff]" : string.Empty) + strName);
		if (bNextLevel == true)
		{
			lstText.Add((bColor ? "[00ff00]" : string.Empty) + strName + string.Format("{0:0.00}%", pSkillData.GetActionBaseParam(iLevel + 1) / 100f));
		}
	}

	// NGUI sends a press and a release as two calls; the first starts the delay, the second hides.
	void OnPress()
	{
		if (m_iPressCount == 0)
		{
			m_iPressCount = 1;
			m_fPressTime = Time.time;
			m_vPush = Input.mousePosition;
		}
		else
		{
			m_iPressCount = 0;
			Hide();
		}
	}

	void Update()
	{
		if (m_iPressCount == 1 && m_bShow == false && Time.time - m_fPressTime > m_fDelay)
		{
			Show();
		}

		if (m_bShow == true && Vector3.Distance(Input.mousePosition, m_vPush) > 32.0f)
		{
			m_iPressCount = 0;
			Hide();
		}
	}

	void Show()
	{
		if (m_pToolTip == null || m_pSkillData == null) return;

		m_pToolTip.SetActive(true);

		List<string> lstStat = new List<string>();
		AddSkillAbilityText(lstStat, m_pSkillData, m_iSkillLevel, m_bNextLevel, true);
		lstStat[0] += string.Format("{0:0.00}%", m_pSkillData.GetActionBaseParam(m_iSkillLevel) / 100f);

		UILabel[] pLabels = m_pToolTip.GetComponentsInChildren<UILabel>(true);
		for (int i = 0; i < pLabels.Length; i++)
		{
			switch (pLabels[i].name)
			{
			case "NameLabel": pLabels[i].text = m_pSkillData.pSkillName; break;
			case "LevelLabel": pLabels[i].text = DataManager.Instance().GetGameText("Word_LV") + m_iSkillLevel; break;
			case "CycleTimeLabel": pLabels[i].text = m_pSkillData.iCoolingTime > 0 ? string.Format("{0:0.0}", m_pSkillData.iCoolingTime * 0.001f) : string.Empty; break;
			case "DescriptionLabel": pLabels[i].text = m_pSkillData.pSkillDesc; break;
			case "StatLabel": pLabels[i].text = string.Join("\n", lstStat.ToArray()); break;
			}
		}

		// Beside the button, unless a place was given.
		Vector3 vPos = m_pObject != null ? m_pObject.transform.localPosition : Vector3.zero;
		float fX = (m_fx != 0.0f || m_bFixX) ? m_fx : vPos.x + m_pToolTip.transform.localScale.x;
		float fY = m_fy != 0.0f ? m_fy : vPos.y;
		m_pToolTip.transform.localPosition = new Vector3(fX, fY, m_pToolTip.transform.localPosition.z);

		m_bShow = true;
		m_bVisible = true;
	}

	void Hide()
	{
		if (m_bShow == false) return;
		if (m_pToolTip != null) m_pToolTip.SetActive(false);
		m_bShow = false;
		m_bVisible = false;
	}
}
