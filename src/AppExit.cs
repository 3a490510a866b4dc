using System.Collections.Generic;
using UnityEngine;

// The one object kept across the scenes (AppExitCreator makes it once); it holds the lines of the friends who sent dogs.
public class AppExit : MonoBehaviour
{
	public List<string> namesfromdogs = new List<string>();

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
