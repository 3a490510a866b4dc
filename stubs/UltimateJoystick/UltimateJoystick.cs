// Stand-in for the Ultimate Joystick plug-in: a plain stand-in; no touches arrive, so the stick stays centred.
using UnityEngine;

public class UltimateJoystick : MonoBehaviour
{
	public Vector2 JoystickPosition => Vector2.zero;
}
