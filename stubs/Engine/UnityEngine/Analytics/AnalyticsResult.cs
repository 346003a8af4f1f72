// Analytics stand-in (Unity Analytics): the result of a call.
namespace UnityEngine.Analytics
{
	public enum AnalyticsResult
	{
		Ok,
		NotInitialized,
		AnalyticsDisabled,
	}
}
