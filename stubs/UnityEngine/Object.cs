// Plain stand-in for the Unity engine's Object base class: identity, "destroyed equals null", Instantiate, Destroy, Find.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal int id = ++lastId;
		internal bool destroyed;
		internal static int NextId() => ++lastId;
		string objName = "";
		public virtual string name { get => objName; set => objName = value; }
		public int GetInstanceID() => id;
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override bool Equals(object o) => o is Object b ? this == b : o == null && destroyed;
		public override int GetHashCode() => id;

		static bool Dead(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static implicit operator bool(Object o) => !Dead(o);
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static Object Instantiate(Object original) => Cloner.Clone(original, null, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, position, rotation);
		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t)
		{
			if (Dead(obj)) return;
			Engine.destroys.Add((obj, Time.time + t));
		}
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject g = obj as GameObject ?? (obj as Component)?.gameObject;
			// Marks the root of whatever object is given, whereas Unity only keeps root objects
			// and just warns when a child is passed.
			if (g) g.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		public static Object[] FindObjectsOfType(Type type)
		{
			var r = new List<Object>();
			foreach (var g in Engine.objects.ToArray())
				if (!g.destroyed && g.activeInHierarchy)
				{
					if (type.IsInstanceOfType(g)) r.Add(g);
					foreach (var c in g.comps) if (type.IsInstanceOfType(c)) r.Add(c);
				}
			// An array of the asked type, as Unity's, so that callers may cast it to T[].
			var a = typeof(Object).IsAssignableFrom(type) ? (Object[])Array.CreateInstance(type, r.Count) : new Object[r.Count];
			r.CopyTo(a);
			return a;
		}
	}

	static class Cloner
	{
		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is Component oc)
			{
				var g = (GameObject)Clone(oc.gameObject, pos, rot);
				return g.comps[oc.gameObject.comps.IndexOf(oc)];
			}
			if (!(original is GameObject src))
			{
				var o = (Object)memberwise.Invoke(original, null);
				o.id = Object.NextId();
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = new Dictionary<Object, Object>();
			var root = Copy(src, null, map);
			root.name = src.name + "(Clone)";
			if (pos.HasValue) root.transform.position = pos.Value;
			if (rot.HasValue) root.transform.rotation = rot.Value;
			foreach (var kv in map)
				if (kv.Value is Component && !(kv.Value is Transform)) CopyFields(kv.Key, kv.Value, map, !(kv.Value is MonoBehaviour));
			root.Activate();
			return root;
		}

		static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name, false) { selfActive = src.selfActive, tag = src.tag, layer = src.layer };
			map[src] = g;
			map[src.transform] = g.transform;
			var t = g.transform;
			t.parentT = parent;
			parent?.children.Add(t);
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			foreach (var c in src.comps)
				if (!(c is Transform) && !c.destroyed)
				{
					var n = g.AddNew(c.GetType());
					map[c] = n;
					if (c is Behaviour b) ((Behaviour)n).on = b.on;
				}
			foreach (var ch in src.transform.children.ToArray())
				if (!ch.destroyed) Copy(ch.gameObject, t, map);
			return g;
		}

		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map, bool all)
		{
			for (var t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!all && !Serialized(f)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		internal static bool Serialized(FieldInfo f) => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType);
		static bool Serializable(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
			|| t.IsArray && Serializable(t.GetElementType())
			|| t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0])
			|| t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return v;
			if (v is Object o) return map.TryGetValue(o, out var n) ? n : v;
			if (v is Array a)
			{
				var c = (Array)a.Clone();
				for (int i = 0; i < c.Length; i++) c.SetValue(Remap(c.GetValue(i), map), i);
				return c;
			}
			var vt = v.GetType();
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(vt);
				foreach (var e in (IList)v) l.Add(Remap(e, map));
				return l;
			}
			// A nested serializable class gets a shallow copy, so objects inside it are shared
			// with the original, while Unity copies it in depth.
			if (vt.IsClass && vt.IsDefined(typeof(SerializableAttribute), false) && vt.Assembly != typeof(object).Assembly && !(v is Delegate)) return memberwise.Invoke(v, null);
			return v;
		}
	}
}
