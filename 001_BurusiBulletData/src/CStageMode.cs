/*
 * Moves this object once, on its first Update, to x = 2.1 × screen width in UIRoot units, keeping
 * y and z.
 */
using UnityEngine;
using SolteZo;

public class CStageMode : MonoBehaviour {
	bool m_bReposed;

	// Use this for initialization
	void Start()
	{
		m_bReposed = false;
	}

	void ReposX()
	{
		UIRoot m_root = NGUITools.FindInParents<UIRoot>(this.gameObject);
		float ratio = (float)m_root.activeHeight / Screen.height;
		float m_posx = Mathf.Ceil(Screen.width * ratio);
		// E.g. activeHeight 720 on a 1280×720 screen gives ratio 1 and x = 2688.
		gameObject.transform.localPosition = new Vector3((int)(m_posx * 1.05f * 2), this.gameObject.transform.localPosition.y, this.gameObject.transform.localPosition.z);
		m_bReposed = true;
	}

	// Update is called once per frame
	void Update()
	{
		if (m_bReposed == false)
		{
			ReposX();
		}
	}
}
