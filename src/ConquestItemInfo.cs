/// <summary>
/// Groups parallel arrays of item data with one conquest record, one friend record and a flag
/// recording whether it was active before.
/// </summary>
public class ConquestItemInfo
{
	public ItemBase[] pItemBase;
	public string[] sIconPath;

	public string[] sName;
	public int[] iLevel;
	public int[] iRare;
	public int[] iGrade;
	public int[] iNumber;
	
	public ConquestInfo pConquestInfo;

	public JCFriend 	pFriendInfo;

	public bool 		bBeforeActive;
}
