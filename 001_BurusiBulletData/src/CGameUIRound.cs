using UnityEngine;
using System.Collections;

/// <summary>The round sign shown when a round begins; it hides itself after m_fShowTime seconds.</summary>
public class CGameUIRound : MonoBehaviour
{
	public tk2dTextMesh m_Text;
	public float m_fShowTime = 2f;

	public void Show(int nRound)
	{
		gameObject.SetActive(true);
		m_Text.text = "ROUND " + nRound;
		m_Text.Commit();
		StartCoroutine(Hide());
	}

	private IEnumerator Hide()
	{
		yield return new WaitForSeconds(m_fShowTime);
		gameObject.SetActive(false);
	}
}
