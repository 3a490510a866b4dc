/*
 * Turns this object to face the cam transform's position every frame, after the regular updates.
 */
using UnityEngine;

public class LookAt : MonoBehaviour
{
    public Transform cam;

    private Transform tr;
	void Start () {
        tr = transform;
    }

    void LateUpdate() {
        if( cam ) {
            tr.LookAt( cam.transform.position ); 
        } 
    }
}
