
/*  JCItemEquip.cs */
public class JCItemEquip
{
    public int m_UID;
    public int m_TID;
    public byte m_Level;
    public int m_EXP;
    public byte m_Grade;
    public byte m_Rare;
    public DB_EQUIPMENT_OPTION_DATA[] m_DefaultOption;
    public DB_EQUIPMENT_OPTION_DATA[] m_ExpandOption;

	/// <summary>
	/// The default constructor only creates the two three-entry option arrays.
	/// </summary>
	public JCItemEquip()
	{
		this.m_DefaultOption = new DB_EQUIPMENT_OPTION_DATA[3];
		this.m_ExpandOption = new DB_EQUIPMENT_OPTION_DATA[3];
	}

    /// <summary>
    /// Copies the identity, level, experience, grade and rarity from a DB_EQUIPMENT_DATA, then
    /// three default and three expand options.
    /// </summary>
    public JCItemEquip( DB_EQUIPMENT_DATA data )
	{
		this.m_DefaultOption = new DB_EQUIPMENT_OPTION_DATA[3];
		this.m_ExpandOption = new DB_EQUIPMENT_OPTION_DATA[3];

        this.m_UID = data.m_UID;
        this.m_TID = data.m_TID;
        this.m_Level = data.m_Level;
        this.m_EXP = data.m_EXP;
        this.m_Grade = data.m_Grade;
        this.m_Rare = data.m_Rare;
        for (int i = 0; i < 3; i++)
        {
            // Each option is filled through its own Set, so the source arrays need at least three
            // entries each.
            this.m_DefaultOption[i].Set(data.m_DefaultOption[i]);
            this.m_ExpandOption[i].Set(data.m_ExpandOption[i]);
        }
    }
};
