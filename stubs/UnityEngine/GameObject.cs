// Plain stand-in for the Unity engine's GameObject, Component and Behaviour: components, activation, lookup, messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		[ThreadStatic] internal static GameObject building;
		internal readonly List<Component> comps = new List<Component>();
		internal readonly Transform tr;
		internal bool selfActive = true, activeH, asset, keep;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) => Activate();
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			this.asset = asset;
			tr = (Transform)AddNew(typeof(Transform));
			if (!asset) Engine.objects.Add(this);
		}

		public Transform transform => tr;
		public GameObject gameObject => this;
		public bool activeSelf => selfActive;
		public bool activeInHierarchy => asset ? selfActive && (tr.parentT == null || tr.parentT.go.activeInHierarchy) : activeH;
		public void SetActive(bool value)
		{
			// A destroyed object ignores SetActive here, unlike Unity, which throws a
			// MissingReferenceException when a destroyed GameObject is used.
			if (destroyed) return;
			selfActive = value;
			Activate();
		}

		internal void Activate()
		{
			bool now = !destroyed && !asset && selfActive && (tr.parentT == null || tr.parentT.go.activeH);
			if (now == activeH) return;
			activeH = now;
			foreach (var c in comps.ToArray())
				if (c is MonoBehaviour m && !m.destroyed && activeH == now)
				{
					if (now) m.Wake();
					else { m.Sleep(); Engine.StopCoroutines(m); }
				}
			foreach (var ch in tr.children.ToArray()) ch.go.Activate();
		}

		internal Component AddNew(Type t)
		{
			var prev = building;
			building = this;
			try
			{
				foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
					if (GetComponent(r.type) == null) AddNew(r.type);
				var c = (Component)Activator.CreateInstance(t, true);
				comps.Add(c);
				if (c is MonoBehaviour m && !asset) Engine.behaviours.Add(m);
				return c;
			}
			finally { building = prev; }
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(string className)
		{
			var t = Engine.FindType(className);
			if (t == null) Debug.LogError("AddComponent: no component type named " + className);
			return t == null ? null : AddComponent(t);
		}
		public Component AddComponent(Type t)
		{
			if (t == typeof(Transform)) return null;
			Component c;
			try { c = AddNew(t); }
			catch (Exception e) { Debug.LogError("AddComponent(" + t.Name + ") failed: " + e.Message); return null; }
			if (c is MonoBehaviour m && activeH) m.Wake();
			return c;
		}

		public Component GetComponent(Type type) => comps.FirstOrDefault(c => type.IsInstanceOfType(c));
		public Component GetComponent(string type) => comps.FirstOrDefault(c => c.GetType().Name == type);
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var r = new List<T>();
			Collect(r, includeInactive);
			return r.ToArray();
		}
		void Collect<T>(List<T> r, bool all)
		{
			if (!all && !activeInHierarchy) return;
			foreach (var c in comps) if (c is T x) r.Add(x);
			foreach (var ch in tr.children) ch.go.Collect(r, all);
		}
		public T GetComponentInParent<T>()
		{
			for (var t = tr; t != null; t = t.parentT)
				if (t.go.activeInHierarchy && t.go.GetComponent(typeof(T)) is T x) return x;
			return default;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Msg(methodName, value, options, 0);
		public void SendMessage(string methodName, SendMessageOptions options) => Msg(methodName, null, options, 0);
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Msg(methodName, value, options, 1);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => Msg(methodName, null, options, 1);
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => Msg(methodName, value, options, -1);
		public void SendMessageUpwards(string methodName, SendMessageOptions options) => Msg(methodName, null, options, -1);

		void Msg(string method, object value, SendMessageOptions options, int dir)
		{
			var targets = new List<GameObject>();
			if (dir > 0) targets.AddRange(GetComponentsInChildren<Transform>().Select(t => t.go));
			else for (var t = tr; t != null; t = dir < 0 ? t.parentT : null) targets.Add(t.go);
			bool any = false;
			foreach (var g in targets)
				if (g.activeH)
					foreach (var c in g.comps.ToArray())
						if (c is MonoBehaviour m && !m.destroyed) any |= Engine.Send(m, method, value, true);
			if (!any && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver! (" + name + ")");
		}

		public static GameObject Find(string name)
		{
			var parts = name.Split('/');
			bool abs = parts[0] == "";
			parts = parts.Where(p => p != "").ToArray();
			if (parts.Length == 0) return null;
			foreach (var g in Engine.objects)
			{
				if (!g.activeH || g.destroyed) continue;
				var t = g.tr;
				int i = parts.Length - 1;
				for (; i >= 0 && t != null && t.go.name == parts[i]; i--) t = t.parentT;
				if (i < 0 && !(abs && t != null)) return g;
			}
			return null;
		}
		/// <summary>
		/// Any tag string is compared as given, and one that no object carries gives null, unlike
		/// Unity, which throws a UnityException for a tag not defined in its tag manager.
		/// </summary>
		public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.activeH && !g.destroyed && g.tag == tag);
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Camera camera => GetComponent<Camera>();
		public Animation animation => GetComponent<Animation>();
		public AudioSource audio => GetComponent<AudioSource>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
	}

	public class Component : Object
	{
		internal GameObject go = GameObject.building;
		public GameObject gameObject => go;
		public Transform transform => go?.tr;
		public override string name { get => go?.name; set { if (go != null) go.name = value; } }
		/// <summary>
		/// The setter takes any string, unlike Unity, which throws a UnityException when the tag is
		/// not defined in its tag manager.
		/// </summary>
		public string tag { get => go.tag; set => go.tag = value; }

		public Component GetComponent(Type type) => go.GetComponent(type);
		public Component GetComponent(string type) => go.GetComponent(type);
		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);
		public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.BroadcastMessage(methodName, value, options);
		public void BroadcastMessage(string methodName, SendMessageOptions options) => go.BroadcastMessage(methodName, options);
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessageUpwards(methodName, value, options);
		public void SendMessageUpwards(string methodName, SendMessageOptions options) => go.SendMessageUpwards(methodName, options);

		public Rigidbody rigidbody => go.rigidbody;
		public Renderer renderer => go.renderer;
		public Collider collider => go.collider;
		public Camera camera => go.camera;
		public Animation animation => go.animation;
		public AudioSource audio => go.audio;
		public ParticleSystem particleSystem => go.particleSystem;
	}

	public class Behaviour : Component
	{
		internal bool on = true;
		public bool enabled
		{
			get => on;
			set
			{
				if (on == value) return;
				on = value;
				if (this is MonoBehaviour m && go != null && go.activeH) { if (value) m.Wake(); else m.Sleep(); }
			}
		}
		public bool isActiveAndEnabled => on && go != null && go.activeH;
	}
}
