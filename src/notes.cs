using UnityEngine;

// The notes popup (prefab Prefabs/notes): the text of note DeadHunter.show_note_unlocked (or of the
// last won note) from Resources/notes/note<N>_<language>.
public class notes : MonoBehaviour {
	public tk2dTextMesh title_text;
	public tk2dTextMesh note_text;

	void Start () {
		DeadHunter.is_ui_window_opened = true;
		int id = DeadHunter.show_note_unlocked;
		for(int i=16;i>0 && id==0;i--){
			if(SaveLoadData.loadInt("note_"+i+"_win",0) == 1) id = i;
		}
		title_text.text = LoadLanguage.gettext("NOTE") + " " + id;
		title_text.Commit();
		TextAsset texto = Resources.Load("notes/note"+id+"_"+LoadLanguage.language, typeof(TextAsset)) as TextAsset;
		if(!texto) texto = Resources.Load("notes/note"+id+"_en", typeof(TextAsset)) as TextAsset;
		note_text.text = texto ? texto.text : string.Empty;
		note_text.Commit();
	}

	void close () {
		DeadHunter.show_note_unlocked = 0;
		DeadHunter.is_ui_window_opened = false;
		Destroy(gameObject);
	}
}
