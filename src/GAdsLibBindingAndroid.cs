/*
 * Bridges the same ad operations to an Android Java library through Unity's JNI helpers. Each
 * public method returns immediately unless the app runs on Android, then delegates to a private
 * helper. That helper looks up the com.gi.adslibrary.AdsLibBinding class, usually fetches the
 * current Unity activity as a context, and invokes a static Java method by name. The nested
 * Gravity class reads android.view.Gravity constants at run time, so the banner position enum can
 * be translated into Android gravity flags before being sent. No state is kept between calls;
 * every call builds fresh Java class and object handles.
 */
using System;
using UnityEngine;

public class GAdsLibBindingAndroid : MonoBehaviour {

	#region Gravity Definition
	
	/// <summary>
	/// Reads the values of android.view.Gravity.
	/// </summary>
	public class Gravity{
		
		/// <summary>
		/// Every property read creates a new Java class handle and fetches the field by name, so
		/// the values are looked up on each access rather than cached.
		/// </summary>
		public static int TOP { get { return GetGravity("TOP"); } }
		public static int BOTTOM { get { return GetGravity("BOTTOM"); } }
		public static int LEFT { get { return GetGravity("LEFT"); } }
		public static int RIGHT { get { return GetGravity("RIGHT"); } }
		public static int CENTER{ get{ return GetGravity("CENTER"); } }
		
		private static int GetGravity(string gravityName){
			
			// Stays 0 when not on Android, so every Gravity property reads 0 there;
			// StartServingAds reads them only inside its Android branch.
			var gravity = 0;
			
			if (Application.platform == RuntimePlatform.Android) {
				var gravityClass = new AndroidJavaClass("android.view.Gravity"); 
				// The name must match a public static int field on android.view.Gravity exactly,
				// such as "TOP", and the getter is typed int to match it.
				gravity = gravityClass.GetStatic<int>(gravityName);
			}
			
			return gravity;
		}
	}
	
	#endregion

	#region Android External Methods Call

	public static void LoadAdsConfig(string configUrl){
		
		if (Application.platform == RuntimePlatform.Android) {
			
			_loadAdsConfig( configUrl );	
			
		}
	}
	
	public static void LoadAds(string jsonString){
		
		if (Application.platform == RuntimePlatform.Android) {
			
			_loadAds( jsonString );	
			
		}
	}
	
	public static void LoadAdsTest(string jsonString){
		
		if (Application.platform == RuntimePlatform.Android) {
			
			_loadAdsConfigCustom( jsonString );	
			
		}
	}

	public static void StartServingAds(GAdsLibManager.AdPosition bannerPosition, GAdsLibManager.AdSize bannerSize){
		
		if (Application.platform == RuntimePlatform.Android) {
						
			// The switch turns the portable AdPosition into Android gravity by OR-ing a vertical
			// flag with a horizontal one; for example, TopRight becomes TOP | RIGHT. Center uses
			// CENTER alone. Default and any unlisted value fall back to BOTTOM | CENTER, so the
			// banner always gets a placement.
			var align = 0;
			switch (bannerPosition) {
			case GAdsLibManager.AdPosition.Top:
				align = Gravity.TOP|Gravity.CENTER;
				break;
			case GAdsLibManager.AdPosition.TopLeft:
				align = Gravity.TOP|Gravity.LEFT;
				break;
			case GAdsLibManager.AdPosition.TopRight:
				align = Gravity.TOP|Gravity.RIGHT;
				break;
			case GAdsLibManager.AdPosition.Bottom:
				align = Gravity.BOTTOM|Gravity.CENTER;
				break;
			case GAdsLibManager.AdPosition.BottomLeft:
				align = Gravity.BOTTOM|Gravity.LEFT;
				break;	
			case GAdsLibManager.AdPosition.BottomRight:
				align = Gravity.BOTTOM|Gravity.RIGHT;
				break;
			case GAdsLibManager.AdPosition.Center:
				align = Gravity.CENTER;
				break;
			case GAdsLibManager.AdPosition.CenterLeft:
				align = Gravity.CENTER | Gravity.LEFT;
				break;	
			case GAdsLibManager.AdPosition.CenterRight:
				align = Gravity.CENTER | Gravity.RIGHT;
				break;
			case GAdsLibManager.AdPosition.Default:
			default:
				align = Gravity.BOTTOM | Gravity.CENTER;
				break;
				
			}
			// With two int arguments this resolves to the private two-int overload, which sends
			// the combined gravity to the Java startServingAds together with the activity.
			_startServingAds(align, (int)bannerSize);						
		}
		
	}
	
	public static void StartServingAds(int x, int y, GAdsLibManager.AdSize bannerSize){
		if (Application.platform == RuntimePlatform.Android) {
			
			Debug.Log( "STAR SERVING ADS" );
			
			_startServingAds(x, y, (int)bannerSize);				
		}
	}
	
	public static void StopServingAds(){
		if (Application.platform == RuntimePlatform.Android) {
						
			_stopServingAds();			
		}
	}
	
	
	public static void ShowInterstitial(){
		
		if (Application.platform == RuntimePlatform.Android) {
						
			_showInterstitial();			
		}
	}

	public static void ShowInterstitial(string gameObjectName){
	
		if (Application.platform == RuntimePlatform.Android) {
		
			_showInterstitial(gameObjectName);			
		}
	}

