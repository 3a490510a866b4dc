/*
 * Loads a table of one-time weapon offers from a semicolon-separated text asset into parallel
 * static lists, then picks which offer, if any, to show the player. Load_Offers must run first; it
 * fills every list with one entry per text line, so one row index addresses the same offer in all
 * lists. checkifShowOffers walks those rows, filters them by the PlayerPrefs "offer<ID>" flag, the
 * weapon's unlock state, a mission or install-time trigger and a gold or money range, and stores
 * the chosen ID in offerToShow. flurryCancelLastOffer reads offerToShow and cancelLastOffer marks
 * it done and clears it, so the metrics call has to come first.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using P31RestKit;
using System;

public class LoadOneTimeOffer : MonoBehaviour {

    /// <summary>
    /// Set to true only after Load_Offers has parsed every line without throwing.
    /// </summary>
    public static bool OffersLoaded;
    /// ;offer_id;onetime;offer_title;weapon_id;weapon_nivel_upgrade;cuanto dinero te cuesta la oferta(-1 en caso de que sea oferta normal ;precio_oferta_propia en caso de que sea one time);tipo_soft_currency_moneda_propia;porcentage_ofertado;TIEMPO DESDE INSTALACIÓN;SHOWOFFER_enEsaMision(0 para ninguna);usuario_oro_mínimo;usuario_oro_máximo;usuario_dinero_mínimo;usuario_dinero_máximo
    /// Tipo_softCurrency_moneda_propia: money="0", oro="1";
	public static List<bool> OneTime_OfertaRealizada; 
	/// <summary>
	/// All these lists are parallel: Load_Offers adds exactly one entry to each per text line, so
	/// index i in any list belongs to the same offer row.
	/// </summary>
	public static List<int> OneTime_ofertaID; 
	public static List<string> OneTime_title; 
	public static List<int> OneTime_arma_ofertada_IDs;
    public static List<int> OneTime_arma_nivel_Upgrade;
	public static List<int> OneTime_monedapropia;
	public static List<int> OneTime_precioofertapropia;
    public static List<int> OneTime_tipoMoneyOrGold;
    public static List<int> OneTime_porcentage_ofertado;
	public static List<int> OneTime_condicion_tiempodesdeinstalacion;
	public static List<string> OneTime_condicion_mision;
    public static List<int> OneTime_condicion_oro_minimo;
    public static List<int> OneTime_condicion_oro_maximo;
    public static List<int> OneTime_condicion_dinero_minimo;
    public static List<int> OneTime_condicion_dinero_maximo;
	/// <summary>
	/// Holds an offer ID, not a row index; -1 means no offer is pending.
	/// </summary>
	public static int offerToShow = -1;

	/// <summary>
	/// Writing 1 under "offer&lt;ID&gt;" makes checkifShowOffers skip this offer and makes the next
	/// Load_Offers mark it as done; the ID is then cleared, so call flurryCancelLastOffer before
	/// this.
	/// </summary>
	public static void cancelLastOffer(){
		Debug.Log("cancelada la oferta:" + offerToShow);
		PlayerPrefs.SetInt("offer" + offerToShow.ToString(), 1);
		offerToShow = -1;

	}

	/// <summary>
	/// Logs a rejection for the pending offer using that row's weapon name and offered percentage;
	/// does nothing when no offer is pending.
	/// </summary>
	public static void flurryCancelLastOffer(){
		if(offerToShow != -1){
			// offerToShow is the offer's ID; its row is where that ID stands in the lists.
			int row = OneTime_ofertaID.IndexOf(offerToShow);
            Metricas.flurry_logOfertaOneTime(WeaponsManager.arma_name[OneTime_arma_ofertada_IDs[row]], OneTime_porcentage_ofertado[row].ToString(), "RechazadaDespuesVerOferta", string.Empty);
		}
	}

	
	/// <summary>
	/// Clears only the flags for IDs 0 through 19; offers with higher IDs keep their done flag.
	/// </summary>
	public static void ResetOffers(){
		for(int i = 0; i < 20; i++){
			string tag = "offer" + i;
			if(PlayerPrefs.HasKey(tag))	PlayerPrefs.DeleteKey(tag);
		}
	}
	
	/// <summary>
	/// Each line is read as alternating label and value fields, and values sit at odd indices 1
	/// through 27, so every line needs at least 28 fields and numeric values, or int.Parse or
	/// indexing throws.
	/// </summary>
	public static void Load_Offers(){
		Debug.Log("LOAD One Time Offers ");
        string file = "OneTimeOffers";

        AssetBundle assetBundle = AssetBundleManager.getAssetBundle();
        TextAsset asset = new TextAsset();
        bool loadResources = true;
        // The bundle copy is used only when a bundle exists and the first-load flag is set;
        // otherwise the text is read from Resources.
        if (assetBundle && DeadHunter.FirstLoadFromAssetBundle)
        {
            TextAsset cached_asset = assetBundle.Load(file, typeof(TextAsset)) as TextAsset;
            if (cached_asset && cached_asset.text.Length>0)
            {
                string[] testData = cached_asset.text.Split(";"[0]);

                // A bundle text is accepted only if its first field is "offerID", which rejects an
                // empty or unrelated asset before parsing.
                if (testData[0] == "offerID")
                {
                    Debug.Log("LOAD Offers, CACHE ASSET BUNDLE:" + file);
                    asset = cached_asset;
                    loadResources = false;
                }
            }
        }
        if (loadResources)
        {
            asset = (TextAsset)Resources.Load(file, typeof(TextAsset));
        }
        Stream stream = new System.IO.MemoryStream(asset.bytes);
        StreamReader streamReader = new StreamReader(stream);

        string line;
        int line_number = 0;
		
		 //lista de ofertas:
        OneTime_OfertaRealizada = new List<bool>();
		OneTime_ofertaID = new List<int>();
		OneTime_title = new List<string>(0);
		OneTime_arma_ofertada_IDs = new List<int>();
        OneTime_arma_nivel_Upgrade = new List<int>();
		OneTime_monedapropia = new List<int>();
		OneTime_precioofertapropia = new List<int>();
        OneTime_tipoMoneyOrGold = new List<int>();
        OneTime_porcentage_ofertado = new List<int>();
		OneTime_condicion_tiempodesdeinstalacion = new List<int>();
		OneTime_condicion_mision = new List<string>();
        OneTime_condicion_oro_minimo = new List<int>();
        OneTime_condicion_oro_maximo = new List<int>();
        OneTime_condicion_dinero_minimo = new List<int>();
        OneTime_condicion_dinero_maximo = new List<int>();
		
		using (StreamReader sr = new StreamReader(stream))
        {
			
            while ((line = sr.ReadLine()) != null)
            {
                line_number++;
                // Splits on the single character ';'.
                string[] testData = line.Split(";"[0]);
            

                int IDOferta = int.Parse(testData[1]);
                OneTime_ofertaID.Add(IDOferta);
                // A stored flag of 1 marks the offer as already taken or cancelled; a missing key
                // counts as 0.
                if (PlayerPrefs.GetInt("offer" + IDOferta, 0) == 1)
                {
                    OneTime_OfertaRealizada.Add(true);
                }
                else
                {
					OneTime_OfertaRealizada.Add(false);
                }
				OneTime_title.Add(testData[3]);
				
				OneTime_arma_ofertada_IDs.Add(int.Parse(testData[5]));
                OneTime_arma_nivel_Upgrade.Add(int.Parse(testData[7]));
				OneTime_monedapropia.Add(int.Parse(testData[9])); 
				OneTime_precioofertapropia.Add(int.Parse(testData[11])); 
                OneTime_tipoMoneyOrGold.Add(int.Parse(testData[13]));
                OneTime_porcentage_ofertado.Add(int.Parse(testData[15]));
				OneTime_condicion_tiempodesdeinstalacion.Add(int.Parse(testData[17]));  
				// Kept as text because it is compared with a concatenated string; "0" means no
				// mission trigger.
				OneTime_condicion_mision.Add(testData[19]); 
                OneTime_condicion_oro_minimo.Add(int.Parse(testData[21]));
                OneTime_condicion_oro_maximo.Add(int.Parse(testData[23]));
                OneTime_condicion_dinero_minimo.Add(int.Parse(testData[25]));
                OneTime_condicion_dinero_maximo.Add(int.Parse(testData[27]));
            }
            

        }
        streamReader.Close();
		OffersLoaded = true;
        
	}

	public static int checkifShowOffers(){
        //PROCESO PARA SELECCIONAR LA OFERTA QUE SE MOSTRARÁ:
        int selectedOffertoShow = -1;

		// Later matching rows overwrite selectedOffertoShow, so when several offers qualify, the
		// last one in file order wins.
		for(int i=0; i<OneTime_ofertaID.Count; i++){	
			int arma_ofertada_masinfo_unlocked = SaveLoadData.loadInt("weapon_" +  OneTime_arma_ofertada_IDs[i] + "_unlocked", 0);

			bool condicion_informacion_esmision = false;
			bool condicion_informacion_fecha = false;
			//condiciones:
			//capa1:
			//mirar si no se ha realizado antes la oferta:
			if(PlayerPrefs.GetInt("offer" + OneTime_ofertaID[i], 0) == 0 && arma_ofertada_masinfo_unlocked == 0){
				
				// The mission trigger takes precedence: a row with a mission is never tested
				// against install time.
				if(OneTime_condicion_mision[i] != "0"){ // - - si es oferta por mision
					//capa 2:
					//mirar si la mision se ha hecho ahora:
					string pre_ultimamision = LoadMission.last_map_played + string.Empty + LoadMission.last_type_mission_played 
						+ string.Empty + LoadMission.last_number_mission_played;
					// The key joins map, mission type and mission number with no separator; for
					// example map 2, type 1, number 3 gives "213".
					if(pre_ultimamision == OneTime_condicion_mision[i]){
						Debug.Log("pre oferta por mision " + pre_ultimamision );
						condicion_informacion_esmision = true;

						//capa3
						if(OneTime_condicion_oro_minimo[i] > 0 && OneTime_condicion_oro_maximo[i] > 0){
							int user_gold = SaveLoadData.loadInt("gold", 0);
							if(user_gold > OneTime_condicion_oro_minimo[i] && user_gold <= OneTime_condicion_oro_maximo[i]){
								selectedOffertoShow = OneTime_ofertaID[i];
							}
						}
						//capa 3 alternativa:
						else if(OneTime_condicion_dinero_minimo[i] > 0 && OneTime_condicion_dinero_maximo[i] > 0){
							// Money comes from PlayerPrefs and gold from SaveLoadData, so the two
							// balances are read from different stores.
							int user_money = PlayerPrefs.GetInt("money");
							Debug.Log("money min" + OneTime_condicion_dinero_minimo[i] + "  money max:" + OneTime_condicion_dinero_maximo[i] );
							if(user_money > OneTime_condicion_dinero_minimo[i] && user_money <= OneTime_condicion_dinero_maximo[i]){
								selectedOffertoShow = OneTime_ofertaID[i];
							}
						}else{
							selectedOffertoShow = OneTime_ofertaID[i];
						}

					}
					
				}else if (OneTime_condicion_tiempodesdeinstalacion[i] > 0){ // - - si es oferta por tiempo en instalación
						// capa 2:
						//veremos cuanto tiempo hace que se ha instalado:
					int installdate = EncryptedPlayerPrefs.GetInt("install_date");
					long realTime_system = ConvertTime.convert_seconds(DateTime.Now);
					
					// The test is strict: a threshold of 86400 passes only once diferencia reaches
					// 86401.
					long diferencia = realTime_system - installdate;	//	- - diferencia en segundos con la fecha de instalacion
					if(diferencia > OneTime_condicion_tiempodesdeinstalacion[i]){
						condicion_informacion_fecha = true;
						//capa 3
						if(OneTime_condicion_oro_minimo[i] > 0 && OneTime_condicion_oro_maximo[i] > 0){
							int user_gold = SaveLoadData.loadInt("gold", 0);
							if(user_gold > OneTime_condicion_oro_minimo[i] && user_gold <= OneTime_condicion_oro_maximo[i]){
								selectedOffertoShow = OneTime_ofertaID[i];
							}
						}
						//capa 3 alternativa
						else if(OneTime_condicion_dinero_minimo[i] > 0 && OneTime_condicion_dinero_maximo[i] > 0){
							int user_money = PlayerPrefs.GetInt("money");
							Debug.Log("money min" + OneTime_condicion_dinero_minimo[i] + "  money max:" + OneTime_condicion_dinero_maximo[i] );
							if(user_money > OneTime_condicion_dinero_minimo[i] && user_money <= OneTime_condicion_dinero_maximo[i]){
								selectedOffertoShow = OneTime_ofertaID[i];
							}
						}else{
							selectedOffertoShow = OneTime_ofertaID[i];
						}
						
						
					}
				} 
			}
		}
		Debug.Log("check ofertas. Seleccionada:" + selectedOffertoShow);
		// The pick is stored for cancelLastOffer and flurryCancelLastOffer; -1 is stored when
		// nothing qualifies, which clears any earlier pick.
		offerToShow = selectedOffertoShow;
		return selectedOffertoShow;
	}
}
