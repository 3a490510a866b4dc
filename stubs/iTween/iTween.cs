// Stand-in for the iTween tweening script: a plain stand-in with no in-between frames. Each tween is an iTween
// component on its target; after "delay" + "time" seconds of Unity time it applies its end value (position,
// rotation, scale, audio volume/pitch; "islocal"), ValueTo sends "onupdate" once with the "to" value, and then
// "oncomplete" (with "oncompleteparams") goes to "oncompletetarget" or the target. "onstart" is sent after the
// delay. Looping tweens ("looptype" loop or pingPong) never finish. Hash keys are read case-insensitively.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInBack, easeOutBack, easeOutCubic, easeInOutCubic, easeInOutExpo }
	public enum LoopType { none, loop, pingPong }

	Hashtable args;
	Action apply;
	float elapsed, delay, time;
	bool looping, started, done;

	public static Hashtable Hash(params object[] pairs)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		if (pairs.Length % 2 != 0) Debug.LogError("iTween.Hash: an odd number of arguments");
		for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		bool local = args["islocal"] is bool b && b;
		Launch(target, args, () =>
		{
			Vector3 p = To(args, "position", local ? t.localPosition : t.position, tr => local ? tr.localPosition : tr.position);
			if (local) t.localPosition = p; else t.position = p;
		});
	}

	// Starts at the given values and goes back to where the object was.
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		bool local = args["islocal"] is bool b && b;
		Vector3 back = local ? t.localPosition : t.position;
		Vector3 from = To(args, "position", back, tr => local ? tr.localPosition : tr.position);
		if (local) t.localPosition = from; else t.position = from;
		Launch(target, args, () => { if (local) t.localPosition = back; else t.position = back; });
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		bool local = args["islocal"] is bool b && b;
		Launch(target, args, () =>
		{
			Vector3 e = To(args, "rotation", local ? t.localEulerAngles : t.eulerAngles, tr => local ? tr.localEulerAngles : tr.eulerAngles);
			if (local) t.localEulerAngles = e; else t.eulerAngles = e;
		});
	}

	// Turns by the given angles about the object's own axes.
	public static void RotateAdd(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Launch(target, args, () => t.rotation = t.rotation * Quaternion.Euler(To(args, "amount", Vector3.zero, null)));
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Transform t = target.transform;
		Launch(target, args, () => t.localScale = To(args, "scale", t.localScale, tr => tr.localScale));
	}

	public static void AudioTo(GameObject target, Hashtable args)
	{
		Launch(target, args, () =>
		{
			AudioSource s = args["audiosource"] as AudioSource ?? target.GetComponent<AudioSource>();
			if (!s) return;
			if (args.Contains("volume")) s.volume = F(args["volume"]);
			if (args.Contains("pitch")) s.pitch = F(args["pitch"]);
		});
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, args, () =>
		{
			object to = args["to"];
			if (to is int || to is double) to = F(to);
			Send(args, "onupdate", target, to);
		});
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tw in target.GetComponents<iTween>())
		{
			tw.done = true;
			Destroy(tw);
		}
	}

	static void Launch(GameObject target, Hashtable args, Action apply)
	{
		iTween tw = target.AddComponent<iTween>();
		tw.args = args;
		tw.apply = apply;
		tw.delay = args.Contains("delay") ? F(args["delay"]) : 0f;
		tw.time = args.Contains("time") ? F(args["time"]) : 1f;
		string loop = args["looptype"]?.ToString();
		tw.looping = loop != null && loop != "none";
	}

	void Update()
	{
		if (done || apply == null) return;
		elapsed += Time.deltaTime;
		if (!started && elapsed >= delay - 1e-4f)
		{
			started = true;
			Send(args, "onstart", gameObject, args["onstartparams"]);
		}
		if (looping || elapsed < delay + time - 1e-4f) return;
		done = true;
		apply();
		Send(args, "oncomplete", gameObject, args["oncompleteparams"]);
		Destroy(this);
	}

	// The end value: a Vector3 or a Transform under the key, else the current value with "x", "y", "z" put in.
	static Vector3 To(Hashtable args, string key, Vector3 current, Func<Transform, Vector3> of)
	{
		object v = args[key];
		if (v is Vector3 vec) return vec;
		if (v is Transform tr && of != null) return of(tr);
		if (args.Contains("x")) current.x = F(args["x"]);
		if (args.Contains("y")) current.y = F(args["y"]);
		if (args.Contains("z")) current.z = F(args["z"]);
		return current;
	}

	static void Send(Hashtable args, string key, GameObject self, object arg)
	{
		if (!(args[key] is string method) || method.Length == 0) return;
		GameObject to = args[key + "target"] as GameObject ?? self;
		if (arg == null) to.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		else to.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
	}

	static float F(object o) => Convert.ToSingle(o, CultureInfo.InvariantCulture);
}
