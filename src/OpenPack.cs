using UnityEngine;

/// <summary>
/// Opens the in-app purchase store for a pack type
/// </summary>
public class OpenPack : MonoBehaviour
{
	/// <summary>
	/// The pack type passed to the store when it opens; 3 unless it is set in the inspector.
	/// </summary>
	[SerializeField] int packType = 3;
	
	#region METHODS
    private void show_pack(){
        // The store is looked up by name, so a new copy is renamed below to drop Unity's "(Clone)"
        // suffix and be found next time.
        GameObject obj = 
            GameObject.Find ("uiIAPurchases");
		
		// Load storekit
		if(!obj) {
			obj = GameObject.Instantiate(Resources.Load ("Prefabs/uiIAPurchases")) as GameObject;
			obj.name = "uiIAPurchases";
		}
	
		DHStorekit store = obj.GetComponent<DHStorekit>();
		if(store) 
			store.pre_load_store(packType, null);
		if (DeadHunter.ALLOW_LOGGER)
			ScreenCapture.logger_add_line ("HAS PULSADO EL BANNER LATERAL DEL EXTREME PACK DEL MENU PRINCIPAL");
    }
	#endregion
}
