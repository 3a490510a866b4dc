// Plain stand-in for the Unity engine's Resources and TextAsset: text assets and one-script-a-line prefabs from the Resources folder, blank placeholders for the rest.
// A prefab line may also be "a/b: Comp Comp (x,y,z)" (a child with its components and local position) or
// "[a/b:] field = ./c" / "... = ." / "... = Prefabs/x" (a field, or a serialized property, of the components of the object, or of its child a/b,
// wired to a child, to the object itself or to a prefab, or left empty with "null"; an array field gets that one
// element, or N of it with "*N" (N default values for an array of colours and the like), or the ones listed with spaces
// between; a number, bool, string or (x,y,z) field gets that value). "[a/b:] layer = N" puts the object and its
// children on layer N; "[a/b:] active = false" starts it hidden.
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
			if (type == typeof(RuntimeAnimatorController)) return Find(path, ".txt") is string a ? new RuntimeAnimatorController(name, File.ReadAllText(a)) : null;
			var prefab = Find(path, ".prefab");
			return Blank(name, type, prefab == null ? null : File.ReadAllLines(prefab));
		}

		static Vector3 Vec(string s)
		{
			var v = s.Trim().TrimStart('(').TrimEnd(')').Split(',').Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
			return new Vector3(v[0], v[1], v[2]);
		}

		static GameObject Child(GameObject g, string path)
		{
			foreach (var n in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
			{
				var t = g.tr.Find(n);
				if (t == null) { var c = new GameObject(n, true); c.tr.SetParent(g.tr, false); t = c.tr; }
				g = t.gameObject;
			}
			return g;
		}

		internal static Object Blank(string name, Type type, string[] prefabLines)
		{
			bool comp = typeof(Component).IsAssignableFrom(type);
			if (type.IsAssignableFrom(typeof(GameObject)) || comp)
			{
				var g = new GameObject(name, true);
				var added = new List<Component>();
				var wires = new List<string[]>();
				foreach (var line in prefabLines ?? new string[0])
				{
					var cn = line.Trim();
					if (cn == "" || cn.StartsWith("#")) continue;
					if (cn.Contains(" = ")) { wires.Add(cn.Split(" = ")); continue; }
					var on = g;
					if (cn.Contains(':'))
					{
						// "a/b: Comp Comp (x,y,z)": a child object with its components and local position
						var parts = cn.Split(':', 2);
						on = Child(g, parts[0].Trim());
						cn = parts[1].Trim();
						int p = cn.IndexOf('(');
						if (p >= 0)
						{
							on.tr.localPosition = Vec(cn.Substring(p));
							cn = cn.Substring(0, p);
						}
					}
					foreach (var n in cn.Split(' ', StringSplitOptions.RemoveEmptyEntries))
					{
						var t = Engine.FindType(n);
						if (t == null || !typeof(Component).IsAssignableFrom(t)) Debug.LogWarning("Prefab " + name + ": no component type " + n);
						else if (t != typeof(Transform)) added.Add(on.AddNew(t));
					}
				}
				if (comp && g.GetComponent(type) == null && !type.IsAbstract && type != typeof(Transform)) added.Add(g.AddNew(type));
				// the wires (see the head of the file), once the components are there
				GameObject wired(string[] w) => w[0].Contains(':') ? Child(g, w[0].Split(':')[0].Trim()) : g;
				foreach (var w in wires.Where(w => w[0].Split(':').Last().Trim() == "layer"))
					foreach (var t in wired(w).GetComponentsInChildren<Transform>(true))
						t.gameObject.layer = int.Parse(w[1]);
				foreach (var w in wires.Where(w => w[0].Split(':').Last().Trim() == "active"))
					wired(w).selfActive = bool.Parse(w[1]);
				foreach (var w in wires)
					foreach (var c in wired(w).comps)
					{
						string fn = w[0].Split(':').Last().Trim();
						var f = c.GetType().GetField(fn, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
							?? c.GetType().GetField("<" + fn + ">k__BackingField", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
						if (f == null) continue;
						var src = w[1].Trim();
						if (src == "null") { Placeholders.Empty.Add((c, f.Name)); continue; }
						if (f.FieldType.IsPrimitive || f.FieldType == typeof(string)) { f.SetValue(c, Convert.ChangeType(src, f.FieldType, System.Globalization.CultureInfo.InvariantCulture)); continue; }
						if (f.FieldType == typeof(Vector3)) { f.SetValue(c, Vec(src)); continue; }
						if (f.FieldType == typeof(LayerMask)) { f.SetValue(c, (LayerMask)int.Parse(src)); continue; }
						int k = src.LastIndexOf('*'), count = k > 0 ? int.Parse(src.Substring(k + 1)) : 1;
						if (k > 0) src = src.Substring(0, k);
						var ft = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
						if (f.FieldType.IsArray && ft.IsValueType) { f.SetValue(c, Array.CreateInstance(ft, count)); continue; }
						var os = src.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s =>
						{
							Object o = s == "." ? g : s.StartsWith("./") ? Child(g, s.Substring(2)) : Load(s, ft == typeof(Transform) ? typeof(GameObject) : ft);
							return o is GameObject wg && ft != typeof(GameObject) ? (ft == typeof(Transform) ? wg.tr : wg.GetComponent(ft)) : o;
						}).SelectMany(o => Enumerable.Repeat(o, count)).ToArray();
						if (f.FieldType.IsArray) { var a = Array.CreateInstance(ft, os.Length); for (int i = 0; i < os.Length; i++) a.SetValue(os[i], i); f.SetValue(c, a); }
						else f.SetValue(c, os[0]);
					}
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

		// fields that a prefab leaves empty ("field = null"): no placeholder
		internal static readonly HashSet<(Component, string)> Empty = new HashSet<(Component, string)>();

		internal static void Fill(Component c, int depth)
		{
			for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != null; t = t.BaseType)
				foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
				{
					// a serialized property's field (tk2dUIItem's target) is left to the prefab
					if (!Cloner.Serialized(f) || f.GetValue(c) != null || Empty.Contains((c, f.Name)) || f.Name.StartsWith("<")) continue;
					var ft = f.FieldType;
					// as Unity's serializer does, a serialized string, array or list is never null
					if (ft == typeof(string)) { f.SetValue(c, ""); continue; }
					if (ft.IsArray) { f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0)); continue; }
					if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { f.SetValue(c, Activator.CreateInstance(ft)); continue; }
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
