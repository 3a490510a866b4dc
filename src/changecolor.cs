/*
 * In Awake, paints every vertex of each listed mesh with mycolor, or of every child mesh when the
 * list is empty. Reading MeshFilter.mesh gives each filter its own mesh instance, so shared meshes
 * are not changed.
 */
using UnityEngine;

public class changecolor : MonoBehaviour {

	public MeshFilter[] allmesh;
	public Color32 mycolor;
	public bool dochangecolor = true;
	// Use this for initialization
	void Awake () {
	if (!dochangecolor) {
			return;
		}

		if (allmesh.Length == 0)
			allmesh = GetComponentsInChildren<MeshFilter>();
		
		for (int i = 0; i < allmesh.Length; i++)
		{
			Mesh mesh = allmesh[i].mesh;
	
			Vector3[] vertices = mesh.vertices;
			
			Color[] colors = new Color[vertices.Length];
			for (int x = 0; x < vertices.Length; x++)
				colors[x] = mycolor;
			
			mesh.colors = colors;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
