/*
 * Manages the downloadable offers bundle. Awake resets stale saved data and chooses the local or
 * remote bundle address. On the first Awake after launch, or after a new download, it asks
 * OffersManager to load the offers. Start can run a coroutine that, at most once a day, reads a
 * version number from a text file on the server and downloads the bundle when that number is
 * higher than the saved one. The saved version is stored under the version file's address as its
 * key, and the last check time under its own key.
 */
using UnityEngine;
using System;
using System.Collections;

public class ServerOffersLoader : MonoBehaviour
{
    private const int BUILT_IN_VERSION = 1;
    private const string VERSION_LASTCHECK = "offers_last_sync";
    private const bool FIXED_URL = true;
    /// <summary>
    /// One day: 10,000,000 ticks per second times 86,400 seconds.
    /// </summary>
    public const long TICKS_PER_CHECK = 10000000L * 60L * 60L * 24L;
    #region URL
    private const string VERSION_REMOTE_SERVER_URL = "http://offers.example/zhunter/AssetBundles/offers/android/version.txt";
    // The local server is the one that the GAME_SERVER_URL setting names; {0} is the country code.
    private static string VERSION_LOCAL_SERVER_URL { get { return string.Format(Environment.GetEnvironmentVariable("GAME_SERVER_URL") + "/android/{0}/version.txt", getCountry()); } }
    private const string BUNDLE_REMOTE_SERVER_URL = "http://offers.example/zhunter/AssetBundles/offers/android/OneTimeOffers.unity3d";
    private static string BUNDLE_LOCAL_SERVER_URL { get { return string.Format(Environment.GetEnvironmentVariable("GAME_SERVER_URL") + "/android/{0}/OneTimeOffers.unity3d", getCountry()); } }
    #endregion
    private static string bundle_name = string.Empty;
    public static string BUNDLE_NAME { get { return bundle_name;  } }
    [SerializeField]
    private bool useLocalServer = true;
    [SerializeField]
    private bool checkForUpdatesAutomatically = true;
    /// <summary>
    /// Static, so it is shared by all instances. It is true at launch so the first Awake loads
    /// offers, is set false afterwards, and is set true again by a successful update.
    /// </summary>
    private static bool sync = true;

    public ServerOffersLoader() : base()
    {
        
    }

    void Awake()
    {   
        // A saved version below BUILT_IN_VERSION is reset, which also forces the next update
        // check.
        if(GetCurrentLocalVersion() < BUILT_IN_VERSION)
            ResetToBuiltIn();

        if(useLocalServer)
        {
            bundle_name = BUNDLE_LOCAL_SERVER_URL;
        }
        else
        {
            bundle_name = BUNDLE_REMOTE_SERVER_URL;
        }

        if (sync)
        {
            sync = false;
            Debug.Log("[ServerOffersLoader] Synchronizing offers");
            OffersManager.Load_Offers();
        }
    }

    private static string getCountry()
    {
        return langToCode();
    }

