// Stand-in for the app store's billing service: no store can be reached here, so every purchase
// answers unpaid; only a test's own call to AnswerPaid makes it answer paid.
using System;

namespace Billing
{
	public static class Store
	{
		static bool paid;

		public static void AnswerPaid (bool value) { paid = value; }

		public static void Purchase (string productId, Action<bool> onResult)
		{
			Console.WriteLine("Billing: " + productId + (paid ? " paid" : " not paid"));
			onResult(paid);
		}
	}
}
