/*
 * Sets up a scene object through InitEnemy and picks its bottom sprite by the ROBOT_MODE flag in
 * m_nPostData. It then places the object at one of eight fixed local positions.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class object_st5_shoutou : CEnemyBase
{
    public bool         m_LoopValue;
    public int          m_nAddZorder;
    public float        m_fDestroyPosValue;

    public float        m_fDestroyPosTopValue;

    public tk2dSprite   m_Bottom;

    private static Vector2[] g_vecSpriteVector = new Vector2[] 
        {
            new Vector2( -2.250663f, 31.36847f),
            new Vector2(  2.244205f, 31.36847f),
            new Vector2( -2.250663f, 40.97839f),
            new Vector2(  2.244205f, 40.97839f),
            new Vector2( -23.3748f,  31.381f),
            new Vector2( -27.8348f,  31.381f),
            new Vector2( -27.85729f, 40.97839f),
            new Vector2( -23.39729f, 40.97839f)
        };

    // Use this for initialization
    void Start()
    {
        m_fDestroyPos = m_fDestroyPosValue;
        m_fDestroyPosTop = m_fDestroyPosTopValue;

        InitEnemy(m_LoopValue, m_nAddZorder);

        // When the flag is set it is subtracted before use, so ROBOT_MODE plus 3 names the object
        // _3 and selects the fourth position with sprite bg5s02_05. The remaining index must be 0
        // to 7.
        if((m_nPostData & (uint)eObjectShoutouType.OBJECT_SHOUTOU_ROBOT_MODE) == (uint)eObjectShoutouType.OBJECT_SHOUTOU_ROBOT_MODE)
        {
            m_Bottom.SetSprite("bg5s02_05");
            m_GameObject.name += "_" + (m_nPostData - (uint)eObjectShoutouType.OBJECT_SHOUTOU_ROBOT_MODE);
            m_Transform.localPosition = g_vecSpriteVector[m_nPostData - (uint)eObjectShoutouType.OBJECT_SHOUTOU_ROBOT_MODE];
        }
        else
        {
            // Without the flag, m_nPostData is the index itself.
            m_Bottom.SetSprite("bg5s02_04");
            m_GameObject.name += "_" + m_nPostData;
            m_Transform.localPosition = g_vecSpriteVector[m_nPostData];
        }
    }
}
