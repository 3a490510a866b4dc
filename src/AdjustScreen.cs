/*
 * Stretches this object's mesh to cover the whole view of a UI camera at the object's current
 * depth, once at Start. The camera comes from the inspector, else from a scene object named
 * CameraUIString, else from one named AlternativeCameraUIString. If none is found, nothing
 * changes.
 */
using UnityEngine;
public class AdjustScreen : MonoBehaviour 
{
	public Camera CameraUI;
	public string CameraUIString;
	public string AlternativeCameraUIString;
	private float distancefromCam;
	// Use this for initialization
	void Start () 
	{
		Transform tr=transform;		
		if(!CameraUI && CameraUIString!=string.Empty) {
			GameObject p=GameObject.Find(CameraUIString);
			if(p) {
				CameraUI=p.GetComponent<Camera>();
			}else
			{
				 GameObject p2=GameObject.Find(AlternativeCameraUIString);
				 if(p2) {
				   CameraUI=p2.GetComponent<Camera>();
				 }
			}
		}
		if(!CameraUI) return;
		Vector3 viewpos=tr.position;
		distancefromCam=tr.position.z-CameraUI.transform.position.z;
		// Needs a MeshFilter on the same object.
		Mesh m=GetComponent<MeshFilter>().sharedMesh;
		Vector3 cornerBottom=new Vector3(0,0,distancefromCam);
		Vector3 cornerTop=new Vector3(1,1,distancefromCam);
		Vector3 poscenter=new Vector3(0.5f,0.5f,distancefromCam);
		// Centres the object on screen so the scale below spreads evenly to both edges.
		tr.position=CameraUI.ViewportToWorldPoint(poscenter);
		Bounds b=new Bounds();
		// The world corners of the viewport at this depth give the visible area; a mesh one unit
		// wide, scaled by b.size, then fills it.
		b.SetMinMax(CameraUI.ViewportToWorldPoint(cornerBottom),CameraUI.ViewportToWorldPoint(cornerTop));			
		m.bounds=b;
		transform.localScale=b.size;
		// Recomputes the bounds from the vertices, replacing the box assigned above.
		m.RecalculateBounds();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
