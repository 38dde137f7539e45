/*
 * Holds one mini pet slot's state in anti-cheat obscured, serializable fields. SetData fills the
 * slot and marks it used, and Reset marks it unused again.
 */
using System;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class CMiniPetData
{
    public ObscuredBool             m_bUse                          = false;
    /// <summary>
    /// The value -1 means no mini pet, and Reset restores these same defaults, so a reset slot
    /// matches a newly built one.
    /// </summary>
    public ObscuredInt              m_nMiniPetIndex                 = -1;
    public ObscuredInt              m_nMiniPetLevel                 = -1;
    public ObscuredInt              m_nMiniPetPositionIndex         = -1;

    public CMiniPetData()
    {        
    }

    public void SetData(int nMiniPetIndex, int nMiniPetLevel, int nMiniPetPositionIndex)
    {
        m_bUse = true;
        m_nMiniPetIndex = nMiniPetIndex;
        m_nMiniPetLevel = nMiniPetLevel;
        m_nMiniPetPositionIndex = nMiniPetPositionIndex;
    }

    public void Reset()
    {
        m_bUse = false;
        m_nMiniPetIndex = -1;
        m_nMiniPetLevel = -1;
        m_nMiniPetPositionIndex = -1;
    }
}
