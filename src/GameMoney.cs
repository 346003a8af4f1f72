
/// <summary>
/// Process-wide singleton for the player's currency values. A setter raises bChangeCashPoint or
/// bChangeGamePoint only when the value actually changes, and the flag stays true until other code
/// resets it. The four paid and free totals have no change tracking.
/// </summary>
public class GameMoney
{
	public bool bChangeCashPoint;
	public bool bChangeGamePoint;

    private int _CashPoint;
	private int _GamePoint;
    private static GameMoney m_Instance = new GameMoney();

    public int CashPoint
	{
		get {return _CashPoint;}
		set
		{
			if(_CashPoint != value)
			{
				bChangeCashPoint = true;
			}
			_CashPoint = value;
		}
	}
    public int GamePoint
	{
		get {return _GamePoint;}
		set
		{
			if(_GamePoint != value)
			{
				bChangeGamePoint = true;
			}
			_GamePoint = value;
		}
	}
	
	// 유료 캐쉬
    public int RealCashPoint;
	// 무료 캐쉬
    public int FreeCashPoint;
	// 유료 골드
    public int RealGoldPoint;
	// 무료 골드
    public int FreeGoldPoint;

    public static GameMoney Instance()
    {
        // The static initializer already creates the instance, so this branch only runs if
        // m_Instance is somehow null.
        if(m_Instance == null)
        {
        	m_Instance = new GameMoney();
        }

        return m_Instance;
    }
};
