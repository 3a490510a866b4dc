// Stand-in for the FingerGestures touch input plug-in: a plain stand-in. No device touches arrive; a scene's
// FingerEventDetector takes the Player's touches. The types only carry what the game's handlers read.
using System;
using UnityEngine;

public static class FingerGestures
{
	public enum SwipeDirection { Right, Left }

	public class Finger
	{
		public Vector2 StartPosition, DeltaPosition;
	}

	public static void Register(DragRecognizer recognizer) { }
}

public enum GestureRecognitionState { Started, Failed, Ended }

public class FingerDownEvent
{
	public FingerGestures.Finger Finger;
	public GameObject Selection;
}

public class FingerUpEvent
{
	public GameObject Selection;
}

public class FingerMotionEvent
{
	public FingerGestures.Finger Finger;
}

public class DragGesture
{
	public GestureRecognitionState State;
	public Vector2 StartPosition, DeltaMove;
}

public class SwipeGesture
{
	public FingerGestures.SwipeDirection Direction;
}

public class DragRecognizer : MonoBehaviour
{
	public event Action<DragGesture> OnGesture;
}

// Camera pan by drag; with no touches it only moves when told to fly to a point.
public class TBPan : MonoBehaviour
{
	public BoxCollider moveArea;

	public void FlyTo(Vector3 position) { transform.position = position; }
}

// The finger detectors of a scene: a touch (the Player's input) on an object, found by name or path, sends
// OnFingerDown then OnFingerUp with that object as the selection (none if its collider is off) to the detector's object;
// a drag sends OnFingerDown, OnFingerMove and OnFingerUp there.
public class FingerEventDetector : MonoBehaviour
{
	public void Touch(string selection)
	{
		GameObject g = GameObject.Find(selection);
		if (g == null) Debug.LogWarning("Touch: no object " + selection);
		// The finger's ray misses an object whose collider is off.
		else if (g.GetComponent<Collider>() is Collider c && !c.enabled) g = null;
		SendMessage("OnFingerDown", new FingerDownEvent { Selection = g }, SendMessageOptions.DontRequireReceiver);
		SendMessage("OnFingerUp", new FingerUpEvent { Selection = g }, SendMessageOptions.DontRequireReceiver);
	}

	// A finger drag (the Player's input "dx dy", in pixels) from the screen's centre: down, one move, up.
	public void Drag(string d)
	{
		var v = d.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
		var f = new FingerGestures.Finger { StartPosition = new Vector2(Screen.width / 2f, Screen.height / 2f) };
		f.DeltaPosition = new Vector2(float.Parse(v[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(v[1], System.Globalization.CultureInfo.InvariantCulture));
		SendMessage("OnFingerDown", new FingerDownEvent { Finger = f }, SendMessageOptions.DontRequireReceiver);
		SendMessage("OnFingerMove", new FingerMotionEvent { Finger = f }, SendMessageOptions.DontRequireReceiver);
		SendMessage("OnFingerUp", new FingerUpEvent(), SendMessageOptions.DontRequireReceiver);
	}
}
