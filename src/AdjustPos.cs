/*
 * Places this object at a screen-relative spot of a UI camera, once at Start and again on
 * resetUpdateAdjust. updateAdjust takes a viewport point from align, or from a saved manual point
 * when both UINamePos keys exist in SaveLoadData. It adds the offsets and converts the point back
 * to world space at the object's current depth. Start records the first position and align so that
 * a reset can return to them before the placement runs again.
 */
using UnityEngine;
public class AdjustPos : MonoBehaviour 
{
	private Transform tr;
	public string UINamePos;
	public Camera CameraUI;
	public string CameraUIString;
	private float distancefromCam;
	public AlignPos align;
	public float offsetX;
	public float offsetY;
	public float manualX;
	public float manualY;
	private Vector3 oldpos;
	private AlignPos oldalign;
	// Use this for initialization
	void Start () 
	{
		tr=transform;	
		oldpos=tr.position;
		oldalign=align;
		updateAdjust();
		
	}
	
	/// <summary>
	/// Position must be restored first because updateAdjust reads its depth, and for Left its
	/// height, from the current position. If the saved manual keys still exist, align switches back
	/// to Manual.
	/// </summary>
	public void resetUpdateAdjust()
	{
		tr.position=oldpos;
		align=oldalign;
		manualX=0;
		manualY=0;
		updateAdjust();
	}
	
	private void updateAdjust()
	{
		// Both keys must exist; a saved point then overrides the align chosen in the inspector.
		if(SaveLoadData.exist(UINamePos+"_x")&&SaveLoadData.exist(UINamePos+"_y"))
		{
			manualX=SaveLoadData.loadFloat(UINamePos+"_x",0);
			manualY=SaveLoadData.loadFloat(UINamePos+"_y",0);
			align=AlignPos.Manual;
		}
		 if(!CameraUI && CameraUIString!=string.Empty) {
			 GameObject p=GameObject.Find(CameraUIString);
			 if(p) {
				   CameraUI=p.GetComponent<Camera>();
			 }
			 
		 }
		if(!CameraUI) return;
		
		Vector3 viewpos=this.tr.position;
		// The z gap to the camera becomes the viewport depth, so the object keeps its distance
		// while only x and y are moved.
		distancefromCam=tr.position.z-CameraUI.transform.position.z;
		
		switch(align)
		{
		case AlignPos.upperCenter:
			viewpos=new Vector3((0.5f) , (1f) ,distancefromCam);
			break;
		case AlignPos.upperRight:
			viewpos=new Vector3((1f) , (1f) ,distancefromCam);
			break;
		case AlignPos.upperLeft:
			viewpos=new Vector3((0f) , (1f) ,distancefromCam);
			break;
		case AlignPos.DownLeft:
			viewpos=new Vector3((0f) , (0f) ,distancefromCam);
			break;
		case AlignPos.DownRight:
			viewpos=new Vector3((1f) , (0f) ,distancefromCam);
			break;
		case AlignPos.DownCenter:
			viewpos=new Vector3((0.5f) , (0f) ,distancefromCam);
			break;
		case AlignPos.MiddleCenter:
			viewpos=new Vector3((0.5f) , (0.5f) ,distancefromCam);
			break;
		case AlignPos.MiddleLeft:
			viewpos=new Vector3((0f) , (0.5f) ,distancefromCam);
			break;
		case AlignPos.MiddleRight:
			viewpos=new Vector3((1f) , (0.5f) ,distancefromCam);
			break;
		case AlignPos.Manual:
			viewpos=new Vector3(manualX,manualY,distancefromCam);
			break;
			case AlignPos.Left:
			// Left keeps the object's current screen height and only pins it to the left edge, x =
			// 0.
			Vector3 viewpos2=CameraUI.WorldToViewportPoint(viewpos);
			viewpos=new Vector3((0) , viewpos2.y ,distancefromCam);
			break;
		}
		
		// Offsets are in viewport units: offsetX 0.1 moves the point a tenth of the screen width
		// to the right.
		if(offsetX!=0 || offsetY!=0) {
			viewpos+=new Vector3(offsetX,offsetY,0);
		}
		
		// None skips the move entirely; every other value, including Left, writes the new world
		// position.
		if(align!=AlignPos.None) tr.position=CameraUI.ViewportToWorldPoint(viewpos);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
