using UnityEngine;

/// <summary>
/// Progress of sending friendship points to every friend at once: "sent / total" with a gauge.
/// FriendUI feeds the count; -1 means the run stopped on an error. The OK button closes it once
/// the run is over.
/// </summary>
public class FriendGiftAllUi : UIBase
{
	int m_iCount = 0;
	int m_iMaxCount = 0;

	UILabel m_pCountLabel = null;
	UISprite m_pGaugeSprite = null;
	UIButton m_pOKButton = null;

	public override void Create()
	{
		base.Create();

		m_pCountLabel = FindChild<UILabel>("CountLabel");
		m_pGaugeSprite = FindChild<UISprite>("GaugeSprite");
		m_pOKButton = FindChild<UIButton>("OKButton");

		UILabel pTitle = FindChild<UILabel>("TitleLabel");
		if (pTitle != null) pTitle.text = DataManager.Instance().GetGameText("Friend_GiftAll");

		Refresh();
	}

	public void SetMaxCount(int iMaxCount)
	{
		m_iMaxCount = iMaxCount;
		Refresh();
	}

	public void SetCount(int iCount)
	{
		if (iCount < 0)
		{
			// The run stopped on an error.
			UIManager.Instance().RemoveUI("FriendGiftAllUi");
			return;
		}

		m_iCount = iCount;
		Refresh();
	}

	bool IsEnd()
	{
		return m_iCount >= m_iMaxCount;
	}

	void Refresh()
	{
		if (m_pCountLabel != null) m_pCountLabel.text = m_iCount + "/" + m_iMaxCount;
		if (m_pGaugeSprite != null)
		{
			m_pGaugeSprite.type = UIBasicSprite.Type.Filled;
			m_pGaugeSprite.fillAmount = m_iMaxCount > 0 ? (float)m_iCount / m_iMaxCount : 1.0f;
		}
		SetEnabled(m_pOKButton, IsEnd());
	}

	public override void OnClick(GameObject gs)
	{
		if (gs.name == "OKButton" && IsEnd())
		{
			CloseUI();
		}
	}

	public override bool IsPossibleClose()
	{
		return IsEnd();
	}

	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("FriendGiftAllUi");
		return true;
	}
}
