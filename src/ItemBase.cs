/// <summary>
/// Common part of every table item (characters, equipment, etc items, upgrade sources): one DS
/// row starts with these columns.
/// </summary>
public class ItemBase
{
	public int iID;
	/// <summary>
	/// 1 character, 2 etc item, 3 equipment, 4 upgrade source; set by the subclass.
	/// </summary>
	public int iItemGroup;
	public int iIconID;
	public string pItemName;
	public string pItemDescription;

	// NGUI colour codes by rarity, 1 to 6.
	static string[] s_strRareColor = { "ffffff", "ffffff", "5fe35f", "4fa8ff", "c86cff", "ffa028", "ff4a4a" };

	public virtual void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out iID);
		pFile.ReadNumber(out iIconID);
		pFile.ReadString(out pItemName);
		pFile.ReadString(out pItemDescription);
	}

	protected virtual int GetRare()
	{
		return 1;
	}

	/// <summary>
	/// Texture path of the icon: "item/icon_0012" for icon 12; a big icon adds "_b".
	/// </summary>
	public virtual string GetIconFileName(bool bBig = false, bool bPiece = false, int iDisplayID = 1)
	{
		return string.Format("item/icon_{0:0000}", iIconID) + (bBig ? "_b" : string.Empty);
	}

	/// <summary>
	/// The name in the colour of its rarity, e.g. "[4fa8ff]Sword[-]".
	/// </summary>
	public string GetItemColorName()
	{
		int iRare = GetRare();
		if (iRare < 0 || iRare >= s_strRareColor.Length)
			iRare = 0;

		return "[" + s_strRareColor[iRare] + "]" + pItemName + "[-]";
	}
}
