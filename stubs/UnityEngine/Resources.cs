// Plain stand-in for the Unity engine's Resources and TextAsset: text assets and one-script-a-line prefabs from the Resources folder, blank placeholders for the rest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] data = new byte[0];
		public TextAsset() { }
		internal TextAsset(string name, byte[] data) { this.name = name; this.data = data; }
		public byte[] bytes => data;
		public string text => new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF');
	}

	public static class Resources
	{
		internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
		static readonly string[] textExts = { ".txt", ".json", ".bytes", ".xml" };
		static string dir;

		static string Dir
		{
			get
			{
				var env = Environment.GetEnvironmentVariable("GAME_RESOURCES_DIR");
				if (!string.IsNullOrEmpty(env)) return env;
				if (dir != null) return dir;
				foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
					for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
						if (File.Exists(Path.Combine(d.FullName, "Game.csproj")) && Directory.Exists(Path.Combine(d.FullName, "Resources")))
							return dir = Path.Combine(d.FullName, "Resources");
				return dir = Path.Combine(Directory.GetCurrentDirectory(), "Resources");
			}
		}

		static string Find(string path, string ext)
		{
			var cur = Dir;
			var parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < parts.Length && cur != null; i++)
			{
				string want = parts[i] + (i == parts.Length - 1 ? ext : ""), exact = Path.Combine(cur, want);
				bool last = i == parts.Length - 1;
				if (last ? File.Exists(exact) : Directory.Exists(exact)) { cur = exact; continue; }
				if (!Directory.Exists(cur)) return null;
				cur = (last ? Directory.GetFiles(cur) : Directory.GetDirectories(cur))
					.FirstOrDefault(p => string.Equals(Path.GetFileName(p), want, StringComparison.OrdinalIgnoreCase));
			}
			return parts.Length == 0 ? null : cur;
		}

		public static Object Load(string path) => Load(path, typeof(Object));
		public static Object Load(string path, Type systemTypeInstance)
		{
			var type = systemTypeInstance ?? typeof(Object);
			if (cache.TryGetValue((path, type), out var hit) && hit) return hit;
			return cache[(path, type)] = Make(path, type);
		}

		static Object Make(string path, Type type)
		{
			string name = path.Split('/').Last();
			if (type.IsAssignableFrom(typeof(TextAsset)))
				foreach (var ext in textExts)
					if (Find(path, ext) is string f) return new TextAsset(name, File.ReadAllBytes(f));
			if (type == typeof(TextAsset)) return null;
			var prefab = Find(path, ".prefab");
			return Blank(name, type, prefab == null ? null : File.ReadAllLines(prefab));
		}

		internal static Object Blank(string name, Type type, string[] prefabLines)
		{
			bool comp = typeof(Component).IsAssignableFrom(type);
			if (type.IsAssignableFrom(typeof(GameObject)) || comp)
			{
				var g = new GameObject(name, true);
				var added = new List<Component>();
				foreach (var line in prefabLines ?? new string[0])
				{
					var cn = line.Trim();
					if (cn == "" || cn.StartsWith("#")) continue;
					var t = Engine.FindType(cn);
					if (t == null || !typeof(Component).IsAssignableFrom(t)) Debug.LogWarning("Prefab " + name + ": no component type " + cn);
					else if (t != typeof(Transform)) added.Add(g.AddNew(t));
				}
				if (comp && g.GetComponent(type) == null && !type.IsAbstract && type != typeof(Transform)) added.Add(g.AddNew(type));
				foreach (var c in added) Placeholders.Fill(c, 0);
				return comp ? g.GetComponent(type) : g;
			}
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
			try
			{
				var o = (Object)Activator.CreateInstance(type, true);
				o.name = name;
				return o;
			}
			catch (Exception) { return null; }
		}
	}

	static class Placeholders
	{
		static readonly Type[] blanks = { typeof(Texture), typeof(Texture2D), typeof(Material), typeof(AudioClip), typeof(AnimationClip), typeof(Mesh) };

		internal static void Fill(Component c, int depth)
		{
			for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != null; t = t.BaseType)
				foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
				{
					if (!Cloner.Serialized(f) || f.GetValue(c) != null) continue;
					var ft = f.FieldType;
					if (blanks.Contains(ft))
					{
						var o = Resources.Blank(f.Name, ft, null);
						if (o != null) f.SetValue(c, o);
						continue;
					}
					if (depth > 1 || !(ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft)) || ft.IsAbstract) continue;
					var g = new GameObject(f.Name, c.go.asset);
					g.tr.SetParent(c.transform, false);
					Component added = ft == typeof(GameObject) || ft == typeof(Transform) ? null : g.AddNew(ft);
					f.SetValue(c, ft == typeof(GameObject) ? g : (object)added ?? g.tr);
					if (added != null) Fill(added, depth + 1);
				}
		}
	}
}
