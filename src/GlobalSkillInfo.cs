
/// <summary>
/// Holds a skill ID, its level, and friend and enemy flags.
/// </summary>
public class GlobalSkillInfo
{
    public int iSkillID;
    public int iSkillLevel;
    public bool bFriend;
    public bool bEnemy;
    public GlobalSkillInfo()
    {
    }
}
