// Stand-in for NGUI's layout parts: UIGrid (with the BetterList its GetChildList answers), UIScrollView,
// UIDragScrollView, UICenterOnChild, UICenterOnClick. Positions are computed for real; nothing is drawn.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BetterList<T> : IEnumerable<T>
{
	readonly List<T> mList = new List<T>();
	public int size { get { return mList.Count; } }
	public T this[int i] { get { return mList[i]; } }
	public void Add(T item) { mList.Add(item); }
	public bool Remove(T item) { return mList.Remove(item); }
	public IEnumerator<T> GetEnumerator() { return mList.GetEnumerator(); }
	IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
}

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;
	public bool repositionNow;

	void Start() { Reposition(); }
	void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

	public BetterList<Transform> GetChildList()
	{
		BetterList<Transform> list = new BetterList<Transform>();
		for (int i = 0; i < transform.childCount; i++) list.Add(transform.GetChild(i));
		return list;
	}

	public Transform GetChild(int index)
	{
		BetterList<Transform> list = GetChildList();
		return index >= 0 && index < list.size ? list[index] : null;
	}

	public void AddChild(Transform trans)
	{
		if (trans == null) return;
		trans.parent = transform;
		Reposition();
	}

	/// <summary>Lays the other children out without it (it stays parented, as in NGUI).</summary>
	public bool RemoveChild(Transform t)
	{
		BetterList<Transform> list = GetChildList();
		if (!list.Remove(t)) return false;
		Place(list);
		return true;
	}

	/// <summary>Places the children in rows of maxPerLine cells, cellWidth by cellHeight.</summary>
	public void Reposition()
	{
		repositionNow = false;
		Place(GetChildList());
	}

	void Place(BetterList<Transform> list)
	{
		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; y++; }
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	Vector3 mHome;
	bool mHomeSet;

	/// <summary>The resting place of the view (where it stood when it woke), in its parent's space.</summary>
	internal Vector3 home { get { if (!mHomeSet) { mHome = transform.localPosition; mHomeSet = true; } return mHome; } }

	void Awake() { mHome = transform.localPosition; mHomeSet = true; }

	/// <summary>Scrolls back to the start.</summary>
	public void ResetPosition() { transform.localPosition = home; }

	// Bounds are not cached here, so there is nothing to invalidate.
	public void InvalidateBounds() { }
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

public class UICenterOnChild : MonoBehaviour
{
	public GameObject centeredObject { get; private set; }

	UIScrollView View { get { return GetComponentInParent<UIScrollView>(); } }

	/// <summary>Centers on the child nearest to the view's centre.</summary>
	public void Recenter()
	{
		UIScrollView sv = View;
		Transform best = null;
		float bestDist = float.MaxValue;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			float d = sv == null ? t.localPosition.sqrMagnitude : Offset(sv, t).sqrMagnitude;
			if (d < bestDist) { bestDist = d; best = t; }
		}
		if (best != null) CenterOn(best);
	}

	/// <summary>Moves the scroll view so the target sits at the view's centre.</summary>
	public void CenterOn(Transform target)
	{
		if (target == null) return;
		centeredObject = target.gameObject;
		UIScrollView sv = View;
		if (sv != null) sv.transform.localPosition -= Offset(sv, target);
	}

	/// <summary>How far the target is from the view's resting place, in the view's parent space.</summary>
	static Vector3 Offset(UIScrollView sv, Transform target)
	{
		Transform p = sv.transform.parent;
		Vector3 at = p == null ? target.position : p.InverseTransformPoint(target.position);
		Vector3 off = at - sv.home;
		off.z = 0f;
		return off;
	}
}

public class UICenterOnClick : MonoBehaviour
{
	/// <summary>Centers the list on this item.</summary>
	public void Click()
	{
		UICenterOnChild center = GetComponentInParent<UICenterOnChild>();
		if (center != null) center.CenterOn(transform);
	}
	void OnClick() { Click(); }
}
