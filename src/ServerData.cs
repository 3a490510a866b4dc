/*
 * Loads a JSON game config and applies it. getLocalData reads a downloaded copy under filepath if
 * it exists and is non-empty, and otherwise the bundled Resources text asset. ParseValores stores
 * some values in the static mylocaldata and pushes others into DeadHunter statics and PlayerPrefs.
 * The GetServerData coroutine fetches the server copy, and guardarficherofromserver writes it to
 * disk and reloads it only when its version is higher. checkLocalPath must set filepath first, and
 * getLocalData must run before a download or nothing is saved.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using Boomlagoon.JSON;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class ServerData : MonoBehaviour {

	// The server is the one that the GAME_SERVER_URL setting names.
	public static string serverURL { get { return Environment.GetEnvironmentVariable("GAME_SERVER_URL") + "/v2/com.example.zhunter/ServerDataSave.json"; } }

	/// <summary>
	/// Passed to Resources.Load, so it has no extension.
	/// </summary>
	public static string localfilename="ServerDataSave";//Resources
	/// <summary>
	/// Combined with filepath and ".txt" to name the downloaded copy.
	/// </summary>
	public static string localfilename_fromserver="ServerDataSaveServer";//Documents
	
	/// <summary>
	/// Null until ParseValores runs; while it is null, guardarficherofromserver never writes the
	/// server copy.
	/// </summary>
	public static filedata mylocaldata;
	public static string filepath;
	
	// Use this for initialization
	void Start () 
	{				
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static void getLocalData()
	{
		Debug.Log("GET LOCAL DATA:"+localfilename);
		try
		{
			// If filepath is still null, the concatenation treats it as empty and gives a path
			// relative to the working directory.
			string streamFileName=filepath+localfilename_fromserver+".txt";
			
			if (! System.IO.File.Exists(streamFileName))
			{
				Debug.Log("GET LOCAL DATA FROM RESOURCES:"+localfilename);
				TextAsset localjson = (TextAsset)Resources.Load(localfilename,typeof (TextAsset));
			  	if (localjson.text!=null)
				{
				    ParseValores(localjson.text);
				}
			}
			else
			{
				//LEER ARCHIVO FILEPATH+localfilename.txt
				Debug.Log("GET LOCAL DATA FROM DOCUMENTS:"+localfilename_fromserver);
				StreamReader theReader = new StreamReader(streamFileName);
				string theString_file=theReader.ReadToEnd();
				
				// An empty downloaded file falls back to the bundled asset instead of parsing an
				// empty string.
				if (theString_file.Length>0)
				{
					ParseValores(theString_file);
				}
				else
				{
					Debug.Log("GET LOCAL DATA FROM RESOURCES BECAUSE DOCUMENTS NULL:"+localfilename);
					TextAsset localjson_v= (TextAsset)Resources.Load(localfilename,typeof (TextAsset));
				  	if (localjson_v.text!=null)
					{
					    ParseValores(localjson_v.text);
					}
				}
				
				theReader.Close();
			}
			
		}
		catch(Exception )
		{
			Debug.Log("ERROR AL GET LOCAL DATA FICHERO CONFIG");
		}
	}

    public static void ParseValores(string jsonstring)
    {
        try
		{
		JSONObject jsonObject = JSONObject.Parse(jsonstring);
		// A null parse result still leaves a filedata with version 1, so a server file with a
		// version above 1 will replace it.
		if (jsonObject == null)
		{
		Debug.LogWarning("File no legible!");
		mylocaldata=new filedata();
		mylocaldata.versionfichero=1;
		return;
		}
		
		double versionfichero=0;
		int mission_show_adv=0;
		int frecuency_show_adv=0;
		int asset_bundle_version=1;
		int load_asset_bundle=0;
        int desactivarFoV = 0;

        // Every key is optional, and a missing key takes the default declared above;
        // asset_bundle_version defaults to 1 and the rest to 0.
        versionfichero = jsonObject.ContainsKey("versionfichero") ? jsonObject.GetNumber("versionfichero") : 0;
			
		mission_show_adv= jsonObject.ContainsKey("mission_show_adv") ? (int) jsonObject.GetNumber("mission_show_adv"):0;
		
		frecuency_show_adv= jsonObject.ContainsKey("frecuency_show_adv") ?(int) jsonObject.GetNumber("frecuency_show_adv"):0;

		asset_bundle_version = jsonObject.ContainsKey("asset_bundle_version") ?(int) jsonObject.GetNumber("asset_bundle_version"):1;
        desactivarFoV = jsonObject.ContainsKey("desactivarFoV") ? (int)jsonObject.GetNumber("desactivarFoV") : 0;
        load_asset_bundle = jsonObject.ContainsKey("load_asset_bundle") ?(int) jsonObject.GetNumber("load_asset_bundle"):0;
		
		mylocaldata=new filedata();
		mylocaldata.versionfichero=versionfichero;
		mylocaldata.mission_show_adv=mission_show_adv;
		mylocaldata.frecuencia_show_adv=frecuency_show_adv;

		// Only positive values override the DeadHunter settings, so 0 or a missing key keeps the
		// current ones.
		if (mission_show_adv>0)
			DeadHunter.mission_map_to_show_admob=mission_show_adv;
		
		if (frecuency_show_adv>0)
			DeadHunter.frecuencia_show_admob=frecuency_show_adv;

		// Versions of 1 or less are ignored. For example, 3 sets the static and stores 3 under
		// "AssetBundleVersion".
		if (asset_bundle_version>1)
		{
			DeadHunter.ZHunterAssetBundleVersion=asset_bundle_version;
			PlayerPrefs.SetInt("AssetBundleVersion",asset_bundle_version);
		}
        
		// Any nonzero value enables the first load, and the raw value is written to PlayerPrefs in
		// both branches.
		if (load_asset_bundle==0)
		{
			DeadHunter.FirstLoadFromAssetBundle=false;
			PlayerPrefs.SetInt("loadAssetBundle",load_asset_bundle);
			
		}
		else
		{
			DeadHunter.FirstLoadFromAssetBundle=true;
			PlayerPrefs.SetInt("loadAssetBundle",load_asset_bundle);
		}
        // Only exactly 1 turns the effects off. Other values leave the current setting as it is
        // and do not turn it back on.
        if (desactivarFoV == 1)
        {
            DeadHunter.show_HIGH_EFFECTS=false;
            PlayerPrefs.SetInt("fov_effect", 0);
        }
			
		Debug.Log("LEER BUNDLES:"+load_asset_bundle);
		Debug.Log("version fichero:"+versionfichero);
		}
		catch(Exception )
		{
			
			Debug.Log("ERROR AL PARSEAR FICHERO CONFIG");
			
		}
		
		
    }

    static void callAssetBundleManager()
    {
        AssetBundleManager.downloadAssetBundle();
    }

    public static IEnumerator GetServerData()
	{
		Debug.Log("Requesting server data from server...");
		
		WWW w = new WWW(serverURL);
		
  		// Suspends the coroutine until the request finishes, so callers must run it with
  		// StartCoroutine.
  		yield return w;

        if (w.error != null)
        {
        	Debug.Log("No se ha conectado a "+serverURL);
        }
        else
		{
	        if (w.text.Length>0) 
			{
				guardarficherofromserver(w.text);
	        } 
			else 
			{
				Debug.Log("fichero vacio");
	        }
	    }

	}

    public static void guardarficherofromserver(string contenido)
    {
				
		try
		{
		JSONObject jsonObject = JSONObject.Parse(contenido);

			Debug.Log("SERVER TEXT:"+contenido);
			
			Debug.Log("SERVER versionfichero "+jsonObject.ContainsKey("versionfichero"));
			
			double versionfichero=jsonObject.ContainsKey("versionfichero") ? jsonObject.GetNumber("versionfichero") : 0;

			Debug.Log("version fichero server versionfichero:"+versionfichero);

			if (mylocaldata!=null)
			{
				
				Debug.Log("SUSTITUYO FICHEERO: "+versionfichero+" VS "+mylocaldata.versionfichero);
				// The comparison is strict. For example, server 3 against local 2 rewrites the
				// file, while 2 against 2 leaves it.
				if (versionfichero>mylocaldata.versionfichero)
				{
					//generar fichero nuevo
					string streamFileName=filepath+localfilename_fromserver+".txt";
					StreamWriter theWriter = new StreamWriter(streamFileName);
					theWriter.Write(contenido);
					theWriter.Close();
					Debug.Log("SE HA SUSTITUIDO EL FICHERO LOCAL "+streamFileName);
					
					// Re-reads the file just written so mylocaldata and the statics reflect the
					// new content.
					getLocalData();
				}
			}
			
		}
		catch(Exception )
		{
			
			Debug.Log("ERROR AL guardarficherofromserver");
			
		}
		
	}
	
	public static void checkLocalPath()
	{
		// Mobile players use persistentDataPath, Windows players the data folder, and every other
		// platform the Resources folder under the data path.
		if( Application.platform == RuntimePlatform.IPhonePlayer 
		    || Application.platform == RuntimePlatform.Android 
		)
		{
			filepath=Application.persistentDataPath+"/";
			
		}
		else if( Application.platform == RuntimePlatform.WindowsPlayer
		  )
		  {
		  	
		  	filepath=Application.dataPath+"/";
		  }
		else
		{
			filepath=Application.dataPath+"/Resources/";
		}
	}
	
	
	/// <summary>
	/// Holds only the version and the two display values; the bundle and FoV settings go straight
	/// to DeadHunter and PlayerPrefs.
	/// </summary>
	public class filedata
	{
		public double versionfichero;
		public int mission_show_adv;
		public int frecuencia_show_adv;
	}
	
}
