/*
 * Picks the address under which the packs asset bundle is looked up and versioned, and maps the
 * device language to a two-letter code. Awake sets BUNDLE_NAME to the local or remote bundle
 * address, depending on useLocalServer. IAPManager.Load_IAPs passes BUNDLE_NAME to
 * AssetBundleLoaderManager. GetLocalVersion reads the version saved under that same name, and
 * IAPManager sends that version with OnNewPacks. Until an Awake has run, BUNDLE_NAME is empty.
 */
using UnityEngine;

/// <summary>
/// Loads remote packs
/// </summary>
public class IAPsLoader : MonoBehaviour
{	
	/// <summary>
	/// Returned by GetLocalVersion when no version has been saved under the current bundle name.
	/// </summary>
	private const int BUILT_IN_VERSION = 1;
	private const string VERSION_LASTCHECK = "packs_last_sync";
	
	private const bool FIXED_URL = true;
	
	// Web address of the bundle version controller
	private const string VERSION_REMOTE_SERVER_URL = "http://packs.example/zhunter/AssetBundles/packs/android/version.txt";
	private const string VERSION_LOCAL_SERVER_URL = "127.0.0.1/android/{0}/version.txt";
	
	// Web address of the asset bundle which contains the packs
	private const string BUNDLE_REMOTE_SERVER_URL = "http://packs.example/zhunter/AssetBundles/packs/android/packs.unity3d";
	private const string BUNDLE_LOCAL_SERVER_URL = "127.0.0.1/android/{0}/packs.unity3d";
	
    /// <summary>
    /// 86,400 seconds in a day times 10,000,000 ticks per second (a .NET tick is 100 ns) gives
    /// 864,000,000,000.
    /// </summary>
    public const long TICKS_PER_CHECK = 864000000000; // 1 day in ticks
	
	static bool sync = false;
	
	/// <summary>
	/// Set in the Inspector; Awake reads it to choose the bundle address, and the default true
	/// picks the local one.
	/// </summary>
	[SerializeField] bool useLocalServer = true;
	[SerializeField] bool checkForUpdatesAutomatically = true;
	
	#region PRIVATE VARIABLES
    /// <summary>
    /// Assigned only in Awake. Because it is static, every IAPsLoader instance shares it, and the
    /// last Awake to run decides its value.
    /// </summary>
    static string bundle_name = string.Empty;
	#endregion
	
	#region PUBLIC PROPERTIES
	/// <summary>
	/// Gets the bundle address
	/// </summary>
	public static string BUNDLE_NAME { 
		get {
			return bundle_name;
		}		
	}
    #endregion

    /// <summary>
    /// Returns a language code rather than a country, by forwarding to langToCode.
    /// </summary>
    private static string getCountry() {
        return langToCode();
    }

    /// <summary>
    /// Maps Application.systemLanguage to a lowercase two-letter code, so Spanish gives "es".
    /// Unknown and any language without a case fall back to "en".
    /// </summary>
    private static string langToCode() {
        switch(Application.systemLanguage) {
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

    /// <summary>
	/// Obtains the version number of the local copy of the packs
	/// </summary>
	/// <returns>
	/// The local version.
	/// </returns>
    public static int GetLocalVersion()
	{
        // The bundle name doubles as the save key, so the local and remote addresses each keep
        // their own saved version. With nothing saved, the result is 1.
        int version = SaveLoadData.loadInt(IAPsLoader.BUNDLE_NAME, BUILT_IN_VERSION);
		return version;
	}

    private void Awake()
    {
        // Load_IAPs and GetLocalVersion read BUNDLE_NAME, so they only see the chosen address
        // after this runs.
        if(useLocalServer)
            bundle_name = IAPsLoader.BUNDLE_LOCAL_SERVER_URL;
        else
            bundle_name = IAPsLoader.BUNDLE_REMOTE_SERVER_URL;
    }
}
