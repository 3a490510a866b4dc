using UnityEngine;

/// <summary>
/// Touch handler kept by the play-as-zombie round; the joystick does the steering.
/// </summary>
public class FingerManager : MonoBehaviour {
}
