// Stand-in for the app store behind in-app purchases (UnityEngine.Purchasing), not the real billing service: every purchase and restore answers unpaid unless a test's own call sets it paid.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing {

	public static class Store {
		private static bool paid;
		private static readonly List<string> owned = new List<string>();

		/// <summary>
		/// For tests only: whether purchases are paid from now on; forgets what was owned.
		/// </summary>
		public static void SetPaidForTests(bool value) {
			paid = value;
			owned.Clear();
		}

		public static void Buy(string productId, Action<bool> callback) {
			if (paid) owned.Add(productId);
			callback(paid);
		}

		/// <summary>
		/// Answers the products bought and paid.
		/// </summary>
		public static void Restore(Action<string[]> callback) {
			callback(owned.ToArray());
		}
	}
}
