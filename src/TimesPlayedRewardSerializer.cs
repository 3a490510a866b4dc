/// <summary>
/// Saves a missions-played challenge as the five base fields followed by NumMissionsToPlay and
/// MissionsPlayed, seven parts in all, e.g. 5;2;hollow;3;0;4;1.
/// </summary>
public class TimesPlayedRewardSerializer : PlayerPrefsStringDataSerializer<TimesPlayedReward>{

	private DailyAchievementSerializer dachSerializer = new DailyAchievementSerializer();

	public string Save (TimesPlayedReward data) {
		string ext = dachSerializer.Save( (DailyAchievement) data);
		return string.Format("{0};{1};{2}", ext, data.NumMissionsToPlay, data.MissionsPlayed);
	}
	
	public TimesPlayedReward Load( string source ) {
		TimesPlayedReward re = new TimesPlayedReward();
		DailyAchievement dach = re;
		// Fills the base fields on the same object through an upcast reference, then reads parts 5
		// and 6.
		dachSerializer.Load( source, ref dach );
		string[] components = source.Split(';');
		re.NumMissionsToPlay = int.Parse(components[5]);
		re.MissionsPlayed = int.Parse(components[6]);
		return re;
	}
	
	/// <summary>
	/// Fills an existing object in place instead of creating a new one.
	/// </summary>
	public void Load (string source, ref TimesPlayedReward data) {
		DailyAchievement dach = data;
		dachSerializer.Load( source, ref dach);
		string[] components = source.Split(';');
		data.NumMissionsToPlay = int.Parse(components[5]);
		data.MissionsPlayed = int.Parse(components[6]);
	}
}
