/*
 * Manages the Google Play Games profile panel: it shows the locally saved zombie kill count,
 * handles sign-in, reports the score and unlocks achievements. Start fills the score text and
 * schedules Starting 0.1 seconds later. Starting chooses between one silent sign-in attempt per
 * session (tracked in the static DeadHunter.googleplay_try_connection), reporting for an already
 * signed-in player, or marking the player as not connected. The GPGManager authentication events
 * update the goopleplay_NOconnect preference and refresh the panel through
 * ui_check_google_connection. The first successful sign-in grants three spankys.
 */
using UnityEngine;
using Prime31;
public class DHGamecenter : MonoBehaviour
{
	public tk2dTextMesh score_text_android;
	public tk2dTextMesh score_text_ios;
	public tk2dTextMesh name_text;
	public int score;
	private bool isreportscore = false;
	private string nameplayer = string.Empty;
	public GameObject icon_gamecenter;
	public GameObject icon_googleplay;

	public GameObject login_googleplay_obj;
	public tk2dSprite login_googleplay_sprite;
	public GameObject achievement_button;
	public GameObject leaderboard_button;
	public GameObject googleplayservices_obj;

	private string leaderboard_id = "com.peltara.zhunter.leaderboard.totalzombies";

		
		void OnEnable()
	{
		// listen for these events to see what is happening, optional
		GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent += authenticationFailedEvent;
		GPGManager.licenseCheckFailedEvent += licenseCheckFailedEvent;
		
		GPGManager.unlockAchievementFailedEvent += unlockAchievementFailedEvent;
		GPGManager.unlockAchievementSucceededEvent += unlockAchievementSucceededEvent;
	}
		/// <summary>
		/// Removing the same handlers added in OnEnable keeps the static GPGManager events from
		/// calling into a disabled or destroyed panel.
		/// </summary>
		void OnDisable()
	{
		GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
		GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
		GPGManager.licenseCheckFailedEvent -= licenseCheckFailedEvent;
		
		GPGManager.unlockAchievementFailedEvent -= unlockAchievementFailedEvent;
		GPGManager.unlockAchievementSucceededEvent -= unlockAchievementSucceededEvent;
	}
			void authenticationSucceededEvent( string param )
	{
		Debug.Log( "authenticationSucceededEvent: " + param );
		DeadHunter.googleplay_try_connection = true;
		// Storing 0 lets Starting work in later sessions. authenticationFailedEvent stores 1,
		// which makes Starting skip sign-in entirely until a manual ConnectGoogle succeeds.
		PlayerPrefs.SetInt("goopleplay_NOconnect",0);
		getPlayerInfo();
		ui_check_google_connection();
		
		// goldforgg is a once-only key: the three spankys are added on the first successful
		// sign-in only, so a saved 5 becomes 8, and every ui_consumibles in the scene refreshes to
		// show it.
		if(!PlayerPrefs.HasKey("goldforgg")) {
						PlayerPrefs.SetInt("goldforgg",1);
			
						int spankys = SaveLoadData.loadInt ("spankys", 0);
						int spankysnew = spankys + 3;
						SaveLoadData.saveInt("spankys", spankysnew);

						ui_consumibles[] list = FindObjectsOfType<ui_consumibles>();
						foreach (ui_consumibles ui in list) {
								ui.update_values ();
						}
									
						if(DeadHunter.sendGA){
								GameAnalyticsSDK.GA_Design.NewEvent("ConnectToGooglePlus:" + "OnDay" + DeadHunter.actualday);
							}
			}
		
	}	
	
		void authenticationFailedEvent( string error )
	{
		Debug.Log( "authenticationFailedEvent: " + error );
		DeadHunter.googleplay_try_connection = true;
		PlayerPrefs.SetInt("goopleplay_NOconnect",1);
		ui_check_google_connection();
	}	
	
	
		void licenseCheckFailedEvent()
	{
		Debug.Log( "licenseCheckFailedEvent" );
	}	
	
	
		void unlockAchievementFailedEvent( string achievementId, string error )
	{
		Debug.Log( "unlockAchievementFailedEvent. achievementId: " + achievementId + ", error: " + error );
	}	
	
	
		void unlockAchievementSucceededEvent( string achievementId, bool newlyUnlocked )
	{
		Debug.Log( "unlockAchievementSucceededEvent. achievementId: " + achievementId + ", newlyUnlocked: " + newlyUnlocked );
	}
	
	void Start ()
	{		
		icon_gamecenter.SetActive(false);

		score = SaveLoadData.loadInt ("zombies_killed", 0);
		
		score_text_ios.gameObject.SetActive (false);
		score_text_android.gameObject.SetActive (true);
		score_text_android.text = score + string.Empty;
		score_text_android.Commit ();

		
		Invoke("Starting",0.1f);
	}
	
