using UnityEngine;

/// <summary>
/// Tracks progress toward NumMissionsToPlay. Its two values are saved as fields 5 and 6.
/// </summary>
public class TimesPlayedReward : DailyAchievement
{
	// number of missions to play
	public int NumMissionsToPlay { get; set; }
	// missions played since the reward was created
	public int MissionsPlayed { get; set; }
}
