// Stand-in for NGUI's tweens: UITweener, TweenAlpha, TweenPosition, TweenScale. A tween runs over
// simulated time in Update, sets its value on the target, and when done runs its onFinished delegates.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public static UITweener current;
	public float delay;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor, mDirection = 1f, mStartTime;
	bool mStarted;

	void Update()
	{
		float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
		float time = ignoreTimeScale ? RealTime.time : Time.time;
		if (!mStarted) { mStarted = true; mStartTime = time + delay; }
		if (time < mStartTime) return;

		mFactor += duration > 0f ? mDirection * delta / duration : mDirection;
		if (mDirection > 0f ? mFactor < 1f : mFactor > 0f) { OnUpdate(mFactor); return; }

		mFactor = Mathf.Clamp01(mFactor);
		OnUpdate(mFactor);
		enabled = false;
		UITweener prev = current;
		current = this;
		try { EventDelegate.Execute(onFinished); }
		finally { current = prev; }
	}

	public void AddOnFinishedOneshot(EventDelegate.Callback callback) { EventDelegate.Add(onFinished, callback, true); }

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }
	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
		Update();
	}

	/// <summary>Goes back to the start of the current direction, to be played again.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		OnUpdate(mFactor);
	}

	/// <summary>Sets the tweened value for the factor (0 = from, 1 = to).</summary>
	protected abstract void OnUpdate(float factor);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	float mValue = 1f;

	/// <summary>The alpha, kept on the object's widget or panel when it has one.</summary>
	public float value
	{
		get { UIRect r = Target; return r != null ? r.alpha : mValue; }
		set { mValue = value; UIRect r = Target; if (r != null) r.alpha = value; }
	}
	UIRect Target { get { UIRect[] r = GetComponents<UIRect>(); return r.Length > 0 ? r[0] : null; } }
	protected override void OnUpdate(float factor) { value = Mathf.Lerp(from, to, factor); }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	protected override void OnUpdate(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	protected override void OnUpdate(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}
