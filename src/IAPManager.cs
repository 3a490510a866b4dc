using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Class to managing IAP in-app purchases
/// 
/// Gestiona los packs que se cargan 
/// </summary>
public class IAPManager : MonoBehaviour
{	
    /// <summary>
    /// Represents the event structure to signal that the pack list content has been refreshed unexpectedly
    /// </summary>
    public static event Action<int> OnNewPacks;
    /// <summary>
    /// Represents the event structure to signal that the pack has been purchased
    /// </summary>
    public static event Action<string> OnPackPurchased;

    // Information from the packs
    //
    #region INTERNAL COLLECTIONS
    static List<string> IAPProducts_title = null;
    /// <summary>
    /// These parallel lists are filled together by parsePacks, so index i in each one refers to the
    /// same pack line; packs holds the same values as Pack objects.
    /// </summary>
    static List<string> IAPProductsListID = null;
    static List<int> IAPCoins = null;
    static List<int> IAPType = null;
    static List<int> IAPPorcentage = null;
    static List<int> IAPPackIcon = null;
    static List<int> IAPisDeal = null;
    static List<int> IAPMostrarEn = null;
    static List<int> IAPOcultarEn = null;
    static List<Pack> packs = null;
    #endregion

    /// <summary>
    /// Valor que indica que se ha realizado la descarga del fichero de packs descargado
    /// </summary>
    public static bool IAPlist_PRE_loaded = false;
    /// <summary>
    /// Valor que indica si se ha actualizado la lista de packs localmente
    /// </summary>
    public static bool IAPlist_loaded = false;

    /// <summary>
    /// Obtiene el número de packs
    /// </summary>
    public static int NumPacks { get; private set; }

    /// <summary>
    /// Carga los packs para realizar las compras IAP (intenta carga los packs desde la red, si falla carga los packs desde local)
    /// </summary>
    public static void Load_IAPs()
    {
		UnityEngine.Debug.Log ("LOAD IAPs ");
		
        // The bundle asset and the built-in Resources text share this name, so the fallback reads
        // the copy shipped with the app.
        string file_name = "IAP_GENERA";
        AssetBundle ab = AssetBundleLoaderManager.getAssetBundle(IAPsLoader.BUNDLE_NAME);

        TextAsset resource = null;
        // With no downloaded bundle, ab tests false and the built-in copy is read instead.
        if (ab)
        {
            resource = ab.Load(file_name, typeof(TextAsset)) as TextAsset;
        }
        else
        {
            resource = Resources.Load(file_name, typeof(TextAsset)) as TextAsset;
        }
        
        // Any parse failure (null resource, short line, non-numeric field) is caught, and the
        // built-in copy is parsed from scratch; a failure there reaches the caller.
        try {
            parsePacks (resource);
        }
        catch(Exception) {
            resource = Resources.Load ("IAP_GENERA", typeof(TextAsset)) as TextAsset;
            parsePacks (resource);
        }

        // Only a non-empty list marks the pre-load as done, so PacksManager.Start calls Load_IAPs
        // again after an empty file.
        if(IAPProductsListID.Count > 0)
            IAPlist_PRE_loaded = true;

        // Update menu !
        synchronizePacks ();
    }

