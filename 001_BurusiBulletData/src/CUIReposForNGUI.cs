/*
 * Once at Start, scales this object's local y position by the shared heightRatio when the screen
 * aspect differs from the native one.
 */
using UnityEngine;

public class CUIReposForNGUI : MonoBehaviour 
{
	bool reposy = true;
	
	void Start() 
	{
		if (CUIStretchReposForNGUI.nativeRatio == 0f) CUIStretchReposForNGUI.Init();
	
		if (reposy == true && CUIStretchReposForNGUI.screenRatio != CUIStretchReposForNGUI.nativeRatio)
		{
			Vector3 curPos = gameObject.transform.localPosition;
			curPos.y = curPos.y * CUIStretchReposForNGUI.heightRatio;
			gameObject.transform.localPosition = curPos;
			
			reposy = false;
		}
	}
}
