/*
 * Persists across scene loads and receives custom-URL callbacks; OnCustomURL ignores calls while
 * isloadingScene is set and otherwise only logs the URL, and reset clears that flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class URLManager : MonoBehaviour {
	
	bool isloadingScene = false;

	// Use this for initialization
	void Start () 
	{
		DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void reset()
	{
		isloadingScene = false;
	}

	void OnEnable()
	{
		CheckForRelaunchFromLink();
		print("ONENABLE OnCustomURL");
	}

	public void OnCustomURL(string url)
	{
		if(isloadingScene == true) return;

		Debug.Log ("OnCustomURL = " + url);
	}


	private void CheckForRelaunchFromLink()
	{
	}
}
