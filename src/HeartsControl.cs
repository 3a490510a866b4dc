using UnityEngine;
using System;

// Energy hearts of the menus: one is spent to play, one comes back every
// DeadHunter.heart_every_minutes minutes up to maxHearts (10; 13 after any purchase, PlayerPrefs
// "extraHearts"). The count (EncryptedPlayerPrefs "actual_hearts") and the time of the last heart
// (SaveLoadData "last_heart_date") are kept across restarts; PlayerPrefs "heartGift" holds energy
// above the cap (from the explorer), handed out as room is made.
public class HeartsControl : MonoBehaviour {

	public int actual_hearts;
	public int maxHearts = 10;
	public bool presstoplay = false;
	public tk2dTextMesh hearts_text;
	public tk2dTextMesh time_text;
	public GameObject btn_more_energy;

	void Awake () {
		presstoplay = false;
		if(PlayerPrefs.GetInt("extraHearts", 0) == 1) maxHearts = 13;
		if(btn_more_energy) btn_more_energy.SetActive(false);
		actual_hearts = EncryptedPlayerPrefs.GetInt("actual_hearts", maxHearts);
		recover_hearts();
		InvokeRepeating("recover_hearts", 1f, 1f);
	}

	long ahora(){
		return ConvertTime.convert_seconds(DateTime.Now);
	}

	void recover_hearts(){
		int heartGift = Mathf.Max(0, PlayerPrefs.GetInt("heartGift", 0));
		if(heartGift > 0 && actual_hearts < maxHearts){
			int dar = Mathf.Min(heartGift, maxHearts - actual_hearts);
			PlayerPrefs.SetInt("heartGift", heartGift - dar);
			update_hearts(dar);
		}
		long cada = Mathf.Max(1, DeadHunter.heart_every_minutes) * 60L;
		long last = SaveLoadData.LoadLong("last_heart_date", ahora());
		if(actual_hearts >= maxHearts){
			SaveLoadData.SaveLong("last_heart_date", ahora());
		}else{
			long ganados = (ahora() - last) / cada;
			if(ganados > 0){
				SaveLoadData.SaveLong("last_heart_date", last + ganados * cada);
				actual_hearts = (int)Math.Min(maxHearts, actual_hearts + ganados);
				save_hearts();
			}
		}
		show_hearts(cada - (ahora() - SaveLoadData.LoadLong("last_heart_date", ahora())));
	}

	void show_hearts(long restantes){
		if(hearts_text && hearts_text.text != actual_hearts + ""){
			hearts_text.text = actual_hearts + "";
			hearts_text.Commit();
		}
		if(time_text){
			string t = actual_hearts >= maxHearts ? LoadLanguage.gettext("FULL") : (restantes / 60) + ":" + (restantes % 60).ToString("00");
			if(time_text.text != t){
				time_text.text = t;
				time_text.Commit();
			}
		}
	}

	void save_hearts(){
		EncryptedPlayerPrefs.SetInt("actual_hearts", actual_hearts);
		PlayerPrefs.Save();
	}

	public void delete_heart(){
		if(actual_hearts <= 0) return;
		if(actual_hearts >= maxHearts){
			SaveLoadData.SaveLong("last_heart_date", ahora());
		}
		actual_hearts--;
		save_hearts();
		recover_hearts();
	}

	// Adds hearts (a refill, the explorer's energy), never above maxHearts.
	public void update_hearts(int hearts){
		actual_hearts = Mathf.Clamp(actual_hearts + hearts, 0, maxHearts);
		save_hearts();
		show_hearts(0);
	}

	public void show_more_energy(){
		DeadHunter.is_ui_window_opened = true;
		if(btn_more_energy) btn_more_energy.SetActive(true);
	}

	void hide_more_energy(){
		DeadHunter.is_ui_window_opened = false;
		if(btn_more_energy) btn_more_energy.SetActive(false);
	}

	// The store with the energy and special packs.
	public void show_coins_shop(){
		if(btn_more_energy) btn_more_energy.SetActive(false);
		DeadHunter.is_ui_window_opened = true;
		GameObject obj = Instantiate(Resources.Load("Prefabs/uiIAPurchases")) as GameObject;
		DHStorekit store = obj.GetComponent<DHStorekit>();
		if(store){
			store.pre_load_store(3, null);
		}
	}
}
