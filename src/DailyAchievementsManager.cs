using System.Collections.Generic;
using System;

/**
 * This class handles loading, generating, updating and 
 * serializing of daily achievements. 
 * 
 * It should contain a limited number of daily achievements 
 * (3 for now) that should be updated every day.
 * 
 */
public class DailyAchievementsManager 
{
	// player pref keys
	public const string KEY_GENERATED_ACH_DATE = "daily_ach_date";
	/// <summary>
	/// Persisted so that UUIDs keep increasing across sessions instead of restarting at 0.
	/// </summary>
	public const string KEY_NEXT_ID = "daily_ach_id";
	public const string KEY_ACH1_TYPE = "daily_ach_1_type";
	public  const string KEY_ACH2_TYPE = "daily_ach_2_type";
	public  const string KEY_ACH3_TYPE = "daily_ach_3_type";
	public  const string KEY_ACH1_DATA = "daily_ach_1_data";
	public  const string KEY_ACH2_DATA = "daily_ach_2_data";
	public  const string KEY_ACH3_DATA = "daily_ach_3_data";
	private static readonly string[] KEYS_TYPE = { KEY_ACH1_TYPE, KEY_ACH2_TYPE, KEY_ACH3_TYPE };
	private static readonly string[] KEYS_DATA = { KEY_ACH1_DATA, KEY_ACH2_DATA, KEY_ACH3_DATA };
	// the saved count that each prize (and object) name stands for
	private static readonly Dictionary<string, string> KEYS_PRIZE = new Dictionary<string, string> {
		{ "radar", "radarcells" }, { "hollow", "bullets_hollow" }, { "missile", "missiles" }, { "dog", "dogs_received" }, { "spanky", "spankys" } };

	// constant time of 24h in ticks
	private const long TIMESPAN = 864000000000;

	// increment id counter, so every achievement has a unique ID
	private static int nextId = 0;

	// current list of achievements
	private static List<DailyAchievement> currentAchs = new List<DailyAchievement>();
	public static List<DailyAchievement> CurrentAchievements { get { return currentAchs; } }



	// control flag
	private static bool initialized = false;
	/// <summary>
	/// The public setter lets callers force DailyAchievementsUpdater to call LoadDailyAchievements
	/// again.
	/// </summary>
	public static bool Initialized { get { return initialized; } set { initialized = value; } } 

	// Serializers
	private static KillZombiesRewardSerializer zombiesAchSerializer = new KillZombiesRewardSerializer();
	private static TimesPlayedRewardSerializer timesAchSerializer = new TimesPlayedRewardSerializer();
	private static ObjectUsedRewardSerializer objectAchSerializer = new ObjectUsedRewardSerializer();

	public static void LoadDailyAchievements() {
		// A missing key starts the counter at 0.
		nextId = SaveLoadData.loadInt(KEY_NEXT_ID, 0);
		currentAchs = new List<DailyAchievement>();
		for (int i = 0; i < 3 && SaveLoadData.exist(KEYS_DATA[i]); i++) {
			DailyAchievementType type = (DailyAchievementType)SaveLoadData.loadInt(KEYS_TYPE[i], 0);
			currentAchs.Add(deserializeReward(type, SaveLoadData.loadString(KEYS_DATA[i], string.Empty)));
			currentAchs[i].AchType = type;
		}

		initialized = true;
	}

	/// <summary>
	/// Zombies killed, missions played or uses of an object move the saved challenges of that type (a use only the one
	/// that names the object); one that is reached pays its prize once and is kept as taken.
	/// </summary>
	public static void AddProgress(DailyAchievementType type, int cantidad, string objeto) {
		LoadDailyAchievements();
		for (int i = 0; i < currentAchs.Count; i++) {
			DailyAchievement ach = currentAchs[i];
			KillZombiesReward kill = ach as KillZombiesReward;
			TimesPlayedReward played = ach as TimesPlayedReward;
			ObjectUsedReward used = ach as ObjectUsedReward;
			if (ach.AchType != type || ach.PrizeTook || (used != null && used.ObjectToUse != objeto)) continue;
			bool reached = false;
			if (kill != null) reached = (kill.ZombiesKilled += cantidad) >= kill.ZombiesToKill;
			if (played != null) reached = (played.MissionsPlayed += cantidad) >= played.NumMissionsToPlay;
			if (used != null) reached = (used.CurrentUses += cantidad) >= used.Uses;
			if (reached) {
				SaveLoadData.saveIntIncremental(KEYS_PRIZE[ach.RewardName], ach.Prize);
				ach.PrizeTook = true;
			}
			SaveLoadData.saveString(KEYS_DATA[i], serializeReward(ach), false);
		}
	}

