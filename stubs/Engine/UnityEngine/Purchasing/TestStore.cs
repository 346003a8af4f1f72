// Billing stand-in (Unity IAP): the test's switch. Purchases answer unpaid unless a test's own call sets them paid.
namespace UnityEngine.Purchasing
{
	public static class TestStore
	{
		internal static bool s_bPaid;

		public static void SetPaid(bool bPaid) { s_bPaid = bPaid; }
	}
}
