/// <summary>
/// Base for every daily challenge. Its five saved fields always come first in the serialized
/// string, ahead of any subclass fields.
/// </summary>
public class DailyAchievement {
    // unique ID of this achievement
    public int UUID { get; set; }
    // reward details
    public int ID { get; set; }
    public DailyAchievementType AchType { get; set; }
    public string RewardName { get; set; }
    public int Prize { get; set; }
    // tells wether the prize has already been taken or not
    public bool PrizeTook { get; set; }
}
