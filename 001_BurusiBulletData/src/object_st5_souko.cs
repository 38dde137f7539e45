/*
 * Sets up a scene object through InitEnemy, appends m_nPostData to its name and places it at one
 * of two fixed local positions, so m_nPostData must be 0 or 1.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class object_st5_souko : CEnemyBase
{
    public bool         m_LoopValue;
    public int          m_nAddZorder;
    public float        m_fDestroyPosValue;

    public float        m_fDestroyPosTopValue;

    private static Vector2[] g_vecSpriteVector = new Vector2[] 
        {
            new Vector2( -2.230938f, 61.59151f),
            new Vector2(  3.849062f, 61.59151f)
        };

    // Use this for initialization
    void Start()
    {
        // Inspector values are copied into the base fields before InitEnemy runs.
        m_fDestroyPos = m_fDestroyPosValue;
        m_fDestroyPosTop = m_fDestroyPosTopValue;

        InitEnemy(m_LoopValue, m_nAddZorder);
        m_GameObject.name += "_" + m_nPostData;
        m_Transform.localPosition = g_vecSpriteVector[m_nPostData];
    }
}
