/// <summary>
/// Saves a use-object challenge as the five base fields followed by ObjectToUse, Uses and
/// CurrentUses, eight parts in all, e.g. 9;3;dog;1;0;missile;2;0. Both Load overloads let the base
/// serializer fill parts 0 to 4 through an upcast variable, then read parts 5 to 7.
/// </summary>
public class ObjectUsedRewardSerializer : PlayerPrefsStringDataSerializer<ObjectUsedReward>{

	private DailyAchievementSerializer dachSerializer = new DailyAchievementSerializer();
	
	public string Save (ObjectUsedReward data) {
		string ext = dachSerializer.Save( (DailyAchievement) data);
		return string.Format("{0};{1};{2};{3}", ext, data.ObjectToUse, data.Uses, data.CurrentUses);
	}
	
	public ObjectUsedReward Load( string source ) {
		ObjectUsedReward re = new ObjectUsedReward();
		DailyAchievement dach = re;
		dachSerializer.Load( source, ref dach );
		string[] components = source.Split(';');
		// The object name is kept as text, not parsed.
		re.ObjectToUse = components[5];
		re.Uses = int.Parse(components[6]);
		re.CurrentUses = int.Parse(components[7]);
		return re;
	}
	
	public void Load (string source, ref ObjectUsedReward data) {
		DailyAchievement dach = data;
		dachSerializer.Load( source, ref dach);
		string[] components = source.Split(';');
		data.ObjectToUse = components[5];
		data.Uses = int.Parse(components[6]);
		data.CurrentUses = int.Parse(components[7]);
	}
}