    /// <summary>
    /// Maps the device language to a two-letter code; Unknown and any language not listed fall back
    /// to "en".
    /// </summary>
    private static string langToCode()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Afrikaans:
                return "aa";
            case SystemLanguage.Arabic:
                return "ar";
            case SystemLanguage.Basque:
                return "eu";
            case SystemLanguage.Belarusian:
                return "be";
            case SystemLanguage.Bulgarian:
                return "bg";
            case SystemLanguage.Catalan:
                return "ca";
            case SystemLanguage.Chinese:
                return "zh";
            case SystemLanguage.Czech:
                return "cs";
            case SystemLanguage.Danish:
                return "da";
            case SystemLanguage.Dutch:
                return "nl";
            case SystemLanguage.English:
                return "en";
            case SystemLanguage.Estonian:
                return "et";
            case SystemLanguage.Faroese:
                return "fo";
            case SystemLanguage.Finnish:
                return "fi";
            case SystemLanguage.French:
                return "fr";
            case SystemLanguage.German:
                return "de";
            case SystemLanguage.Greek:
                return "el";
            case SystemLanguage.Hebrew:
                return "he";
            case SystemLanguage.Hungarian:
                return "hu";
            case SystemLanguage.Icelandic:
                return "is";
            case SystemLanguage.Indonesian:
                return "id";
            case SystemLanguage.Italian:
                return "it";
            case SystemLanguage.Japanese:
                return "ja";
            case SystemLanguage.Korean:
                return "ko";
            case SystemLanguage.Latvian:
                return "lv";
            case SystemLanguage.Lithuanian:
                return "lt";
            case SystemLanguage.Norwegian:
                return "no";
            case SystemLanguage.Polish:
                return "pl";
            case SystemLanguage.Portuguese:
                return "pt";
            case SystemLanguage.Romanian:
                return "ro";
            case SystemLanguage.Russian:
                return "ru";
            case SystemLanguage.SerboCroatian:
                return "sr";
            case SystemLanguage.Slovak:
                return "sk";
            case SystemLanguage.Slovenian:
                return "sl";
            case SystemLanguage.Spanish:
                return "es";
            case SystemLanguage.Swedish:
                return "sv";
            case SystemLanguage.Thai:
                return "th";
            case SystemLanguage.Turkish:
                return "tr";
            case SystemLanguage.Ukrainian:
                return "uk";
            case SystemLanguage.Unknown:
                return "en";
            case SystemLanguage.Vietnamese:
                return "vi";
            default:
                return "en";
        }
    }

    void Start()
    {
        if(checkForUpdatesAutomatically)
            StartCoroutine(CheckForUpdatesCoroutine());
    }

    public bool ExistsBundle()
    {
        // A version at or below the built-in one counts as present without a bundle; otherwise
        // getAssetBundle must return one for bundle_name.
        return GetCurrentLocalVersion() <= BUILT_IN_VERSION || AssetBundleLoaderManager.getAssetBundle(bundle_name) != null;
    }

    public bool IsTimeToCheck()
    {
        // With no saved time the default 0 makes the difference huge, so the first check is always
        // due.
        var lastCheckTime = SaveLoadData.LoadLong(ServerOffersLoader.VERSION_LASTCHECK, 0);
        return DateTime.Now.Ticks - lastCheckTime >= ServerOffersLoader.TICKS_PER_CHECK; //tiempo de espera de actualizacion
    }

    public void CheckForUpdates()
    {
        Debug.Log("[ServerOffersLoader] Time to look for an update?");
        if (IsTimeToCheck())
        {
            Debug.Log("[ServerOffersLoader] Looking for updates");
            // The time is saved before the download starts, so a failed request still waits a full
            // day before the next try.
            SaveLoadData.SaveLong(ServerOffersLoader.VERSION_LASTCHECK, DateTime.Now.Ticks);
            StartCoroutine(updateOffersFromServer());
        }
        else
        {
            Debug.Log("[ServerOffersLoader] Not yet!");
        }
    }

    public IEnumerator CheckForUpdatesCoroutine()
    {
        if(IsTimeToCheck())
        {
            // Keeps this alive across scene loads while the download runs; the Destroy afterwards
            // removes only this component.
            DontDestroyOnLoad(this);
            Debug.Log("[ServerOffersLoader] Looking for updates");
            SaveLoadData.SaveLong(ServerOffersLoader.VERSION_LASTCHECK, DateTime.Now.Ticks);
            yield return StartCoroutine(updateOffersFromServer());
            Destroy(this);
        }
    }
    
    public void ResetToBuiltIn()
    {
        // Delete the corresponding bundle from cache
        var url = useLocalServer ? ServerOffersLoader.VERSION_LOCAL_SERVER_URL : ServerOffersLoader.VERSION_REMOTE_SERVER_URL;
        // The version file address is the key both for unloading and for the saved version.
        AssetBundleLoaderManager.Unload(url, true);

        // Erase local saved variables
        SaveLoadData.saveInt(url, 1, false);
        SaveLoadData.SaveLong(ServerOffersLoader.VERSION_LASTCHECK, 0);
    }

    public IEnumerator DownloadOffersFromServer()
    {
        SaveLoadData.SaveLong(ServerOffersLoader.VERSION_LASTCHECK, DateTime.Now.Ticks);
        var url = useLocalServer ? ServerOffersLoader.VERSION_LOCAL_SERVER_URL : ServerOffersLoader.VERSION_REMOTE_SERVER_URL;
        WWW request = new WWW(url);
        // Waits for the request to finish before reading its error or text.
        yield return request;
        if(string.IsNullOrEmpty(request.error))
        {
            // int.Parse throws when the body is not a whole number, ending the coroutine there.
            int serverVersion = int.Parse(request.text);
            // Compares with 1 rather than with the saved version, so it downloads whenever the
            // server has anything newer than the built-in data; it does not set sync.
            if (serverVersion > 1)
            {
                Debug.Log("[ServerOffersLoader] Server version: " + serverVersion);
                var cw = new CoroutineWrapper(this, AssetBundleLoaderManager.downloadAssetBundle(bundle_name, serverVersion));
                yield return cw.coroutine;
                if((AssetBundleLoadState)cw.result == AssetBundleLoadState.DONE)
                {
                    Debug.Log("[ServerOffersLoader] New version from server");
                    SaveLoadData.saveInt(url, serverVersion, false);
                }
            } 
        }
        request.Dispose();
    }

    private IEnumerator updateOffersFromServer()
    {
        var url = useLocalServer ? ServerOffersLoader.VERSION_LOCAL_SERVER_URL : ServerOffersLoader.VERSION_REMOTE_SERVER_URL;
        // Read before the request, so the comparison uses the version saved before this update.
        var version = GetCurrentLocalVersion(url);

        WWW request = new WWW(url);
        yield return request;
        if(string.IsNullOrEmpty(request.error))
        {
            int serverVersion = int.Parse(request.text);
            // Example: with saved version 1 and server text "3", the bundle is downloaded as
            // version 3, 3 is saved, and sync becomes true so the next Awake reloads the offers;
            // text "1" does nothing.
            if (serverVersion > version)
            {
                Debug.Log("[ServerOffersLoader] Server version: " + serverVersion);
                // The wrapper runs the download as a coroutine and keeps its result, which is read
                // here once it finishes.
                var cw = new CoroutineWrapper(this, AssetBundleLoaderManager.downloadAssetBundle(bundle_name, serverVersion));
                yield return cw.coroutine;
                if ((AssetBundleLoadState)cw.result == AssetBundleLoadState.DONE)
                {
                    Debug.Log("[ServerOffersLoader] New version from server. Sync next time");
                    SaveLoadData.saveInt(url, serverVersion, false);
                    sync = true;
                }
            }
        }
        request.Dispose();
    }
    
    public int GetCurrentLocalVersion()
    {
        var url = useLocalServer ? ServerOffersLoader.VERSION_LOCAL_SERVER_URL : ServerOffersLoader.VERSION_REMOTE_SERVER_URL;
        // Defaults to BUILT_IN_VERSION when nothing is saved for this address.
        var localVersion = SaveLoadData.loadInt(url, BUILT_IN_VERSION);
        return localVersion;
    }

    private int GetCurrentLocalVersion(string url)
    {
        var localVersion = SaveLoadData.loadInt(url, BUILT_IN_VERSION);
        return localVersion;
    }
}
