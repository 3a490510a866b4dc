/// <summary>
/// Saves a kill-zombies challenge as the five base fields followed by ZombiesToKill and
/// ZombiesKilled, seven parts in all, e.g. 4;1;radar;2;0;6;3. Both Load overloads read parts 5 and
/// 6.
/// </summary>
public class KillZombiesRewardSerializer : PlayerPrefsStringDataSerializer<KillZombiesReward>{

	private DailyAchievementSerializer dachSerializer = new DailyAchievementSerializer();

	public string Save (KillZombiesReward data) {
		string ext = dachSerializer.Save( (DailyAchievement) data);
		return string.Format("{0};{1};{2}", ext, data.ZombiesToKill, data.ZombiesKilled);
	}

	public KillZombiesReward Load( string source ) {
		KillZombiesReward re = new KillZombiesReward();
		// The ref parameter needs a variable of the base type. dach points to the same object, so
		// the base fields are written into re.
		DailyAchievement dach = re;
		dachSerializer.Load( source, ref dach );
		string[] components = source.Split(';');
		re.ZombiesToKill = int.Parse(components[5]);
		re.ZombiesKilled = int.Parse(components[6]);
		return re;
	}

	public void Load (string source, ref KillZombiesReward data) {
		DailyAchievement dach = data;
		dachSerializer.Load( source, ref dach);
		string[] components = source.Split(';');
		data.ZombiesToKill = int.Parse(components[5]);
		data.ZombiesKilled = int.Parse(components[6]);
	}
}
