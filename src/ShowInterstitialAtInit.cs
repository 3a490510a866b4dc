/*
 * Shows one full-screen ad at startup to players whose stored usuarioPago value is 0, skipping the
 * very first launch. Start checks that, loads the ad config, asks GAdsLibManager to cache an
 * interstitial and waits up to TIME_OUT seconds for it. It then shows the ad or removes this
 * component. The On* methods are callbacks addressed by this object's name, and the AdMob event
 * handlers only log.
 */
using System;
using UnityEngine;
using System.Collections;

public class ShowInterstitialAtInit : MonoBehaviour
{
	/// <summary>
	/// Counted in seconds, decreased by Time.deltaTime once per frame of the wait loop.
	/// </summary>
	private const float TIME_OUT = 30;
	public const long TICKS_PER_CHECK = TimeSpan.TicksPerDay; //1 day
	
	IEnumerator Start()
	{
		// DayPassed runs only when usuarioPago is 0, because && stops early, so paying players
		// never set its flag.
		if( SaveLoadData.loadInt("usuarioPago",0)==0 && DayPassed() ) {
			DontDestroyOnLoad( this );
			
			if(DeadHunter.MODE_DEVELOPER)
				GAdsLibManager.LoadAndroidAdsConfig( DeadHunter.LibreriaPubliAndroid );
			else
				GAdsLibManager.LoadAndroidAdsConfig( DeadHunter.LibreriaPubliAndroid);
			
			GAdsLibManager.CacheInterstitial( gameObject.name );
			// Stops as soon as the ad is cached or after about 30 s; at 60 fps that is roughly
			// 1800 frames.
			for( float timeLeft = TIME_OUT; !GAdsLibManager.IsInterstitialCached() && timeLeft >= 0; timeLeft -= Time.deltaTime ) {
				Debug.Log( "[ShowInterstitialAtInit] waiting for the cache" );
				yield return 0;
			}
			
			// Payment status is read again because it may change during the wait.
			if( SaveLoadData.loadInt("usuarioPago",0)==0 && GAdsLibManager.IsInterstitialCached() ) {
				GAdsLibManager.ShowCachedInterstitial( gameObject.name );
			} else {
				// Removes only this component, not the game object.
				Destroy(this);
			}
		}
		
		
	}
	private void OnEnable()
	{
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;
		AdMobAndroidManager.interstitialReceivedAdEvent += interstitialReceivedAdEvent;
	}
	
	
	private void OnDisable()
	{
		AdMobAndroidManager.interstitialFailedToReceiveAdEvent -= interstitialFailedToReceiveAdEvent;
		AdMobAndroidManager.interstitialReceivedAdEvent -= interstitialReceivedAdEvent;
	}
	void interstitialFailedToReceiveAdEvent( string error )
	{
		Debug.Log( "[ShowInterstitialAtInit] failedToReceiveAdEvent: " + error );
	}
	void interstitialReceivedAdEvent()
	{
		Debug.Log( "[ShowInterstitialAtInit] interstitialReceivedAdEvent" );
	}
	
	public void OnInterstitialDisplayed( string message )
	{
		Debug.Log( "[ShowInterstitialAtInit:OnInterstitialDisplayed] interstitialReceivedAdEvent: " + message);
		// Starts caching the next interstitial before this component removes itself.
		GAdsLibManager.CacheInterstitial();
		Destroy(this);
	}
	
	public void OnInterstitialDismissed( string message )
	{

		Debug.Log( "[ShowInterstitialAtInit:OnInterstitialDismissed] failedToReceiveAdEvent: " + message );
	}
	
	public void OnInterstitialCached( string message )
	{
		Debug.LogError( string.Format( "[OnInterstitialCached]  {0}", message ) );
	}
	
	
	public void OnAdManagerLoaded( string message )
	{
		Debug.Log( "[ShowInterstitialAtInit:OnAdManagerLoaded]: " + message );
		GAdsLibManager.ShowInterstitial( gameObject.name );
	}

	public bool DayPassed()
	{
		// Reads the flag before writing it, so the first call ever returns false and every later
		// call returns true; no elapsed time is compared.
		var answer = SaveLoadData.loadInt("show_initial_interstitial",0) > 0; 
		SaveLoadData.saveInt("show_initial_interstitial",1,false);
		Debug.Log ("[ShowInterstitialAtInit:DayPassed] " + answer);
		return answer;
	}
}
