/*
 * Sets up a scene object through InitEnemy, appends m_nPostData to its name and places it at one
 * of 28 fixed local positions indexed by that value, so m_nPostData must be 0 to 27.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class object_st5_tourou : CEnemyBase
{
    public bool         m_LoopValue;
    public int          m_nAddZorder;
    public float        m_fDestroyPosValue;
    public float        m_fDestroyPosTopValue;

    private static Vector2[] g_vecSpriteVector = new Vector2[] 
        {
            new Vector2( -1.618282f, 11.46746f),
            new Vector2(  0.962951f, 12.75811f),
            new Vector2(  2.251101f, 14.03976f),
            new Vector2( -0.9476657f, 14.71169f),
            new Vector2( -2.247666f, 19.16877f),
            new Vector2(  2.240731f, 23.53841f),
            new Vector2( -1.598282f, 23.65526f),
            new Vector2(  1.602951f, 28.15189f),
            new Vector2( -8.525606f, 39.79571f),
            new Vector2( -8.525915f, 41.72955f),
            new Vector2( -8.521255f, 36.46284f),
            new Vector2( -8.51404f, 34.52715f),
            new Vector2( -17.07597f, 34.52185f),
            new Vector2( -21.32599f, 34.52678f),
            new Vector2( -17.07887f, 36.45592f),
            new Vector2( -21.31753f, 36.47988f),
            new Vector2( -17.07966f, 39.80598f),
            new Vector2( -15.04406f, 44.62206f),
            new Vector2( -10.56185f, 44.61069f),
            new Vector2( -10.55715f, 47.18123f),
            new Vector2( -15.04092f, 47.15574f),
            new Vector2( -17.08152f, 41.73477f),
            new Vector2( -21.30997f, 36.45443f),
            new Vector2( -17.07479f, 36.42712f),
            new Vector2( -17.07968f, 34.54393f),
            new Vector2( -21.31201f, 34.53796f),
            new Vector2( -24.64178f, 22.99547f),
            new Vector2( -27.20394f, 28.13908f)
        };

    // Use this for initialization
    void Start()
    {
        // Inspector values go into the base destroy fields before InitEnemy is called.
        m_fDestroyPos = m_fDestroyPosValue;
        m_fDestroyPosTop = m_fDestroyPosTopValue;

        InitEnemy(m_LoopValue, m_nAddZorder);
        m_GameObject.name += "_" + m_nPostData;

        // Only MAXPOWER_3 sets m_bAppearMaxPower; other values leave it untouched here.
        if (m_nPostData == (uint)eObjectTurouType.OBJECT_TUROU_MAXPOWER_3)
            m_bAppearMaxPower = true;

        // Every table entry is lowered by 0.48, so index 0 lands at (-1.618282, 10.98746) with z
        // 0.
        m_Transform.localPosition = g_vecSpriteVector[m_nPostData] - new Vector2(0, 0.48f);
    }
}
