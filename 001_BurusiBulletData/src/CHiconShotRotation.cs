/*
 * On every fifth unpaused frame, sets the target's rotation to a random entry of
 * CUtil.m_EulerTable from index 0 to 359.
 */
using UnityEngine;

public class CHiconShotRotation : MonoBehaviour
{
	public Transform m_TargetTransform = null;

	int m_nCheckFrame = 0;

	void Start()
	{
	}
	void Update()
	{
		if(Time.deltaTime == 0) return;

		if(m_nCheckFrame % 5 == 0)
		{
			m_TargetTransform.rotation = CUtil.m_EulerTable[Random.Range(0, 360)];
		}

		m_nCheckFrame = ++m_nCheckFrame % 5;
	}
}
