/*
 * Keeps a person's detection trigger on positionref and resolves contacts with other detection
 * triggers and with dogs. A human hit by a living non-human is attacked once and, in game status
 * 2, the attacker's name is recorded. A non-human touching a living human starts its attack. A
 * non-human touching a dog triggers both dog actions. Nothing happens in local level editor mode.
 */
using UnityEngine;

public class triggerdetectperson : MonoBehaviour
{
    public PersonControl2 personcontrol;

    /// <summary>
    /// Set on the first hit a human takes and never cleared here, so that person is attacked at
    /// most once per component lifetime.
    /// </summary>
    private bool humanonlyoneatacado;
    public Transform positionref;
    private Transform tr;

    // Use this for initialization
    private void Start()
    {
        tr = transform;
    }

	void Update () {
		if(positionref){
			tr.position = positionref.position;
		}
	}

    private void OnTriggerEnter(Collider other)
    {
        if (DeadHunter.MODE_LEVEL_LOCAL_EDITOR)
        {
            return;
        }

        triggerdetectperson halo = other.GetComponent<triggerdetectperson>();



        if (halo)
        {
            PersonControl2 pc = halo.personcontrol;

            // Two humans ignore each other.
            if (personcontrol.ishuman && pc.ishuman)
            {
                return;
            }

            if (personcontrol.ishuman && !humanonlyoneatacado && !personcontrol.isdead && !pc.isdead)
            {
                humanonlyoneatacado = true;

                personcontrol.atacado(other.transform.position);

                if (DeadHunter.status_game == 2)//si es mision tipo 2 ,regsitro el zombie que me pasado una hostia
                {
                    Debug.Log("zombie que ataca:" + pc.name);
                    DeadHunter.ultimo_zombie = pc.name;
                }
            }
            else if (pc.ishuman && !personcontrol.isdead && !pc.isdead)//si es humano automaticamente le deja tocado sin la opcion de curarse
            {
                personcontrol.action_attack();
            }
            return;
        }

        // Dogs react only to non-human owners; humans touching a dog do nothing.
        dogControl dc = other.GetComponent<dogControl>();
        if (dc)
        {
            if (!personcontrol.ishuman)
            {
                personcontrol.action_dog_on();
                dc.activatedog();

            }
        }
    }
}
