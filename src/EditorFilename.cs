/*
 * Shows a mission filename and, in OpenFile, passes it along with its own GameObject to the
 * ModeEditor.
 */
using UnityEngine;

public class EditorFilename : MonoBehaviour 
{
	public ModeEditor modeeditor;
	public string filename;
	public tk2dTextMesh texto;

	void Start()
	{

	}

	void Update()
	{

	}

	public void updatetext()
	{
		texto.text = filename;
		texto.Commit();
	}

	void OpenFile()
	{
		modeeditor.select_mission_file(filename,this.gameObject);
	}
}
