/*
 * Removes this component from its GameObject as soon as it wakes.
 */
using UnityEngine;

public class DebugShootController : MonoBehaviour 
{
	void Awake()
	{
		Destroy(this);
	}
}
