// Stands in for the Prime31 AdMob (AdMobAndroidManager) and Etcetera (EtceteraAndroid, EtceteraAndroidManager) Android
// plug-ins. Plain stand-in: no ad ever arrives (the ad events are never raised); alerts and notification calls are only
// logged, and no alert button press arrives unless the Player or a test raises one.
using System;
using UnityEngine;

public static class AdMobAndroidManager
{
	public static event Action interstitialReceivedAdEvent;
	public static event Action<string> interstitialFailedToReceiveAdEvent;
}

public static class EtceteraAndroid
{
	public static void showAlert(string title, string message, string positiveButton)
	{
		Debug.Log("[Alert] " + title + ": " + message + " [" + positiveButton + "]");
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		Debug.Log("[Alert] " + title + ": " + message + " [" + positiveButton + "] [" + negativeButton + "]");
	}

	public static void cancelAllNotifications()
	{
		Debug.Log("[Etcetera] cancelAllNotifications");
	}
}

public static class EtceteraAndroidManager
{
	public static event Action<string> alertButtonClickedEvent;
	public static event Action alertCancelledEvent;

	// Stand-in only, for the Player or tests: the player presses the alert button with this text.
	public static void RaiseAlertButtonClicked(string button)
	{
		alertButtonClickedEvent?.Invoke(button);
	}
}
