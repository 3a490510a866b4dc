// Plain stand-in for the Unity engine's Time, Debug, Screen, SystemInfo, Input and attributes (no device: only the keys that the Player or a test presses).
using System;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// The frame time is fixed at one thirtieth of a second here, whereas Unity measures the
		/// real time each frame took.
		/// </summary>
		public static float unscaledDeltaTime => 1f / 30f;
		public static float deltaTime => unscaledDeltaTime * timeScale;
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		internal static double t, rt, levelStart;
		public static float time => (float)t;
		public static float realtimeSinceStartup => (float)rt;
		public static int frameCount { get; internal set; }
		public static float timeSinceLevelLoad => (float)(t - levelStart);
		internal static void Reset() { t = rt = levelStart = 0; frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f; }
	}

	public static class Debug
	{
		static void Write(string kind, object message) => Console.WriteLine("[" + kind + "] " + (message ?? "Null"));
		public static void Log(object message) => Write("log", message);
		public static void Log(object message, Object context) => Write("log", message);
		public static void LogWarning(object message) => Write("warning", message);
		public static void LogWarning(object message, Object context) => Write("warning", message);
		public static void LogError(object message) => Write("error", message);
		public static void LogError(object message, Object context) => Write("error", message);
		public static void LogException(Exception exception) => Write("exception", exception);
		public static void LogException(Exception exception, Object context) => Write("exception", exception);
		/// <summary>
		/// Draws nothing in this stub; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 1280 by 720 here, while Unity reports the actual window or
		/// display size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	public static class SystemInfo
	{
		static string id;
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (id != null) return id;
				// The id is a random GUID kept in a file in the data folder, while Unity derives
				// it from the device.
				var f = Path.Combine(Application.DataDir(), "device-id.txt");
				if (File.Exists(f)) id = File.ReadAllText(f).Trim();
				if (string.IsNullOrEmpty(id)) File.WriteAllText(f, id = Guid.NewGuid().ToString("N"));
				return id;
			}
		}
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		// keys held down: the Player's "key" command and tests press them (stand-in only, not Unity API)
		public static readonly System.Collections.Generic.HashSet<KeyCode> held = new System.Collections.Generic.HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) => held.Contains(key);
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	// the engine adds the required component first, as Unity does (tk2d's meshes need their renderer)
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute
	{
		public readonly float min, max;
		public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
	}
}

namespace UnityEngine.UI { static class Namespace { } }
namespace UnityEngine.SceneManagement { static class Namespace { } }
