/*
 * Plays a timed splash sequence: a logo sprite fades in and out over a UI camera, then the object
 * opens the login UI and destroys itself once a title or login screen exists. Start finds the
 * sprites and camera and records the start time. Update then steps through the states in m_eLogo.
 * Each state compares Time.time with m_fTimer and resets the timer when it moves on. On Android a
 * white-background wait comes before the first fade, and m_iFrame walks m_pCISprite until it
 * reaches a null slot or the array end.
 */
using UnityEngine;

public class CIUI : MonoBehaviour
{
    protected Camera m_pUICamera;			    // UI 카메라

    // CI들
    protected UISprite   [] m_pCISprite = new UISprite[3];

    // 편집 가능 변수
    float START_DELAY = 0.2f;           // Init 딜레이 타임
    float END_DELAY = 0.2f;             // Exit 딜레이 타임
    float GOOGLE_DELAY = 0.5f;          // GooglePlay 이후 딜레이 타임
    float FADE_SPEED = 1.5f;            // Fade In/Out 속도
    float SHOW_TIME = 0.7f;             // 로고 보여지는 시간

    // 내부 변수
    bool m_bCreateOtherUI = false;
    bool m_bAgreementMode = false;

    float m_fTimer;                     // 딜레이 용 타이머
    /// <summary>
    /// Used as the index of the sprite being faded, not as a count: FadeOut raises it after each
    /// logo, and the sequence ends at the first null slot.
    /// </summary>
    int m_iFrame = 0;                   // CI 갯수
    
    private ELogo m_eLogo = ELogo.Init;     // 순서

    void Start()
    { 
        // 버튼들 위치 조정
        UIManager.SetLetterBox();
        
        // CI 스프라이트 찾기
        UISprite[] pSprite = gameObject.GetComponentsInChildren<UISprite>(true);
        // Only ElleLor goes into slot 0. The other logos are hidden, so only one logo is ever
        // shown.
        for (int i = 0; i < pSprite.Length; i++)
        {
            if (pSprite[i].name == "GooglePlay")
            {
                pSprite[i].gameObject.SetActive(false);
            }
            else if (pSprite[i].name == "FenvirioGames")
            {
                pSprite[i].gameObject.SetActive(false);
            }
            else if (pSprite[i].name == "LanroZo")
            {
                pSprite[i].gameObject.SetActive(false);
            }
            else if (pSprite[i].name == "ElleLor")
            {
                // Slots 1 and 2 of the three-slot array are never filled, so FadeOut reaches a
                // null slot and ends the sequence after this one logo.
                m_pCISprite[0] = pSprite[i];
                m_pCISprite[0].color = Color.clear;
                m_pCISprite[0].gameObject.SetActive(true);
            }
        }

        // Inactive children are included. Only the first camera found is used, and its black
        // background turns white on Android when Init ends.
        Camera[] pCamera = gameObject.GetComponentsInChildren<Camera>(true);
        if (pCamera.Length > 0 && pCamera[0] != null)
        {
            m_pUICamera = pCamera[0];
            m_pUICamera.backgroundColor = new Color(0, 0, 0, 1);
        }

        // 사운드 확인
        // 데이터 다운로드에서 넘어올 경우 Sound가 로드되어있지 않아서 들리지 않는 문제 수정
        GameObject pSoundListenerObj = GameObject.Find("Loop");
        if (pSoundListenerObj != null &&
            pSoundListenerObj.GetComponent<AudioListener>() == null)
        {
            pSoundListenerObj.AddComponent<AudioListener>();
        }

        m_fTimer = Time.time;
        m_iFrame = 0;
        m_eLogo = ELogo.Init;
    }

