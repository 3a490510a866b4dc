using System.Collections.Generic;

// The player's Facebook session: who is logged in, the friends' leaderboard and the app requests received.
public static class FBParameters
{
	public static string userId = string.Empty;
	public static string userName = string.Empty;
	public static string email = string.Empty;
	public static string fbAppID = string.Empty;

	// The data field of the app requests: a dog sent, or a dog asked for.
	public static string gift_keyword = "gift_dog";
	public static string requestgift_keyword = "request_dog";

	public static int leaderboardTotal;
	public static int leaderboardCount;
	public static List<string> userListNames = new List<string>();
	public static List<double> userListScores = new List<double>();
	public static List<string> userListIDs = new List<string>();

	// Parallel lists, one entry a request: its id, its data (keyword), the friend it goes to and who sent it.
	public static List<string> notification_id = new List<string>();
	public static List<string> notification_type = new List<string>();
	public static List<string> notification_friendid = new List<string>();
	public static List<string> notification_fromid = new List<string>();
	public static int notifications_counter;

	public static void reset_values()
	{
		userId = string.Empty;
		userName = string.Empty;
		email = string.Empty;
		leaderboardTotal = 0;
		leaderboardCount = 0;
		userListNames = new List<string>();
		userListScores = new List<double>();
		userListIDs = new List<string>();
		notification_id = new List<string>();
		notification_type = new List<string>();
		notification_friendid = new List<string>();
		notification_fromid = new List<string>();
		notifications_counter = 0;
	}

	// A local list of friends to try the leaderboard without Facebook; the player is the last row.
	public static void sample_friends()
	{
		string[] names = { "Anna", "Bruno", "Carla" };
		double[] scores = { 900, 450, 120 };
		userListNames = new List<string>();
		userListScores = new List<double>();
		userListIDs = new List<string>();
		for (int i = 0; i < names.Length; i++)
		{
			userListNames.Add(names[i]);
			userListScores.Add(scores[i]);
			userListIDs.Add("sample" + (i + 1));
		}
		userListNames.Add(userName);
		userListScores.Add(SaveLoadData.loadInt("zombies_killed", 0));
		userListIDs.Add(userId);
		leaderboardTotal = userListIDs.Count;
		leaderboardCount = 0;
	}

	// Local requests to the sample friends' list: a dog sent by the first friend, a dog asked for by the second.
	public static void sample_notifications()
	{
		notification_id = new List<string> { "sample_request1", "sample_request2" };
		notification_type = new List<string> { gift_keyword, requestgift_keyword };
		notification_friendid = new List<string> { userId, userId };
		notification_fromid = new List<string> { "sample1", "sample2" };
		notifications_counter = notification_id.Count;
	}
}