    /// <summary>
    /// Realiza el parseo del fichero de descarga
    /// </summary>
    /// <param name="data">TextAsset file with grouped packs</param>
    static void parsePacks(TextAsset data){
        Stream stream = new MemoryStream(data.bytes);
        int i = 0;
        // The lists are recreated on every call, so a second parse after a failure never keeps
        // rows from the first attempt.
        IAPProducts_title = new List<string>();
        IAPProductsListID = new List<string>();
        IAPCoins = new List<int>();
        IAPPorcentage = new List<int>();
        IAPType = new List<int>();
        IAPPackIcon = new List<int>();
        IAPisDeal = new List<int>();
        IAPMostrarEn = new List<int> ();
        IAPOcultarEn = new List<int> ();
        packs = new List<Pack> ();	

        using (var reader = new StreamReader(stream)) {
            int numIntLine = 0;
            string line = null;
            // Each line is one pack whose fields alternate name;value, so values sit at indices 1,
            // 3, ... 17 and the names are ignored. Fields from index 18 onward are optional
            // key;value extras.
            while((line = reader.ReadLine()) != null) 
            {
                Pack p = new Pack ();
                string[] keyvalue = line.Split (';'); // id;title;id;title;...

                p.Name = keyvalue [1]; // id;title;...
                IAPProducts_title.Add(keyvalue[1]);
                p.IDProduct = keyvalue [3]; // id;title;...
                IAPProductsListID.Add(keyvalue[3]);

                p.Prize = int.Parse (keyvalue [5]); // id;title;id;title;id;prize;...
                IAPCoins.Add (p.Prize);
                p.Percentage = int.Parse (keyvalue [7]); // id;title;id;title;id;prize;perct,...
                IAPPorcentage.Add (p.Percentage);
                p.PType = int.Parse(keyvalue[9]); // id;title;id;title;id;prize;perct;ptype;...
                IAPType.Add (p.PType);
                p.Icon = int.Parse(keyvalue[11]); // id;title;id;title;id;prize;perct;ptype;icon;...
                IAPPackIcon.Add (p.Icon);
                int deal = int.Parse(keyvalue[13]); // id;title;id;title;id;prize;perct;ptype;icon;deal;...
                // Only 1 counts as a deal; the raw number is still kept in IAPisDeal.
                p.Deal = deal == 1;
                IAPisDeal.Add (deal);
                p.Start = int.Parse(keyvalue[15]); // id;title;id;title;id;prize;perct;ptype;icon;deal;start;...
                IAPMostrarEn.Add (p.Start);
                p.End = int.Parse(keyvalue[17]); // id;title;id;title;id;prize;perct;ptype;icon;deal;start;end;...
                IAPOcultarEn.Add (p.End);

                // Default values
                p.Region = 0;
                // Region 0 and weapon -1 mean no requirement, because canBeShowed checks only
                // Region > 0 and WeaponId > 0.
                p.WeaponId = p.Weapon2Id = -1;
                p.Bundle = false;
                p.SKPrefabName = p.UIPanelPrefab = null;

                // Extra properties
                parseExtraParams(keyvalue, 18, p);

                // We have to check whether the player can get this pack or not
                if(numIntLine == 0)
                    p.Pred = isStarterPackAvailable;
                else
                    p.Pred = canBeShowed;
                // The first line always gets the starter pack check, whatever its name; every
                // later line uses canBeShowed.
                packs.Add(p);

                numIntLine ++;				
            }
            
            // Equals the number of lines parsed; an empty file gives 0.
            NumPacks = numIntLine;
        }
    }

    /// <summary>
    /// Parses the extra parameters for in-app purchase packs
    /// </summary>
    /// <param name="keyvalue">Keys and values</param>
    /// <param name="offset">Offset index from where to get parameters</param>
    /// <param name="data">Pack object</param>
    static void parseExtraParams(String[] keyvalue, int offset, Pack data) {
        // Grab optional parameters
        for(int i = offset; i < keyvalue.Length; i+=2) {
            // Unknown keys are skipped and a repeated key keeps its last value. A key in the last
            // field with no value, or a non-numeric number, throws, which Load_IAPs catches.
            if(keyvalue[i] == "region") {
                data.Region = int.Parse(keyvalue[i + 1]);
                continue;
            }
            if(keyvalue[i] == "bundle") {
                // 0 - False
                // 1 - True
                data.Bundle = int.Parse(keyvalue[i + 1]) == 1;
                continue;
            }
            
            if(keyvalue[i] == "storekit_prefab") {
                data.SKPrefabName = keyvalue[i + 1];
                continue;
            }
            
            if(keyvalue[i] == "ui_news_prefab") {
                data.UIPanelPrefab = keyvalue[i + 1];
                continue;
            }
			
            if(keyvalue[i] == "weapon") {
                data.WeaponId = int.Parse(keyvalue[i + 1]);
                continue;
            }

            if(keyvalue[i] == "weapon2") {
                data.Weapon2Id = int.Parse(keyvalue[i + 1]);
                continue;
            }
        }
    }

    /// <summary>
    /// Obtiene el id del pack indicado por parámetro
    /// </summary>
    /// <returns>
    /// The identifier.
    /// </returns>
    /// <param name='index'>
    /// Número del pack
    /// </param>
    public static string GetId(int index) {
        // index must be from 0 to NumPacks - 1, or the list throws ArgumentOutOfRangeException.
        // The same applies to the getters below.
        return IAPProductsListID[index];
    }

	public static string GetTitle(int index)
	{
        return IAPProducts_title[index];
	}

    /// <summary>
    /// Obtiene las monedas del pack indicado por parámetro
    /// </summary>
    /// <returns>
    /// The coins.
    /// </returns>
    /// <param name='index'>
    /// Número del pack
    /// </param>
    public static int GetCoins(int index){
        return IAPCoins[index];
    }
	
	/// <summary>
	/// Gets a pack by index
	/// </summary>
	/// <param name="index">The index of the pack in the list of pack</param>
	/// <returns>The pack referenced by the index</returns>
	public static Pack GetPack(int index) {
		return packs[index];
	}
	
	/// <summary>
	/// Obtiene el tipo de pack
	/// </summary>
	/// <param name="index">The index de la lista de packs</param>
	/// <returns>El tipo del pack</returns>
	public static int GetType(int index) {
		return IAPType[index];
	}
	
