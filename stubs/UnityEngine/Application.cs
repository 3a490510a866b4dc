// Plain stand-in for the Unity engine's Application: scene loading (through Engine), platform and data folders.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsPlayer = 2, IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French,
		German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese,
		Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// The platform, network reachability and system language are fixed values in this stub
		/// (Android, local network, English), unlike Unity, which reports those of the running
		/// device.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static int targetFrameRate { get; set; } = -1;

		internal static string DataDir(string sub = "")
		{
			var root = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
			var d = Path.GetFullPath(Path.Combine(string.IsNullOrEmpty(root) ? Path.Combine(Directory.GetCurrentDirectory(), "data") : root, sub));
			Directory.CreateDirectory(d);
			return d;
		}
		public static string persistentDataPath => DataDir("persistent");
		public static string dataPath => DataDir("app");

		public static void LoadLevel(string name) => Load(name, false);
		public static void LoadLevelAdditive(string name) => Load(name, true);
		public static AsyncOperation LoadLevelAsync(string name) => Load(name, false);
		static AsyncOperation Load(string name, bool additive)
		{
			var op = new AsyncOperation();
			Engine.pendingLevel = (name, additive, op);
			return op;
		}

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.QuitRequested = true;
		}
	}
}
