/// <summary>
/// A mine floor: a stage that can be cleared at once (m_bImmidiateClear) once the player has
/// passed story stage m_iCheckClearStage.
/// </summary>
public class MineStageInfo : StageInfo
{
	public bool m_bImmidiateClear;
	public int m_iCheckClearStage;

	public override void Read(DSDataFile pFile)
	{
		int iImmidiateClear;
		base.Read(pFile);
		pFile.ReadNumber(out iImmidiateClear);
		pFile.ReadNumber(out m_iCheckClearStage);
		m_bImmidiateClear = iImmidiateClear != 0;
	}
}