	/// <summary>
	/// Renews only when more than 24 hours have passed since KEY_GENERATED_ACH_DATE. Otherwise the
	/// current state is left untouched.
	/// </summary>
	public static void UpdateDailyAchievements() {

		// check if time to update has expired
		long milisPassed = DateTime.Now.Ticks - SaveLoadData.LoadLong(KEY_GENERATED_ACH_DATE, 0);
		// The difference is in ticks of 100 ns, so 24 h = 24*3600*10,000,000 = 864,000,000,000. A
		// missing date loads as 0, so the first run always renews. A clock set back gives a
		// negative difference and no renewal.
		if (milisPassed > TIMESPAN) {
				
			// create new daily achievements
			createAchievements();
		}
	}

	/// <summary>
	/// Replaces the in-memory list, so any previous achievements are dropped.
	/// </summary>
	private static void createAchievements() {

		// re-initialize the list
		currentAchs = new List<DailyAchievement>();

		// candidate object types for rewards
		List<string> choosePool = new List<string>();
		choosePool.Add( "radar" );
		choosePool.Add( "hollow" );
		choosePool.Add( "missile" );
		choosePool.Add( "dog" );
		choosePool.Add( "spanky" );

		// one achievement of each type, each paying a different object of the pool
		currentAchs.Add(createNewZombieReward());
		TimesPlayedReward played = createEmptyAchievement(DailyAchievementType.TIMES_PLAYED) as TimesPlayedReward;
		played.NumMissionsToPlay = UnityEngine.Random.Range(2, 6);
		currentAchs.Add(played);
		ObjectUsedReward used = createEmptyAchievement(DailyAchievementType.USE_OBJECT) as ObjectUsedReward;
		used.ObjectToUse = choosePool[UnityEngine.Random.Range(0, choosePool.Count)];
		used.Uses = UnityEngine.Random.Range(1, 4);
		currentAchs.Add(used);
		for (int i = 0; i < currentAchs.Count; i++) {
			int pick = UnityEngine.Random.Range(0, choosePool.Count);
			currentAchs[i].ID = i + 1;
			currentAchs[i].RewardName = choosePool[pick];
			currentAchs[i].Prize = UnityEngine.Random.Range(1, 4);
			choosePool.RemoveAt(pick);
			SaveLoadData.saveInt(KEYS_TYPE[i], (int)currentAchs[i].AchType, false);
			SaveLoadData.saveString(KEYS_DATA[i], serializeReward(currentAchs[i]), false);
		}
		SaveLoadData.SaveLong(KEY_GENERATED_ACH_DATE, DateTime.Now.Ticks);
	}

	private static DailyAchievement createEmptyAchievement(DailyAchievementType type) {
		DailyAchievement ach = null;
		
		// build reward object
		switch (type) {
		case DailyAchievementType.KILL_ZOMBIES:
			ach = new KillZombiesReward();
			break;
		case DailyAchievementType.TIMES_PLAYED:
			ach = new TimesPlayedReward();
			break;
		case DailyAchievementType.USE_OBJECT:
			ach = new ObjectUsedReward();
			break;
		default:
			// Throws before a UUID is taken, so an invalid type does not advance the counter.
			throw new Exception("Invalid daily achievement type");
		}

		//Assign Id
		ach.AchType = type;
		ach.UUID = nextId++;
		// The counter is written on every increment, so a later reload of KEY_NEXT_ID continues
		// past every UUID handed out.
		SaveLoadData.saveInt(KEY_NEXT_ID, nextId, false);
					
		return ach;
	}


	/**
	 * Zombie reward creation
	 */
	private static KillZombiesReward createNewZombieReward() {

		// The cast cannot yield null here, because this type always builds a KillZombiesReward.
		KillZombiesReward reward = createEmptyAchievement(DailyAchievementType.KILL_ZOMBIES) as KillZombiesReward;

		// pick a random number within (2-9)
		int random = UnityEngine.Random.Range(2, 10);
		reward.ZombiesToKill = random;
		return reward;
	}

	private static string serializeReward(DailyAchievement ach) {
		switch (ach.AchType) {
			case DailyAchievementType.KILL_ZOMBIES:
				return zombiesAchSerializer.Save((KillZombiesReward)ach);
			case DailyAchievementType.TIMES_PLAYED:
				return timesAchSerializer.Save((TimesPlayedReward)ach);
			default:
				return objectAchSerializer.Save((ObjectUsedReward)ach);
		}
	}

	/// <summary>
	/// The stored string carries no type, so the caller must pass the type it was saved with. A
	/// mismatch misreads the fields or throws.
	/// </summary>
	private static DailyAchievement deserializeReward(DailyAchievementType type, string data) {
		switch (type) {
			case DailyAchievementType.KILL_ZOMBIES:
				return zombiesAchSerializer.Load(data);
			case DailyAchievementType.TIMES_PLAYED:
				return timesAchSerializer.Load(data);
			case DailyAchievementType.USE_OBJECT:
				return objectAchSerializer.Load(data);
			default:
				throw new Exception("Invalid daily reward type");
		}
	}
}
