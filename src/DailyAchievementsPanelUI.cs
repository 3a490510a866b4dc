/*
 * Panel behaviour whose only method is an empty Start.
 */
using UnityEngine;

public class DailyAchievementsPanelUI : MonoBehaviour {

	void Start () {
	
	}
	
}
