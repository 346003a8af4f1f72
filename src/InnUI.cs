/*
 * Shows rotating NPC speech lines in a shop-style UI. The constructor picks a text-ID prefix from
 * the parent object's name and finds the "SpeechBox" panel and its "SpeechLabel". It then counts
 * how many numbered texts exist for each speech kind. SetSpeech picks a random line and starts or
 * restarts the display. Updata must be called every frame: it fades the box in, holds it, fades it
 * out, and plays a sound under the same ID. CreateFadeUI just pairs a UIFade with a creation time.
 */
using UnityEngine;

public class SpeechBoxUI
{



	private UIPanel m_pSpeechBox;
	private UILabel m_pSpeechLabel;

	private bool	m_bDraw;
	private float	m_fTime;
	private int 	m_nState;
	private string  m_pDefaultID;
	/// <summary>
	/// Indexed by ESPEECH, so this order must stay E_INN, E_CLICK, E_BUY, E_READY. A text ID is the
	/// prefix, then one of these suffixes, then a two-digit number.
	/// </summary>
	private string[] m_pSubID = new string[]{ "APPEARANCE", "TALK", "BUY", "READY"};
	private bool    m_bChangeID;
	private string  m_pChangeID;
	private string	m_pEffSoundID;


	private string m_pAudioSource = string.Empty;

	public enum ESPEECH
	{
		E_INN,
		E_CLICK,
		E_BUY,
		E_READY,
		MAXCNT,
	}
	/// <summary>
	/// For each speech kind, the number of consecutive texts counted from 00, filled by the
	/// constructor; a count of 0 makes SetSpeech ignore that kind.
	/// </summary>
	private int[] m_iMaxIDCnt = new int[(int)ESPEECH.MAXCNT];

	public SpeechBoxUI( GameObject pParent )
	{
		switch( pParent.name ) 
		{
			case "arenashopui(Clone)":
				m_pDefaultID = "NPC0994_";
				break;
			case "conquestshopui(Clone)":
				m_pDefaultID = "NPC0995_";
				break;
			case "raidshopui(Clone)":
				m_pDefaultID = "NPC0996_";
				break;
			case "shopui(Clone)":
				m_pDefaultID = "NPC0998_";
				break;
			case "gotchaui(Clone)":
				m_pDefaultID = "NPC0999_";
				break;
			case "guildshopui(Clone)":
				m_pDefaultID = "NPC0993_";
				break;
			case "forgeui(Clone)":
				m_pDefaultID = "NPC0991_";
				break;
			case "costumeshopui(Clone)":
				m_pDefaultID = "NPC0990_";
				break;
			case "magicsynthesisui(Clone)":
				m_pDefaultID = "NPC0989_";
				break;
			// An unknown parent leaves the prefix null and returns before any search, so SetSpeech
			// and Updata do nothing for this instance.
			default:
				m_pDefaultID = null;
				return;

		}

		if( m_pDefaultID == null )
		{
			return;
		}

		UIPanel[] pBoxList = pParent.GetComponentsInChildren<UIPanel>( true );
		UILabel[] pLabel = null;
		UIPanel pSpeechBox = null;
		UILabel pSpeechLabel = null;

		for( int a = 0; a < pBoxList.Length; ++a )
		{
			if( pBoxList[a].name == "SpeechBox" )
			{
				pSpeechBox = pBoxList[a];
				pLabel = pBoxList[a].GetComponentsInChildren<UILabel>(true);
				for( int b = 0; b < pLabel.Length; ++b )
				{
					if( pLabel[b].name == "SpeechLabel" )
					{
						pSpeechLabel = pLabel[b];
						break;
					}
				}
				break;
			}
		}

		// Both are kept only as a pair; if either is missing they stay null and every later call
		// returns early.
		if( pSpeechBox != null && pSpeechLabel != null )
		{
			m_pSpeechBox = pSpeechBox;
			m_pSpeechLabel = pSpeechLabel;
		}

		int nMaxCnt = 0;
		string strID = null;

		for( int i = 0; i < (int)ESPEECH.MAXCNT; ++i )
		{
			nMaxCnt = 0;
			// Steps by tens: it checks 10, 20, … and stops at the first missing ID. Example: texts
			// 00–23 exist, so 10 and 20 are found, 30 is not, and nMaxCnt ends at 20.
			for( int j = 0; j < 10; ++j )
			{

				strID = string.Format(m_pDefaultID + m_pSubID[i] + "{0:00}",nMaxCnt+10);
				if( string.IsNullOrEmpty(DataManager.Instance().GetGameText(strID)) )
				{
					break;
				}
				else
				{
					nMaxCnt += 10;
				}
			}

			// Then steps by ones from that base. Continuing the example, 20–23 exist and 24 does
			// not, so the count is 24. This assumes numbering without gaps from 00.
			for( int j = 0; j < 10; ++j )
			{
				strID = string.Format(m_pDefaultID + m_pSubID[i] + "{0:00}",nMaxCnt);
				if( string.IsNullOrEmpty(DataManager.Instance().GetGameText(strID)) )
				{
					break;
				}
				else
				{
					++nMaxCnt;
				}
			}
			m_iMaxIDCnt[i] = nMaxCnt;
		}
	}

