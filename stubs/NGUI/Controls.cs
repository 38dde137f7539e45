// Stand-in for NGUI's controls: UIButton, UIToggle, UIProgressBar, UISlider, UIInput, UIPopupList,
// UIPlaySound. A tap (the OnClick message, as NGUI's camera sends it) runs their callbacks.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	bool mIsEnabled = true;
	string mNormalSprite;

	public bool isEnabled { get { return enabled && mIsEnabled; } set { mIsEnabled = value; } }

	/// <summary>The sprite shown in the normal state: set on the button's own UISprite.</summary>
	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UISprite sprite = GetComponent<UISprite>();
			if (sprite != null) sprite.spriteName = value;
		}
	}

	public void AddOnClick(EventDelegate.Callback callback) { EventDelegate.Add(onClick, callback); }
	public void AddOnClickOneshot(EventDelegate.Callback callback) { EventDelegate.Add(onClick, callback, true); }

	void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}

public class UIToggle : MonoBehaviour
{
	public static UIToggle current;
	public static List<UIToggle> list = new List<UIToggle>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public int group;
	public bool startsActive;
	bool mIsActive = true, mStarted;

	/// <summary>Before Start the value is only remembered (Start applies it); after, a change runs onChange.</summary>
	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value) Set(value);
		}
	}

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }
	void Start()
	{
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}
	void OnClick() { if (enabled) value = !value; }

	void Set(bool state)
	{
		if (!mStarted) { startsActive = state; return; }
		if (mIsActive == state) return;
		if (state && group != 0)
			foreach (UIToggle t in list.ToArray())
				if (t != this && t.group == group) t.Set(false);
		mIsActive = state;
		UIToggle prev = current;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = prev; }
	}
}

public class UIProgressBar : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}

	// The value is kept as set; with nothing drawn there is no foreground to refresh.
	public void ForceUpdate() { }
}

public class UISlider : UIProgressBar { }

public class UIInput : MonoBehaviour
{
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	string mValue = "";
	public string value { get { return mValue; } set { mValue = value ?? ""; } }
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mSelected;

	public string value
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			mSelected = value;
			EventDelegate.Execute(onChange);
		}
	}

	/// <summary>No list is drawn to pick from: a tap selects the next item.</summary>
	void OnClick()
	{
		if (!enabled || items.Count == 0) return;
		value = items[(items.IndexOf(mSelected) + 1) % items.Count];
	}
}

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
	public float volume = 1f;

	public void Play()
	{
		if (enabled && audioClip != null) Debug.Log("[sound] " + audioClip.name + " at volume " + volume);
	}
}
