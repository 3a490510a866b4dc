using UnityEngine;

public class SpawnLinkMove : MonoBehaviour {
	public Transform linkTransform;
	Transform mytr;
	Vector3 initialpos_diference;
	 void Start () {
		// The transform is cached once here so Update never fetches it again.
		mytr = transform;
		if (linkTransform) {
			initialpos_diference = mytr.position-linkTransform.position;
			Invoke("outtransform",0.5f);
		}
	}
	void outtransform(){
	}
	 /// <summary>
	 /// Each frame the object follows the link, keeping its initial offset; with no link set it stays where it was.
	 /// </summary>
	 void Update () {
		if (linkTransform) {
		mytr.position =  linkTransform.position + initialpos_diference;
	}
	}
}
