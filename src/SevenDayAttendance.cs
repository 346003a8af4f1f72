/// <summary>
/// A seven-day attendance event; the rewards of its days come from the server.
/// </summary>
public class SevenDayAttendance
{
	public int iID;

	public void Read(DSDataFile pFile)
	{
		pFile.ReadNumber(out iID);
	}
}
