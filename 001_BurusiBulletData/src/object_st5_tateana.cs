/*
 * Sets up a scene object at a fixed local position and waits 8 seconds. Over about one second it
 * then slides m_Left and m_Right apart and m_Bottom down, and finally removes itself with
 * DestroyEnemy.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;
using Random = UnityEngine.Random;

public class object_st5_tateana : CEnemyBase
{
    public bool         m_LoopValue;
    public int          m_nAddZorder;
    public float        m_fDestroyPosValue;

    public float        m_fDestroyPosTopValue;

    public Transform    m_Left;
    public Transform    m_Right;
    public Transform    m_Bottom;

    // Use this for initialization
    void Start()
    {
        m_fDestroyPos = m_fDestroyPosValue;
        m_fDestroyPosTop = m_fDestroyPosTopValue;

        InitEnemy(m_LoopValue, m_nAddZorder);
        m_Transform.localPosition = new Vector2(-25.60174f, 66.7093f);

        StartCoroutine(Open());
    }

    IEnumerator Open()
    {
        yield return new WaitForSeconds(8);

        // Speeds are the distances to fixed targets, covered in one second; m_Right reuses the
        // left distance. Example: m_Left at x -1.971956 gives 2 units per second.
        var fHorizon = Mathf.Abs(-3.971956f - m_Left.localPosition.x);
        var fBottom  = Mathf.Abs(-4.025181f - m_Bottom.localPosition.y);

        var fTime = 0f;
        while (fTime <= 1)
        {
            fTime += Time.deltaTime;
            m_Left.Translate(-fHorizon * Time.deltaTime, 0, 0);
            m_Right.Translate(fHorizon * Time.deltaTime, 0, 0);
            m_Bottom.Translate(0, -fBottom * Time.deltaTime, 0);
            yield return new WaitForSeconds(Time.deltaTime);
        }

        DestroyEnemy();
    }
}
