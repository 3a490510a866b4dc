// Stand-in for 2D Toolkit (tk2d) sprites and sprite collections: a plain stand-in, nothing is drawn.
// A sprite keeps its collection, sprite id, colour and sorting order; a collection hands out ids by name.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
	static tk2dSpriteCollectionData shared;
	readonly Dictionary<string, int> ids = new Dictionary<string, int>();

	// The one atlas that sprites without a collection of their own share.
	public static tk2dSpriteCollectionData Shared
	{
		get
		{
			if (!shared)
			{
				GameObject go = new GameObject("tk2dSpriteCollectionData");
				DontDestroyOnLoad(go);
				shared = go.AddComponent<tk2dSpriteCollectionData>();
			}
			return shared;
		}
	}

	// The same name always gives the same id; a name not seen before gets the next id.
	public int GetSpriteIdByName(string name)
	{
		name = name ?? "";
		if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count;
		return id;
	}
}

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	tk2dSpriteCollectionData collection;
	public int spriteId;
	public Color color = Color.white;
	public int SortingOrder;

	public tk2dSpriteCollectionData Collection
	{
		get { if (!collection) collection = tk2dSpriteCollectionData.Shared; return collection; }
		set { collection = value; }
	}

	public int GetSpriteIdByName(string name) => Collection.GetSpriteIdByName(name);
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(50, 50);
}
