/// <summary>
/// Timing and scale settings for a grade-change effect.
/// </summary>
public class ChangeGradeEffect
{
    public float m_fChangeBiasTime; //가운데있으며 성장치가 조금씩 변화는 시간
    public float m_fMaxBiasTime; //최대시간
    public bool m_bRefeat; //자동 반복
    public float m_fOriginScale; // 원래 스케일
    /// <summary>
    /// Equals 0.75.
    /// </summary>
    public float m_fDelayTime = 300.0f * 0.0025f; // 딜레이 시간
    public float m_fUpgradeRefreshTime; //업그레이드 업데이트
    public bool m_bActive; // 성장액티브
}
