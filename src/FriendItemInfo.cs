
/// <summary>
/// Per-slot display arrays for one list row, plus a friend state and friend record.
/// </summary>
public class FriendItemInfo
{
    public ItemBase[] pItemBase;
    public string[] sIconPath;
    public string[] sName;
    public int[] iLevel;
    public int[] iRare;
    public int[] iGrade;
    public int[] iNumber;
    public EFriendState iFriendState;
    public JCFriend pFriendInfo;
}
