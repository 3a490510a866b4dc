/*
 * Component with an empty Awake; attaching it has no effect.
 */
using UnityEngine;
public class DebugOffersParams : MonoBehaviour 
{
	void Awake()
	{
	}
}