	/// <summary>
	/// Obtains the icon for a certain pack
	/// </summary>
	/// <param name="index">Index of the pack</param>
	/// <returns>Icon code as indicated in the pack list</returns>
	public static int GetIcon(int index) {
		return IAPPackIcon[index];
	}
	
	/// <summary>
	/// Obtains the start time in seconds for a pack index
	/// </summary>
	/// <param name="index">Index of the pack in the list</param>
	/// <returns>Time in seconds since install time to show the pack</returns>
	public static int StartIAP(int index) {
		return IAPMostrarEn[index];
	}
	
	/// <summary>
	/// Obtains the end time in seconds for a pack index
	/// </summary>
	/// <param name="index">Index of the pack in the list</param>
	/// <returns>Time in seconds since install time to hide the pack</returns>
	public static int EndIAP(int index) {
		return IAPOcultarEn[index];
	}
	
	public static int GetRegion(int index) {
		Pack p = GetPack(index);
		if(p != null)
			return p.Region;
		else 
			return -1;
	}
	
	public static int GetPrimaryWeapon(int index) {
		Pack p = GetPack(index);
		if(p != null)
			return p.WeaponId;
		else 
			return -1;		
	}

    /// <summary>
    /// Obtains a pack by its id
    /// </summary>
    /// <param name="id">Identifier of the pack</param>
    /// <returns>Reference to pack</returns>
    public static Pack ObtainPackById(string id) {
        // The first pack with a matching product id wins; returns null when none matches.
        for(int i = 0; i < packs.Count; i++)
            if(packs[i].IDProduct == id)
                return packs[i];
        return null;
    }

    /// <summary>
    /// Call to indicate that the pack has been purchased
    /// </summary>
    public static void NotifyPurchase(string idProduct) {
        // The null check lets a purchase be reported when nobody has subscribed.
        if(OnPackPurchased != null)
            OnPackPurchased(idProduct);
    }

    /// <summary>
    /// Notifies listeners that the pack list has been refreshed
    /// </summary>
    static void synchronizePacks() {
        // Passes the saved pack version, or BUILT_IN_VERSION when none is saved.
        if(OnNewPacks != null)
            OnNewPacks(IAPsLoader.GetLocalVersion ());
    }

    /// <summary>
    /// Checks whether the starter pack can be showed
    /// </summary>
    /// <returns><c>true</c> if is starter pack available; otherwise, <c>false</c>.</returns>
    public static bool IsStarterPackAvailable() {
        int lastMap = SaveLoadData.loadInt("last_map_unblocked", 1);
        int lastMissionType = SaveLoadData.loadInt("last_type_mission_unblocked", 1);
        int lastMissionNumber = SaveLoadData.loadInt("last_mission_number_unblocked", 1);
        // Progress means past the opening missions: map 1, type 1, mission 7 counts; map 1, type
        // 1, mission 6 does not.
        bool progressed = lastMap != 1 || lastMissionType != 1 || lastMissionNumber > 6;
        int weaponUnlocked = SaveLoadData.loadInt("weapon_6_unlocked", 0);
        bool regionUnlocked = SaveLoadData.loadInt("region_unlocked_2", 0) == 1;
        int timePlayed = PlayerPrefs.GetInt("timeplayed", 0);
        // Saved playtime plus this session's counter is subtracted from the allowance, e.g. 3600 -
        // (3000 + 700) = -100, which hides the offer.
        int secondsLeft = DeadHunter.starterpackSecondsAvailable - (timePlayed + DeadHunter.contadorsegundosjugados);

        // Hidden once the last-offer flag is set, weapon 6 is unlocked, region 2 is unlocked, the
        // player has not progressed, or the time is used up.
        if(PlayerPrefs.GetInt("starterlastoffer", 0) == 1 || weaponUnlocked == 1 || !progressed || regionUnlocked || secondsLeft <= 0)
            return false;
        return true;
    }

    /// <summary>
    /// Indicates whether a pack can be showed (is region available, is weapon available, has a playtime ...)
    /// </summary>
    /// <param name="index">The index of the pack in the list of packs</param>
    /// <returns><c>true</c> is the pack can be purchased, <c>false</c> otherwise</returns>
    public static bool CanBeShowed(int index) {
        Pack pack = GetPack(index);
		// Pred is set for every parsed pack, so this runs the starter check for the first line and
		// canBeShowed for the others.
		return pack.Pred (pack);
    }

