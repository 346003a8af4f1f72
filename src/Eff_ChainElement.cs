using UnityEngine;

[AddComponentMenu("Effect/Eff_ChainElement")]
public class Eff_ChainElement : MonoBehaviour 
{
	[SerializeField]
	private ParticleSystem m_pElement;
	
	[SerializeField]
	private eChainElementType eNowType = eChainElementType.ePartical;
	
	// Use this for initialization
	void Start () 
	{
		if (m_pElement != null)
		{
			if (eNowType == eChainElementType.ePartical)
			{
			}
		}
	}
	
	void Awake()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// Particles take fLength as their start size. Other types ignore fLength and are only shown or
	/// hidden by bFullDraw.
	/// </summary>
	public void SetLength(float fLength, bool bFullDraw)
	{
		//
		// Partical의 길이는 Start Size로 조절하고 Mesh의 경우는 오브젝트의 활성화 여부로 처리함.
		
		if (eNowType == eChainElementType.ePartical)
		{
			if (m_pElement != null)
			{
				m_pElement.startSize = fLength;
			}
		}
		else 
		{
			// 메시 배열의 맨 앞 부분.
			if (bFullDraw)
			{
                gameObject.SetActive(true);
            }
			else
			{
                gameObject.SetActive(false);
			}
			
		}
	}
}
