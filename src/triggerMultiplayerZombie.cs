/*
 * Keeps this trigger on positionref every frame. When it touches a person's detection trigger, the
 * zombie bites and the person is attacked, provided the person is a living human and this zombie
 * is alive. It does nothing in local level editor mode.
 */
using UnityEngine;

public class triggerMultiplayerZombie : MonoBehaviour
{
    public ZombieMultiplayerControl personcontrol;

    private bool humanonlyoneatacado;

    public Transform positionref;
    private Transform tr;

    public LayerMask ReboteLayer;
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
        if (DeadHunter.MODE_LEVEL_LOCAL_EDITOR){
            return;
        }
        triggerdetectperson halo = other.GetComponent<triggerdetectperson>();

      

        if (halo)
        {
            PersonControl2 pc = halo.personcontrol;
      

            if (pc.ishuman && !personcontrol.isDead && !pc.isdead)
            {
				
                personcontrol.muerde();
                // Vector3.zero is passed as the attack position, unlike the detection trigger,
                // which passes the other collider's position.
                pc.atacado(Vector3.zero);
            }
         }
    }
}
