/*
 * Starting after 1 second and then every second, while the object is visible and the collider is
 * enabled, sets the collider's x and z to size × scaleAmount × 1.7 and keeps y. For example, size
 * 2 at scale 1 gives 3.4.
 */
using UnityEngine;

public class boxeditorcollider : MonoBehaviour {
	public float size = 2.0f;
	
	public BoxCollider mycollider;
	public CameraTouchActions myaction;

	private Renderer obj;
	
	void Start () {
		InvokeRepeating("updateCollider", 1f, 1f);
		obj = gameObject.renderer;
	}
	
	void Update () {
	}
	
	void updateCollider () {
		if(obj.isVisible && mycollider.enabled){
	    	mycollider.size = new Vector3(size * myaction.scaleAmount * 1.7f,mycollider.size.y, size * myaction.scaleAmount * 1.7f );
	    }
    }
}
