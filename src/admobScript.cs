/*
 * Decides whether interstitial ads may be shown and tracks their state in DeadHunter statics.
 * Start first computes show_admob from the paid flag, mission progress and a counter against a
 * frequency. On the first session with network access, it then loads the ad configuration and
 * keeps this object across scenes. The AdMobAndroidManager events set cached_admob.
 * request_instertitial caches an ad only when ads are allowed, show_instertitial shows it and
 * resets the counter, and AddInterstitialCounter counts toward the next allowed show.
 */
using UnityEngine;

public class admobScript : MonoBehaviour
{
	/// <summary>
	/// Handlers are added on enable and removed on disable, so a disabled object receives no ad
	/// events.
	/// </summary>
	void OnEnable(){
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;
		AdMobAndroidManager.interstitialReceivedAdEvent += interstitialReceivedAdEvent;
	}
	
	
	void OnDisable(){
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= interstitialFailedToReceiveAdEvent;
		AdMobAndroidManager.interstitialReceivedAdEvent -= interstitialReceivedAdEvent;
	}

    void checkNetConfig() {
        if (!DeadHunter.MODE_DEVELOPER) {
            GAdsLibManager.LoadAndroidAdsConfig(DeadHunter.LibreriaPubliAndroid);
        } else {
            GAdsLibManager.LoadAndroidAdsConfig(DeadHunter.LibreriaPubliAndroid);
        }
    }

    void Start () { 
		check_if_show_instertitial();
		if(!DeadHunter.admob_session_initiated){
			// Only the first initialising instance is kept alive across scene loads.
			DontDestroyOnLoad(this);
			if (Application.internetReachability != NetworkReachability.NotReachable) {
				checkNetConfig();
				DeadHunter.admob_session_initiated = true;
	        }
	    }

	}

	public void check_if_show_instertitial() {
		// For paying users the session is marked initiated, so Start never loads ad configuration,
		// and ads are turned off.
		if(SaveLoadData.loadInt("usuarioPago",0) == 1) {
			DeadHunter.admob_session_initiated = true;
			DeadHunter.show_admob = false;
			return;
		}

		int progreso = SaveLoadData.loadInt("last_diary_day_unblocked_1",1);
		Debug.Log("last_diary_day_unblocked_1: " + progreso);
		// No ads until saved progress passes the mission threshold.
		if(progreso <= DeadHunter.mission_map_to_show_admob) {
			DeadHunter.show_admob = false;
			return;
		}

		Debug.Log("check counter banner: " + DeadHunter.counter_show_admob + " <= frecuencia:" + DeadHunter.frecuencia_show_admob);

		// Example with frequency 3: counters 0 to 2 keep ads off, and 3 or more allows one.
		if(DeadHunter.counter_show_admob < DeadHunter.frecuencia_show_admob){
			DeadHunter.show_admob = false;
		}else{
			DeadHunter.show_admob = true;
		}
			
	}

	void interstitialFailedToReceiveAdEvent( string error )
	{
		Debug.Log(string.Format( "ADCACHE failedToReceiveAdEvent: {0}", error ));
		DeadHunter.cached_admob = false;
	}
	
	
	void interstitialReceivedAdEvent()
	{
		DeadHunter.cached_admob = true;
		Debug.Log( "ADCACHE interstitialReceivedAdEvent" ); 
	}

	public void request_instertitial () {
		if(DeadHunter.show_admob){
			DeadHunter.cached_admob = false;
			GAdsLibManager.CacheInterstitial();
		}
    }

    public void show_instertitial () {
		if(!DeadHunter.show_admob) {
			return;
		}
		GAdsLibManager.ShowCachedInterstitial();
        DeadHunter.counter_show_admob = 0;
    }

    public void AddInterstitialCounter() {
		Debug.Log("[ADMOB] AddInterstitialCounter");
		DeadHunter.counter_show_admob++;
	}
}
