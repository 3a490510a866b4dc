// Stand-in for the EncryptedPlayerPrefs community script: a plain stand-in that keeps the values unencrypted
// in UnityEngine.PlayerPrefs under the same keys.
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	public static bool HasKey(string key) => PlayerPrefs.HasKey(key);
	public static int GetInt(string key, int defaultValue = 0) => PlayerPrefs.GetInt(key, defaultValue);
	public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
	public static float GetFloat(string key, float defaultValue = 0f) => PlayerPrefs.GetFloat(key, defaultValue);
	public static void SetFloat(string key, float value) => PlayerPrefs.SetFloat(key, value);
}
