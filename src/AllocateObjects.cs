/*
 * Keeps a list of objects, each with a name at the same index, parented under this persistent
 * object so they outlive scene loads. After each scene load, every live registered object is
 * deactivated. Destroying this component destroys them all.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllocateObjects : MonoBehaviour 
{
	public List<string> allocate_weapons_name;
	public List<GameObject> allocate_weapons;
	public Transform myparent;

	// Use this for initialization
	void Start () 
	{
		myparent=transform;
		// Start replaces both lists, so objects added before Start are dropped from tracking.
		allocate_weapons=new List<GameObject>();
		allocate_weapons_name=new List<string>();
		DontDestroyOnLoad(this);
	}

	void OnLevelWasLoaded(int level)
	{
		foreach(GameObject e in allocate_weapons)
		{
			if(e!=null)
			{
				if(e.activeSelf){
					e.SetActive(false);
				}
			}	
		}
	}

	public void addobject(GameObject obj, string nombre)
	{
		allocate_weapons.Add(obj);
		allocate_weapons_name.Add(nombre);
		// Parenting under this object lets obj persist with it across scene loads.
		obj.transform.parent=myparent;
	}
	// Update is called once per frame
	void Update () 
	{
	
	}


	void OnDestroy()
	{
		foreach(GameObject e in allocate_weapons)
		{
			Destroy(e);
		}
	}
}
