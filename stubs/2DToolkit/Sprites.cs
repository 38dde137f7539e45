// Stand-in for 2D Toolkit's sprites: tk2dSpriteCollectionData, tk2dBaseSprite, tk2dSprite, tk2dTextMesh.
// They keep their state (sprite, color, scale, sorting order, text); nothing is drawn. The sprite art is
// not here, so a collection learns each sprite name it is asked for and gives it the next id.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public List<string> spriteNames = new List<string>();
	/// <summary>The size of the collection's sprites in world units (no art here: zero unless set).</summary>
	public Vector3 spriteSize;
}

public class tk2dBaseSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	public int SortingOrder;
	int mSpriteId;

	public int spriteId { get { return mSpriteId; } set { mSpriteId = value; } }

	static readonly List<string> sNames = new List<string>();	// sprites of a sprite with no collection

	public bool SetSprite(int newSpriteId) { spriteId = newSpriteId; return true; }
	public bool SetSprite(string spriteName)
	{
		List<string> names = Collection != null ? Collection.spriteNames : sNames;
		if (!names.Contains(spriteName)) names.Add(spriteName);
		spriteId = names.IndexOf(spriteName);
		return true;
	}

	/// <summary>The sprite's bounds in its local space, scaled.</summary>
	public Bounds GetBounds() { return new Bounds { size = Vector3.Scale(Collection != null ? Collection.spriteSize : Vector3.zero, scale) }; }
	public Bounds GetUntrimmedBounds() { return GetBounds(); }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dTextMesh : MonoBehaviour
{
	string mText = "";
	public Color color = Color.white;
	public string text { get { return mText; } set { mText = value ?? ""; } }
	// The text is kept as set; with no mesh there is nothing to rebuild.
	public void Commit() { }
}
