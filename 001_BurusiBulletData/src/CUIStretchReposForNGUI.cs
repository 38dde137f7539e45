/*
 * Works out how the current screen differs from a 720x1280 portrait layout and stores the results
 * in static fields. The two components above read these values.
 */
using UnityEngine;

[ExecuteInEditMode()]
[AddComponentMenu("BP2UI/CUIStretchReposForNGUI")]
public class CUIStretchReposForNGUI : MonoBehaviour 
{
	/// <summary>
	/// The shared static results of Init. Components check whether nativeRatio is 0 to know if Init
	/// still has to run.
	/// </summary>
	public static Vector2 nativeSize = Vector2.zero;
	public static float zoomRatio = 1f;
	public static float screenRatio = 0f;
	public static float nativeRatio = 0f;
	public static float heightRatio = 1f;
	public static bool  resize = false;
	public static bool  reposy = false;
	
	void Awake() 
	{
		// Awake clears the shared values and recomputes them, so Init always runs here. The object
		// then moves and zooms by the fresh ratios.
		nativeSize = Vector2.zero;
		zoomRatio = 1f;
		screenRatio = 0f;
		nativeRatio = 0f;
		heightRatio = 1f;
		resize = false;
		reposy = false;
	
		
		gameObject.transform.localScale = Vector3.one;
		
		if (nativeRatio == 0f) Init();
		
		if (reposy == true)
		{
			Vector3 curPos = gameObject.transform.localPosition;
			curPos.y = curPos.y * heightRatio;
			gameObject.transform.localPosition = curPos;
		}
				
		if (resize == true)
		{
			Vector3 curScale = gameObject.transform.localScale;
			curScale.x = curScale.x * zoomRatio;
			curScale.y = curScale.y * zoomRatio;
			gameObject.transform.localScale = curScale;			
		}
	}
		
	public static void Init()
	{
		nativeSize.x = 720f;
		nativeSize.y = 1280f;
		
		// The native width is fitted to the screen height, and zoomRatio compares the real width
		// with it. For 1080x2160, the scaler is 1.6875, the native width 1215 and zoomRatio about
		// 0.889.
		float scaler = (float)Screen.height / (float)nativeSize.y;
		float nativeWidth = (float)nativeSize.x * scaler;		
		zoomRatio = (float)Screen.width / (float)nativeWidth;
		if (zoomRatio == 1f)
		{
			resize = false;
		}
		else
		{		
			resize = true;
		}
		
		// Both aspect ratios are truncated to two decimals before they are compared. The native
		// 1280/720≈1.7778 becomes 1.77.
		screenRatio = Mathf.Floor((float)Screen.height/(float)Screen.width / 0.01f) * 0.01f;
		nativeRatio = Mathf.Floor(nativeSize.y/nativeSize.x / 0.01f) * 0.01f;
		
		if (screenRatio != nativeRatio)
		{
			// This reduces to 1/zoomRatio. For example, a zoomRatio of about 0.889 gives a
			// heightRatio of 1.125.
			heightRatio = (float)Screen.height/(((float)Screen.height) * zoomRatio);
			reposy = true;
		}
	}
}
