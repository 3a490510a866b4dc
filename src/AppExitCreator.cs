/*
 * Makes sure an AppExit exists by creating one from AppExitPrefab when no active one is found. It
 * then removes its own game object.
 */
using UnityEngine;

public class AppExitCreator : MonoBehaviour
{
	
	public	GameObject	AppExitPrefab;
	
	// Use this for initialization
	void Start()
	{
		AppExit existing = FindObjectOfType<AppExit>();
		if( !existing ) {
			GameObject go = Instantiate( AppExitPrefab ) as GameObject;
			go.name = "AppExit";
		}


		Destroy( gameObject );
	}
}
