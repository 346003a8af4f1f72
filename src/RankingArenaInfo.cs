
/// <summary>
/// Parallel arrays for ranking rows, where one index is one row. None are allocated here, so all
/// start as null.
/// </summary>
public class RankingArenaInfo
{
    public int[] iType = null;
    public int[] iRank = null;
    public int[] iWorld = null;
    public int[] iGrade = null;
    public string[] serverName = null;
    public string[] guild = null;
    public string[] nickName = null;
    public int[] iPoint = null;
    public int[] iServerIcon = null;
    public bool[] bMe = null;
};
