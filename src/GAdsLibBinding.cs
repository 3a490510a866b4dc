/*
 * Exposes an iOS native ad library to C# as static methods. Each public wrapper checks that the
 * game runs on an iPhone player, and only then calls a matching extern function resolved from the
 * app binary. On any other platform, including the editor, every wrapper does nothing, and
 * IsInterstitialCached returns false. Enum arguments cross the boundary as plain ints, so the
 * native side sees the numeric values defined in GAdsLibManager.
 */
using UnityEngine;
using System.Runtime.InteropServices;


public class GAdsLibBinding : MonoBehaviour {
	
	#region iOS External Methods Declaration

	/// <summary>
	/// "__Internal" makes the runtime look the function up in the app's own statically linked code
	/// rather than in a separate library, which is how iOS plugins are bound. The externs are
	/// private so that callers go through the platform-guarded wrappers below.
	/// </summary>
	[DllImport ("__Internal")]
	private static extern void _loadAdManager(string gameObjectName);
	
	[DllImport ("__Internal")]
	private static extern void _startServingAdsWithPosition(int bannerPosition, int bannerSize);
	
	[DllImport ("__Internal")]
	private static extern void _startServingAds(int x, int y, int bannerSize);
	
	[DllImport ("__Internal")]
	private static extern void _stopServingAds();

	
	[DllImport ("__Internal")]
	private static extern void _showIntersital();

	[DllImport ("__Internal")]
	private static extern void _showIntersitalWithCallBack(string gameObjectName);

	[DllImport ("__Internal")]
	private static extern void _showIntersitalNOLoading(string adMobId);

	[DllImport ("__Internal")]
	private static extern void _showIntersitalNOLoadingWithCallBack(string adMobId, string gameObjectName);

	[DllImport ("__Internal")]
	private static extern void _cacheIntersital();

	[DllImport ("__Internal")]
	private static extern void _cacheIntersitalWithCallBack(string gameObjectName);

	[DllImport ("__Internal")]
	private static extern bool _isInterstitialCached();

	[DllImport ("__Internal")]
	private static extern void _showCachedIntersital();

	[DllImport ("__Internal")]
	private static extern void _showCachedIntersitalWithCallBack(string gameObjectName);

	#endregion
	
	
	#region Public Method Implementations
	
	#region LoadAdManager
	public static void LoadAdManager(string gameObjectName){
		
		// The platform check keeps the extern from being invoked where the native symbol does not
		// exist, such as in the editor or on Android.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			_loadAdManager(gameObjectName);						
		}
	}
	#endregion
	
	
	public static void StartServingAds(GAdsLibManager.AdPosition bannerPosition, GAdsLibManager.AdSize bannerSize){
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// Both enums are cast to their underlying ints: for example, AdPosition.BottomLeft
			// arrives as 11 and AdSize.iPadLandscape as 3.
			_startServingAdsWithPosition((int)bannerPosition, (int)bannerSize);						
		}
	}
	
	public static void StartServingAds(int x, int y, GAdsLibManager.AdSize bannerSize){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// x and y are forwarded unchanged; this overload places the banner by coordinates
			// instead of by an AdPosition.
			_startServingAds(x, y, (int)bannerSize);			
		}
	}
	
	public static void StopServingAds(){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			_stopServingAds();			
		}
	}
	
	
	public static void ShowInterstitial(){
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			_showIntersital();			
		}
	}

	public static void ShowInterstitial(string gameObjectName){
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			_showIntersitalWithCallBack(gameObjectName);			
		}
	}

	public static void ShowInterstitialWithoutLoading(string adMobId){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			_showIntersitalNOLoading(adMobId);			
		}
	}

	public static void ShowInterstitialWithoutLoading(string adMobId, string gameObjectName){
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			_showIntersitalNOLoadingWithCallBack(adMobId, gameObjectName);			
		}
	}
	
	public static void CacheInterstitial(){
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			_cacheIntersital();			
		}
	}

	public static void CacheInterstitial(string gameObjectName){
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			_cacheIntersitalWithCallBack(gameObjectName);			
		}
	}
	
	public static bool IsInterstitialCached(){
		
		// Starts as false so that callers off iOS get a definite answer without an extern call.
		bool	cached = false;
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			cached = _isInterstitialCached();		
		}
		
		return cached;
	}
	
	public static void ShowCachedInterstitial(){
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			_showCachedIntersital();			
		}
	}

	public static void ShowCachedInterstitial(string gameObjectName){
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			_showCachedIntersitalWithCallBack(gameObjectName);	
		}
	}
	
	#endregion
}
