// Stand-in for the Camera Path (bezier) plug-in: a plain stand-in. A path runs straight through its control
// points (the children of the path object, in order), or is just the object's position if it has none;
// the animator only keeps time once played (nothing is moved).
using UnityEngine;

public class CameraPathBezier : MonoBehaviour
{
	// t from 0 (first point) to 1 (last point), linear between the points.
	public Vector3 GetPathPosition(float t)
	{
		int n = transform.childCount;
		if (n == 0) return transform.position;
		float f = Mathf.Clamp01(t) * (n - 1);
		int i = Mathf.Min((int)f, n - 1);
		Vector3 p = transform.GetChild(i).position;
		return i + 1 < n ? Vector3.Lerp(p, transform.GetChild(i + 1).position, f - i) : p;
	}
}

public class CameraPathBezierAnimator : MonoBehaviour
{
	public float pathTime = 10f;
	bool playing;
	float elapsed;

	public float percentage => pathTime > 0 ? Mathf.Clamp01(elapsed / pathTime) : 1f;

	public void Play()
	{
		playing = true;
		elapsed = 0;
	}

	void Update()
	{
		if (!playing) return;
		elapsed += Time.deltaTime;
		if (elapsed >= pathTime) playing = false;
	}
}