    void OnGUI()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        if (!GooglePlayDownloader.RunningOnAndroid())
        {
            GUI.Label(new Rect(10, 10, Screen.width - 10, 20), "Use GooglePlayDownloader only on Android device!");
            return;
        }
    }

    void Update()
    {
        if (m_bAgreementMode && Application.platform == RuntimePlatform.Android)
        {
            if (!AgreementUI.m_bClose)
            {
                UIManager.Instance().AddUI("AgreementUI");
            }

            if (AgreementUI.m_bClose)
            {
                m_bAgreementMode = false;
                m_pUICamera.backgroundColor = Color.white;
            }

            return;
        }

        switch(m_eLogo)
        {
            case ELogo.Init :
                {
                    // After 0.2 s, Android first goes to Wait with a white background; other
                    // platforms start fading at once.
                    if (Time.time - m_fTimer >= START_DELAY)
                    {
                        m_fTimer = Time.time;
                        if (Application.platform == RuntimePlatform.Android)
                        {
                            m_pUICamera.backgroundColor = Color.white;
                            m_eLogo = ELogo.Wait;
                        }
                        else
                        {
                            m_eLogo = ELogo.FadeIn;
                        }
                    }
                    break;
                }
            case ELogo.Wait:
                {
                    if (Time.time - m_fTimer > GOOGLE_DELAY)
                    {
                        m_fTimer = Time.time;
                        m_eLogo = ELogo.FadeIn;
                    }
                    break;
                }
            case ELogo.FadeIn:
                {
                    // FADE IN
                    float fCurAngle = (Time.time - m_fTimer) * 90 * FADE_SPEED;
                    // Clamping to exactly 90 is what lets the == 90 test below succeed. Without it
                    // the float angle would overshoot and the state would never change.
                    if (fCurAngle > 90)
                    {
                        fCurAngle = 90;
                    }

                    // The angle grows by 90 × 1.5 = 135 degrees per second, so it reaches 90 after
                    // about 0.67 s. At 0.33 s it is 45 and the alpha is sin 45° ≈ 0.71.
                    float fAlpha = Mathf.Sin(fCurAngle * Mathf.PI / 180);

                    if (fCurAngle == 90)
                    {
                        m_fTimer = Time.time;
                        m_eLogo = ELogo.Show;
                    }

                    m_pCISprite[m_iFrame].color = new Color(1, 1, 1, fAlpha);
                    break;
                }
            case ELogo.Show:
                {
                    if (Time.time - m_fTimer > SHOW_TIME)
                    {
                        m_fTimer = Time.time;
                        m_eLogo = ELogo.FadeOut;
                    }
                    break;
                }
            case ELogo.FadeOut:
                {
                    // This is the same 0.67 s ramp as FadeIn, mirrored: at 45 degrees the alpha is
                    // 1 − 0.71 ≈ 0.29.
                    float fCurAngle = (Time.time - m_fTimer) * 90 * FADE_SPEED;
                    if (fCurAngle > 90)
                    {
                        fCurAngle = 90;
                    }

                    float fAlpha = 1 - Mathf.Sin(fCurAngle * Mathf.PI / 180);

                    if (fCurAngle == 90)
                    {
                        m_pCISprite[m_iFrame].color = new Color(1, 1, 1, 0);
                        m_fTimer = Time.time;
                        // The index moves on before the bounds and null check. With only slot 0
                        // filled it becomes 1, finds a null slot and goes to Exit. The length test
                        // keeps a full array from being read past its end.
                        m_iFrame++;
                        if (m_iFrame == m_pCISprite.Length ||
                            m_pCISprite[m_iFrame] == null)
                        {
                            m_eLogo = ELogo.Exit;
                        }
                        else
                        {
                            m_eLogo = ELogo.FadeIn;
                        }
                    }
                    else
                    {
                        m_pCISprite[m_iFrame].color = new Color(1, 1, 1, fAlpha);
                    }
                    break;
                }
            // Off Android, about 0.2 + 0.67 + 0.7 + 0.67 + 0.2 ≈ 2.4 s pass before this state
            // acts; Android adds 0.5 s of Wait.
            case ELogo.Exit:
                {
                    // m_fTimer is not reset here, so once END_DELAY has passed this branch runs on
                    // every later frame. The first run creates the login UI, and later runs wait
                    // for it.
                    if (Time.time - m_fTimer > END_DELAY)
                    {
						LoginScene pLogin = (LoginScene)SceneManager.Instance().GetScene(SceneType.EScene_Login);

                        if (!m_bCreateOtherUI)
                        {
                            pLogin.CreateLoginUI();

                            m_bCreateOtherUI = true;
                        }
						else
                       {
							// Leaves Update without destroying until at least one of these four
							// title or login UIs is registered with UIManager.
							if (UIManager.Instance().GetUI("TitleUI") == null &&
                               UIManager.Instance().GetUI("TitleSmallSizeUI") == null &&
                               UIManager.Instance().GetUI("LoginUI") == null &&
                               UIManager.Instance().GetUI("LoginSmallSizeUI") == null)
                                return;

                            Destroy(gameObject, 0.1f);
                        }
                    }
                    break;
                }
        }
    }

	public void CloseAgreement()
	{
        m_bAgreementMode = false;
	}
}
