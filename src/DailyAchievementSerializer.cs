/*
 * Turns the five base fields of a daily achievement into a semicolon-separated string and back.
 * The reward serializers reuse it, so these fields always fill parts 0 to 4 of every saved record,
 * e.g. 4;1;radar;2;0.
 */
using System;
using UnityEngine;

public class DailyAchievementSerializer : PlayerPrefsStringDataSerializer<DailyAchievement>
{
	public string Save(DailyAchievement data) {
		return string.Format ("{0};{1};{2};{3};{4}", data.UUID, data.ID, data.RewardName, data.Prize, (data.PrizeTook) ? 1 : 0);
	}
	
	public DailyAchievement Load( string source ) {
		DailyAchievement re = new DailyAchievement();
		Load( source, ref re );
		return re;
	}

	public void Load (string source, ref DailyAchievement data) {
		string[] components = source.Split (';');
		data.UUID = int.Parse (components [0]);
		data.ID = int.Parse (components [1]);
		data.RewardName = components [2];
		data.Prize = int.Parse (components [3]);
		// Any stored value other than 1 loads as not taken.
		data.PrizeTook = int.Parse (components [4]) == 1;
	}
}
