using UnityEngine;

/// <summary>
/// A danger sign (or edge arrow) over a person: shown while active and visible, pulsing faster the nearer the zombie.
/// </summary>
public class warning : MonoBehaviour {
	public bool isactive;
	public bool isvisible;
	public float distance = 40;
	Renderer[] myrenderers;

	void Awake () {
		myrenderers = GetComponentsInChildren<Renderer>();
		show(false);
	}

	public void activate () {
		isactive = true;
	}

	public void deactivate () {
		isactive = false;
		isvisible = false;
		show(false);
	}

	void Update () {
		show(isactive && isvisible);
		if(isactive) {
			float pulse = 1f + 0.2f * Mathf.Abs(Mathf.Sin(Time.time * 40f / (1f + distance)));
			transform.localScale = new Vector3(pulse, pulse, pulse);
		}
	}

	void show (bool on) {
		foreach(Renderer r in myrenderers) {
			r.enabled = on;
		}
	}
}