    /// <summary>
    /// Indicates whether a pack can be showed (is region available, is weapon available, has a playtime ...)
    /// </summary>
    /// <param name="p">The Pack object</param>
    /// <returns><c>true</c> is the pack can be purchased, <c>false</c> otherwise</returns>
    private static bool canBeShowed(Pack p) {
        int install_time = EncryptedPlayerPrefs.GetInt("install_date");
        long time_seconds = ConvertTime.convert_seconds(System.DateTime.Now);

        // Seconds since install. Start and End use this scale, with 0 meaning no bound; e.g. Start
        // 86400 hides the pack during the first day.
        long installtime_seconds = time_seconds - install_time;

        bool result = true;
        if (p.Start > 0 && p.Start > installtime_seconds)
            result = false;
        if (p.End > 0 && p.End < installtime_seconds)
            result = false;
        // Packs of type 0 are never shown.
        if(p.PType == 0)
            result = false;

        // Verify if the player has the region unlocked
        if(p.Region > 0) {
            string regionKey = string.Format("region_unlocked_{0}", p.Region);
            int unlocked = SaveLoadData.loadInt(regionKey, 0);
            // Region packs need that region's unlocked flag set to a value other than 0.
            if(unlocked == 0)
                result = false;
        }

        // Verify if the player has the weapon unlocked
        if(p.WeaponId > 0) {
            int unlocked = SaveLoadData.loadInt(string.Format("weapon_{0}_unlocked", p.WeaponId), 0);
            // A weapon pack is hidden once its primary weapon is unlocked; Weapon2Id is not
            // checked.
            if(unlocked == 1)
                result = false;
        }

        return result;
    }
    /// <summary>
    /// Fits the parameterless check to Predicate&lt;Pack&gt;; the pack argument is ignored.
    /// </summary>
    private static bool isStarterPackAvailable(Pack p) {
        return IsStarterPackAvailable();
    }

    #region STOREKIT PREFABS
    /// <summary>
    /// Instantiate a StoreKit prefab for a pack
    /// </summary>
    /// <param name="index">Index of the pack</param>
    public static GameObject InstantiateSKPrefab(int index){
        // Returns null when the pack names no prefab or the Resources path "Prefabs/<name>" is
        // missing.
        Pack p = GetPack(index);
        if(!string.IsNullOrEmpty(p.SKPrefabName)) {
            if(p.Bundle) {
                AssetBundle ab = AssetBundleLoaderManager.getAssetBundle(ServerOffersLoader.BUNDLE_NAME);
                UnityEngine.Object go = ab.Load(p.SKPrefabName);
                if(go) {
                    return UnityEngine.Object.Instantiate(go) as GameObject;
                }
            } else {
                UnityEngine.Object go = Resources.Load(string.Format("Prefabs/{0}", p.SKPrefabName));
                if(go) {
                    return UnityEngine.Object.Instantiate(go) as GameObject;
                }
            }
            return null;
        } else {
            return null;
        }
    }

    /// <summary>
    /// Instantiates a panel prefab
    /// </summary>
    /// <param name="index">The index of the pack in the list of packs</param>
    public static GameObject InstantiatePanelPrefab(int index) {
        return InstantiatePanelPrefab(GetPack(index));
	}

    /// <summary>
    /// Instantiates a panel prefab
    /// </summary>
    /// <param name="p">The Pack object</param>
    public static GameObject InstantiatePanelPrefab(Pack p) {
        if(!string.IsNullOrEmpty(p.UIPanelPrefab)) {
            if(p.Bundle) {
                AssetBundle ab = AssetBundleLoaderManager.getAssetBundle(ServerOffersLoader.BUNDLE_NAME);
                UnityEngine.Object go = ab.Load(p.UIPanelPrefab);
                if(go) {
                    return UnityEngine.Object.Instantiate(go) as GameObject;
                }
            } else {
                UnityEngine.Object go = Resources.Load(string.Format("Prefabs/{0}", p.UIPanelPrefab));
                if(go) {
                    return UnityEngine.Object.Instantiate(go) as GameObject;
                }
            }
            return null;
        } else {
            return null;
        }
    }
    #endregion

    /// <summary>
    /// Obtains all packs which contain a weapon
    /// </summary>
    /// <returns>List of packs with weapons</returns>
    public static List<Pack> ObtainWeaponsPack() {
        // Keeps the file order and only includes packs whose predicate passes right now.
        return packs.FindAll(weaponPackPred);
    }

    /// <summary>
    /// Determines whether the specified pack is an available weapon pack.
    /// </summary>
    /// <param name="p">P.</param>
    private static bool weaponPackPred(Pack p) {
        bool customCheck = true;
        if(p.Pred != null)
            customCheck = p.Pred(p);
        // Weapon pack types are 10, 12 and 20; a pack without Pred is filtered by type alone.
        return customCheck && (p.PType == 10 || p.PType == 12 || p.PType == 20);
    }
}
