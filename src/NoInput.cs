/// <summary>
/// Shows a loading effect once the overlay has stayed active for two seconds. SetActive(true) arms
/// the countdown, Update creates the FxLoading effect when it reaches zero, and SetActive(false)
/// destroys the effect.
/// </summary>
public class NoInput : UIBase {
    protected static float CREATEEFFECTTIME = 2f;

    protected float m_fTime;

    protected UI2DEffect m_pEffect;

    protected bool m_bEffectView = true;

    public NoInput() {
    }
    public override bool Update() {
        // SetEffectView(false) cancels the pending countdown for this activation. The flag is
        // reset so the next SetActive(true) arms the countdown again.
        if (!m_bEffectView) {
            m_fTime = 0f;
            m_bEffectView = true;
        }
        if (m_fTime > 0) {
            m_fTime -= UnityEngine.Time.deltaTime;
            // The m_pEffect check keeps one effect per activation.
            if (m_fTime <= 0 && m_pEffect == null) {
                m_pEffect = UIManager.Instance().Create2DEffect("FxLoading", true);
                if (m_pEffect != null) {
                    UnityEngine.Vector3 vOriginPos = m_pParent.transform.localPosition;
                    UIManager.Instance().SetUI2DEffectPos(m_pEffect, new UnityEngine.Vector3(vOriginPos.x + UIManager.Get2DEffectPosX(-640), vOriginPos.y + UIManager.Get2DEffectPosY(-360), vOriginPos.z));
                }
            }
        }
        return true;
    }
    public void SetEffectView(bool bEffectView) {
        m_bEffectView = bEffectView;
    }
    public override void SetActive(bool bActive) {
        if (bActive) {
            m_fTime = CREATEEFFECTTIME;
        } else if (m_pEffect != null) {
            UIManager.Instance().Destroy2DEffect(m_pEffect);
            m_pEffect = null;
        }
        base.SetActive(bActive);
    }
}
