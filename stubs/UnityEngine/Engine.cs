// Plain stand-in for the Unity engine's player loop (not Unity API): frames, destruction, scene loads, reflection calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static Action<string> SceneBuilder;
		public static bool QuitRequested;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Inv> invokes = new List<Inv>();
		internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
		internal static readonly List<string> levels = new List<string>();
		internal static (string name, bool additive, AsyncOperation op)? pendingLevel;
		internal class Inv { public MonoBehaviour m; public string name; public float due, rate; }

		/// <summary>
		/// Each call is one frame that moves time on by a fixed 1/30 s (game time scaled by
		/// Time.timeScale) and sends FixedUpdate exactly once. Unity instead uses the real frame
		/// time and runs FixedUpdate on its own fixed step, 0.02 s by default, zero or more times
		/// per frame.
		/// </summary>
		public static void Step()
		{
			Time.frameCount++;
			Time.t += 1.0 / 30 * Time.timeScale;
			Time.rt += 1.0 / 30;
			StartPhase();
			Each("FixedUpdate");
			Each("Update");
			Physics.Triggers();
			foreach (var i in invokes.ToArray())
			{
				if (!i.m) { invokes.Remove(i); continue; }
				if (Time.time < i.due || !invokes.Contains(i)) continue;
				if (i.rate < 0) invokes.Remove(i); else i.due += i.rate;
				if (!Send(i.m, i.name, null, false)) Debug.LogError("Trying to Invoke method: " + i.m.GetType().Name + "." + i.name + " couldn't be called.");
			}
			foreach (var c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (!c.owner || !c.owner.go.activeH) c.done = true;
				else if (c.Ready()) c.Step();
			}
			coroutines.RemoveAll(c => c.done);
			Each("LateUpdate");
			foreach (var d in destroys.ToArray())
				if (d.due <= Time.time) { destroys.Remove(d); DestroyNow(d.obj); }
			if (pendingLevel is var (name, additive, op))
			{
				pendingLevel = null;
				if (!additive)
				{
					foreach (var g in objects.ToArray())
						if (!g.destroyed && g.tr.parentT == null && !g.keep) DestroyNow(g);
					Application.loadedLevelName = name;
					Time.levelStart = Time.t;
				}
				if (!levels.Contains(name)) levels.Add(name);
				try { SceneBuilder?.Invoke(name); } catch (Exception e) { Debug.LogException(e); }
				op.done = true;
				foreach (var m in behaviours.ToArray())
					if (m.enabledCalled) Send(m, "OnLevelWasLoaded", levels.IndexOf(name), true);
			}
			behaviours.RemoveAll(m => m.destroyed);
		}

		public static void Run(float seconds)
		{
			for (int i = 0, n = (int)Math.Ceiling(seconds * 30 - 1e-3); i < n && !QuitRequested; i++) Step();
		}

		// What the engine sends when the game closes: OnApplicationQuit to the live behaviours, then their OnDisable.
		public static void Quit()
		{
			Each("OnApplicationQuit");
			foreach (var m in behaviours.ToArray()) if (!m.destroyed) m.Sleep();
		}

		static void StartPhase()
		{
			for (int n = 0, again = 1; again > 0 && n < 10; n++)
			{
				again = 0;
				foreach (var m in behaviours.ToArray())
					if (!m.started && m.enabledCalled && !m.destroyed)
					{
						m.started = true;
						again = 1;
						Send(m, "Start", null, false);
					}
			}
		}

		static void Each(string method)
		{
			foreach (var m in behaviours.ToArray())
				if (m.started && m.enabledCalled && !m.destroyed) Send(m, method, null, false);
		}

		// A name with a '/' is a prefab of the Resources folder, built as a scene object named after its last part.
		public static GameObject CreateSceneObject(string componentTypeName)
		{
			if (componentTypeName.Contains('/'))
			{
				var a = (GameObject)Resources.Load(componentTypeName, typeof(GameObject));
				var o = (GameObject)Object.Instantiate(a);
				o.name = a.name;
				return o;
			}
			var t = FindType(componentTypeName) ?? throw new ArgumentException("No component type named " + componentTypeName);
			var g = new GameObject(t.Name, false);
			Placeholders.Fill(g.AddNew(t), 0);
			g.Activate();
			return g;
		}

		public static void Reset()
		{
			foreach (var g in objects) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); levels.Clear();
			pendingLevel = null;
			QuitRequested = false;
			Application.loadedLevelName = "";
			Time.Reset();
			Resources.cache.Clear();
			Physics.touching.Clear();
			PlayerPrefs.Reload();
		}

		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		public static Type FindType(string name)
		{
			lock (types)
			{
				if (types.TryGetValue(name, out var t)) return t;
				if (types.Count == 0) try { Assembly.Load("Assembly-CSharp"); } catch (Exception) { }
				var all = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a =>
				{
					try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); }
				}).Where(x => x.FullName == name || x.Name == name).ToList();
				t = all.FirstOrDefault(x => x.FullName == name && typeof(Component).IsAssignableFrom(x)) ?? all.FirstOrDefault(x => typeof(Component).IsAssignableFrom(x))
					?? all.FirstOrDefault(x => x.FullName == name) ?? all.FirstOrDefault();
				if (t != null) types[name] = t;
				return t;
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (!obj) return;
			if (obj is Component c && !(obj is Transform))
			{
				if (c is MonoBehaviour m) Kill(m);
				c.destroyed = true;
				c.go.comps.Remove(c);
				return;
			}
			var g = obj as GameObject ?? (obj as Transform)?.go;
			if (g == null) { obj.destroyed = true; return; }
			if (g.activeH) { g.selfActive = false; g.Activate(); }
			Tear(g);
			g.tr.parentT?.children.Remove(g.tr);
			g.tr.parentT = null;
		}

		static void Tear(GameObject g)
		{
			foreach (var c in g.comps.ToArray()) if (c is MonoBehaviour m) Kill(m);
			foreach (var ch in g.tr.children.ToArray()) Tear(ch.go);
			g.destroyed = true;
			foreach (var c in g.comps) c.destroyed = true;
			objects.Remove(g);
		}

		static void Kill(MonoBehaviour m)
		{
			if (m.destroyed) return;
			m.Sleep();
			if (m.awoken) Send(m, "OnDestroy", null, false);
			StopCoroutines(m);
			invokes.RemoveAll(i => i.m == m);
			m.destroyed = true;
		}

		internal static void StopCoroutines(MonoBehaviour m)
		{
			foreach (var c in coroutines) if (c.owner == m) c.done = true;
		}

		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		internal static MethodInfo Method(Type type, string name, bool withArg)
		{
			if (!methods.TryGetValue((type, name), out var ms))
			{
				var l = new List<MethodInfo>();
				for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					l.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition));
				methods[(type, name)] = ms = l.ToArray();
			}
			return ms.FirstOrDefault(x => x.GetParameters().Length == (withArg ? 1 : 0)) ?? ms.FirstOrDefault();
		}

		internal static bool Send(MonoBehaviour m, string name, object arg, bool withArg)
		{
			var mi = Method(m.GetType(), name, withArg && arg != null);
			if (mi == null) return false;
			if (Invoke(m, mi, arg) is IEnumerator e) m.StartCoroutine(e);
			return true;
		}

		internal static object Invoke(MonoBehaviour m, MethodInfo mi, object arg)
		{
			try
			{
				var ps = mi.GetParameters();
				return mi.Invoke(m, ps.Length == 0 ? null : new[] { Convert(arg, ps[0].ParameterType) });
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}

		static object Convert(object v, Type t)
		{
			if (v == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t.IsInstanceOfType(v)) return v;
			if (t.IsEnum) return Enum.ToObject(t, v);
			return v is IConvertible && t.IsPrimitive ? System.Convert.ChangeType(v, t) : v;
		}
	}
}
