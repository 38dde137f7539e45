// Stand-in for NGUI's widgets: UIRect, UIWidget (+Pivot), UILabel, UISprite, UI2DSprite, UITexture,
// UIPanel, UIAtlas/UISpriteData, UIRoot. They keep their state (text, sprite, size, color, alpha,
// depth); nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
	/// <summary>Numbered as NGUI numbers its 3 x 3 grid of pivots, row by row from the top left.</summary>
	public enum Pivot { Center = 4, Right = 5 }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int width = 100;
	public int height = 100;
	Vector4 mBorder;

	public override float alpha { get { return color.a; } set { color.a = value; } }
	public virtual Vector4 border { get { return mBorder; } set { mBorder = value; } }
	public Vector2 localSize { get { return new Vector2(width, height); } }

	/// <summary>Where the pivot sits in the widget's rectangle (0..1 from the bottom left).</summary>
	public Vector2 pivotOffset
	{
		get
		{
			int p = (int)pivot;
			return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
		}
	}

	/// <summary>The widget's rectangle relative to its pivot: (left, bottom, right, top).</summary>
	public Vector4 drawingDimensions
	{
		get
		{
			Vector2 o = pivotOffset;
			float x0 = -o.x * width, y0 = -o.y * height;
			return new Vector4(x0, y0, x0 + width, y0 + height);
		}
	}

	/// <summary>Sizes the widget and places it so its rectangle is (x, y, w, h) in the parent's space.</summary>
	public void SetRect(float x, float y, float w, float h)
	{
		Vector2 o = pivotOffset;
		width = Mathf.RoundToInt(w);
		height = Mathf.RoundToInt(h);
		transform.localPosition = new Vector3(x + o.x * w, y + o.y * h, transform.localPosition.z);
	}

	/// <summary>Snaps the widget to whole pixels.</summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
	}

	// No geometry is built here, so there is nothing to mark for rebuilding.
	public void SetDirty() { }
	public void Update() { }
}

public class UILabel : UIWidget
{
	string mText = "";
	public int fontSize = 16;
	public int spacingX;
	public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UISpriteData
{
	public string name = "";
	public int width, height;
}

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();
	public UISpriteData GetSprite(string name) { return spriteList.Find(s => s.name == name); }
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName = "";
	public bool hasBorder { get { return !border.Equals(Vector4.zero); } }

	/// <summary>Takes the sprite's own size from the atlas when the atlas knows it.</summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		UISpriteData sd = atlas != null ? atlas.GetSprite(spriteName) : null;
		if (sd != null && sd.width > 0 && sd.height > 0) { width = sd.width; height = sd.height; }
	}
}

public class UI2DSprite : UIWidget { }

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : UIRect
{
	float mAlpha = 1f;
	public int depth;
	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();
	public int manualHeight = 720;
	/// <summary>The virtual screen height the UI is laid out for (fixed-size scaling).</summary>
	public int activeHeight { get { return manualHeight; } }

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	/// <summary>Sends the message to every object under every active UI root.</summary>
	public static void Broadcast(string funcName)
	{
		foreach (UIRoot root in list.ToArray())
			if (root != null) root.BroadcastMessage(funcName, null, SendMessageOptions.DontRequireReceiver);
	}
}
