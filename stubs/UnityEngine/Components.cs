// Plain stand-in for the Unity engine's plain components (rendering, audio, animation, particles, colliders, rigid bodies,
// cameras) and small engine services: they keep what is set and do nothing; Physics casts rays against collider bounds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum SkinQuality { Auto = 0, Bone1 = 1, Bone2 = 2, Bone4 = 4 }
	public enum TouchScreenKeyboardType { Default }

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class RenderTexture : Texture { }
	public class LightProbes : Object { }
	public class LightmapData { public Texture2D lightmapFar; }
	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps = new LightmapData[0];
		public static LightProbes lightProbes;
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> props;
		public Material() { props = new Dictionary<string, object>(); }
		public Material(Material source) { props = new Dictionary<string, object>(source.props); name = source.name; }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => props.TryGetValue("_MainTex", out var t) ? (Texture)t : null; set => SetTexture("_MainTex", value); }
		public Color GetColor(string name) => props.TryGetValue(name, out var c) ? (Color)c : Color.white;
		public void SetColor(string name, Color c) => props[name] = c;
		public void SetTexture(string name, Texture t) => props[name] = t;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Color[] colors = new Color[0];
		public Bounds bounds;
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) return;
			var b = new Bounds(vertices[0], Vector3.zero);
			foreach (var v in vertices) b.Encapsulate(v);
			bounds = b;
		}
	}

	public class MeshFilter : Component
	{
		Mesh shared;
		public Mesh sharedMesh { get => shared ??= new Mesh { name = name }; set => shared = value; }
		public Mesh mesh { get => sharedMesh; set => shared = value; }
	}

	static class World
	{
		// axis-aligned world box around a local box of the transform (rotation and scale applied)
		internal static Bounds Box(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 s = t.lossyScale, h = Vector3.Scale(size, s) * 0.5f;
			Quaternion r = t.rotation;
			Vector3 ax = r * Vector3.right, ay = r * Vector3.up, az = r * Vector3.forward;
			Vector3 e = new Vector3(
				Math.Abs(ax.x) * h.x + Math.Abs(ay.x) * h.y + Math.Abs(az.x) * h.z,
				Math.Abs(ax.y) * h.x + Math.Abs(ay.y) * h.y + Math.Abs(az.y) * h.z,
				Math.Abs(ax.z) * h.x + Math.Abs(ay.z) * h.y + Math.Abs(az.z) * h.z);
			return new Bounds(t.position + r * Vector3.Scale(center, s), e * 2f);
		}
	}

	public class Renderer : Component
	{
		Material[] mats;
		int owner;
		public bool enabled { get; set; } = true;
		/// <summary>
		/// Visibility here is only enabled and active in the hierarchy, and the bounds are a unit
		/// box around the transform, unlike Unity, which tests what cameras see and uses the mesh's
		/// bounds.
		/// </summary>
		public bool isVisible => enabled && gameObject.activeInHierarchy;
		public Bounds bounds => World.Box(transform, Vector3.zero, Vector3.one);
		public Material[] sharedMaterials { get => mats ??= new[] { new Material { name = name } }; set { mats = value ?? new Material[0]; owner = 0; } }
		// as in Unity, material(s) first give this renderer its own copies of the shared materials
		public Material[] materials
		{
			get
			{
				if (owner != GetInstanceID()) { mats = sharedMaterials.Select(m => m ? new Material(m) : m).ToArray(); owner = GetInstanceID(); }
				return (Material[])mats.Clone();
			}
		}
		public Material sharedMaterial
		{
			get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null;
			set { var a = sharedMaterials.Length > 0 ? (Material[])mats.Clone() : new Material[1]; a[0] = value; sharedMaterials = a; }
		}
		public Material material { get => materials.FirstOrDefault(); set => sharedMaterial = value; }
	}
	public class MeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer
	{
		public SkinQuality quality;
		public Mesh sharedMesh;
	}
	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[0];
		public void SetVertexCount(int count) => Array.Resize(ref positions, Math.Max(0, count));
		public void SetPosition(int index, Vector3 position)
		{
			if (index >= 0 && index < positions.Length) positions[index] = position;
			else Debug.LogError("LineRenderer.SetPosition index out of bounds!");
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 5f;
		public bool orthographic;
		public static Camera main
		{
			get
			{
				var all = FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
				// When no enabled camera is tagged MainCamera, this stub falls back to the first
				// enabled camera found, unlike Unity, which then gives null.
				return all.FirstOrDefault(c => c.tag == "MainCamera") ?? all.FirstOrDefault();
			}
		}
		public float aspect => Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;
		// half size of the view at distance z in front of the camera
		Vector2 Half(float z)
		{
			float h = orthographic ? orthographicSize : z * MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * aspect, h);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector2 h = Half(v.z);
			return transform.position + transform.rotation * new Vector3((2f * v.x - 1f) * h.x, (2f * v.y - 1f) * h.y, v.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			Vector2 h = Half(l.z);
			return new Vector3(h.x == 0 ? 0.5f : l.x / h.x * 0.5f + 0.5f, h.y == 0 ? 0.5f : l.y / h.y * 0.5f + 0.5f, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}

	public class AudioClip : Object { public float length { get; set; } }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, pan;
		public bool mute;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		/// <summary>
		/// PlayDelayed ignores its delay and marks the source playing at once, and PlayOneShot
		/// plays nothing, unlike Unity, which starts playback after the delay and plays the
		/// one-shot clip.
		/// </summary>
		public void PlayDelayed(float delay) => isPlaying = true;
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
		public void Pause() => isPlaying = false;
		public void Stop() => isPlaying = false;
	}

	public class AnimationClip : Object { public WrapMode wrapMode; }
	public class AnimationState : Object
	{
		public float speed = 1f, time;
		public AnimationClip clip = new AnimationClip();
	}
	// Clips a scene would have set up are made when first named; Play only records the clip name.
	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		string playing;
		public bool isPlaying => playing != null;
		public AnimationState this[string name]
		{
			get
			{
				var s = states.FirstOrDefault(a => a.name == name);
				if (s == null) states.Add(s = new AnimationState { name = name, clip = new AnimationClip { name = name } });
				return s;
			}
		}
		public AnimationClip GetClip(string name) => this[name].clip;
		public int GetClipCount() => states.Count;
		public IEnumerator GetEnumerator() => states.ToList().GetEnumerator();
		public bool Play() { playing ??= states.FirstOrDefault()?.name; return playing != null; }
		public bool Play(string animation) { playing = this[animation].name; return true; }
		public void PlayQueued(string animation) => playing ??= this[animation].name;
		public void Stop() => playing = null;
	}

	public struct AnimatorStateInfo
	{
		public int nameHash;
		public bool IsName(string name) => Animator.StringToHash(name) == nameHash;
	}
	// The animator controller (an engine asset), in the stand-in's plain form: a text asset of transitions, one a line,
	// "from > to: conditions": a trigger or bool set, "!bool" unset, "int=N", "after=S" (the state's clip of S seconds
	// is over). "Any" is every state; the first line's "from" is the state a character starts in.
	public class RuntimeAnimatorController : Object
	{
		internal readonly List<(string from, string to, string[] conds)> lines = new List<(string, string, string[])>();
		internal RuntimeAnimatorController(string name, string text)
		{
			this.name = name;
			foreach (var l in text.Split('\n').Select(l => l.Trim()).Where(l => l.Contains('>') && !l.StartsWith("#")))
			{
				var a = l.Split(':', 2); var ft = a[0].Split('>');
				lines.Add((ft[0].Trim(), ft[1].Trim(), a.Length > 1 ? a[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0]));
			}
		}
	}
	public class Animator : Behaviour
	{
		Dictionary<string, object> vals;
		Dictionary<string, object> values => vals ??= new Dictionary<string, object>();
		HashSet<string> triggers;
		public RuntimeAnimatorController runtimeAnimatorController;
		string state;
		float entered;
		int frame = -1;
		public float speed = 1f;
		public Vector3 rootPosition;
		// CRC-32 of the UTF-8 name, the same for a name on every run
		public static int StringToHash(string name)
		{
			uint c = 0xFFFFFFFF;
			foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
			{
				c ^= b;
				for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? (c >> 1) ^ 0xEDB88320 : c >> 1;
			}
			return (int)~c;
		}
		T Get<T>(string name) => values.TryGetValue(name, out var v) && v is T t ? t : default;
		public void SetBool(string name, bool value) => values[name] = value;
		public bool GetBool(string name) => Get<bool>(name);
		public void SetFloat(string name, float value) => values[name] = value;
		public float GetFloat(string name) => Get<float>(name);
		public void SetInteger(string name, int value) => values[name] = value;
		public void SetTrigger(string name) => (triggers ??= new HashSet<string>()).Add(name);
		public void ResetTrigger(string name) => triggers?.Remove(name);
		bool Holds(string c)
		{
			if (c.StartsWith("after=")) return Time.time - entered >= float.Parse(c.Substring(6), System.Globalization.CultureInfo.InvariantCulture);
			if (c.StartsWith("!")) return !GetBool(c.Substring(1));
			if (c.Contains('=')) return values.TryGetValue(c.Split('=')[0], out var v) && v is int i && i == int.Parse(c.Split('=')[1]);
			return triggers != null && triggers.Contains(c) || GetBool(c);
		}
		// Once a frame, the first transition of the controller whose conditions hold is taken (using up its triggers).
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			var c = runtimeAnimatorController;
			if (c == null || c.lines.Count == 0) return default;
			if (state == null) { state = c.lines[0].from; entered = Time.time; }
			if (frame != Time.frameCount && enabled)
			{
				frame = Time.frameCount;
				foreach (var l in c.lines)
					if ((l.from == state || l.from == "Any" && l.to != state) && l.conds.All(Holds))
					{
						foreach (var t in l.conds) triggers?.Remove(t);
						state = l.to;
						entered = Time.time;
						break;
					}
			}
			return new AnimatorStateInfo { nameHash = StringToHash("Base Layer." + state) };
		}
		/// <summary>
		/// Always gives the default info in this stub, unlike Unity, which describes the state
		/// being moved to while a transition runs.
		/// </summary>
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10f, playbackSpeed = 1f, startLifetime = 5f, startSize = 1f, startSpeed = 5f;
		public int maxParticles = 1000;
		/// <summary>
		/// Play does nothing here and no particles are emitted, unlike Unity.
		/// </summary>
		public void Play() { }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger;
		protected virtual Bounds Local => new Bounds(Vector3.zero, Vector3.one);
		public Bounds bounds => World.Box(transform, Local.center, Local.size);
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		protected override Bounds Local => new Bounds(center, size);
	}
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		protected override Bounds Local => new Bounds(center, Vector3.one * (2f * radius));
	}
	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		protected override Bounds Local => new Bounds(center, new Vector3(2f * radius, Math.Max(height, 2f * radius), 2f * radius));
	}
	public class WheelCollider : Collider
	{
		public float radius = 0.5f, motorTorque, steerAngle;
		/// <summary>
		/// The rpm is always zero and the motor torque and steer angle are only stored, unlike
		/// Unity, which simulates the wheel.
		/// </summary>
		public float rpm => 0f;
		protected override Bounds Local => new Bounds(Vector3.zero, Vector3.one * (2f * radius));
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public bool isKinematic;
		public float drag;
		/// <summary>
		/// Force, sleep and wake calls do nothing, and velocity changes only when set, unlike
		/// Unity, where the physics engine moves the body.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force) { }
		public void Sleep() { }
		public void WakeUp() { }
	}
	public class Joint : Component { public Rigidbody connectedBody; }
	public class CharacterJoint : Joint { }

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider ? collider.transform : null;
	}

	// Casts test the world bounds of the enabled colliders of active objects, nearest first; a collider around the
	// origin is not hit (as in Unity).
	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
			Cast(ray.origin, ray.direction, 0f, out hitInfo, distance, layerMask);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
			Cast(origin, direction, 0f, out hitInfo, distance, layerMask);
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) =>
			Cast(origin, direction, radius, out hitInfo, distance, layerMask);

		// Each frame: OnTriggerEnter to both objects when a trigger collider starts to overlap a collider of another object.
		internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static void Triggers()
		{
			var all = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).Select(c => (c, b: c.bounds)).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			foreach (var t in all)
				if (t.c.isTrigger)
					foreach (var o in all)
						if (o.c != t.c && !(o.c.isTrigger && o.c.GetInstanceID() < t.c.GetInstanceID()) && o.c.transform.root != t.c.transform.root && t.b.Intersects(o.b))
							now.Add((t.c, o.c));
			foreach (var (a, b) in now)
				if (!touching.Contains((a, b)) && a && b)
				{
					a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
					if (a && b) b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
				}
			touching = now;
		}

		static bool Cast(Vector3 origin, Vector3 direction, float radius, out RaycastHit hit, float distance, int layerMask)
		{
			hit = default;
			Ray ray = new Ray(origin, direction);
			if (ray.direction == Vector3.zero) return false;
			float best = distance;
			foreach (var c in Object.FindObjectsOfType<Collider>())
			{
				if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				b.extents += Vector3.one * radius;
				if (b.Contains(origin) || !b.IntersectRay(ray, out float d) || d > best) continue;
				best = d;
				Vector3 p = ray.GetPoint(d), q = p - b.center, e = b.extents;
				Vector3 n = Math.Abs(Math.Abs(q.x) - e.x) < 1e-4f ? new Vector3(Math.Sign(q.x), 0, 0)
					: Math.Abs(Math.Abs(q.y) - e.y) < 1e-4f ? new Vector3(0, Math.Sign(q.y), 0) : new Vector3(0, 0, Math.Sign(q.z));
				hit = new RaycastHit { point = p - n * radius, normal = n, distance = d, collider = c };
			}
			return hit.collider != null;
		}
	}

	public static class Caching
	{
		/// <summary>
		/// Returns true without clearing anything, unlike Unity, which deletes the cached asset
		/// bundles.
		/// </summary>
		public static bool CleanCache() => true;
	}

	public class TouchScreenKeyboard
	{
		public string text;
		public bool active, done;
		// the keyboard opened last: the Player's "type" command writes into it (stand-in only, not Unity API)
		public static TouchScreenKeyboard last;
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true,
			bool multiline = false, bool secure = false, bool alert = false) => last = new TouchScreenKeyboard { text = text, active = true };
	}

	// JNI calls to the Java libraries of the Android build: logged, answering the type's default.
	public class AndroidJavaObject
	{
		protected readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		void Log(string what, string member, object[] args) =>
			Debug.Log("[jni] " + what + " " + className + "." + member + "(" + string.Join(", ", args ?? new object[0]) + ")");
		public void CallStatic(string methodName, params object[] args) => Log("call", methodName, args);
		public T CallStatic<T>(string methodName, params object[] args) { Log("call", methodName, args); return default; }
		public T GetStatic<T>(string fieldName) { Log("get", fieldName, null); return default; }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
