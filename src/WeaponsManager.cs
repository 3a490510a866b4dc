using System;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class WeaponsManager : MonoBehaviour
{
    public static int numWeapons = 14;

    public static bool weapons_loaded;
    // CADA ARMA SE IDENTIFIACARA POR UN CODIGO, ANTES DEL NOMBRE SE MARCA SEGUN TIPO: Primaria [P], Secundaria [S]
    // SERAN DEFINIDAS EN EL ASSET Management

    // NOTA: Chaleco
    public static int armas_primarias_total;
    public static int armas_secundarias_total;
    public static int armas_consumibles_total;

    public static int id_arma_primaria;
    public static int id_arma_secundaria;

    public static int id_arma_selected = -1;

    // Definiciones de ID de las armas (principales y secundarias)
    // interpretar las ID's de arma como el ORDEN de APARICIÓN. P.E. la Colt 1911 tiene la ID 1 pero aparece en la posición 3 de la lista
    //TIPOS
    // P   NOMBRE      ID   ORDEN  T    OBSERVACIONES
    // F   GLW18       1    1      0   MAS BUENA SECUNDARIA
    // P   RAM6        2    2      1   SKINS
    // P   COLTM4      3    3      1   SKINS
    // P   MILKOR      4    4      1   SKINS
    // P   PRISMA      5    5      1   SKINS   9MM
    // P   AS50        6    6      1   SKINS
    // F   PIGUA8      7    7      0   MAS MALA SECUNDARIA
    // P   DEBASTATOR  8    8      1    NADA BUENO
    // P   KNAL        9    9      1   PERO MUCHA POTENCIA DE FUEGO
    // P   STARFIVE    15   10     1   MAS BUENA PRIMARIA TIENE MUCHA CADENCIA
    // P   RAM4        16   11     1
    // P   RAM7        17   12     1
    // P   MP5         18   13     1
    // P   VALFORC     12   14     1
    // P   DEAGLE      14   15     0

    // P   DKM5        10    -     1   mala / metrallita
    // P   C25         11    -     1   mala ametralladora
    // P   PERFO       13    -     0   ni muy mala ni muy buena

    // P   NEGEV        7    -     1   super mala / BAZOKA


    public static List<Int32> orden_listado_arma;


    // *************** PARAMETROS ARMAS   *******************
    public static List<Int32> id_arma; // INDICE QUE TIENE EL ARMA PARA IDENTIFICARSE APRTIR DE ESTE MOMENTO. EL RESTO DE INFORMACIÓN DE LA ARMA SE SACA SIEMPRE DE LAS LISTAS DE ABAJO UTILIZANDO ESTA ID (ver WEAPON_FOR_DUMMIES.PDF)

    public static List<Int32> is_primary; // 0 secundaria, 1 primaria
    public static List<String> arma_name;
    public static List<String> arma_prefab_name; //El prefab en la carpeta Asssets/DeadHunter/Prefabs que tiene asignado el arma
    public static List<Boolean> is_frombundle; // Prefab is served from bundleAssets instead of resources folder.

    // Estos dos vectores van de la mano. uno manda el mínimo y el otro manda el máximo
    public static List<Vector3> stability_amplitude;
    public static List<Vector3> stability_amplitude_max;
    public static List<Single> pulso;
    public static List<Single> zoom_max;
    public static List<Single> zoom_min;
    public static List<Int32> bullets_max;
    public static List<Int32> bullets_max_max;
    public static List<Single> time_next_fire;
    public static List<Single> time_next_recarga;
    public static List<Single> criticalhit_rate; // probabilidad de critico
    public static List<Single> forceShoot;
    public static List<Single> damageShoot;
    public static List<Single> damageShoot_max;
    //

    public static List<Single> time_infrared_min;
    public static List<Single> time_infrared_max;

    public static List<Int32> has_mirilla_zoom;
    public static List<String> zoom_text;

    //Aqui se declaran los dos vectores que contendran los valores de mejoras para cada arma en base a las mejoras comprada por jugador (0, 1, 2, 3 y 4)

    public static List<Int32> mejora_power_1;
    public static List<Int32> mejora_power_2;
    public static List<Int32> mejora_power_3;
    public static List<Int32> mejora_power_4;

    public static List<Int32> mejora_stability_1;
    public static List<Int32> mejora_stability_2;
    public static List<Int32> mejora_stability_3;
    public static List<Int32> mejora_stability_4;

    public static List<Int32> mejora_zoom_1;
    public static List<Int32> mejora_zoom_2;
    public static List<Int32> mejora_zoom_3;
    public static List<Int32> mejora_zoom_4;

    public static List<Int32> mejora_capacity_1;
    public static List<Int32> mejora_capacity_2;
    public static List<Int32> mejora_capacity_3;
    public static List<Int32> mejora_capacity_4;

    // Precios de las cosas cuando se compran cuando aumenta el status
    public static List<Int32> price;
    public static List<String> weapon_description;
    public static List<Single> muzzle_offset;
    public static List<Int32> automatic;
    public static List<Int32> tipo_recarga;

    //EMPIEZA EL NUEVO SISTEMA DE PRECIOS EN ORO PARA LAS MEJORAS DE TIEMPO, DINERO Y ORO

    // Tiempos y precios para cada status upgrade del arma
    public static List<Int32> upgrade_times_1;
    public static List<Int32> upgrade_times_2;
    public static List<Int32> upgrade_times_3;
    public static List<Int32> upgrade_times_4;
    // BASICAMENTE 4 mejoras, en total, y en cada una de ellas puedes mejorar, o con tiempo o con oro, si se pone -1 en los 2 vectores significa que NO SE PUEDE MEJORAR NADA. si en alguno de ellos se escribe algo quiere decir que o bien con oro o con tiempo se puede mejorar. solo usa uno de ellos.
    public static List<Int32> upgrade_gold_1;
    public static List<Int32> upgrade_gold_2;
    public static List<Int32> upgrade_gold_3;
    public static List<Int32> upgrade_gold_4;
    // FIN DE TABLA DE DECISION
    // PRICE AHORA ES EN DOLARES, LO QUE ANTES TE CUESTA PRICE AHORA EN VEZ DE PRECIO EN DINERO SON 0.99 centimos de dolar lo que te cuesta


    // COPIAR EN EL SAVE LOAD..........
    public static List<Int32> ismoneyorgold; // 0 screen / dinero - 1 screen / oro - 2 screen / dolares - 3 Accesorios Zoom, Laser Razer, Silenciador y Chaleco
                                             // 4 Consumibles, Cebo, Goma Eva, Godot

    //FIN DEL BLOQUE DE SAVE LOAD




    public static int selected_status_upgrade_power;
    public static int selected_status_upgrade_stability;
    public static int selected_status_upgrade_zoom;
    public static int selected_status_upgrade_capacity;

    // las variables SELECTED son solo para usar en la tienda y tiran para abajo (antes del arma primaria parpadeante y despues del mismo)
    public static Single selected_actual_power;
    public static Single selected_actual_stability;
    public static Single selected_actual_zoom;
    public static Int32 selected_actual_capacity;
    public static Int32 selected_actual_automatic;



    public static List<String> region_asociada;


    // Variables que guardan el status de las mejoras del arma en la tienda
    public static Int32 shop_status_upgrade_power;
    public static Int32 shop_status_upgrade_stability;
    public static Int32 shop_status_upgrade_zoom;
    public static Int32 shop_status_upgrade_capacity;

    public static Single shop_actual_power;
    public static Single shop_actual_stability;
    public static Single shop_actual_zoom;
    public static Int32 shop_actual_capacity;


    public static void Load_armas()
    {
        // The built-in table name is chosen here; it is also the table reloaded if the bundle copy
        // fails to parse. When both saved flags are 1, "nArm" wins because it is checked last.
        string currentarmaslst = "armamento_old";

        if (PlayerPrefs.GetInt("narmas", 0) == 1)
        {
            currentarmaslst = "armamento";
        }

        if (PlayerPrefs.GetInt("nArm", 0) == 1)
        {
            currentarmaslst = "armamento_new";
        }


        Debug.Log("LOAD ARMAS");


        //******* 1 - LANZAMOS LA CARGA DE LOS VECTORES necesarios para la GAMEMANAGER y el W_Regis
        string[] temp_text;
        TextAsset data;
        bool loadresource = true;
        // A table shipped in the downloaded bundle takes priority over the built-in copy, but only
        // if it looks usable.
        AssetBundle assets = AssetBundleLoaderManager.getAssetBundle(ServerWeaponsLoader.BUNDLE_NAME);
        data = new TextAsset();

        if (assets)
        {
            // si el fichero armamento está en el assetbundle se sirve ese fichero en vez de el de resources

            TextAsset data_temp = assets.Load("armamento", typeof(TextAsset)) as TextAsset;
            if (data_temp && data_temp.text.Length > 0)
            {
                // The bundle table is accepted only when its second field reads "primary". An
                // empty table or a different marker falls through to the built-in copy, and so
                // does a missing bundle.
                temp_text = data_temp.text.Split(';');
                if (temp_text[1] == "primary")
                {
                    //Estamos servidos desde assetbundle
                    Debug.Log("Load_armas, CACHE ASSET BUNDLE:" + currentarmaslst);
                    data = data_temp;
                    loadresource = false;
                }
            }
        }

        if (loadresource)
        {
            //cargamos un archivo de armas built in en resources
            data = (TextAsset)Resources.Load(currentarmaslst, typeof(TextAsset));
        }

        //Con el archivo cargado en "data", proseguimos parseando.
        try
        {
            // parseWeapons turns every parse error into ParsingWeaponException, so this catch is
            // reached whenever any row of the chosen table is malformed.
            parseWeapons(data);
        }
        catch (ParsingWeaponException ex)
        {
            Debug.LogError(ex.Message + "Rolling back to built in version");
            // This is the retry with the built-in table. The bundle is unloaded afterwards, so
            // later calls in this session do not serve bundle assets from it.
            data = (TextAsset)Resources.Load(currentarmaslst, typeof(TextAsset));
            parseWeapons(data);
            // Si se ha producido un error de carga vamos a recargar el archivo original

            AssetBundleLoaderManager.Unload(ServerWeaponsLoader.BUNDLE_NAME, true);

        }
    }

    //Parses the optional key/value pairs that follow the fixed fields
    private static void parseExtraParams(string[] weapondata)
    {
        //set BUNDLE asset to default weapon load.
        is_frombundle.Add(false);

        for (int i = 89; i < weapondata.Length; i += 2)
        {
            if (weapondata[i] == "BUNDLE")
            {
                int status = Int32.Parse(weapondata[i + 1]);
                is_frombundle[is_frombundle.Count - 1] = (status == 1);
            }
        }
    }

    /// <summary>
    /// This rebuilds every catalogue list from scratch, one entry per line, so a list index is the
    /// row position. Any exception becomes ParsingWeaponException. The lists are created before
    /// parsing starts, so after a failure they can be partly filled. Single.Parse reads a dot as the
    /// decimal separator in any culture; Int32.Parse follows the current culture's number format.
    /// </summary>
    private static void parseWeapons(TextAsset data)
    {

        Stream memStream = new MemoryStream(data.bytes);
        //data
        id_arma = new List<Int32>();

        is_primary = new List<Int32>();
        arma_name = new List<String>();
        arma_prefab_name = new List<String>();
        is_frombundle = new List<Boolean>();
        stability_amplitude = new List<Vector3>();
        stability_amplitude_max = new List<Vector3>();
        pulso = new List<Single>();
        zoom_max = new List<Single>();
        zoom_min = new List<Single>();

        bullets_max = new List<Int32>();
        bullets_max_max = new List<Int32>();

        time_next_fire = new List<Single>();
        time_next_recarga = new List<Single>();
        criticalhit_rate = new List<Single>();

        forceShoot = new List<Single>();
        damageShoot = new List<Single>();
        damageShoot_max = new List<Single>();

        time_infrared_min = new List<Single>();
        time_infrared_max = new List<Single>();

        has_mirilla_zoom = new List<Int32>();
        zoom_text = new List<String>();

        mejora_power_1 = new List<Int32>();
        mejora_power_2 = new List<Int32>();
        mejora_power_3 = new List<Int32>();
        mejora_power_4 = new List<Int32>();
        mejora_stability_1 = new List<Int32>();
        mejora_stability_2 = new List<Int32>();
        mejora_stability_3 = new List<Int32>();
        mejora_stability_4 = new List<Int32>();
        mejora_zoom_1 = new List<Int32>();
        mejora_zoom_2 = new List<Int32>();
        mejora_zoom_3 = new List<Int32>();
        mejora_zoom_4 = new List<Int32>();
        mejora_capacity_1 = new List<Int32>();
        mejora_capacity_2 = new List<Int32>();
        mejora_capacity_3 = new List<Int32>();
        mejora_capacity_4 = new List<Int32>();

        //TIEMPOS Y PRECIOS MEJORAS PARA CADA ARMA

        upgrade_times_1 = new List<Int32>();
        upgrade_times_2 = new List<Int32>();
        upgrade_times_3 = new List<Int32>();
        upgrade_times_4 = new List<Int32>();

        upgrade_gold_1 = new List<Int32>();
        upgrade_gold_2 = new List<Int32>();
        upgrade_gold_3 = new List<Int32>();
        upgrade_gold_4 = new List<Int32>();

        orden_listado_arma = new List<Int32>();

        ismoneyorgold = new List<Int32>();

        region_asociada = new List<string>();
        //***************************

        armas_primarias_total = 0;
        armas_secundarias_total = 0;
        armas_consumibles_total = 0;


        price = new List<Int32>();
        weapon_description = new List<String>();
        muzzle_offset = new List<Single>();
        automatic = new List<Int32>();
        tipo_recarga = new List<Int32>();

        try
        {

            using (StreamReader sr = new StreamReader(memStream))
            {
                Int32 i = 0;
                String line = null;
                while (true)
                {
                    line = sr.ReadLine();
                    if (line == null)
                        break;
                    i++;

                    // Only fixed cell positions are read. Cells 1, 5, 9, 13 and the other skipped
                    // positions are not stored. A row with fewer than 89 cells throws, and the
                    // whole load fails with it.
                    String[] splitedStrings = line.Split(';');

                    id_arma.Add(Int32.Parse(splitedStrings[0]));

                    Int32 tempval = Int32.Parse(splitedStrings[2]);

                    is_primary.Add(tempval);


                    // Type 0 counts as secondary, 1 as primary and 2 as consumable. Any other
                    // value is still stored in is_primary but is not counted.
                    switch (tempval)
                    {
                        case 0:
                            armas_secundarias_total = armas_secundarias_total + 1;
                            break;
                        case 1:
                            armas_primarias_total = armas_primarias_total + 1;
                            break;
                        case 2:
                            armas_consumibles_total = armas_consumibles_total + 1;
                            break;
                    }


                    arma_name.Add(splitedStrings[3]);

                    arma_prefab_name.Add(splitedStrings[4]);

                    stability_amplitude.Add(new Vector3(Single.Parse(splitedStrings[6], CultureInfo.InvariantCulture), Single.Parse(splitedStrings[7], CultureInfo.InvariantCulture), Single.Parse(splitedStrings[8], CultureInfo.InvariantCulture)));
                    stability_amplitude_max.Add(new Vector3(Single.Parse(splitedStrings[10], CultureInfo.InvariantCulture), Single.Parse(splitedStrings[11], CultureInfo.InvariantCulture), Single.Parse(splitedStrings[12], CultureInfo.InvariantCulture)));

                    pulso.Add(Single.Parse(splitedStrings[14], CultureInfo.InvariantCulture));

                    zoom_max.Add(Single.Parse(splitedStrings[16], CultureInfo.InvariantCulture));
                    zoom_min.Add(Single.Parse(splitedStrings[18], CultureInfo.InvariantCulture));

                    bullets_max.Add(Int32.Parse(splitedStrings[20]));
                    bullets_max_max.Add(Int32.Parse(splitedStrings[22]));

                    time_next_fire.Add(Single.Parse(splitedStrings[24], CultureInfo.InvariantCulture));
                    time_next_recarga.Add(Single.Parse(splitedStrings[26], CultureInfo.InvariantCulture));

                    forceShoot.Add(Single.Parse(splitedStrings[28], CultureInfo.InvariantCulture));
                    damageShoot.Add(Single.Parse(splitedStrings[30], CultureInfo.InvariantCulture));
                    damageShoot_max.Add(Single.Parse(splitedStrings[32], CultureInfo.InvariantCulture));

                    time_infrared_min.Add(Single.Parse(splitedStrings[34], CultureInfo.InvariantCulture));
                    time_infrared_max.Add(Single.Parse(splitedStrings[36], CultureInfo.InvariantCulture));

                    has_mirilla_zoom.Add(Int32.Parse(splitedStrings[38]));
                    zoom_text.Add(splitedStrings[40]);
                    mejora_power_1.Add(Int32.Parse(splitedStrings[42]));
                    mejora_power_2.Add(Int32.Parse(splitedStrings[43]));
                    mejora_power_3.Add(Int32.Parse(splitedStrings[44]));
                    mejora_power_4.Add(Int32.Parse(splitedStrings[45]));


                    mejora_stability_1.Add(Int32.Parse(splitedStrings[47]));
                    mejora_stability_2.Add(Int32.Parse(splitedStrings[48]));
                    mejora_stability_3.Add(Int32.Parse(splitedStrings[49]));
                    mejora_stability_4.Add(Int32.Parse(splitedStrings[50]));

                    mejora_zoom_1.Add(Int32.Parse(splitedStrings[52]));
                    mejora_zoom_2.Add(Int32.Parse(splitedStrings[53]));
                    mejora_zoom_3.Add(Int32.Parse(splitedStrings[54]));
                    mejora_zoom_4.Add(Int32.Parse(splitedStrings[55]));

                    mejora_capacity_1.Add(Int32.Parse(splitedStrings[57]));
                    mejora_capacity_2.Add(Int32.Parse(splitedStrings[58]));
                    mejora_capacity_3.Add(Int32.Parse(splitedStrings[59]));
                    mejora_capacity_4.Add(Int32.Parse(splitedStrings[60]));

                    price.Add(Int32.Parse(splitedStrings[62]));
                    weapon_description.Add(splitedStrings[64]);
                    muzzle_offset.Add(Single.Parse(splitedStrings[66], CultureInfo.InvariantCulture));
                    automatic.Add(Int32.Parse(splitedStrings[68]));
                    tipo_recarga.Add(Int32.Parse(splitedStrings[70]));

                    upgrade_times_1.Add(Int32.Parse(splitedStrings[72]));
                    upgrade_times_2.Add(Int32.Parse(splitedStrings[73]));
                    upgrade_times_3.Add(Int32.Parse(splitedStrings[74]));
                    upgrade_times_4.Add(Int32.Parse(splitedStrings[75]));


                    upgrade_gold_1.Add(Int32.Parse(splitedStrings[77]));
                    upgrade_gold_2.Add(Int32.Parse(splitedStrings[78]));
                    upgrade_gold_3.Add(Int32.Parse(splitedStrings[79]));
                    upgrade_gold_4.Add(Int32.Parse(splitedStrings[80]));



                    orden_listado_arma.Add(Int32.Parse(splitedStrings[82]));


                    ismoneyorgold.Add(Int32.Parse(splitedStrings[84]));
                    region_asociada.Add(splitedStrings[86]);

                    criticalhit_rate.Add(Single.Parse(splitedStrings[88], CultureInfo.InvariantCulture));

                    parseExtraParams(splitedStrings);

                }

                // numWeapons becomes the number of lines read, which replaces the default of 14.
                numWeapons = i;
            } //Funciona

            // weapons_loaded is set only when at least one row was parsed. This method never sets
            // it back to false.
            if (id_arma.Count > 0)
            {
                weapons_loaded = true;
            }

            return;
        }
        catch (Exception)
        {
            throw new ParsingWeaponException("Error while parsing weapons");
        }
        finally
        {
            memStream.Close();
        }



    }

    /// <summary>
    /// Index 0..3 returns the table value for upgrade 1..4 of the selected weapon. Index 4 returns
    /// 0 because there is no further upgrade after the last one. Any other index throws, and so
    /// does calling this while id_arma_selected is still -1.
    /// </summary>
    public static Int32 mejora_power_selected(Int32 indice)
    {
        List<Int32> temp_vector = new List<Int32>();
        temp_vector.Add(mejora_power_1[id_arma_selected]);
        temp_vector.Add(mejora_power_2[id_arma_selected]);
        temp_vector.Add(mejora_power_3[id_arma_selected]);
        temp_vector.Add(mejora_power_4[id_arma_selected]);
        temp_vector.Add(0);
        return temp_vector[indice];
    }

    public static Int32 mejora_stability_selected(Int32 indice)
    {
        List<Int32> temp_vector = new List<Int32>();
        temp_vector.Add(mejora_stability_1[id_arma_selected]);
        temp_vector.Add(mejora_stability_2[id_arma_selected]);
        temp_vector.Add(mejora_stability_3[id_arma_selected]);
        temp_vector.Add(mejora_stability_4[id_arma_selected]);
        temp_vector.Add(0);
        return temp_vector[indice];
    }

    public static Int32 mejora_zoom_selected(Int32 indice)
    {
        List<Int32> temp_vector = new List<Int32>();
        temp_vector.Add(mejora_zoom_1[id_arma_selected]);
        temp_vector.Add(mejora_zoom_2[id_arma_selected]);
        temp_vector.Add(mejora_zoom_3[id_arma_selected]);
        temp_vector.Add(mejora_zoom_4[id_arma_selected]);
        temp_vector.Add(0);
        return temp_vector[indice];
    }

    public static Int32 mejora_capacity_selected(Int32 indice)
    {
        List<Int32> temp_vector = new List<Int32>();
        temp_vector.Add(mejora_capacity_1[id_arma_selected]);
        temp_vector.Add(mejora_capacity_2[id_arma_selected]);
        temp_vector.Add(mejora_capacity_3[id_arma_selected]);
        temp_vector.Add(mejora_capacity_4[id_arma_selected]);
        temp_vector.Add(0);
        return temp_vector[indice];
    }

    /// <summary>
    /// Saved upgrade levels are keyed by weapon id, e.g. "status_weapon_3_power", and default to 0.
    /// Each stat is interpolated between its base and max value. For example, damage 10, max 30,
    /// level 2 and num_max_status 4 give 10 + 20*2/4 = 20.
    /// </summary>
    public static void update_parameters_selected()
    {
        selected_status_upgrade_power = SaveLoadData.loadInt("status_weapon_" + id_arma_selected + "_power", 0);
        selected_status_upgrade_stability = SaveLoadData.loadInt("status_weapon_" + id_arma_selected + "_stability", 0);
        selected_status_upgrade_zoom = SaveLoadData.loadInt("status_weapon_" + id_arma_selected + "_zoom", 0);
        selected_status_upgrade_capacity = SaveLoadData.loadInt("status_weapon_" + id_arma_selected + "_capacity", 0);

        selected_actual_power = damageShoot[id_arma_selected] + ((damageShoot_max[id_arma_selected] - damageShoot[id_arma_selected]) * selected_status_upgrade_power) / DeadHunter.num_max_status;
        selected_actual_zoom = zoom_min[id_arma_selected] + ((zoom_max[id_arma_selected] - zoom_min[id_arma_selected]) * selected_status_upgrade_zoom) / DeadHunter.num_max_status;
        selected_actual_stability = stability_amplitude[id_arma_selected].x + ((stability_amplitude_max[id_arma_selected].x - stability_amplitude[id_arma_selected].x) * selected_status_upgrade_stability) / DeadHunter.num_max_status;
        // Capacity uses integer arithmetic, so the result is truncated. For example, bullets 10,
        // max 15, level 1 and num_max_status 4 give 10 + 5*1/4 = 11.
        selected_actual_capacity = bullets_max[id_arma_selected] + ((bullets_max_max[id_arma_selected] - bullets_max[id_arma_selected]) * selected_status_upgrade_capacity) / DeadHunter.num_max_status;
        selected_actual_automatic = automatic[id_arma_selected];
    }

    //Actualiza los parametros segun las mejoras del arma que se cede en un mission_with_weapons
    public static void update_parameters_arma_cedida()
    {
        int arma_seleccionada = LoadMission.temporal_arma_cedida_id;

        id_arma_selected = arma_seleccionada;
        selected_status_upgrade_power = LoadMission.temporal_level_power_arma_cedida;
        selected_status_upgrade_stability = LoadMission.temporal_level_stability_arma_cedida;
        selected_status_upgrade_zoom = LoadMission.temporal_level_zoom_arma_cedida;
        selected_status_upgrade_capacity = LoadMission.temporal_level_capacity_arma_cedida;

        selected_actual_power = damageShoot[arma_seleccionada] + ((damageShoot_max[arma_seleccionada] - damageShoot[arma_seleccionada]) * selected_status_upgrade_power) / DeadHunter.num_max_status;
        selected_actual_zoom = zoom_min[arma_seleccionada] + ((zoom_max[arma_seleccionada] - zoom_min[arma_seleccionada]) / (DeadHunter.num_max_status) * selected_status_upgrade_zoom);
        selected_actual_stability = stability_amplitude[arma_seleccionada].x + ((stability_amplitude_max[arma_seleccionada].x - stability_amplitude[arma_seleccionada].x) * selected_status_upgrade_stability) / DeadHunter.num_max_status;
        selected_actual_capacity = bullets_max[arma_seleccionada] + ((bullets_max_max[arma_seleccionada] - bullets_max[arma_seleccionada]) * selected_status_upgrade_capacity) / DeadHunter.num_max_status;
        selected_actual_automatic = automatic[arma_seleccionada];

    }

    // esta modifica los valores actuales de power, zoom stability y recharge en base al status obtenido de las armas en la tienda, se pasa como parámetro el valor de las compras durante el juego... Si se ha comprado o no en el juego un upgrade es lo que hace la diferencia para aplicar o no estos valores
    public static void update_parameters_shop(Int32 idweapon)
    {
        shop_status_upgrade_power = SaveLoadData.loadInt("status_weapon_" + idweapon + "_power", 0);
        shop_status_upgrade_stability = SaveLoadData.loadInt("status_weapon_" + idweapon + "_stability", 0);
        shop_status_upgrade_zoom = SaveLoadData.loadInt("status_weapon_" + idweapon + "_zoom", 0);
        shop_status_upgrade_capacity = SaveLoadData.loadInt("status_weapon_" + idweapon + "_capacity", 0);

        shop_actual_power = damageShoot[idweapon] + ((damageShoot_max[idweapon] - damageShoot[idweapon]) * shop_status_upgrade_power) / DeadHunter.num_max_status;
        shop_actual_zoom = zoom_min[idweapon] + ((zoom_max[idweapon] - zoom_min[idweapon]) * shop_status_upgrade_zoom) / DeadHunter.num_max_status;
        shop_actual_stability = stability_amplitude[idweapon].x + ((stability_amplitude_max[idweapon].x - stability_amplitude[idweapon].x) * shop_status_upgrade_stability) / DeadHunter.num_max_status;
        shop_actual_capacity = bullets_max[idweapon] + ((bullets_max_max[idweapon] - bullets_max[idweapon]) * shop_status_upgrade_capacity) / DeadHunter.num_max_status;

    }

    /// <summary>
    /// Previews an offer in which all four stats sit at the same upgrade level, instead of the
    /// saved levels.
    /// </summary>
    public static void update_parameters_shop_for_offerts(Int32 idweapon, Int32 offer_upgrade)
    {

        shop_status_upgrade_power = offer_upgrade;
        shop_status_upgrade_stability = offer_upgrade;
        shop_status_upgrade_zoom = offer_upgrade;
        shop_status_upgrade_capacity = offer_upgrade;

        shop_actual_power = damageShoot[idweapon] + ((damageShoot_max[idweapon] - damageShoot[idweapon]) * offer_upgrade) / DeadHunter.num_max_status;
        shop_actual_zoom = zoom_min[idweapon] + ((zoom_max[idweapon] - zoom_min[idweapon]) * offer_upgrade) / DeadHunter.num_max_status;
        shop_actual_stability = stability_amplitude[idweapon].x + ((stability_amplitude_max[idweapon].x - stability_amplitude[idweapon].x) * offer_upgrade) / DeadHunter.num_max_status;
        shop_actual_capacity = bullets_max[idweapon] + ((bullets_max_max[idweapon] - bullets_max[idweapon]) * offer_upgrade) / DeadHunter.num_max_status;

    }

    /// <summary>
    /// Levels are tried from 5 down to 0 and every passing level overwrites retorno. The result is
    /// therefore the lowest level whose damage reaches the mission's recommendation. If no level
    /// passes, the result is 0. The secondary weapon's stats are used when it is the selected one.
    /// </summary>
    public static Int32 status_power_needed()
    {
        Int32 retorno = 0;
        Single al_disparar_primary;

        // vamos analizando desde el 5 hasta el 0, lo primero que se cumple es el nivel de seguridad que utilizamos, de manera que no malgasta energia leve ( o pasta )

        for (Int32 i = 5; i >= 0; i--)
        {
            al_disparar_primary = damageShoot[id_arma_primaria] + ((damageShoot_max[id_arma_primaria] - damageShoot[id_arma_primaria]) * i) / DeadHunter.num_max_status;
            if (id_arma_selected == id_arma_secundaria)
            {
                al_disparar_primary = damageShoot[id_arma_secundaria] + ((damageShoot_max[id_arma_secundaria] - damageShoot[id_arma_secundaria]) * i) /
                    DeadHunter.num_max_status;
            }
            if (al_disparar_primary >= LoadMission.mission_recomended_power)
            {
                retorno = i;
            }
        }
        return retorno;
    }


    /// <summary>
    /// Works the same way as status_power_needed, but with magazine capacity and
    /// mission_recomended_capacity.
    /// </summary>
    public static Int32 status_capacidad_needed()
    {
        Int32 retorno = 0;
        Single al_disparar_capacidad_primary;

        // vamos analizando desde el 5 hasta el 0, lo primero que se cumple es el nivel de seguridad que utilizamos, de manera que no malgasta energia leve ( o pasta )

        for (Int32 i = 5; i >= 0; i--)
        {
            al_disparar_capacidad_primary = bullets_max[id_arma_primaria] + ((bullets_max_max[id_arma_primaria] - bullets_max[id_arma_primaria]) * i) / DeadHunter.num_max_status;
            if (id_arma_selected == id_arma_secundaria)
            {
                al_disparar_capacidad_primary = bullets_max[id_arma_secundaria] + ((bullets_max_max[id_arma_secundaria] - bullets_max[id_arma_secundaria]) * i) / DeadHunter.num_max_status;

            }
            if (al_disparar_capacidad_primary >= LoadMission.mission_recomended_capacity)
            {
                retorno = i;
            }
        }
        return retorno;
    }


    public static Int32 status_zoom_needed()
    {
        Int32 retorno = 0;
        Single al_disparar_zoom_primary;

        // A smaller zoom value scores higher: the score is (zoom_max_value - zoom) * 0.5. For
        // example, with zoom_max_value 60 and a recommended zoom of 20, the target score is 20.
        Single al_disparar_zoom_recomendado = (DeadHunter.zoom_max_value - LoadMission.mission_recomended_zoom) * 0.5f;
        Single al_disparar_zoom_conseguido;

        for (Int32 i = 5; i >= 0; i--)
        {
            al_disparar_zoom_primary = zoom_min[id_arma_primaria] + ((zoom_max[id_arma_primaria] - zoom_min[id_arma_primaria]) * i) / DeadHunter.num_max_status;
            if (id_arma_selected == id_arma_secundaria)
            {
                al_disparar_zoom_primary = zoom_min[id_arma_secundaria] + ((zoom_max[id_arma_secundaria] - zoom_min[id_arma_secundaria]) * i) / DeadHunter.num_max_status;
            }
            al_disparar_zoom_conseguido = (DeadHunter.zoom_max_value - al_disparar_zoom_primary) * 0.5f;
            if (al_disparar_zoom_conseguido >= al_disparar_zoom_recomendado)
            {
                retorno = i;
            }
        }
        return retorno;
    }



    /// <summary>
    /// Stability scores as 100 - ceil(100 * amplitude / stability_max_value), so less sway gives a
    /// higher score. For example, amplitude 2 with a max of 10 scores 80. The result is the lowest
    /// level reaching the mission value, or 0 if none does.
    /// </summary>
    public static Int32 status_stability_needed()
    {

        Int32 retorno = 0;
        Single al_disparar_stability_primary;

        Single al_disparar_stability_conseguido;

        for (Int32 i = 5; i >= 0; i--)
        {
            al_disparar_stability_primary = stability_amplitude[id_arma_primaria].x + (((stability_amplitude_max[id_arma_primaria].x - stability_amplitude[id_arma_primaria].x) * i) / DeadHunter.num_max_status);
            if (id_arma_selected == id_arma_secundaria)
            {
                al_disparar_stability_primary = stability_amplitude[id_arma_secundaria].x + (((stability_amplitude_max[id_arma_secundaria].x - stability_amplitude[id_arma_secundaria].x) * i) / DeadHunter.num_max_status);
            }


            al_disparar_stability_conseguido = 100 - Mathf.CeilToInt(100 * (al_disparar_stability_primary / DeadHunter.stability_max_value));


            if (al_disparar_stability_conseguido >= LoadMission.mission_recomended_stability)
            {
                retorno = i;
            }
        }
        return retorno;
    }

    // *******************************************************************************
    public ZHunterWeapon BuildCurrentWeaponSelected()
    {
        return BuildWeaponData(id_arma_selected);
    }

    // Dado una funcion mínima de requerimientos, te resuelve el arma mínima necesaria que cubra esa cuota. Este método busca desde el primer arma hasta el último
    // Si se introduce un 0 en el parámetro, se ignorará dicho parámetro.
    public static Int32 idweapon_minimum_requeriments(Single req_power, Single req_stab, Single req_cap, Single req_zoom)
    {

        Int32 retorno = 0;
        Int32 counter_winners = 0;

        int type_weapon = is_primary[id_arma_selected]; //solo valdrá por PRIMARIAS O SECUNDARIAS, ya que INGAME casos como CHALECO, HOOK, y LASERRAZER no se pueden comprar INGAME

        for (Int32 i = 0; i < id_arma.Count; i++)
        {

            Single al_disparar_power;
            Single al_disparar_power_max;

            Single al_disparar_stability;

            Single al_disparar_stability_max;


            // id_arma[i] is used as a list index, so this assumes each weapon id equals its row
            // position.
            al_disparar_power = damageShoot[id_arma[i]];
            al_disparar_power_max = damageShoot[id_arma[i]] +
                ((damageShoot_max[id_arma[i]] - damageShoot[id_arma[i]]) * 4) / DeadHunter.num_max_status;



            if (is_primary[id_arma[i]] == type_weapon)
            {

                al_disparar_stability = stability_amplitude[id_arma[i]].x;
                al_disparar_stability_max = stability_amplitude[id_arma[i]].x +
                    ((stability_amplitude_max[id_arma[i]].x - stability_amplitude[id_arma[i]].x) * 4) / DeadHunter.num_max_status;


                al_disparar_stability_max = 100 - Mathf.CeilToInt(100 * (al_disparar_stability_max / DeadHunter.stability_max_value));
                al_disparar_stability = 100 - Mathf.CeilToInt(100 * (al_disparar_stability / DeadHunter.stability_max_value));

                Single al_disparar_capacidad;
                Single al_disparar_capacidad_max;

                Single al_disparar_zoom;
                Single al_disparar_zoom_max;
                Single al_disparar_zoom_limite;

                al_disparar_capacidad = bullets_max[id_arma[i]];
                al_disparar_capacidad_max = bullets_max[id_arma[i]] + ((bullets_max_max[id_arma[i]] - bullets_max[id_arma[i]]) * 4) / DeadHunter.num_max_status;

                al_disparar_zoom = zoom_min[id_arma[i]];


                // Zoom is turned into the same score used in status_zoom_needed, so it can be
                // compared with the requirement limit.
                al_disparar_zoom = (DeadHunter.zoom_max_value - al_disparar_zoom) * 0.5f;


                al_disparar_zoom_max = zoom_min[id_arma[i]] + ((zoom_max[id_arma[i]] - zoom_min[id_arma[i]]) * 4) / DeadHunter.num_max_status;

                al_disparar_zoom_max = (DeadHunter.zoom_max_value - al_disparar_zoom_max) * 0.5f;


                al_disparar_zoom_limite = (DeadHunter.zoom_max_value - req_zoom) * 0.5f;


                Int32 base_certificacion = 0;
                Int32 num_favorables = 0;

                if (req_power != 0)
                {
                    base_certificacion = base_certificacion + 1;

                    if ((al_disparar_power >= req_power) || (al_disparar_power_max >= req_power))
                    {
                        num_favorables = num_favorables + 1;
                    }
                }

                if (req_stab != 0)
                {
                    base_certificacion = base_certificacion + 1;

                    if ((al_disparar_stability >= req_stab) || (al_disparar_stability_max >= req_stab))
                    {
                        num_favorables = num_favorables + 1;
                    }
                }


                if (req_cap != 0)
                {
                    base_certificacion = base_certificacion + 1;

                    if ((al_disparar_capacidad >= req_cap) || (al_disparar_capacidad_max >= req_cap))
                    {
                        num_favorables = num_favorables + 1;
                    }
                }

                if (req_zoom != 0)
                {
                    base_certificacion = base_certificacion + 1;

                    if ((al_disparar_zoom >= al_disparar_zoom_limite) || (al_disparar_zoom_max >= al_disparar_zoom_limite))
                    {
                        num_favorables = num_favorables + 1;
                    }
                }

                if (num_favorables >= base_certificacion)
                {

                    Int32 index_current = orden_listado_arma[i];
                    Int32 index_winner = orden_listado_arma[id_arma.IndexOf(retorno)];

                    // counter_winners == 0 lets the first qualifying weapon win even if it has no
                    // lower order than the current value of retorno.
                    if ((index_current < index_winner) || (counter_winners == 0))
                    // esta condicion para que entre debe la arma primera elegible tener un INDICE en ORDEN de APARICION LISTADO INFERIOR
                    {

                        retorno = id_arma[i];
                    }

                    counter_winners = counter_winners + 1;
                }
            }
        }

        // esto lo estoy forzando para que no de timeout en ningún caso que no sabido gestionar, si el id es 18 se pone 7

        if (retorno == 18)
        { retorno = 7; }

        return retorno;
    }

    /// <summary>
    /// Bundle prefabs load under their plain name. Resources prefabs load from
    /// "Prefabs/&lt;name&gt;_game". With is_frombundle set, this needs the bundle to still be
    /// loaded.
    /// </summary>
    public static GameObject InstantiateWeapon(int id)
    {
        if (is_frombundle[id])
        {
            AssetBundle assets = AssetBundleLoaderManager.getAssetBundle(ServerWeaponsLoader.BUNDLE_NAME);
            return Instantiate(assets.Load(arma_prefab_name[id], typeof(GameObject))) as GameObject;
        }
        else
        {
            return Instantiate(Resources.Load("Prefabs/" + arma_prefab_name[id] + "_game")) as GameObject;
        }
    }

    /// <summary>
    /// Five slots, matching the 0..4 upgrade index used by the mejora_*_selected methods. The fifth
    /// slot is the "no further upgrade" entry.
    /// </summary>
    private static List<WeaponUpgrade> NewUpgradeList()
    {
        List<WeaponUpgrade> upgrades = new List<WeaponUpgrade>(5);
        for (int i = 0; i < 5; i++)
        {
            upgrades.Add(new WeaponUpgrade());
        }
        return upgrades;
    }


    /// <summary>
    /// All four stats share the same upgrade time and gold cost at each level. Only UpgradeValue
    /// differs per stat.
    /// </summary>
    public static ZHunterWeapon BuildWeaponData(int id)
    {
        ZHunterWeapon tempWeap = new ZHunterWeapon();

        tempWeap.ID = id;
        tempWeap.WeaponName = WeaponsManager.arma_name[id];
        tempWeap.PrefabName = WeaponsManager.arma_prefab_name[id];
        tempWeap.StabilityAmplitude = WeaponsManager.stability_amplitude[id];
        tempWeap.StabiltityAmplitudeMax = WeaponsManager.stability_amplitude_max[id];
        tempWeap.Pulse = WeaponsManager.pulso[id];

        tempWeap.ZoomMax = WeaponsManager.zoom_max[id];
        tempWeap.ZoomMin = WeaponsManager.zoom_min[id];

        tempWeap.CurrentMaxBullets = WeaponsManager.bullets_max[id];
        tempWeap.MaxBullets = WeaponsManager.bullets_max_max[id];

        tempWeap.FireRateTime = WeaponsManager.time_next_fire[id];
        tempWeap.ReloadTime = WeaponsManager.time_next_recarga[id];

        tempWeap.ShootForce = WeaponsManager.forceShoot[id];

        tempWeap.Damage = WeaponsManager.damageShoot[id];
        tempWeap.MaxDamage = WeaponsManager.damageShoot_max[id];

        tempWeap.InfraredTimeMin = WeaponsManager.time_infrared_min[id];
        tempWeap.InfraredTimeMax = WeaponsManager.time_infrared_max[id];

        tempWeap.HasPeepHole = (WeaponsManager.has_mirilla_zoom[id] == 1);

        tempWeap.ZoomText = WeaponsManager.zoom_text[id];

        List<WeaponUpgrade> PowerUpgradesTemp = NewUpgradeList();
        PowerUpgradesTemp[0].UpgradeValue = WeaponsManager.mejora_power_1[id];
        PowerUpgradesTemp[0].UpgradeTime = WeaponsManager.upgrade_times_1[id];
        PowerUpgradesTemp[0].UpgradeGold = WeaponsManager.upgrade_gold_1[id];

        PowerUpgradesTemp[1].UpgradeValue = WeaponsManager.mejora_power_2[id];
        PowerUpgradesTemp[1].UpgradeTime = WeaponsManager.upgrade_times_2[id];
        PowerUpgradesTemp[1].UpgradeGold = WeaponsManager.upgrade_gold_2[id];

        PowerUpgradesTemp[2].UpgradeValue = WeaponsManager.mejora_power_3[id];
        PowerUpgradesTemp[2].UpgradeTime = WeaponsManager.upgrade_times_3[id];
        PowerUpgradesTemp[2].UpgradeGold = WeaponsManager.upgrade_gold_3[id];

        PowerUpgradesTemp[3].UpgradeValue = WeaponsManager.mejora_power_4[id];
        PowerUpgradesTemp[3].UpgradeTime = WeaponsManager.upgrade_times_4[id];
        PowerUpgradesTemp[3].UpgradeGold = WeaponsManager.upgrade_gold_4[id];

        PowerUpgradesTemp[4].UpgradeValue = 0;
        PowerUpgradesTemp[4].UpgradeTime = 0;
        PowerUpgradesTemp[4].UpgradeGold = 0;

        tempWeap.PowerUpgrades = PowerUpgradesTemp;


        List<WeaponUpgrade> StabilityUpgradesList = NewUpgradeList();
        StabilityUpgradesList[0].UpgradeValue = WeaponsManager.mejora_stability_1[id];
        StabilityUpgradesList[0].UpgradeTime = WeaponsManager.upgrade_times_1[id];
        StabilityUpgradesList[0].UpgradeGold = WeaponsManager.upgrade_gold_1[id];

        StabilityUpgradesList[1].UpgradeValue = WeaponsManager.mejora_stability_2[id];
        StabilityUpgradesList[1].UpgradeTime = WeaponsManager.upgrade_times_2[id];
        StabilityUpgradesList[1].UpgradeGold = WeaponsManager.upgrade_gold_2[id];

        StabilityUpgradesList[2].UpgradeValue = WeaponsManager.mejora_stability_3[id];
        StabilityUpgradesList[2].UpgradeTime = WeaponsManager.upgrade_times_3[id];
        StabilityUpgradesList[2].UpgradeGold = WeaponsManager.upgrade_gold_3[id];

        StabilityUpgradesList[3].UpgradeValue = WeaponsManager.mejora_stability_4[id];
        StabilityUpgradesList[3].UpgradeTime = WeaponsManager.upgrade_times_4[id];
        StabilityUpgradesList[3].UpgradeGold = WeaponsManager.upgrade_gold_4[id];

        StabilityUpgradesList[4].UpgradeValue = 0;
        StabilityUpgradesList[4].UpgradeTime = 0;
        StabilityUpgradesList[4].UpgradeGold = 0;

        tempWeap.StabilityUpgrades = StabilityUpgradesList;

        List<WeaponUpgrade> ZoomUpgradesList = NewUpgradeList();
        ZoomUpgradesList[0].UpgradeValue = WeaponsManager.mejora_zoom_1[id];
        ZoomUpgradesList[0].UpgradeTime = WeaponsManager.upgrade_times_1[id];
        ZoomUpgradesList[0].UpgradeGold = WeaponsManager.upgrade_gold_1[id];

        ZoomUpgradesList[1].UpgradeValue = WeaponsManager.mejora_zoom_2[id];
        ZoomUpgradesList[1].UpgradeTime = WeaponsManager.upgrade_times_2[id];
        ZoomUpgradesList[1].UpgradeGold = WeaponsManager.upgrade_gold_2[id];

        ZoomUpgradesList[2].UpgradeValue = WeaponsManager.mejora_zoom_3[id];
        ZoomUpgradesList[2].UpgradeTime = WeaponsManager.upgrade_times_3[id];
        ZoomUpgradesList[2].UpgradeGold = WeaponsManager.upgrade_gold_3[id];

        ZoomUpgradesList[3].UpgradeValue = WeaponsManager.mejora_zoom_4[id];
        ZoomUpgradesList[3].UpgradeTime = WeaponsManager.upgrade_times_4[id];
        ZoomUpgradesList[3].UpgradeGold = WeaponsManager.upgrade_gold_4[id];

        ZoomUpgradesList[4].UpgradeValue = 0;
        ZoomUpgradesList[4].UpgradeTime = 0;
        ZoomUpgradesList[4].UpgradeGold = 0;

        tempWeap.ZoomUpgrades = ZoomUpgradesList;

        List<WeaponUpgrade> CapacityUpgradesList = NewUpgradeList();
        CapacityUpgradesList[0].UpgradeValue = WeaponsManager.mejora_capacity_1[id];
        CapacityUpgradesList[0].UpgradeTime = WeaponsManager.upgrade_times_1[id];
        CapacityUpgradesList[0].UpgradeGold = WeaponsManager.upgrade_gold_1[id];

        CapacityUpgradesList[1].UpgradeValue = WeaponsManager.mejora_capacity_2[id];
        CapacityUpgradesList[1].UpgradeTime = WeaponsManager.upgrade_times_2[id];
        CapacityUpgradesList[1].UpgradeGold = WeaponsManager.upgrade_gold_2[id];

        CapacityUpgradesList[2].UpgradeValue = WeaponsManager.mejora_capacity_3[id];
        CapacityUpgradesList[2].UpgradeTime = WeaponsManager.upgrade_times_3[id];
        CapacityUpgradesList[2].UpgradeGold = WeaponsManager.upgrade_gold_3[id];

        CapacityUpgradesList[3].UpgradeValue = WeaponsManager.mejora_capacity_4[id];
        CapacityUpgradesList[3].UpgradeTime = WeaponsManager.upgrade_times_4[id];
        CapacityUpgradesList[3].UpgradeGold = WeaponsManager.upgrade_gold_4[id];

        CapacityUpgradesList[4].UpgradeValue = 0;
        CapacityUpgradesList[4].UpgradeTime = 0;
        CapacityUpgradesList[4].UpgradeGold = 0;

        tempWeap.CapacityUpgrades = CapacityUpgradesList;


        tempWeap.Price = WeaponsManager.price[id];
        tempWeap.Description = WeaponsManager.weapon_description[id];

        tempWeap.MuzzleOffset = WeaponsManager.muzzle_offset[id];
        tempWeap.IsAutomatic = (WeaponsManager.automatic[id] == 1);
        tempWeap.ReloadType = WeaponsManager.tipo_recarga[id];
        tempWeap.Order = WeaponsManager.orden_listado_arma[id];
        tempWeap.MoneyOrGold = WeaponsManager.ismoneyorgold[id];
        tempWeap.Region = WeaponsManager.region_asociada[id];

        tempWeap.CriticalHitRate = WeaponsManager.criticalhit_rate[id];

        return tempWeap;
    }


    /// <summary>
    /// Only the upper bound is checked, so a negative id still returns true.
    /// </summary>
    public static bool IsWeaponAvailable(int id)
    {
        return id < WeaponsManager.id_arma.Count;
    }

    /// <summary>
    /// "0" means no region restriction. Otherwise only the first value before '-' counts. For
    /// example, "3-5" needs the saved flag region_unlocked_3 to be 1, while region 1 is always
    /// available.
    /// </summary>
    public static bool CheckRegionAvailability(int id)
    {
        string all_region_asociadas = WeaponsManager.region_asociada[id];
        string primera_region_asociada = "0";

        if (all_region_asociadas != "0")
        {
            string[] access_vector = all_region_asociadas.Split('-');
            primera_region_asociada = access_vector[0];
            if (primera_region_asociada != "1")
            {
                string region_unlocked_string = string.Format("region_unlocked_{0}", primera_region_asociada);
                bool status = (SaveLoadData.loadInt(region_unlocked_string, 0) == 1);
                return status;
            }
            else
            {
                return true;
            }
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// The value "0" is reported as region 1. Otherwise the first value before '-' is parsed, and a
    /// non-numeric entry throws.
    /// </summary>
    public static int GetWeaponRegion(int id)
    {
        string all_region_asociadas = WeaponsManager.region_asociada[id];


        if (all_region_asociadas != "0")
        {
            string[] access_vector = all_region_asociadas.Split('-');
            return int.Parse(access_vector[0]);
        }
        else
        {
            return 1;
        }
    }

}
