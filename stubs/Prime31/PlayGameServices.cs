// Stands in for the Prime31 Play Game Services plug-in (PlayGameServices, GPGManager, GPGPlayerInfo).
// Plain stand-in: no Google account is reached. A local player signs in; scores and achievements are kept in memory
// for this process only. Answers arrive on the next frame, as the plug-in's do. The licence check that comes with a
// sign-in always fails (no licence server stands in).
using System;
using System.Collections.Generic;
using UnityEngine;

public static class PlayGameServices
{
	static readonly GPGPlayerInfo localPlayer = new GPGPlayerInfo { name = "Local Player", playerId = "local-player" };
	// Signing out forgets the account, so a silent sign-in succeeds only while the player is still signed in.
	static bool signedIn;
	static readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
	static readonly List<string> unlocked = new List<string>();

	public static void authenticate()
	{
		Debug.Log("[PlayGameServices] authenticate: local player");
		ServiceQueue.Post(() =>
		{
			signedIn = true;
			GPGManager.authenticationSucceeded(localPlayer.name);
			GPGManager.licenseCheckFailed();
		});
	}

	public static void attemptSilentAuthentication()
	{
		if (signedIn)
			ServiceQueue.Post(() => GPGManager.authenticationSucceeded(localPlayer.name));
		else
			ServiceQueue.Post(() => GPGManager.authenticationFailed("no player signed in before in this session"));
	}

	public static bool isSignedIn()
	{
		return signedIn;
	}

	public static void signOut()
	{
		signedIn = false;
	}

	public static GPGPlayerInfo getLocalPlayerInfo()
	{
		return signedIn ? localPlayer : null;
	}

	public static void submitScore(string leaderboardId, long score)
	{
		if (!signedIn)
		{
			Debug.Log("[PlayGameServices] submitScore ignored: not signed in");
			return;
		}
		long best;
		if (!bestScores.TryGetValue(leaderboardId, out best) || score > best)
			bestScores[leaderboardId] = score;
	}

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
	{
		ServiceQueue.Post(() =>
		{
			if (!signedIn)
				GPGManager.unlockAchievementFailed(achievementId, "not signed in");
			else
			{
				bool newlyUnlocked = !unlocked.Contains(achievementId);
				if (newlyUnlocked)
					unlocked.Add(achievementId);
				GPGManager.unlockAchievementSucceeded(achievementId, newlyUnlocked);
			}
		});
	}

	public static void showLeaderboards()
	{
		List<string> lines = new List<string>();
		foreach (KeyValuePair<string, long> entry in bestScores)
			lines.Add(entry.Key + " = " + entry.Value);
		Debug.Log("[PlayGameServices] leaderboards: " + string.Join(", ", lines));
	}

	public static void showAchievements()
	{
		Debug.Log("[PlayGameServices] achievements unlocked: " + string.Join(", ", unlocked));
	}
}

public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;
	public static event Action licenseCheckFailedEvent;
	public static event Action<string, string> unlockAchievementFailedEvent;
	public static event Action<string, bool> unlockAchievementSucceededEvent;

	internal static void authenticationSucceeded(string player) { authenticationSucceededEvent?.Invoke(player); }
	internal static void licenseCheckFailed() { licenseCheckFailedEvent?.Invoke(); }
	internal static void authenticationFailed(string error) { authenticationFailedEvent?.Invoke(error); }
	internal static void unlockAchievementFailed(string id, string error) { unlockAchievementFailedEvent?.Invoke(id, error); }
	internal static void unlockAchievementSucceeded(string id, bool newly) { unlockAchievementSucceededEvent?.Invoke(id, newly); }
}

public class GPGPlayerInfo
{
	public string name { get; internal set; }
	public string playerId { get; internal set; }
}
