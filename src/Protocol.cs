/// <summary>
/// Result codes of the guild and shop answers.
/// </summary>
public static class Protocol
{
	public const int EC_OK = (int)global::EErrorType.EErrorType_None;

	/// <summary>
	/// Client-side conditions whose names are game text keys.
	/// </summary>
	public enum EErrorType
	{
		EErrorType_Networkunstable
	}
}