	public void Release()
	{
		// Stops the sound that Updata last started.
		if( m_pAudioSource != null )
		{
			SoundManager.Instance().StopEffect( m_pAudioSource );
		}
	}

	public void SetSpeech( ESPEECH eSpeechKind )
	{

		if( eSpeechKind == ESPEECH.MAXCNT )
		{
			return;
		}



		int nKind =(int)eSpeechKind;
		if( m_pDefaultID == null || m_iMaxIDCnt[nKind] <= 0 )
		{
			return;
		}

		if( m_pSpeechBox == null || m_pSpeechLabel == null )
		{
			return;
		}

		// The index lies in [0, count), so with count 24 it is 0–23.
		int nIndex = UnityEngine.Random.Range( 0, m_iMaxIDCnt[nKind] );
		string id = string.Format(m_pDefaultID + m_pSubID[nKind] + "{0:00}", nIndex );

		m_pChangeID = DataManager.Instance().GetGameText( id );
		if( string.IsNullOrEmpty(m_pChangeID) )
		{
			return;
		}
		else
		{
			// If the line is already on screen, the next index is used, wrapping with modulo. With
			// a count of 1 it wraps to the same line.
			if( m_pChangeID == m_pSpeechLabel.text )
			{
				++nIndex;
				nIndex %= m_iMaxIDCnt[nKind];
				id = string.Format(m_pDefaultID + m_pSubID[nKind] + "{0:00}", nIndex );
				m_pChangeID = DataManager.Instance().GetGameText( id );

			}
		}
		// The text ID doubles as the effect sound ID played when the text appears.
		m_pEffSoundID = id;

		// While a cycle runs, only flag the change: state 1 ends early, and state 2 then restarts
		// at state 0 instead of hiding the box.
		if( m_bDraw == true )
		{
			m_bChangeID = true; 
		}
		else
		{
			m_pSpeechBox.gameObject.SetActive(true);
			m_pSpeechBox.alpha = 0.0f;
			m_fTime = 0.0f;
			m_nState = 0;
			m_bDraw = true;
			m_bChangeID = false;
		}
	}

	public void Updata()
	{
		if( m_bDraw == false )
		{
			return;
		}

		if( m_pDefaultID == null )
		{
			return;
		}

		if( m_pSpeechBox == null || m_pSpeechLabel == null )
		{
			return;
		}

		// Seconds per state: 0 fades in, 1 holds, 2 fades out; the fourth entry is never indexed.
		float[] fStateTime = new float[4]{ 0.2f, 2.5f, 0.2f, 0.0f };
		float fAlpha = 0.0f;

		bool bStateChange = false;

		switch( m_nState )
		{
			case 0:
				// m_fTime is 0 only on the first frame of a cycle, so the text swap and sound
				// happen once per cycle. Any previous sound is stopped first.
				if( m_fTime <= 0.0f )
				{
					m_pSpeechLabel.text = m_pChangeID;
					if(m_pAudioSource != string.Empty)
					{
						SoundManager.Instance().StopEffect( m_pAudioSource );
					}
					SoundManager.Instance().PlayEffect(m_pEffSoundID,false);
					m_pAudioSource = m_pEffSoundID;
				}

				// Linear fade-in, e.g. 0.1 s into 0.2 s gives alpha 0.5.
				fAlpha = m_fTime / fStateTime[m_nState];
				if( m_fTime >= fStateTime[m_nState] )
				{
					bStateChange = true;
					++m_nState;
					m_fTime = 0.0f;
				}
				break;
			case 1:
				fAlpha = 1.0f;
				// A pending change cuts the 2.5 s hold short.
				if( m_bChangeID == true || m_fTime >= fStateTime[m_nState]  )
				{
					bStateChange = true;
					++m_nState;
					m_fTime = 0.0f;
				}
				break;
			case 2:
				fAlpha = 1.0f - m_fTime / fStateTime[m_nState];
				if( m_fTime >= fStateTime[m_nState] )
				{
					bStateChange = true;
					m_nState = 0;
					// With no pending change the box is hidden and drawing stops; otherwise state
					// 0 shows the new text on the next frame.
					if(m_bChangeID == false)
					{
						m_bDraw = false;
						m_pSpeechBox.gameObject.SetActive(false);
					}
					m_bChangeID = false;
					m_fTime = 0.0f;
				}
				break;
		}
		// Clamps alpha to [0, 1], since the time can overshoot the state length by up to one
		// frame.
		if( fAlpha <= 0.0f )
		{
			m_pSpeechBox.alpha = 0.0f;
		}
		else if( fAlpha >= 1.0f )
		{
			m_pSpeechBox.alpha = 1.0f;
		}
		else
		{
			m_pSpeechBox.alpha = fAlpha;
		}

		// Time is not advanced on the frame a state changes, so the next state starts at exactly
		// 0. State 0 relies on this to detect its first frame.
		if( bStateChange == false )
		{
			m_fTime += Time.deltaTime;
		}
	}
}

public class CreateFadeUI
{
	public UIFade pFade;
	public float fCreateTime;
}
