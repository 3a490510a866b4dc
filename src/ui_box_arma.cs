/*
 * Displays a weapon lent for the mission. Start reads its id from
 * LoadMission.temporal_arma_cedida_id and spawns that weapon's "_menu" prefab under arma_ref_pos.
 * It then puts the prefab and all its children on layer 10, spins it and shows its name. The
 * buttons either open the shop on that weapon or hide the box.
 */
using UnityEngine;

public class ui_box_arma : MonoBehaviour
{
    public tk2dTextMesh arma_name;
    private int id_arma_cedida;
    public Transform arma_ref_pos;
    // Use this for initialization
    private void Start()
    {
        DeadHunter.is_ui_window_opened = true;

        id_arma_cedida = LoadMission.temporal_arma_cedida_id;

        string prefabname = "Prefabs/" + WeaponsManager.arma_prefab_name[id_arma_cedida] + "_menu";
        GameObject arma = (GameObject)Instantiate(Resources.Load(prefabname), arma_ref_pos.transform.position, Quaternion.Euler(new Vector3(9f, 223f, 16f)));
        arma.transform.parent = arma_ref_pos;

        // GetComponentsInChildren includes the root transform, so every object in the weapon gets
        // the layer.
        Transform[] childs = arma.GetComponentsInChildren<Transform>();
        foreach (Transform t in childs)
        {
            t.gameObject.layer = 10;//pinto todos los niños como si fueran parte del hud
        }
        arma.layer = 10; //camara de arma

        // The weapon turns once every 15 s, looping forever at constant speed.
        iTween.RotateAdd(arma, iTween.Hash("y", 360, "time", 15, "easetype", "linear",
        "looptype", iTween.LoopType.loop));

        arma_name.text = WeaponsManager.arma_name[id_arma_cedida];
        arma_name.Commit();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    private void go_to_weapon_shop()
    {
        // The id reaches the shop through DeadHunter, and the shop scene is loaded 0.3 s later.
        DeadHunter.shop_show_id_weapon = id_arma_cedida;

        Invoke("go_to_weapon_shop2", 0.3f);
    }

    private void go_to_weapon_shop2()
    {
        Application.LoadLevel("tienda");
    }

    private void go_to_main_menu()
    {
        DeadHunter.is_ui_window_opened = false;
        gameObject.SetActive(false);
    }

    private void go_to_main_menu2()
    {
    }
}
