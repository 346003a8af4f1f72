/*  JCItemMaterial.cs */
public class JCItemMaterial {
    /// <summary>
    /// Pairs an item m_TID with a stack count m_Count.
    /// </summary>
    public int m_TID;
    public int m_Count;
};
