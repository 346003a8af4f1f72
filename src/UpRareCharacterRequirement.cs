/// <summary>
/// Soul stones a hero tier needs: m_ReqCount[0] to summon the hero, m_ReqCount[r] to evolve from
/// rarity r. A duplicate hero turns into m_ChangeCount stones.
/// </summary>
public class UpRareCharacterRequirement
{
	public int iTear;
	public int m_ChangeCount;
	public int[] m_ReqCount = new int[7];

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out iTear);
		pFile.ReadNumber(out m_ChangeCount);
		for (int i = 0; i < m_ReqCount.Length; ++i)
			pFile.ReadNumber(out m_ReqCount[i]);
	}
}