	public static void CacheInterstitial(){
		
		if (Application.platform == RuntimePlatform.Android) {

			_cacheInterstitial();			
		}
	}

	public static void CacheInterstitial(string gameObjectName){
		
		if (Application.platform == RuntimePlatform.Android) {
						
			_cacheInterstitial(gameObjectName);			
		}
	}
	
	public static bool IsInterstitialCached(){
		
		bool	cached = false;
		
		if (Application.platform == RuntimePlatform.Android) {
						
			cached = _isInterstitialCached();		
		}
		
		return cached;
	}
	
	public static void ShowCachedInterstitial(){
	
		if (Application.platform == RuntimePlatform.Android) {

			_showCachedInterstitial();			
		}
	}

	public static void ShowCachedInterstitial(string gameObjectName){
		
		if (Application.platform == RuntimePlatform.Android) {

			_showCachedInterstitial(gameObjectName);			
		}
	}

	#endregion

	#region Android External Methods calls ( Obsolete )

	/**
	 * Methods to call the external ( Android ) methods
	 */

	private static void _startServingAds(int bannerPosition, int bannerSize){
		
		// Every helper resolves the activity and the binding class afresh, and the Java methods
		// receive the activity as their first argument.
		AndroidJavaObject context = GetContext();
		AndroidJavaClass addsBinding = GetAdsLibBinding();		
		// The Java method is chosen by its name and argument list, so the name and argument order
		// here must match a static method on the Java class.
		addsBinding.CallStatic("startServingAds", context, bannerPosition);
		
	}
	
	private static void _startServingAds(int x, int y, int bannerSize){
		
		AndroidJavaObject context = GetContext();
		AndroidJavaClass addsBinding = GetAdsLibBinding();		
		addsBinding.CallStatic("startServingAds", context );
		
	}
	
	private static void _stopServingAds(){
		
		AndroidJavaObject context = GetContext();
		AndroidJavaClass addsBinding = GetAdsLibBinding();		
		addsBinding.CallStatic("stopServingAds", context);
		
	}


	private static void _showInterstitial(){
		
		AndroidJavaObject context = GetContext();
		AndroidJavaClass addsBinding = GetAdsLibBinding();		
		addsBinding.CallStatic("showInterstitial", context);
		
	}

	private static void _showInterstitial(string gameObjectName){
		
		AndroidJavaObject context = GetContext();
		AndroidJavaClass addsBinding = GetAdsLibBinding();		
		addsBinding.CallStatic("showInterstitial", context, gameObjectName);
		
	}
	
	private static void _cacheInterstitial(){
		
		AndroidJavaObject context = GetContext();
		AndroidJavaClass addsBinding = GetAdsLibBinding();		
		addsBinding.CallStatic("cacheInterstitial", context);
		
	}

	private static void _cacheInterstitial(string gameObjectName){
		
		AndroidJavaObject context = GetContext();
		AndroidJavaClass addsBinding = GetAdsLibBinding();		
		addsBinding.CallStatic("cacheInterstitial", context, gameObjectName);
		
	}
	
	private static bool _isInterstitialCached(){
		
		AndroidJavaClass addsBinding = GetAdsLibBinding();		
		// Unlike most helpers, this one passes no context and returns the Java method's boolean
		// result directly.
		bool cached = addsBinding.CallStatic<bool>("isInterstitialCached");
		
		return cached;
	}
	
	private static void _showCachedInterstitial(){
		
		AndroidJavaObject context = GetContext();
		AndroidJavaClass addsBinding = GetAdsLibBinding();		
		addsBinding.CallStatic("showCachedInterstitial", context);
		
	}

	private static void _showCachedInterstitial(string gameObjectName){
		
		AndroidJavaObject context = GetContext();
		AndroidJavaClass addsBinding = GetAdsLibBinding();		
		addsBinding.CallStatic("showCachedInterstitial", context, gameObjectName);
		
	}
	

	private static void _loadAds(string jsonString){
		
		AndroidJavaClass addsBinding = GetAdsLibBinding();		
		// The JSON string is passed through as the only argument, without a context.
		addsBinding.CallStatic("loadAds", jsonString);
		
	}
	
	private static void _loadAdsConfigCustom(string jsonString){
		
		AndroidJavaClass addsBinding = GetAdsLibBinding();		
		addsBinding.CallStatic("loadAdsConfigCustom", jsonString);
		
	}
	
	private static void _loadAdsConfig(string configUrl){
		
		AndroidJavaObject context = GetContext();
		AndroidJavaClass addsBinding = GetAdsLibBinding();
		
		bool debug = false;
		
		// The Java loadAdsConfig call receives the activity and a debug flag fixed to false.
		addsBinding.CallStatic("loadAdsConfig", context, debug);
		
	}

	#endregion
	
	#region Android Objects

	private static AndroidJavaClass GetAdsLibBinding()
	{
		// The fully qualified Java class name must exactly match the class packaged in the Android
		// plugin for any of these calls to resolve.
		AndroidJavaClass adsBinding = new AndroidJavaClass("com.gi.adslibrary.AdsLibBinding");
		return adsBinding;
	}
	
	private static AndroidJavaObject GetContext()
	{
		// UnityPlayer.currentActivity is the running Unity activity, which serves as the Android
		// Context for the Java calls.
		AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject context = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
		return context;
	}
	#endregion


}
