using UnityEngine;

/// <summary>
/// Loading screen between scenes: a background picture, the load percent with its gauge and a
/// random loading tip. LoadingScene feeds it and SceneManager removes it.
/// </summary>
public class LoadingUI : UIBase
{
	/// <summary>
	/// Number of loading tips (game texts LoadingTip0001 and on).
	/// </summary>
	public static int MAXCOUNT = 10;

	UITexture m_pBGTexture = null;
	UILabel m_pPercentLabel = null;
	UISprite m_pGaugeSprite = null;
	UILabel m_pTipLabel = null;

	public override void Create()
	{
		base.Create();

		m_pBGTexture = FindChild<UITexture>("BGTexture");
		m_pPercentLabel = FindChild<UILabel>("PercentLabel");
		m_pGaugeSprite = FindChild<UISprite>("GaugeSprite");
		m_pTipLabel = FindChild<UILabel>("TipLabel");

		if (m_pTipLabel != null)
		{
			m_pTipLabel.text = DataManager.Instance().GetGameText("LoadingTip" + string.Format("{0:0000}", Random.Range(1, MAXCOUNT + 1)));
		}

		SetLabelText(0);
	}

	/// <summary>
	/// Shows iPercent (0 to 100) as text and gauge.
	/// </summary>
	public void SetLabelText(int iPercent)
	{
		if (iPercent < 0) iPercent = 0;
		else if (iPercent > 100) iPercent = 100;

		if (m_pPercentLabel != null)
		{
			m_pPercentLabel.text = iPercent + "%";
		}

		if (m_pGaugeSprite != null)
		{
			m_pGaugeSprite.type = UIBasicSprite.Type.Filled;
			m_pGaugeSprite.fillAmount = iPercent / 100.0f;
		}
	}

	public void SetBGTexture(UITextureInfo pTex)
	{
		if (m_pBGTexture == null || pTex == null)
		{
			return;
		}

		m_pBGTexture.SetCustomTexture(pTex);
	}

	public override bool Update()
	{
		if (m_pBGTexture != null && m_pBGTexture.m_pCustomTex != null)
		{
			m_pBGTexture.Refresh();
		}
		return true;
	}

	// The loading screen takes no back key; the scene change removes it.
	public override bool IsPossibleClose()
	{
		return false;
	}
}
