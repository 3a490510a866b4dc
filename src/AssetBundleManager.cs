using UnityEngine;
using System;
using System.Collections;

// The single mission AssetBundle that ServerData asks for: downloaded once (cached by version) and
// handed to LoadMission, ZombieScene and the offers until Unload.
public class AssetBundleManager : MonoBehaviour {

	// On the server that the GAME_SERVER_URL setting names.
	public static string bundleURL { get { return Environment.GetEnvironmentVariable("GAME_SERVER_URL") + "/android/missions.unity3d"; } }
	static AssetBundle bundle;
	static bool downloading = false;

	public static AssetBundle getAssetBundle(){
		return bundle;
	}

	public static void downloadAssetBundle(){
		if(bundle || downloading) return;
		downloading = true;
		GameObject go = new GameObject("AssetBundleManager");
		DontDestroyOnLoad(go);
		go.AddComponent<AssetBundleManager>().StartCoroutine(download());
	}

	static IEnumerator download(){
		WWW w = WWW.LoadFromCacheOrDownload(bundleURL, DeadHunter.ZHunterAssetBundleVersion);
		yield return w;
		downloading = false;
		if(w.error != null){
			Debug.Log("AssetBundle no descargado: " + w.error);
		}else{
			bundle = w.assetBundle;
		}
	}

	public static void Unload(bool unloadAllLoadedObjects){
		if(bundle) bundle.Unload(unloadAllLoadedObjects);
		bundle = null;
	}
}
