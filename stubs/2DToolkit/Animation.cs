// Stand-in for 2D Toolkit's sprite animation: tk2dSpriteAnimation (the clip library), tk2dSpriteAnimationClip,
// tk2dSpriteAnimationFrame, tk2dSpriteAnimator. A clip with frames runs over simulated time at its fps,
// setting the sprite and raising frame events; a clip with no frames completes on the next frame. The art is
// not here, so a library asked for a clip it lacks answers a clip of that name with no frames.
using System;
using UnityEngine;

public class tk2dSpriteAnimationFrame
{
	public int spriteId;
	public bool triggerEvent;
}

public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once }
	public string name = "";
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30f;
	public WrapMode wrapMode = WrapMode.Loop;
}

public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		foreach (tk2dSpriteAnimationClip c in clips) if (c != null && c.name == name) return c;
		tk2dSpriteAnimationClip blank = new tk2dSpriteAnimationClip { name = name };
		Array.Resize(ref clips, clips.Length + 1);
		clips[clips.Length - 1] = blank;
		return blank;
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimation Library;
	public int DefaultClipId;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

	tk2dSpriteAnimationClip mClip;
	bool mPlaying;
	float mClipTime;
	int mFrame = -1, mPlayFrame;

	public tk2dSpriteAnimationClip CurrentClip { get { return mClip; } }

	/// <summary>The sprite this animator drives.</summary>
	public tk2dBaseSprite Sprite
	{
		get { tk2dBaseSprite[] s = GetComponents<tk2dBaseSprite>(); return s.Length > 0 ? s[0] : GetComponent<tk2dSprite>(); }
	}

	tk2dSpriteAnimationClip DefaultClip
	{
		get
		{
			if (Library != null && DefaultClipId >= 0 && DefaultClipId < Library.clips.Length) return Library.clips[DefaultClipId];
			return new tk2dSpriteAnimationClip();
		}
	}

	/// <summary>Plays the current clip again, or the default one.</summary>
	public void Play() { Play(mClip ?? DefaultClip); }
	public void Play(string name)
	{
		if (Library == null) Library = gameObject.AddComponent<tk2dSpriteAnimation>();
		Play(Library.GetClipByName(name));
	}
	public void Play(tk2dSpriteAnimationClip clip)
	{
		mClip = clip;
		mPlaying = true;
		mClipTime = 0f;
		mFrame = -1;
		mPlayFrame = Time.frameCount;
		SetFrame(0);
	}

	public void Stop() { mPlaying = false; }

	public void SetFrame(int frame)
	{
		if (mClip == null || mClip.frames.Length == 0) return;
		mFrame = Mathf.Clamp(frame, 0, mClip.frames.Length - 1);
		mClipTime = mFrame;
		tk2dBaseSprite sprite = Sprite;
		if (sprite != null) sprite.SetSprite(mClip.frames[mFrame].spriteId);
	}

	void LateUpdate()
	{
		if (!mPlaying || mClip == null) return;
		int n = mClip.frames.Length;
		if (n == 0)
		{
			if (Time.frameCount > mPlayFrame) Complete();
			return;
		}
		mClipTime += Time.deltaTime * mClip.fps;
		int frame = (int)mClipTime;
		if (mClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && frame >= n) { ShowFrame(n - 1); Complete(); return; }
		ShowFrame(frame % n);
	}

	void ShowFrame(int frame)
	{
		if (frame == mFrame) return;
		SetFrame(frame);
		if (mClip.frames[frame].triggerEvent && AnimationEventTriggered != null) AnimationEventTriggered(this, mClip, frame);
	}

	void Complete()
	{
		mPlaying = false;
		if (AnimationCompleted != null) AnimationCompleted(this, mClip);
	}
}
