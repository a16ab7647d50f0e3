// Stand-in for the Tapjoy SDK: user values and events are kept in memory only; nothing is sent.
using System.Collections.Generic;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static string UserID { get; private set; }
		public static int UserLevel { get; private set; }
		public static int UserFriendCount { get; private set; }

		static readonly Dictionary<int, string> cohortVariables = new Dictionary<int, string>();

		public static void SetUserID(string userId)
		{
			UserID = userId;
		}

		public static void SetUserLevel(int level)
		{
			UserLevel = level;
		}

		public static void SetUserFriendCount(int friendCount)
		{
			UserFriendCount = friendCount;
		}

		public static void SetUserCohortVariable(int index, string value)
		{
			cohortVariables[index] = value;
		}

		public static void TrackEvent(string name, long value)
		{
		}

		public static void TrackEvent(string category, string name, string parameter1, string parameter2, long value)
		{
		}

		public static void TrackEvent(string category, string name, string parameter1, string parameter2, string value1Name, long value1, string value2Name, long value2, string value3Name, long value3)
		{
		}

		/// <summary>
		/// This stub's body is empty: the purchase is dropped, where Tapjoy records it.
		/// </summary>
		public static void TrackPurchase(string productId, string currencyCode, double productPrice, string campaignId)
		{
		}
	}
}
