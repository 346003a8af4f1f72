/// <summary>
/// A mini game dice face: how many tiles it moves.
/// </summary>
public class MiniGameDice
{
	public int m_DiceNum;

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out m_DiceNum);
	}
}
