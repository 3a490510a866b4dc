// The three kinds of daily achievement; its number is what DailyAchievementsManager saves as the type.
public enum DailyAchievementType {
	KILL_ZOMBIES,
	TIMES_PLAYED,
	USE_OBJECT
}
