// Stand-in for the Ultimate Joystick plug-in: a plain stand-in; no touches arrive, so the stick stays where the
// Player last held it (Hold "x y", each from -1 to 1; "0 0" lets it go back to the centre).
using System;
using System.Globalization;
using UnityEngine;

public class UltimateJoystick : MonoBehaviour
{
	public Vector2 JoystickPosition { get; private set; }

	public void Hold(string xy)
	{
		var v = xy.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
		JoystickPosition = new Vector2(Mathf.Clamp(float.Parse(v[0], CultureInfo.InvariantCulture), -1f, 1f), Mathf.Clamp(float.Parse(v[1], CultureInfo.InvariantCulture), -1f, 1f));
	}
}