	void Starting(){
		// GetInt defaults to 0, so a missing key also enters this branch; only a stored 1 skips
		// it.
		if(PlayerPrefs.GetInt("goopleplay_NOconnect", 0) == 0){
			if(!DeadHunter.googleplay_try_connection){
				Debug.Log("PlayGameServices.authenticate");
				DeadHunter.googleplay_try_connection = true;
				PlayGameServices.attemptSilentAuthentication();
			}else if (PlayGameServices.isSignedIn()) {
				getPlayerInfo();
				reportScore();
				check_logros();
			}else{
				// Reached when the silent attempt was already made this session and the player is
				// still signed out. The 1 is written only if no value exists yet, so an explicit 0
				// from an earlier success is kept.
				if(!PlayerPrefs.HasKey("goopleplay_NOconnect")){
					PlayerPrefs.SetInt("goopleplay_NOconnect",1);
				}
			}
		}
		
		ui_check_google_connection();		
	}
	
	
	void ui_check_google_connection(){
		if(PlayGameServices.isSignedIn()){
			getPlayerInfo();
			login_googleplay_obj.SetActive(false);
			achievement_button.SetActive(true);
			leaderboard_button.SetActive(true);
			googleplayservices_obj.SetActive(true);
			icon_gamecenter.SetActive(false);
		}else{
			login_googleplay_obj.SetActive(true);			
			achievement_button.SetActive(false);
			leaderboard_button.SetActive(false);	
			googleplayservices_obj.SetActive(false);
			// Picks the sign-in button sprite named gsignin_ followed by LoadLanguage.language.
			int a = login_googleplay_sprite.GetSpriteIdByName("gsignin_" + LoadLanguage.language);
			login_googleplay_sprite.spriteId = a;
		}
	}
	
	public void ConnectGoogle()
	{
		PlayGameServices.authenticate();
	}
	
	
	
	
	/// <summary>
	/// Opens the leaderboards when signed in; otherwise it only starts an interactive sign-in, and
	/// nothing here opens the leaderboards afterwards.
	/// </summary>
	public void goLeaderboard(){
		if (PlayGameServices.isSignedIn()) {
			PlayGameServices.showLeaderboards();
						}else{
			PlayGameServices.authenticate();
		}
		
	}
	
	
	public void goAchievement(){
				if (PlayGameServices.isSignedIn()) {
						PlayGameServices.showAchievements ();
				}else{
		
			PlayGameServices.authenticate();
		}
	}
	
	
	public void reportScore(){
		// A score above DeadHunter.max_zombies_killed is submitted as 0 instead of the stored
		// value.
		if(score>DeadHunter.max_zombies_killed){
				score = 0;
		}
			PlayGameServices.submitScore(leaderboard_id, (long)score);
			Debug.Log ("report Score: "+ score + " to GOOGLE PLAY");
	}
	
	void check_logros(){
		// Each achievement is unlocked at most once per device: its logro_N preference is set to 1
		// before the unlock call, so later checks skip it.
		if(SaveLoadData.loadInt("region_unlocked_2",0) == 1){
			if(PlayerPrefs.GetInt("logro_1",0) != 1){
				PlayerPrefs.SetInt("logro_1",1);
				PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_1", true);
			}
		}

		if(SaveLoadData.loadInt("region_unlocked_3",0) == 1){
			if(PlayerPrefs.GetInt("logro_2",0) != 1){
				PlayerPrefs.SetInt("logro_2",1);
				PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_2", true);
			}
		}
		
		if(SaveLoadData.loadInt("region_unlocked_4",0) == 1){
			if(PlayerPrefs.GetInt("logro_3",0) != 1){
				PlayerPrefs.SetInt("logro_3",1);
				PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_3", true);
			}
		}
		
		if(SaveLoadData.loadInt("mode_extreme",0) != 0){
			if(PlayerPrefs.GetInt("logro_4",0) != 1){
				PlayerPrefs.SetInt("logro_4",1);
				PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_4", true);
			}
		}
		
		// Uses the score left by reportScore, which runs just before this in Starting, so a score
		// reset to 0 there never reaches 500.
		if(score >= 500){
			if(PlayerPrefs.GetInt("logro_5",0) != 1){
				PlayerPrefs.SetInt("logro_5",1);
				PlayGameServices.unlockAchievement("YOUR_ACHIEVEMENT_ID_5", true);
			}
		}
		
	}
	
	void logOut () {
		PlayGameServices.signOut();
		// Signs out and reloads the main scene so the panel starts over in the signed-out state.
		Application.LoadLevel("main");
	}
	
	void getPlayerInfo(){
		// The displayed name is read from the local player info each time this runs, after sign-in
		// or on every panel refresh while signed in.
		GPGPlayerInfo playerInfo = PlayGameServices.getLocalPlayerInfo();
		name_text.text = playerInfo.name;
		name_text.Commit();
	}


}
