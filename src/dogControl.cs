/*
 * Moves a dog toward a target transform, passing first through a queue of intermediate waypoints.
 * Its height is kept at a ground level found by a downward raycast every 1.5 seconds. Update only
 * runs while isActive is set and a target exists, and speed eases toward targetspeed at 0.5 units
 * per second. activatedog plays the bite, and after DeadHunter.action_dog_time deactivatedog
 * disables the collider, clears the waypoints and hides the object three seconds later.
 * freeze_animation and unfreeze_animation pause and resume movement, saving the target speed
 * between them.
 */
using UnityEngine;
using System.Collections.Generic;

public class dogControl : MonoBehaviour {
    Transform tr;
    public SphereCollider dogcollider;
    public Animation doganimation;
    public bool isActive;
	public bool irse = false;
    public Transform initialpos;
    public Transform targetOfthePerson;
    /// <summary>
    /// Target speed saved by freeze_animation and restored by unfreeze_animation.
    /// </summary>
    float old_anim_speed;

    /// <summary>
    /// Visited front to back. Each one is dropped once the dog is within about 0.7 units of it
    /// (squared distance under 0.5).
    /// </summary>
    public List<Transform> waypoints_intermedios;
    float actualspeed = 3;
    float targetspeed = 3;
    float sqrDistmax = 10;
    /// <summary>
    /// Ground height from the last raycast hit. Every movement target is placed at this height.
    /// </summary>
    float posY;
    public LayerMask onlyRaycast;
    public Transform dog_raycast;
	
	// Use this for initialization
	void Start () {
        tr = transform;
        doganimation.Play("run");
        // The repeating probe starts after one second, so it is also called once now to set posY
        // before the first move.
        InvokeRepeating("rayYaxis", 1f, 1.5f);
        rayYaxis();
        
	}
	
	// Update is called once per frame
	void Update () {
        if(!isActive)
        {
            return;
        }


        if(targetOfthePerson==null)
        {
            targetspeed = 0;

            return;
        }
        // Going from 3 to 0 at 0.5 per second takes 6 seconds to stop.
        actualspeed = Mathf.MoveTowards(actualspeed, targetspeed, 0.5f * Time.deltaTime);


        Vector3 target = new Vector3(targetOfthePerson.position.x, tr.position.y, targetOfthePerson.position.z);
        if (waypoints_intermedios.Count > 0)
        {
            Vector3 dir1 = waypoints_intermedios[0].position - tr.position;
            float sqrDist1 = dir1.sqrMagnitude;
            sqrDistmax = sqrDist1;
            if (sqrDist1 < 0.5f)
            {
                waypoints_intermedios.RemoveAt(0);

                
            }
        }
        else
        {
            Vector3 dir = (targetOfthePerson.position - tr.position);
            float sqrDist = dir.sqrMagnitude;
            sqrDistmax = sqrDist;

            // The final target counts as reached within about 0.45 units (squared 0.2). Clearing
            // targetOfthePerson stops movement from the next frame.
            if (sqrDist < 0.2f)
            {
                targetOfthePerson = null;
                targetspeed = 0;
            }  
        }

        // Checked again because the waypoint above may have just been removed, so in the same
        // frame the dog heads for the next one or for the person.
        if (waypoints_intermedios.Count > 0)
        {
            target = new Vector3(waypoints_intermedios[0].position.x, tr.position.y, waypoints_intermedios[0].position.z);
        }

        target = new Vector3(target.x, posY, target.z);


        tr.position = Vector3.MoveTowards(tr.position, target, Time.deltaTime * actualspeed * 1f);
        // When more than 0.05 off posY, the dog also eases vertically toward the target height.
        if (Mathf.Abs(tr.position.y - posY)>0.05f)
        {
            tr.position = Vector3.Lerp(tr.position, new Vector3(tr.position.x, target.y, tr.position.z), Time.deltaTime * 1f);
        }

        Vector3 dest = target - tr.position;
        Quaternion desit_rot = Quaternion.LookRotation(dest);

        // The factor is actualspeed times 0.5 and is not scaled by time. At speed 3 it is 1.5,
        // which Lerp clamps to 1, so the dog turns fully to its heading at once.
        tr.rotation = Quaternion.Lerp(tr.rotation, desit_rot, actualspeed * 0.5f);
    }
    public void freeze_animation()
    {
        if(doganimation)
        {
            old_anim_speed = targetspeed;
            actualspeed = 0;
            doganimation.Stop();
            isActive = false;
        }

    }
    public void unfreeze_animation()
    {
        if (doganimation)
        {
            targetspeed = old_anim_speed;
             actualspeed = old_anim_speed;
            isActive = true;
            doganimation.Play();
        }
    }

    public void update_speed(bool activate)
    {
        if(activate)
        {
            doganimation.Play();

        }else
        {
            doganimation.Stop();
        }


    }

    void rayYaxis()
    {
        Ray ray = new Ray(dog_raycast.position+Vector3.up, -Vector3.up);
        RaycastHit hit = new RaycastHit();

        if(Physics.Raycast(ray, out hit, 100f, onlyRaycast))
        {
            Debug.DrawLine(ray.origin, hit.point, Color.red);
            // Hits less than 0.15 below the probe origin are ignored and leave posY unchanged.
            if(hit.distance>0.15f)
            {
                posY = hit.point.y;
            }
        }
    }

    /// <summary>
    /// Stops movement at once and schedules deactivatedog after DeadHunter.action_dog_time seconds.
    /// </summary>
    public void activatedog()
    {
        doganimation.Play("bite");
        Invoke("deactivatedog", DeadHunter.action_dog_time);
        targetspeed = 0;
        actualspeed = 0;
    }
    void deactivatedog()
    {
        dogcollider.enabled = false;
        irse = true;
        waypoints_intermedios.Clear();
        isActive = false;
        doganimation.Play("idle");
        // The idle clip plays a single time during the three seconds before the dog is hidden.
        doganimation.animation.GetClip("idle").wrapMode = WrapMode.Once;
        Invoke("delete_dog2", 3f);
        targetspeed = 0;
        actualspeed = 0;
    }

    /// <summary>
    /// Stops the dog and hides it after three seconds, without the bite or the collider change.
    /// </summary>
    void delete_dog()
    {
        isActive =false;
        targetspeed = 0;
        actualspeed = 0;

        Invoke("delete_dog2", 3f);

    }
	void delete_dog2()
	{
		// Checks that the object still exists when the delayed call fires.
		if(gameObject)
		{
			gameObject.SetActive(false);
		}
	}


}
