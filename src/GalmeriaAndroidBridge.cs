/*
 * Wraps a Java plugin class for Unity Android builds, forwarding each call as a static Java method
 * through Unity's JNI helpers. The constructor resolves the player's current activity and the
 * plugin class once; every method below reuses that class handle.
 */
using UnityEngine;

public class GalmeriaAndroidBridge
{
	private AndroidJavaClass unityPlayer;
	private AndroidJavaObject currentActivity;

	private AndroidJavaClass galmeriaPlugin;
	// Use this for initialization
	public GalmeriaAndroidBridge ()
	{
		Debug.Log ("AndroidPlugin : Constructor");
		unityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		currentActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");

		// Every method reuses this handle, so the constructor must run before any of them.
		galmeriaPlugin = new AndroidJavaClass ("com.galmeria.Unity3D.GalmeriaUnityBridge");
	}

	public string GalmeriaGetPushExtraFields ()
	{
		Debug.Log ("AndroidPlugin : GalmeriaGetPushExtraFields");
		return galmeriaPlugin.CallStatic<string> ("GalmeriaGetPushExtraFields");
	}
	
	public bool SetDeviceTags (string tags)
	{
		Debug.Log ("AndroidPlugin : SetDeviceTags -> " + tags);
		// The Java method's boolean result is returned unchanged.
		return galmeriaPlugin.CallStatic<bool> ("setDeviceTags", tags);
	}
	
	public void GalmeriaReportBackground ()
	{
		Debug.Log ("AndroidPlugin : GalmeriaReportBackground");
		galmeriaPlugin.CallStatic ("GalmeriaReportBackground");
	}
	
	public void InitGalmeria (string appKey, string secretKey, string defaultActivityName, bool inboxEnabled, string pushAvctivityName)
	{
		Debug.Log ("AndroidPlugin : Init");
		// Argument order and types must match the Java method's signature, since the call is
		// resolved from these boxed values.
		galmeriaPlugin.CallStatic ("InitGalmeria", appKey, secretKey, defaultActivityName, inboxEnabled, pushAvctivityName);
	}
	
	public bool OptOut (string value, bool flag)
	{
		return galmeriaPlugin.CallStatic<bool> ("OptOut", value, flag);
	}
	
	public bool SetCustomField (string fieldName, string fieldValue)
	{
		return galmeriaPlugin.CallStatic<bool> ("setCustomField", fieldName, fieldValue);
	}
}
