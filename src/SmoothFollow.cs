using UnityEngine;
                    
public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float height;
    public float distance = 3.0f;

    public float heightDamping = 20.0f;
    public float rotationDamping = 8.0f;

    public bool lookAt = true;

    void LateUpdate()
    {
        // Early out if we don't have a target
        if (!target)
            return;

        // Calculate the current rotation angles
        float wantedRotationAngle = target.eulerAngles.y;
        // Only the yaw and the height are damped; the position on the x-z plane follows the target
        // directly.
        float wantedHeight = target.position.y + height;

        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation

        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;
        // Places the camera distance units behind the target along the damped yaw.
        transform.position -= currentRotation * Vector3.forward * distance;

        // Set the height of the camera
        Vector3 t = transform.position;
        t.y = currentHeight;
        transform.position = t;

        // Always look at the target
        if (lookAt)
            transform.LookAt(target.position);
    }


}
