using UnityEngine;

/// <summary>
/// Short-lived trail that flies forward and turns itself off after half a second.
/// </summary>
public class bulletTrailMove : MonoBehaviour
{

    float speed = 700f;

    // Use this for initialization
    void Start()
    {
        Invoke("hide", 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        // Moves 7 units per frame, so the distance depends on the frame rate, not on time.
        transform.position += transform.forward * 0.01f * speed;
    }

    void hide()
    {
        gameObject.SetActive(false);
        enabled = false;
    }

}
