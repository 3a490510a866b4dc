using UnityEngine;

/// <summary>
/// Tracks progress toward ZombiesToKill. Its two values are saved as fields 5 and 6.
/// </summary>
public class KillZombiesReward : DailyAchievement
{
	// number of zombies to kill
	public int ZombiesToKill { get; set; }

	// zombies killed since the reward was created
	public int ZombiesKilled{ get; set; }



}
