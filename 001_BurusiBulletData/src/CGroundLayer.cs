using UnityEngine;

/// <summary>One scrolling layer of the ground: the objects attached to it go down with its scroll.</summary>
public class CGroundLayer : MonoBehaviour
{
	public CGroundData m_Data;

	void LateUpdate()
	{
		transform.localPosition = new Vector3(0f, -m_Data.m_fRealPos * 0.16f, 0f);
	}
}
