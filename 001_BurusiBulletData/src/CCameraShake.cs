using UnityEngine;
using System.Collections;

/// <summary>Shakes the camera it sits on for m_fTime seconds, the shake dying down, then puts it back.</summary>
public class CCameraShake : MonoBehaviour
{
	public float m_fTime = 0.5f;
	public float m_fIntensity = 0.2f;

	private Vector3 m_vecOrigin;
	private bool m_bShake;

	public void Shake()
	{
		if (!m_bShake)
			m_vecOrigin = transform.localPosition;
		StopAllCoroutines();
		StartCoroutine(ShakeImpl());
	}

	private IEnumerator ShakeImpl()
	{
		m_bShake = true;
		for (float t = 0f; t < m_fTime; t += Time.deltaTime)
		{
			float fPower = m_fIntensity * (1f - t / m_fTime);
			transform.localPosition = m_vecOrigin + new Vector3(Random.Range(-fPower, fPower), Random.Range(-fPower, fPower), 0f);
			yield return null;
		}
		transform.localPosition = m_vecOrigin;
		m_bShake = false;
	}
}
