/*
 * Loops the tk2d sprite's color between its starting color and colorTo with a linear ping-pong
 * iTween; iTween passes each interpolated color to OnUpdateZoom.
 */
using UnityEngine;

public class buttonAnimatedColor : MonoBehaviour {
	tk2dSlicedSprite button;
	tk2dBaseSprite buttonBase;

	public Color colorTo;
	Color ColorInitial;
	public float aniTime = 1f;
	/// <summary>
	/// Passed to iTween as the delay before the tween starts.
	/// </summary>
	public float aniLoop = 4f;


	// Use this for initialization
	void Start () {
		buttonBase = GetComponent<tk2dBaseSprite>();
		ColorInitial = buttonBase.color;

		iTween.ValueTo(gameObject, iTween.Hash("from", ColorInitial, "to", colorTo, "time", aniTime, "delay", aniLoop, "onupdate", "OnUpdateZoom", "easetype", iTween.EaseType.linear,"looptype", iTween.LoopType.pingPong));
	}
	
	void OnUpdateZoom(Color newcolor)
	{
		buttonBase.color = newcolor;
		ColorInitial = newcolor;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
