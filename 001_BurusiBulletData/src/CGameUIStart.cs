using UnityEngine;
using System.Collections;

/// <summary>The "start" sign shown when a play begins; it hides itself after m_fShowTime seconds.</summary>
public class CGameUIStart : MonoBehaviour
{
	public float m_fShowTime = 2f;

	public void Show()
	{
		gameObject.SetActive(true);
		StartCoroutine(Hide());
	}

	private IEnumerator Hide()
	{
		yield return new WaitForSeconds(m_fShowTime);
		gameObject.SetActive(false);
	}
}
