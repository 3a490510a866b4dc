using UnityEngine;

/// <summary>
/// Tracks uses of the object named in ObjectToUse. Its values are saved as fields 5 to 7.
/// </summary>
public class ObjectUsedReward : DailyAchievement
{
	// object to be used
	public string ObjectToUse { get; set; }
	// num of times the object must be used
	public int Uses { get; set; }
	// use counter to indicate the already used times
	public int CurrentUses { get; set; }
}
