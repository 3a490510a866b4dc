/*
 * A missile blast whose sphere trigger widens on a timer until it reaches a radius set by the
 * selected weapon's capacity, knocking back bodies on layer 13 as they enter. Start scales the
 * particle systems and schedules grow. grow enlarges the collider and, at the limit, stops itself,
 * tallies the result and disables the collider. OnTriggerEnter's counts of zombies killed and
 * humans hit become either a loss or kill statistics and a possible mission win, through
 * AutoFireCS and static game state.
 */
using UnityEngine;
using System.Collections.Generic;
public class MisilTrigger : MonoBehaviour
{

    public SphereCollider col;
    public AutoFireCS myautofire;
    Transform mytr;
    /// <summary>
    /// Makes check_resultado apply its outcome at most once.
    /// </summary>
    bool unavez = false;
    int humanos_alcanzados = 0;
    int zombies_alcanzados = 0;
    float radio_onda = 5;
    float ratio_crecimiento = 0.5f;
    List<PersonControl2> zombies_control;
    public ParticleSystem[] ondasystem;
    void Start()
    {
        mytr = transform;
        zombies_control = new List<PersonControl2>();
        myautofire = FindObjectOfType<AutoFireCS>();
        // Clamped to at least 1, so a zero upgrade level never shrinks the particles to nothing.
        int mult = Mathf.Max(1, WeaponsManager.selected_status_upgrade_capacity);
        Debug.Log("muliplier_bomba:" + WeaponsManager.selected_actual_capacity);
        // Overwrites the default of 5; for example, a capacity of 8 gives a final radius of 6.
        radio_onda = WeaponsManager.selected_actual_capacity * 0.75f;
        for (int i = 0; i < ondasystem.Length; i++)
        {
            var _sys = ondasystem[i];
            _sys.startSize = _sys.startSize * mult;
        }
        // Adds 0.5 to the radius every 0.025 s, about 20 units per second.
        InvokeRepeating("grow", 0.01f, 0.025f);
    }

    void grow()
    {
        col.radius += ratio_crecimiento;

        if (col.radius >= radio_onda)
        {
            this.CancelInvoke("grow");
            check_resultado();
            col.enabled = false;
        }
    }

    void check_resultado()
    {
        Debug.Log("check_resultaod" + zombies_alcanzados);
        if (unavez) return;
        unavez = true;
        // A human hit takes priority, so zombie kills from the same blast are then not recorded.
        if (humanos_alcanzados > 0)
        {
            DeadHunter.has_disparado_humano = true;
            Debug.Log("HAS ALCANZADO  A UN HUMANO CON EL MISIL!!");
            myautofire.final(false);
            myautofire.endgame = true;
        }
        else if (zombies_alcanzados > 0)
        {
            DeadHunter.zombies_objetivo += zombies_alcanzados;
            DeadHunter.zombies_died += zombies_alcanzados;
            // Kept no higher than the mission objective.
            DeadHunter.zombies_objetivo = Mathf.Min(DeadHunter.zombies_objetivo, LoadMission.mission_zombies_objetive);
            Metricas.estadisticas_saveIntIncremental("zombies_killed_bymissiles", zombies_alcanzados);
            Metricas.estadisticas_saveIntIncremental("zombies_killed", zombies_alcanzados);
            SaveLoadData.saveIntIncremental("zombies_killed", zombies_alcanzados);
            DailyAchievementsManager.AddProgress(DailyAchievementType.KILL_ZOMBIES, zombies_alcanzados, null);
            myautofire.alerta_panel_zombies();
            // The endgame check stops final from running if the game has already ended.
            if (DeadHunter.zombies_objetivo >= LoadMission.mission_zombies_objetive && !myautofire.endgame)
            {
                myautofire.endgame = true;
                myautofire.CancelInvoke("disparar");
                Debug.Log("OBJETIVO ALCANZADO CON MISILES");
                myautofire.final(true);
            }

        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == 13)
        {
            PersonControl2 pc = other.transform.root.GetComponent<PersonControl2>();

            if (pc)
            {
                // The offset is raised 5 units before normalizing, so bodies are thrown upward as
                // well as outward.
                Vector3 dir = other.transform.position - mytr.position + new Vector3(0, 5, 0);
                float d = dir.magnitude;
                Vector3 direccion = dir / d;
                // Read before activaBody applies the hit, so only zombies killed by this blast are
                // counted.
                bool vivo = !pc.isdead;
                pc.activaBody(WeaponsManager.selected_actual_power, 2, 1.5f * WeaponsManager.forceShoot[WeaponsManager.id_arma_selected] * direccion, pc.pecho, mytr.position, 3);
                if (vivo)
                {
                    // A zombie whose body parts enter separately is counted once, tracked by its
                    // root PersonControl2, and only when the blast has killed it.
                    if (!pc.ishuman && pc.isdead && !zombies_control.Contains(pc))
                    {
                        zombies_control.Add(pc);
                        zombies_alcanzados++;
                    }
                    else if (pc.ishuman && !myautofire.endgame)
                    {
                        humanos_alcanzados++;
                    }
                }
            }

        }

    }

    void Update()
    {

    }


}
