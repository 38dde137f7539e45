/*
 * Deactivates the object m_bWaitTime seconds after each enable. Deactivation stops the coroutine,
 * so every enable restarts the wait.
 */
using UnityEngine;

public class CSkillEffect : MonoBehaviour
{
    public float m_bWaitTime = 0.0f;

    private void OnEnable()
    {
        StartCoroutine(CheckEffect());
    }

    private System.Collections.IEnumerator CheckEffect()
    {
        yield return new WaitForSeconds(m_bWaitTime);
        if (gameObject.activeSelf == true)
            gameObject.SetActive(false);
    }
}
