/*
 * Spins a target transform by stepping through CUtil's rotation table on every fifth unpaused
 * frame.
 */
using UnityEngine;

public class CBurusiShotRotation : MonoBehaviour
{
	public Transform	m_TargetTransform;

	private int		angle;
	private int		m_nCheckFrame;

	void Start()
	{
		angle = 0;
	}

	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		// ポーズしていたら何もしない
		if ( Time.deltaTime == 0.0f )
		{
			return;
		}

		if ( m_nCheckFrame % 5 == 0 )
		{
			m_TargetTransform.rotation = CUtil.m_EulerTable[angle];

			// Skips ahead 60 entries each step. Once the index reaches the table's length, it
			// restarts at entry 0.
			angle += 60;
			if ( angle >= CUtil.m_EulerTable.Length )
			{
				angle = 0;
			}
		}

		m_nCheckFrame = ++m_nCheckFrame % 5;
	}
}
