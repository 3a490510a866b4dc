// Stand-in for the FingerGestures touch input plug-in: a plain stand-in. No touches ever arrive, so no
// gesture or finger event is ever raised; the types only carry what the game's handlers read.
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
