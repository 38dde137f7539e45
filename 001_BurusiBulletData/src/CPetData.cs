/*
 * Stores one pet's flags, index and levels in anti-cheat obscured, serializable fields, and
 * SetData overwrites all of them in one call.
 */
using System;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class CPetData{
	public ObscuredBool         m_bDefault                      = false;
    public ObscuredBool         m_bHave                         = false;
    public ObscuredBool         m_bUse                          = false;
	/// <summary>
	/// The value -1 on the index and levels means SetData has not filled this pet yet.
	/// </summary>
	public ObscuredInt          m_nPetIndex                     = -1;
	public ObscuredInt          m_nPetLevel                     = -1;
	public ObscuredInt          m_nPetShotLevel                 = -1;
	public ObscuredInt          m_nPetLaserLevel                = -1;

    public CPetData()
    {        
    }

    public void SetData(bool bDefault, bool bHave, int nPetIndex, int nPetLevel, int nPetShotLevel, int nPetLaserLevel)
    {
        m_bDefault = bDefault;
        m_bHave = bHave;
        // SetData always clears m_bUse, so a pet is never left in use by this call, and the caller
        // must set it again.
        m_bUse = false;
        m_nPetIndex = nPetIndex;
        m_nPetLevel = nPetLevel;
        m_nPetShotLevel = nPetShotLevel;
        m_nPetLaserLevel = nPetLaserLevel;
    }
}
