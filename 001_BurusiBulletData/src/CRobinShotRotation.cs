/*
 * On every fifth unpaused frame, sets the target to a random rotation from the first 360 entries
 * of CUtil.m_EulerTable.
 */
using UnityEngine;

public class CRobinShotRotation : MonoBehaviour 
{

	public Transform m_TargetTransform;
	
	private int m_nCheckFrame;
	
	
	void Start () {
		
	}

	void Update () 
	{
		if(Time.deltaTime == 0)
			return;
		
		if(m_nCheckFrame%5 == 0)
		{
			m_TargetTransform.rotation = CUtil.m_EulerTable[Random.Range(0,360)];
		}
		
		m_nCheckFrame = (m_nCheckFrame+1)%5;
	}
}
