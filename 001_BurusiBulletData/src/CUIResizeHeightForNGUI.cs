/*
 * Once at Start, scales this object's local y scale by the shared heightRatio when the screen
 * aspect differs from the native one.
 */
using UnityEngine;

public class CUIResizeHeightForNGUI : MonoBehaviour 
{
	bool resizey = true;
	
	void Start() 
	{
		if (CUIStretchReposForNGUI.nativeRatio == 0f) CUIStretchReposForNGUI.Init();
	
		if (resizey == true && CUIStretchReposForNGUI.screenRatio != CUIStretchReposForNGUI.nativeRatio)
		{
			Vector3 curScale = gameObject.transform.localScale;
			curScale.y = curScale.y * CUIStretchReposForNGUI.heightRatio;
			gameObject.transform.localScale = curScale;
			
			resizey = false;
		}
	}
}
