
public class ReplayInfo
{
	/// <summary>
	/// 리플레이 Unit
	/// </summary>
	public int iSelUnit = -1;
	/// <summary>
	/// 리플레이 Item
	/// </summary>
	public int iSelItem = -1;
	/// <summary>
	/// 리플레이 유닛 조합(0~2번째 슬롯)
	/// </summary>
	public int[] iSelCombine = new int[3];
    /// <summary>
    /// 리플레이할 타입
    /// </summary>
    public EPlaySlotType eReplayStageType;
	/// <summary>
	/// 스테이지 강제 종료
	/// </summary>
	public bool bExitStage;
	/// <summary>
	/// 리플레이 스테이지
	/// </summary>
	public bool bReplayStage;
	
	/// <summary>
	/// 상점,대장간에서 강화 버튼을 눌러 들어왔다.
	/// </summary>
	public bool bBeStrongButton;

	/// <summary>
	/// 용병술집에 입장한 유저의 적용되는 장비
	/// </summary>
	public bool bArenaVisitPlayer;
	
	
	public ReplayInfo()
	{
		Init();
	}
	
	/// <summary>
	/// Every selection goes back to -1, meaning none, and the stage flags are cleared;
	/// bArenaVisitPlayer and eReplayStageType are not reset.
	/// </summary>
	public void Init()
	{
		iSelUnit = -1;
		iSelItem = -1;

		for( int i = 0 ; i < iSelCombine.Length ; ++i )
		{
			iSelCombine[i] = -1;	
		}
		
		bExitStage = false;
		bReplayStage = false;
		bBeStrongButton = false;
	}
}
