/*
 * Shows a boss's health as a progress bar that eases toward the enemy's current health divided by
 * the health it had when this component was enabled. The bar only moves once m_bStart is set.
 */
using UnityEngine;
public class CGameUIBossHP : MonoBehaviour
{
    public CEnemyBase m_Enemy;
    public tk2dUIProgressBar m_Progressbar;

    public Transform[] m_CheckPoint;
    int m_nMaxHP;	
    float m_fDestHP;
    public bool m_bStart = false;

    void OnEnable()
    {
        m_nMaxHP = m_Enemy.m_nHealth;
    }
	
	public void SetCheckPoint(int nCheckPoint1, int nCheckPoint2)
	{
		if(nCheckPoint1<=0)
		{
			m_CheckPoint[0].gameObject.SetActive(false);
		}
		else
		{
			m_CheckPoint[0].gameObject.SetActive(true);
			// Maps a health value onto the bar's x span from -3.3 to 3.3, divided by the enemy's
			// current health: with health 1000, a checkpoint of 250 lands at -3.3 + 1.65 = -1.65.
			m_CheckPoint[0].transform.localPosition = new Vector3(-3.3f + (6.6f * nCheckPoint1)/m_Enemy.m_nHealth, 0.0f, 0.0f);
		}
		
		if(nCheckPoint2<=0)
		{
			m_CheckPoint[1].gameObject.SetActive(false);
		}
		else
		{
			m_CheckPoint[1].gameObject.SetActive(true);
			m_CheckPoint[1].transform.localPosition = new Vector3(-3.3f + (6.6f * nCheckPoint2)/m_Enemy.m_nHealth, 0.0f, 0.0f);
		}
	}
	

    // Update is called once per frame
    void Update()
    {
        if (null == m_Enemy)
            return;

        if (m_bStart == true)
        {
            m_fDestHP = (float)m_Enemy.m_nHealth / (float)m_nMaxHP;
            // The value moves by at most deltaTime per frame, so crossing the whole bar takes at
            // least one second.
            m_Progressbar.Value = Mathf.MoveTowards(m_Progressbar.Value, m_fDestHP, Time.deltaTime);
        }
    }
}
