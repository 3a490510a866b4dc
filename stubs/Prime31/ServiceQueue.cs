// Not a plug-in type: a plain stand-in helper for the service stand-ins (stubs/Prime31 and stubs/Facebook). The real
// plug-ins answer from native code on a later frame of the game's thread; this delivers their answers the same way,
// from the Update of a hidden object ("ServiceQueue", kept across scene loads) on the engine's next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

internal sealed class ServiceQueue : MonoBehaviour
{
	static ServiceQueue current;
	readonly List<Action> pending = new List<Action>();

	internal static void Post(Action answer)
	{
		if (current == null)
		{
			GameObject holder = new GameObject("ServiceQueue");
			DontDestroyOnLoad(holder);
			current = holder.AddComponent<ServiceQueue>();
		}
		current.pending.Add(answer);
	}

	void Update()
	{
		// Answers posted while these run are delivered on the frame after.
		Action[] due = pending.ToArray();
		pending.Clear();
		foreach (Action answer in due)
		{
			try { answer(); }
			catch (Exception e) { Debug.LogError(e.ToString()); }
		}
	}
}
