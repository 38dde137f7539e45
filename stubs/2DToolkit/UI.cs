// Stand-in for 2D Toolkit's UI parts: tk2dUIItem (a tap, the OnClick message the host sends, raises its
// OnClick event), tk2dUIProgressBar, tk2dUIUpDownButton.
using System;
using UnityEngine;

/// <summary>Receives the OnClick message for tk2dUIItem, whose event takes the name OnClick.</summary>
public abstract class tk2dUIBaseItem : MonoBehaviour
{
	void OnClick() { if (enabled) Clicked(); }
	internal abstract void Clicked();
}

public class tk2dUIItem : tk2dUIBaseItem
{
	public event Action OnClick;
	internal override void Clicked() { if (OnClick != null) OnClick(); }
}

public class tk2dUIProgressBar : MonoBehaviour
{
	float mValue;
	public float Value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class tk2dUIUpDownButton : MonoBehaviour
{
	public GameObject upStateGO;
	public GameObject downStateGO;
}
