/*
 * Spins the avatar model with inertia. Each impulse adds to the current angular speed, clamped to
 * ±MAX_ANGULAR_VELOCITY degrees per second, and restarts a coroutine that slows the spin to zero.
 */
using UnityEngine;
using System.Collections;

public class MainMenuAvatar : MonoBehaviour
{
    public float MAX_ANGULAR_VELOCITY = 40.0f;
    public float ANGULAR_DRAG = 10.0f;

    private float currentAngular = 0.0f;
    public GameObject Model;
    public Animator Anim;

    void Start()
    {
    }

    public void AddAngularImpulse(float impulse)
    {
        currentAngular = Mathf.Clamp(currentAngular + impulse, -MAX_ANGULAR_VELOCITY, MAX_ANGULAR_VELOCITY);

        StopAllCoroutines();
        StartCoroutine(rotateAvatar(currentAngular, ANGULAR_DRAG));
    }

    public void ClearVelocity()
    {
        StopAllCoroutines();
        
        currentAngular = 0.0f;
    }

    private IEnumerator rotateAvatar(float angular, float drag)
    {
        // The spin lasts |angular/drag| seconds, with the speed falling linearly: 40 with drag 10
        // runs for 4 s and is at 20 after 2 s.
        float time = Mathf.Abs(angular / drag);
        float lerp = time;
        currentAngular = angular;
        
        while (lerp > 0.0f)
        {
            Model.transform.Rotate(0.0f, currentAngular * Time.deltaTime, 0.0f);
            lerp -= Time.deltaTime;
            currentAngular = Mathf.Lerp(angular, 0.0f, 1.0f - Mathf.Clamp01(lerp / time));
            yield return 0;
        }
        
        currentAngular = 0.0f;
    }
}
