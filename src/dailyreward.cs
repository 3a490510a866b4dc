using UnityEngine;

// The daily-reward window of the main menu (prefab Prefabs/ui_dailyreward, with the calendar):
// taking the reward (also the Android back button) closes the calendar, which grants the day's prize.
public class dailyreward : MonoBehaviour {

	void getReward(){
		SendMessage("cerrar", SendMessageOptions.DontRequireReceiver);
	}
}
