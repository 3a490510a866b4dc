/*
 * On start, loads saved daily achievements if needed, then replaces them when they are more than a
 * day old.
 */
using UnityEngine;

public class DailyAchievementsUpdater : MonoBehaviour
{

	void Start () {
		if (!DailyAchievementsManager.Initialized)
			DailyAchievementsManager.LoadDailyAchievements();

		DailyAchievementsManager.UpdateDailyAchievements();
	}

}
