// Plain stand-in for the Unity engine's MonoBehaviour: lifecycle calls, Invoke and coroutines (driven by Engine.Step).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, enabledCalled, started;

		internal void Wake()
		{
			if (!awoken)
			{
				awoken = true;
				Engine.Send(this, "Awake", null, false);
				if (destroyed || !go.activeH) return;
			}
			if (on && !enabledCalled)
			{
				enabledCalled = true;
				Engine.Send(this, "OnEnable", null, false);
			}
		}
		internal void Sleep()
		{
			if (!enabledCalled) return;
			enabledCalled = false;
			Engine.Send(this, "OnDisable", null, false);
		}

		public static void print(object message) => Debug.Log(message);

		public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Inv { m = this, name = methodName, due = Time.time + time, rate = repeatRate });
		public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.m == this);
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.m == this && i.name == methodName);
		public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => i.m == this && i.name == methodName);

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			if (go == null || !go.activeH)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this };
			c.stack.Push(routine);
			Engine.coroutines.Add(c);
			c.Step();
			return c;
		}
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var mi = Engine.Method(GetType(), methodName, value != null);
			if (mi == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return StartCoroutine(Engine.Invoke(this, mi, value) as IEnumerator);
		}
		public void StopAllCoroutines() => Engine.StopCoroutines(this);
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		public bool isDone => done;
		/// <summary>
		/// Progress jumps straight from 0 to 1 here, whereas Unity reports values in between while
		/// loading.
		/// </summary>
		public float progress => done ? 1f : 0f;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;

		internal bool Ready() => frame != Time.frameCount && wait switch
		{
			WaitForSeconds _ => Time.time >= until,
			Coroutine c => c.done,
			WWW w => w.isDone,
			AsyncOperation a => a.isDone,
			_ => true
		};

		internal void Finish()
		{
			done = true;
			foreach (var c in Engine.coroutines.ToArray()) if (c.wait == this && !c.done && c.owner && c.owner.go.activeH) c.Step();
		}

		internal void Step()
		{
			frame = Time.frameCount;
			while (!done)
			{
				var top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (System.Exception e) { Debug.LogException(e); done = true; return; }
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) Finish();
					continue;
				}
				wait = top.Current;
				if (wait is IEnumerator inner) { stack.Push(inner); continue; }
				if (wait is WaitForSeconds w) until = Time.time + w.seconds;
				return;
			}
		}
	}
}
