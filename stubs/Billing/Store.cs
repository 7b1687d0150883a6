// Stand-in for the app store's in-app billing (not a store client): there is no store here, so
// every purchase answers unpaid unless a test has set paid.
using System;

namespace Billing
{
	public static class Store
	{
		/// <summary>What a purchase answers; only tests set it.</summary>
		public static bool paid;

		public static void Buy(string productId, Action<bool> done)
		{
			if (done != null) done(paid);
		}
	}
}
