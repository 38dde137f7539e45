/*
 * On each enable, looks up m_LocalizationKey and applies the result to whichever tk2d sprite, tk2d
 * text mesh or Unity TextMesh the object has. For the sprite, the result is used as a sprite name.
 */
using UnityEngine;

public class CGameUILocalization : MonoBehaviour 
{
	public string m_LocalizationKey;

	void OnEnable () 
	{
		SolteZo.CSolteZo.DebugLog(m_LocalizationKey + ", " + Localization.Get(m_LocalizationKey));

		tk2dSprite sprite = GetComponent<tk2dSprite>();
		if(sprite != null)
			sprite.SetSprite(Localization.Get(m_LocalizationKey));

		tk2dTextMesh textMesh = GetComponent<tk2dTextMesh>();
		if(textMesh != null)
		{
			textMesh.text = Localization.Get(m_LocalizationKey);
			textMesh.Commit();
		}

		TextMesh unityTextMesh = GetComponent<TextMesh>();
		if(unityTextMesh != null)
			unityTextMesh.text = Localization.Get(m_LocalizationKey);
	}
}
