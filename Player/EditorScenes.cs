// What the scene files of main, ServerMaps and the editors hold beyond their root components (the Player's part, as
// Scenes.Roots): the templates that the game clones, with their scripts and their links to the scene's
// controller, and the tap targets the editors need. A root of the scene, built after the controller.
using UnityEngine;

// The main menu's options panel is the scene's options panel.
public class MainScene : MonoBehaviour
{
	void Awake()
	{
		MenuControl menu = FindObjectOfType<MenuControl>();
		Destroy(menu.ui_options);
		menu.ui_options = GameObject.Find("ui_options");
	}
}

public class ServerMapsScene : MonoBehaviour
{
	void Awake()
	{
		ServerMapsRequest req = FindObjectOfType<ServerMapsRequest>();
		localmission_info card = SceneParts.Part<localmission_info>(req.transform, "mission_template");
		SceneParts.Link(card, "myserverrequest", req);
		req.mission_template = card.gameObject;
		req.tagsbase = new tk2dBaseSprite[4];
		for (int i = 0; i < 4; i++)
			req.tagsbase[i] = SceneParts.Part<tk2dSprite>(req.transform, "tag" + i);
	}
}

public class EditorLocalScene : MonoBehaviour
{
	void Awake()
	{
		ModeEditorLocal me = FindObjectOfType<ModeEditorLocal>();
		SceneParts.Lists(me);
		me.gameObject.AddComponent<FingerEventDetector>();
		SceneParts.Limits();
		boxeditorcollider zoom = SceneParts.Box(me.boxspawn, 16).AddComponent<boxeditorcollider>();
		zoom.mycollider = me.boxspawn.GetComponent<BoxCollider>();
		zoom.myaction = FindObjectOfType<CameraTouchActions>();
		SceneParts.Label(SceneParts.Box(me.boxspawn_character, 17));
		me.ui_character_created_template.AddComponent<EditorCharacter>().texto = SceneParts.Label(me.ui_character_created_template);
		me.ui_puntosintermedio_template.AddComponent<puntointermedio>().mytext = SceneParts.Label(me.ui_puntosintermedio_template);
		me.ui_character_parameters.transform.parent = new GameObject("ui_downright").transform;
		me.ui_character_parameters.transform.parent.parent = me.transform;
		me.btn_savezombie.gameObject.AddComponent<BoxCollider>();
		me.btn_cancelsavecharacter.AddComponent<BoxCollider>();
		SceneParts.Button(me.btn_addzombie, me.gameObject, "new_zombie_line");
		SceneParts.Button(me.btn_addhuman, me.gameObject, "new_human_line");
		SceneParts.Button(me.btn_savecharacter, me.gameObject, "save_character_line");
		SceneParts.Button(me.btn_cancelsavecharacter, me.gameObject, "cancelar_change_character_line");
		SceneParts.Button(me.btn_savemission, me.gameObject, "create_mission_file");
		me.mypanelinfo.btn_addzombie = me.btn_addzombie;
		me.mypanelinfo.btn_addhuman = me.btn_addhuman;
		me.mypanelinfo.btn_savecharacter = me.btn_savecharacter;
		me.mypanelinfo.btn_deletecharacter = me.btn_cancelsavecharacter;
		me.myhelicoptero.helicopter_path = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject route = new GameObject("helicopter_path" + i);
			route.transform.parent = me.myhelicoptero.transform;
			route.AddComponent<CameraPathBezier>();
			route.AddComponent<CameraPathBezierAnimator>().pathTime = 30 + 10 * i;
			for (int p = 0; p < 3; p++)
			{
				Transform point = new GameObject("p" + p).transform;
				point.parent = route.transform;
				point.position = new Vector3(-20 + 20 * p, 15, 10 * i);
			}
			me.myhelicoptero.helicopter_path[i] = route;
		}
		// The editor's tutorial: its ten steps, children of its prefab.
		TutorialEditor tut = ((GameObject)Resources.Load("Prefabs/TUTORIAL_EDITOR")).GetComponent<TutorialEditor>();
		tut.steps_tutorial = new GameObject[10];
		for (int i = 0; i < 10; i++)
			tut.steps_tutorial[i] = tut.transform.Find("step" + (i + 1)).gameObject;
	}
}

public class EditorScene : MonoBehaviour
{
	void Awake()
	{
		ModeEditor me = FindObjectOfType<ModeEditor>();
		SceneParts.Lists(me);
		me.gameObject.AddComponent<FingerEventDetector>();
		me.boxspawn.layer = 16;
		foreach (Transform box in me.spawn_container)
			box.gameObject.layer = 16;
		SceneParts.Label(SceneParts.Box(me.boxspawn_character, 17));
		EditorFilename file = me.btn_filename_template.AddComponent<EditorFilename>();
		file.modeeditor = me;
		file.texto = SceneParts.Label(me.btn_filename_template);
		me.btn_filename_template.AddComponent<tk2dSlicedSprite>();
		me.ui_character_created_template.AddComponent<EditorCharacter>().texto = SceneParts.Label(me.ui_character_created_template);
	}
}

public static class SceneParts
{
	// An object of the scene carrying T (its unset fields filled with blank parts), under parent.
	public static T Part<T>(Transform parent, string name) where T : Component
	{
		GameObject g = Engine.CreateSceneObject(typeof(T).Name);
		g.name = name;
		g.transform.parent = parent;
		return g.GetComponent<T>();
	}

	// Points the field at the scene's object in place of the blank part made for it.
	public static void Link(Component c, string field, Component target)
	{
		var f = c.GetType().GetField(field);
		Component blank = f.GetValue(c) as Component;
		if (blank) Object.DestroyImmediate(blank.gameObject);
		f.SetValue(c, target);
	}

	// Unity gives a scene's serialized lists and arrays empty, never null.
	public static void Lists(Component c)
	{
		foreach (var f in c.GetType().GetFields())
		{
			System.Type t = f.FieldType;
			if (f.GetValue(c) == null && (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)))
				f.SetValue(c, t.IsArray ? System.Array.CreateInstance(t.GetElementType(), 0) : System.Activator.CreateInstance(t));
		}
	}

	// A tappable box of the editor on that layer: a mesh and a collider.
	public static GameObject Box(GameObject g, int layer)
	{
		g.layer = layer;
		g.AddComponent<MeshRenderer>();
		g.AddComponent<BoxCollider>();
		return g;
	}

	public static tk2dTextMesh Label(GameObject g)
	{
		GameObject t = new GameObject("text");
		t.transform.parent = g.transform;
		return t.AddComponent<tk2dTextMesh>();
	}

	public static void Button(GameObject g, GameObject target, string method)
	{
		tk2dUIItem b = g.AddComponent<tk2dUIItem>();
		b.sendMessageTarget = target;
		b.SendMessageOnReleaseMethodName = method;
	}

	// The bounds the editor camera pans in, where the room has none.
	public static void Limits()
	{
		if (!GameObject.Find("CameraEditorLimits"))
			new GameObject("CameraEditorLimits").AddComponent<BoxCollider>().size = new Vector3(100, 10, 100);
	}
}
