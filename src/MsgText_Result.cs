/// <summary>
/// Result code of the guild answers; the server's success.
/// </summary>
public static class MsgText_Result
{
	public const short ERROR_OK = (short)EErrorType.EErrorType_None;
}
