/*
 * Presents a single static facade for the game's ad calls: configuration, banners and
 * interstitials are requested here and forwarded to GAdsLibBindingAndroid, which does nothing
 * unless running on Android. The class also defines the AdPosition and AdSize enums that both
 * binding classes take as arguments. It keeps a lazily created instance holding a config URL set
 * through ConfigUrl.
 */
using UnityEngine;


public class GAdsLibManager : MonoBehaviour{
	
	private static GAdsLibManager _instance;
	
	private string configUrl;
	
	/// <summary>
	/// These fields are public, so Unity serializes them and they can be set in the Inspector.
	/// </summary>
	public string configUrlIphone;
	public string configUrlIpad;
	public string configUrlAndroid;
	public string configUrlAmazon;
	
	/// <summary>
	/// Constructor
	/// </summary>
	private GAdsLibManager(){
		
		Init();
		
	}
	
	/// <summary>
	/// Static "constructor"
	/// </summary>
	private static GAdsLibManager GetInstance(){
		// Casting to object skips Unity's overloaded == for UnityEngine.Object and tests the plain
		// reference, so only a truly null field triggers creation.
		if( (object)_instance == null ){
			_instance = new GAdsLibManager();
		}
		return _instance;
	}
	
	
	/// <summary>
	/// Inner Constructor
	/// </summary>
	private void Init(){

	}
	
	//////////////////////////////////////////////////////////////////////////////
	// Get
	
	public static GAdsLibManager Instance{
		get {			
			return GetInstance();
		}
	}
	
	//////////////////////////////////////////////////////////////////////////////
	// Get
	

	public string ConfigUrl{
		
		set {
			// Every assignment is logged before the value is stored in the private configUrl
			// field.
			Debug.Log("[GAdsLibManager] Setting custom URL to: " + value );
			this.configUrl = value;
		}
		
		get {
			
			return this.configUrl;
		}
		
	}
							   
	
	/*
	 * Ad positions.
	 */
	public enum AdPosition{
		/// <summary>
		/// Values step by one within a vertical band and by ten between bands, as in BottomRight =
		/// 12. The iOS binding sends these numbers as they are, while the Android binding maps each
		/// name to gravity flags, so renumbering changes only what the iOS side receives.
		/// </summary>
		Top = 0,
		TopLeft = 1,
		TopRight = 2,
		
		Bottom = 10,
		BottomLeft = 11,
		BottomRight = 12,		
		
		Center = 20,
		CenterLeft = 21,
		CenterRight = 22,
		
		Default = 99
	
	}
	
	/**
	 * Ad sizes
	 */
	public enum AdSize{
		
		/// <summary>
		/// Each size crosses to native code as its underlying int; for example, iPadPortrait
		/// arrives as 2.
		/// </summary>
		iPhonePortrait = 0,
		iPhoneLandscape = 1,
		iPadPortrait = 2,
		iPadLandscape = 3,
		
		Android = 4
	}
	
	
	/**
	 * To load the config for android, use this after intialization.
	 */
	public static void LoadAndroidAdsConfig(string configUrl){
		
		// Logs the URL before handing it to the Android binding, which acts only on an Android
		// device.
		Debug.Log("[GAdsLibManager] Configuring ads in Android with URL: " + configUrl );
		
		GAdsLibBindingAndroid.LoadAdsConfig( configUrl );
		
	}
	
	public static void LoadiOSAdsManager(string gameObjectName){
		
	}
	
	/**
	 * Directly loads a json in Android to override the automatic load
	 */
	public static void LoadAds(string jsonString){
		
		GAdsLibBindingAndroid.LoadAds( jsonString );
		
	}
	
	/**
	 * Directly loads a json in Android for testing purposes.
	 */
	public static void LoadAdsTest(string jsonString){
		
		GAdsLibBindingAndroid.LoadAdsTest( jsonString );
		
	}

	/**
	 * To start serving ads
	 */
	public static void StartServingAds(AdPosition bannerPosition, AdSize bannerSize){
		// The position overload goes through the Android gravity mapping; on other platforms the
		// call returns without effect.
		GAdsLibBindingAndroid.StartServingAds( bannerPosition, bannerSize );
	}
	
	/**
	 * To start serving ads with a position ( in points )
	 */
	public static void StartServingAds(int x, int y, AdSize bannerSize){
		GAdsLibBindingAndroid.StartServingAds(x,y,bannerSize);
	}
	
	/**
	 * To stop serving ads
	 */
	public static void StopServingAds(){
		GAdsLibBindingAndroid.StopServingAds();
	}
	
	/**
	 * Shows the interstitial 
	 */
	public static void ShowInterstitial(){
		Debug.Log("[GAdsLibManager] Showing interstitial" );
		GAdsLibBindingAndroid.ShowInterstitial();
	}

	/**
	 * Shows the interstitial with feedback
	 */
	public static void ShowInterstitial(string gameObjectName){
		Debug.Log("[GAdsLibManager] Showing interstitial with feedback" );
		GAdsLibBindingAndroid.ShowInterstitial(gameObjectName);
	}

	public static void ShowInterstitialWithoutLoading(string adMobUnitId){
		Debug.Log("[GAdsLibManager] Showing interstitial" );
	}

	public static void ShowInterstitialWithoutLoading(string adMobUnitId, string gameObjectName){
		Debug.Log("[GAdsLibManager] Showing interstitial with feedback" );
	}
	
	/**
	 * Caches an interstitial 
	 */
	public static void CacheInterstitial(){
		Debug.Log("[GAdsLibManager] Cache interstitial" );
		GAdsLibBindingAndroid.CacheInterstitial();
	}

	/**
	 * Caches an interstitial 
	 */
	public static void CacheInterstitial(string gameObjectName){
		Debug.Log("[GAdsLibManager] Cache interstitial with feedback" );
		GAdsLibBindingAndroid.CacheInterstitial(gameObjectName);
	}
	
	public static bool IsInterstitialCached(){
		// Returns false on any platform other than Android, because the Android binding starts
		// from false there.
		return GAdsLibBindingAndroid.IsInterstitialCached();
	}
	
	public static void ShowCachedInterstitial(){
		Debug.Log("[GAdsLibManager] Show cached interstitial" );
		GAdsLibBindingAndroid.ShowCachedInterstitial();
	}

	public static void ShowCachedInterstitial(string gameObjectName){
		Debug.Log("[GAdsLibManager] Show cached interstitial with feedback" );
		GAdsLibBindingAndroid.ShowCachedInterstitial(gameObjectName);
	}
}
