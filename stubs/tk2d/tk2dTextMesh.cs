// Stand-in for 2D Toolkit's tk2dTextMesh: a plain stand-in, nothing is drawn.
// It keeps text, colour, scale, gradient and sorting order; Commit() prints "[text] <object path>: <text>",
// so the console shows what the screen would.
using System;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public int textureGradient;
	public int SortingOrder;

	// Estimated size: half a unit a character across, one unit a line down, times the scale; anchored upper left.
	public Bounds GetEstimatedMeshBoundsForString(string str)
	{
		string[] lines = (str ?? "").Split('\n');
		int longest = 0;
		foreach (string l in lines) longest = Math.Max(longest, l.Length);
		Vector3 size = new Vector3(longest * 0.5f * scale.x, lines.Length * scale.y, 0);
		return new Bounds(new Vector3(size.x / 2, -size.y / 2, 0), size);
	}

	public void Commit()
	{
		string path = name;
		for (Transform t = transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		Console.WriteLine("[text] " + path + ": " + text);
	}
}
