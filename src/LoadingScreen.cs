/*
 * Stretches this object's mesh to fill the UI camera's view at the object's current depth, and
 * gives its material the 1280 loading texture. All the work happens once in Start. If no camera is
 * assigned or found by name, nothing changes.
 */
using UnityEngine; 

public class LoadingScreen : MonoBehaviour {
	public Camera CameraUI; 
	public string CameraUIString;
	
	private float distancefromCam; 
	
	public Material loading_material; 
	
	public Texture loading_texture_960;
	public Texture loading_texture_1024;
	public Texture loading_texture_1136;
	public Texture loading_texture_1280;
	
	void Start () {
		Transform tr = transform; 
		
		if ( !CameraUI && CameraUIString != string.Empty ) {
			GameObject camui = GameObject.Find( CameraUIString ); 
			if ( camui ) {
				CameraUI = camui.GetComponent<Camera>(); 
			} 
		} 
		
		if ( !CameraUI ) {
			return;
		}
		
		// Rounds the aspect up to tenths for the log. For example, 1.777 becomes ceil(17.77) = 18,
		// which gives 1.8.
		float aspect = 0.1f * Mathf.CeilToInt( 10.0f * CameraUI.aspect ); 
		
		
		Debug.Log( "aspect ratio: "+aspect ); 
		
		loading_material.mainTexture = loading_texture_1280; 
		
		Vector3 orig_pos = tr.position; 
		
		// Depth is the difference in world z, so it matches view depth only while the camera faces
		// along z.
		distancefromCam = tr.position.z - CameraUI.transform.position.z; 
		
		Mesh qmesh = GetComponent<MeshFilter>().sharedMesh; 
		Vector3 p0 = new Vector3( 0.0f, 0.0f, distancefromCam ); 
		Vector3 p1 = new Vector3( 1.0f, 1.0f, distancefromCam ); 
		Vector3 center = new Vector3( 0.5f, 0.5f, distancefromCam ); 
		tr.position = CameraUI.ViewportToWorldPoint( center ); 
		
		Bounds b = new Bounds(); 
		
		b.SetMinMax( CameraUI.ViewportToWorldPoint( p0 ), CameraUI.ViewportToWorldPoint( p1 ) ); 
		
		qmesh.bounds = b; 
		
		
		// Scale becomes the viewport's world-space width and height at that depth, so a mesh one
		// unit wide covers the screen.
		transform.localScale = b.size;
		
		qmesh.RecalculateBounds();  
	}
	
	
	void Update () {
	
	}
}
