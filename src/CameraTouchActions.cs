using UnityEngine;

// The camera of the player's mission editor: panned (isDragging) and zoomed (isPinching, scaleAmount) by touch
// within moveArea, and flown to a point of the room by the editor.
public class CameraTouchActions : MonoBehaviour {

	public BoxCollider moveArea;
	public bool isDragging, isPinching;
	public float scaleAmount = 1f;
	public float flyTime = 0.5f;

	// Centres the camera over the point (its height kept), inside moveArea.
	public void FlyTo (Vector3 target) {
		Vector3 pos = new Vector3(target.x, transform.position.y, target.z);
		if(moveArea){
			Bounds b = moveArea.bounds;
			pos.x = Mathf.Clamp(pos.x, b.min.x, b.max.x);
			pos.z = Mathf.Clamp(pos.z, b.min.z, b.max.z);
		}
		iTween.MoveTo(gameObject, iTween.Hash("position", pos, "time", flyTime));
	}
}
