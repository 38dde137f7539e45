using System.Collections.Generic;
using UnityEngine;
using SolteZo;

/// <summary>
/// Ping Pong sprite animation, that complete callback
/// </summary>
[ExecuteInEditMode]
public class PingPongUISpriteAnimationWithCallback : MonoBehaviour
{
	/// <summary>
	/// Called with this GameObject when playback ends: after the last frame in one-way mode, or on
	/// returning to frame 0 in ping-pong mode when loop is false.
	/// </summary>
	public System.Action<GameObject> AnimationComplete;
	
	public int mFPS = 30;
	public string mPrefix = string.Empty;
	public bool mLoop;
	public bool mPingPong;
	public bool mSnap = true;
	
	protected UISprite mSprite;
	protected float mDelta;
	public int mIndex;
	protected bool mActive = true;
	protected List<string> mSpriteNames = new List<string>();
	
	/// <summary>
	/// Number of frames in the animation.
	/// </summary>
	
	public int frames { get { return mSpriteNames.Count; } }
	
	/// <summary>
	/// Animation framerate.
	/// </summary>
	
	public int framesPerSecond { get { return mFPS; } set { mFPS = value; } }
	
	/// <summary>
	/// Set the name prefix used to filter sprites from the atlas.
	/// </summary>
	
	public string namePrefix { get { return mPrefix; } set { if (mPrefix != value) { mPrefix = value; RebuildSpriteList(); } } }
	
	/// <summary>
	/// Whether the animation will be looping.
	/// </summary>
	
	public bool loop { get { return mLoop; } set { mLoop = value; } }
	
	/// <summary>
	/// Returns whether the animation is still playing or not
	/// </summary>
	
	public bool isPlaying { get { return mActive; } }
	
	// Use this for initialization
	protected virtual void Start()
	{
		RebuildSpriteList();
	}

	private int mDir = 1;
	
	/// <summary>
	/// Advance the sprite animation process.
	/// </summary>
	
	protected virtual void Update()
	{
		// Playback needs at least two frames and a positive FPS, and only runs in play mode even
		// though the component executes in edit mode.
		if (mActive && mSpriteNames.Count > 1 && Application.isPlaying && mFPS > 0f)
		{
			// RealTime.deltaTime is used so the animation keeps running when timeScale is 0.
			mDelta += RealTime.deltaTime;

			float rate = 1f / mFPS;
			// At most one frame advances per Update; leftover time carries over in mDelta. For
			// example, at 30 FPS the rate is 0.0333 s.
			if (rate < mDelta)
			{
				mDelta = (rate > 0f) ? mDelta - rate : 0f;
				
				if (!mPingPong)
				{
					// One-way mode never loops: mIndex ends equal to Count, and the sprite is not
					// updated because mActive is now false.
					if (++mIndex >= mSpriteNames.Count)
					{
						mActive = false;

						if(!mActive && this.AnimationComplete != null)
						{
							this.AnimationComplete(gameObject);
						}

					}
				}
				else
				{
					// The direction flips at either end before stepping, so the end frames are
					// each shown once per cycle; with 3 frames the order is 0,1,2,1,0.
					if(mDir == 1 && mIndex >= mSpriteNames.Count - 1)
						mDir = -1;
					else if(mDir == -1 && mIndex <= 0)
					{
						mDir = 1;
						mActive = loop;

						if(!mActive && this.AnimationComplete != null)
						{
							this.AnimationComplete(gameObject);
						}
					}
					mIndex += mDir;
				}
				
				if (mActive)
				{
					mSprite.spriteName = mSpriteNames[mIndex];
					if (mSnap) mSprite.MakePixelPerfect();
				}
			}
		}
	}
	
	/// <summary>
	/// Rebuild the sprite list first.
	/// </summary>
	
	public void RebuildSpriteList()
	{
		// The sprite is looked up lazily because this can run before Start, through the namePrefix
		// setter.
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		
		if (mSprite != null && mSprite.atlas != null)
		{
			List<UISpriteData> sprites = mSprite.atlas.spriteList;
			
			for (int i = 0, imax = sprites.Count; i < imax; ++i)
			{
				UISpriteData sprite = sprites[i];
				
				// An empty prefix takes every sprite in the atlas.
				if (string.IsNullOrEmpty(mPrefix) || sprite.name.StartsWith(mPrefix))
				{
					mSpriteNames.Add(sprite.name);
				}
			}

			// Frames play in ordinal name order, so numbered sprites need zero-padding; otherwise
			// "f10" sorts before "f2".
			mSpriteNames.Sort();
		}
	}
	
	/// <summary>
	/// Reset the animation to the beginning.
	/// </summary>
	
	public void Reset()
	{
		// Puts the animation back to frame 0 going forward and shows that frame right away.
		mActive = true;
		mIndex = 0;
		mDir = 1;

		if (mSprite != null && mSpriteNames.Count > 0)
		{
			mSprite.spriteName = mSpriteNames[mIndex];
			if (mSnap) mSprite.MakePixelPerfect();
		}
	}
}
