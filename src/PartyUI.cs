using UnityEngine;

/// <summary>
/// Holds one ship slot of a party. The power value is drawn with up to six digit sprites, one per
/// sprite.
/// </summary>
public class PartyUI
{	
	/// 우주선 상세
	public UIButton m_pStartButton;								///< 시작 버튼

	public GameObject m_pActiveObject;							///< 활성화 되있을시만 활성화되는 오브젝트들

	public GameObject m_pDeActiveObject;						///< 비활성화 되있을시만 활성화되는 오브젝트들
	
	public GameObject m_pEmptyObject;							///< 비어있을시만 활성화되는 오브젝트들

	public MyShipData m_pMyShip;								///< 우주선 데이터

	public int m_iDescIndex;									///< 우주선 데이터 인덱스

	public UILabel m_pShipLabel;

	public GameObject m_AlReadyObj;								///< 이미 출발해 있는 우주선

	public UISprite[] m_pPowerNumberSprites = new UISprite[6];

	public GameObject[] m_pSlotObj = new GameObject[6];

	public void EnablePowerLabel(bool bEnable)
	{
		for (int i = 0; i < 6; ++i)
		{
			if (null != m_pPowerNumberSprites[i])
			{
				m_pPowerNumberSprites[i].gameObject.SetActive(bEnable);
			}
		}
	}

	/// <summary>
	/// Negative power is ignored, and anything above 999999 shows only its lowest six digits. Zero
	/// shows a single "0".
	/// </summary>
	public void SetPowerLabel (int iPower)
	{
		if (0 > iPower)
		{
			return;
		}

		if (null == m_pPowerNumberSprites || m_pPowerNumberSprites.Length != 6)
		{
			return;
		}

		int i = 0;
		int iJarisu = 1;
		int iMaxJarisu = 1;

		// 전투력의 자리수 구함

		for (i = 1; i <= 6; ++i)
		{
			if (iPower >= iJarisu)
			{
				iMaxJarisu = i;
				iJarisu *= 10;
			}
			else break;
		}

		// 맥스 자리수부터 숫자를 추출해 대입해 줌
		for (i = iMaxJarisu - 1; i >= 0; --i)
		{
			m_pPowerNumberSprites[i].gameObject.SetActive(true);
			m_pPowerNumberSprites[i].bMakePixelPerfect = true;
			m_pPowerNumberSprites[i].spriteName = (iPower % 10).ToString();
			m_pPowerNumberSprites[i].transform.localPosition = new Vector3(0, 0, 0);
			m_pPowerNumberSprites[i].MakePixelPerfect();

			iPower = iPower / 10;
		}

		if (1 < iMaxJarisu)
		{
			float fTotalWidth = 0.0f;
			float fCurWidth = 0.0f;
			// 전체 숫자의 길이를 구해줌
			for (i = 0; i < iMaxJarisu; ++i)
			{
				//맨 왼쪽과 오른쪽 숫자는 시작하는곳이 달라서 0.5 만 사용
				if (i == 0 || i == iMaxJarisu - 1)
					fTotalWidth += m_pPowerNumberSprites[i].transform.localScale.x * 0.5f;
				else
					fTotalWidth += m_pPowerNumberSprites[i].transform.localScale.x;
			}

			for (i = 0; i < iMaxJarisu; ++i)
			{
				if (i > 0)
				{
					fCurWidth += m_pPowerNumberSprites[i].transform.localScale.x * 0.5f;
				}

				// 이팩트가 중앙 앵커에 대해 붙기때문에 우선 왼쪽으로 붙임
				m_pPowerNumberSprites[i].transform.localPosition = new Vector3(fCurWidth, 0, 0);
				fCurWidth += (m_pPowerNumberSprites[i].transform.localScale.x * 0.5f);
			}

			//최종 오브젝트의 중앙값 만큼 뺴줌
			for (i = 0; i < iMaxJarisu; ++i)
			{
				// Shifts by half the span to centre the row. In the example the positions 0, 20,
				// 40 become -20, 0, 20.
				m_pPowerNumberSprites[i].transform.localPosition = new Vector3(m_pPowerNumberSprites[i].transform.localPosition.x - fTotalWidth * 0.5f, 0, 0);
			}
		}

		// 나머지 숫자 지워줌
		for (i = iMaxJarisu; i < 6; ++i)
		{
			m_pPowerNumberSprites[i].gameObject.SetActive(false);
		}
	}
}
