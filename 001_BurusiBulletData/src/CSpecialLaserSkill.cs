/*
 * Special laser pet skill. InitAttack builds a CSpecialLaserAttack for the given level and
 * initializes it with this skill. Attack, StopAttack and Release pass straight through to that
 * attack.
 */
using UnityEngine;

public class CSpecialLaserSkill : CMiniPet
{
    private CSpecialAttack m_LaserAttack;

    protected override void InitAttack(int nAttackLevel)
    {
        m_LaserAttack = CreateLaserAttack(nAttackLevel);
        m_LaserAttack.Init(this);
    }

	public override void Release()
	{
		// Requires InitAttack to have run, since m_LaserAttack is only set there.
		m_LaserAttack.Release();
	}

    public override void Attack()
    {
        m_LaserAttack.StartAttack();      
    }

    public override void StopAttack()
    {
        m_LaserAttack.StopAttack();        
    }

    void Update()
    {
    }

    private CSpecialAttack CreateLaserAttack(int nLevel)
    {
        CSpecialAttack attack = null;

        // Only levels 0 to 7 are mapped. Any other value leaves attack null, and InitAttack then
        // throws NullReferenceException when it calls Init.
        switch (nLevel)
        {
            case 0: attack = new CSpecialLaserAttack(new CSpecialLaserLevelData_Type_1_1()); break;
            case 1: attack = new CSpecialLaserAttack(new CSpecialLaserLevelData_Type_1_2()); break;
            case 2: attack = new CSpecialLaserAttack(new CSpecialLaserLevelData_Type_1_3()); break;
            case 3: attack = new CSpecialLaserAttack(new CSpecialLaserLevelData_Type_1_4()); break;

            case 4: attack = new CSpecialLaserAttack(new CSpecialLaserLevelData_Type_2_1()); break;
            case 5: attack = new CSpecialLaserAttack(new CSpecialLaserLevelData_Type_2_2()); break;
            case 6: attack = new CSpecialLaserAttack(new CSpecialLaserLevelData_Type_2_3()); break;
            case 7: attack = new CSpecialLaserAttack(new CSpecialLaserLevelData_Type_2_4()); break;
        }

        return attack;
    }
}
