/*  JCItemReceived.cs */
public class JCItemReceived
{
	/// <summary>
	/// Pairs a received item's m_UID with its count.
	/// </summary>
	public int m_UID;

	public int m_Count;
};
