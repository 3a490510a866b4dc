// Stands in for the GameAnalytics Unity SDK (namespace GameAnalyticsSDK: GA_Design, GA_Business).
// Plain stand-in: nothing is sent; each event is printed.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public static class GA_Design
	{
		public static void NewEvent(string eventName)
		{
			Debug.Log("[GA] design " + eventName);
		}
	}

	public static class GA_Business
	{
		public static void NewEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
		{
			Debug.Log("[GA] business " + itemType + " " + itemId + " " + amount + " " + currency + " (" + cartType + ")");
		}
	}
}
