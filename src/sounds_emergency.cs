/*
 * Runs a loop of random emergency sounds during gameplay. play_emergency fades the main music down
 * and this source up, restablecer_sound fades them back two seconds before the clip ends, and the
 * next sound follows 20 to 29 seconds later. The loop starts only if music volume is above zero at
 * Start and the game is outside trailer and editor modes; muting or disabling the object stops it.
 */
using UnityEngine;

public class sounds_emergency : MonoBehaviour {
	
	public AudioSource main_music;
	private AudioSource myfxmusic;
	public AudioClip[] sounds;
	
	// Use this for initialization
	void Start () {
		if (DeadHunter.music_volumen>0){
			myfxmusic = GetComponent<AudioSource>();
			if (!DeadHunter.MODE_TRAILER && !DeadHunter.MODE_LEVEL_EDITOR && !DeadHunter.MODE_LEVEL_LOCAL_EDITOR) Invoke("play_emergency",Random.Range(15,35));
		}
	}
	void OnDisable(){
		CancelInvoke();
	}
	// Update is called once per frame
	void Update () {
	
	}
	
	void play_emergency(){
		if ((DeadHunter.status_game==GAME_STATUS.GAMEPLAY) && DeadHunter.music_volumen>0){
			int random = Random.Range(0,sounds.Length);
			myfxmusic.clip = sounds[random];
			iTween.AudioTo(main_music.gameObject,iTween.Hash("volume",DeadHunter.music_volumen *0.4f, "time",2));
			iTween.AudioTo(myfxmusic.gameObject,iTween.Hash("volume",DeadHunter.music_volumen *1.5f, "time",2));
			myfxmusic.Play();
		}
		// This is scheduled even when nothing was played, so the loop goes on using the current
		// clip's length.
		Invoke("restablecer_sound",myfxmusic.clip.length-2);
	}
	
	void restablecer_sound(){
		if ((DeadHunter.status_game==GAME_STATUS.GAMEPLAY) && DeadHunter.music_volumen>0){
			iTween.AudioTo(main_music.gameObject,iTween.Hash("volume",DeadHunter.music_volumen, "time",2));
			iTween.AudioTo(myfxmusic.gameObject,iTween.Hash("volume",0f, "time",2));
		}
		Invoke("play_emergency",Random.Range(20,30));
	}
	public void muting(){
		if (DeadHunter.music_volumen>0){
			iTween.AudioTo(myfxmusic.gameObject,iTween.Hash("volume",0, "time",1));
		}
		CancelInvoke();
	}
}
