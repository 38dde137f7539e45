/*
 * Sets up a scene object through InitEnemy and places it at one of three fixed local positions
 * picked by m_nPostData, which must be 0 to 2.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class object_st5_nagaya : CEnemyBase
{
    public bool         m_LoopValue;
    public int          m_nAddZorder;
    public float        m_fDestroyPosValue;
    public float        m_fDestroyPosTopValue;

    private static Vector2[] g_vecSpriteVector = new Vector2[] 
        {
            new Vector2( -3.2033f, 54.03218f),
            new Vector2( -22.39751f, 54.03218f),
            new Vector2( -28.80433f, 64.28223f)
        };

    // Use this for initialization
    void Start ()
    {
        m_fDestroyPos = m_fDestroyPosValue;
        m_fDestroyPosTop = m_fDestroyPosTopValue;

        // TARU_1 and BOX_1 are drawn with 100 added to m_nAddZorder; other values use it as it is.
        if (m_nPostData == (uint)((int)eObjectNagayaID.OBJECT_NAGAYA_TARU_1) ||
            m_nPostData == (uint)((int)eObjectNagayaID.OBJECT_NAGAYA_BOX_1))
        {
            InitEnemy(m_LoopValue, m_nAddZorder + 100);
        }
        else
        {
            InitEnemy(m_LoopValue, m_nAddZorder);
        }

        m_GameObject.name += "_" + m_nPostData;
        // The Vector2 becomes a local position with z set to 0.
        m_Transform.localPosition = g_vecSpriteVector[m_nPostData];
    }
}
