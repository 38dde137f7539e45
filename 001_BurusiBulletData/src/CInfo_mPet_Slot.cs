/*
 * Popup that only loads its prefab and adds no behavior of its own.
 */
using UnityEngine;
using SolteZo;
public class CInfo_mPet_Slot : CPopupManager.CPopupBase
{
    public CInfo_mPet_Slot()
    {        
        Init("BP2UI/Prefabs/Info_mPet_Slot");
    }
}
