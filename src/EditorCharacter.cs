/*
 * Marks a zombie or human in the mission editor by its uniqueID and shows its localized label. On
 * start it looks for a ModeEditorLocal and falls back to ModeEditor only when none is found.
 * Select and delete pass the ID to whichever editor was found, preferring the local one.
 */
using UnityEngine;

public class EditorCharacter : MonoBehaviour 
{
	public ModeEditor modeeditor;
	public ModeEditorLocal modeeditorlocal;
	public int uniqueID;
	public int idfromlist;
	public bool iszombie;
	public tk2dTextMesh texto;

	void Start()
	{
		modeeditorlocal = GameObject.FindObjectOfType<ModeEditorLocal>();
		if(!modeeditorlocal)
		{
			modeeditor = GameObject.FindObjectOfType<ModeEditor>();
		}
	}

	public void update_text()
	{
		if(iszombie)
		{
			// For example, uniqueID 3 looks up the key ZOMBIE_3.
			texto.text = LoadLanguage.gettext("ZOMBIE_" + uniqueID);
		}
		else
		{
			texto.text = LoadLanguage.gettext("HUMAN_" + uniqueID);
		}
		texto.Commit();
	}

	void Update()
	{

	}
	void select()
	{
		if(modeeditorlocal)
		{
			modeeditorlocal.select_character(uniqueID , iszombie);
		}
		else if(modeeditor)
		{
			modeeditor.select_character(uniqueID , iszombie);
		}
	}

	void delete()
	{
		if(modeeditorlocal)
		{
			modeeditorlocal.delete_character(uniqueID);
		}
		else if(modeeditor)
		{
			modeeditor.delete_character(uniqueID);
		}
	}
}
