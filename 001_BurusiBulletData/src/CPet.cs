/*
 * Base class for the pet that carries a character and drives its shot and laser attacks, its
 * animations and its passive pet skills. Init sets the level, builds the shot and laser through
 * the subclass and reads the skill values. Attach seats the character on an attach point. Opening
 * plays the intro, whose completion enters fighter mode and starts the pet skills, and Die stops
 * those skills before the death animation.
 */
using UnityEngine;

public abstract class CPet : MonoBehaviour
{
    /// <summary>
    /// Attach slot for each character m_nID. There are 12 entries, so IDs 0 to 11 are valid; e.g.
    /// ID 11 uses slot 1.
    /// </summary>
    private int[] m_nAttachIndex = { 0, 1, 0, 1, 0, 1, 0, 1, 0, 0, 0, 1 };

    public AudioClip[] m_AudioClipShot;
    public AudioClip[] m_AudioClipLaser;
    public Transform[] m_AttachPoint;
    public int m_nID;
    public Transform m_Transform;
    public GameObject m_This;
    public CFighter m_Fighter;
    protected CCharacter m_Character;
    public Animation m_Ani;
    public int m_nLevel;
    public bool m_bHirowSkill;
    public bool m_bKiniroSkill;
    private float m_nProtectorCount;
    private float m_fProtectorSpeed;
    float m_fAttackSoundTime = 0f;

    public int GetAttachIndex()
    {
        return m_nAttachIndex[m_Character.m_nID];
    }

    public void Attach(CCharacter character)
    {
        m_Character = character;
        m_Character.m_Pet = this;
        // The character is reparented to the chosen slot and snapped to its position, so from then
        // on it moves with the pet.
        m_Character.m_Transform.parent = m_AttachPoint[m_nAttachIndex[m_Character.m_nID]];
        m_Character.m_Transform.position = m_AttachPoint[m_nAttachIndex[m_Character.m_nID]].position;
    }

    public abstract void ReleaseLaser();
    public abstract void ReleaseShot();

    public virtual void Init(CFighter fighter, int nPetLevel, int nPetShotLevel, int nPetLaserLevel)
    {
        m_Transform = transform;
        m_This = gameObject;
        m_Fighter = fighter;

        // This is integer division: pet level 5 gives m_nLevel 3, and level 0 gives 1.
        m_nLevel = nPetLevel / 2 + 1;
        InitShot(nPetShotLevel);
        InitLaser(nPetLaserLevel);

        m_Ani = GetComponent<Animation>();

        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].sortingLayerName = "Player";
        }

        if (CGameSystem.Instance.IsUI)
        {
            if (m_bHirowSkill == true)
            {
                m_Fighter.m_HirowSkillEffect.transform.localScale = new Vector3(7f, 7f, 1f);
            }
        }
        else
        {
            // Outside UI mode, the damage percent is read from this pet's ability string in the
            // pet table, using m_nLevel + 1 as the argument.
            if (m_bHirowSkill)
                m_Fighter.m_PlayerUIData.m_nDamagePer = BP2Net.Instance.GetIntFromSplitString((string)BP2Net.Instance.tblPet["Pets"][m_nID]["ability"], m_nLevel + 1);
        }

        if (m_bKiniroSkill)
        {
            if (CGameSystem.Instance.IsSetServerData)
            {
                // This is integer division: m_nLevel 1 to 3 gives one protector and 4 to 7 gives
                // two. The speed is a percentage that CPetProtectorCtrl.Set applies to its current
                // speed.
                m_nProtectorCount = (m_nLevel / 4) + 1;
                m_fProtectorSpeed = BP2Net.Instance.GetIntFromSplitString((string)BP2Net.Instance.tblPet["Pets"][m_nID]["ability"], m_nLevel + 1);
            }
            else
            {
                // Without server data, the pet gets three protectors at 100, which leaves the
                // protector speed unchanged.
                m_nProtectorCount = 3;
                m_fProtectorSpeed = 100;
            }
        }
    }

    protected abstract void InitShot(int nShotLevel);
    protected abstract void InitLaser(int nLaserLevel);

    public void ChangeAttackLevel(int nAddShotLevel, int nAddLaserLevel, CFighter.ST_ATTACK attack)
    {
        // Attacks are stopped first and restarted at the end with the kind passed in. Any attack
        // value other than SHOT or LASER leaves the pet not attacking.
        StopAttack();

        // A change is applied only when it is non-zero and keeps the level within 0 to 9; e.g.
        // level 8 plus 2 is skipped and the level stays 8. The level is stored in the fighter's
        // current pet data before the attack is rebuilt.
        if (nAddShotLevel != 0 && m_Fighter.m_PlayerData.m_CurrentPet.m_nPetShotLevel + nAddShotLevel <= 9 && m_Fighter.m_PlayerData.m_CurrentPet.m_nPetShotLevel + nAddShotLevel >= 0)
        {
            ReleaseShot();
            m_Fighter.m_PlayerData.m_CurrentPet.m_nPetShotLevel += nAddShotLevel;
            InitShot(m_Fighter.m_PlayerData.m_CurrentPet.m_nPetShotLevel);
        }

        if (nAddLaserLevel != 0 && m_Fighter.m_PlayerData.m_CurrentPet.m_nPetLaserLevel + nAddLaserLevel <= 9 && m_Fighter.m_PlayerData.m_CurrentPet.m_nPetLaserLevel + nAddLaserLevel >= 0)
        {
            ReleaseLaser();
            m_Fighter.m_PlayerData.m_CurrentPet.m_nPetLaserLevel += nAddLaserLevel;
            InitLaser(m_Fighter.m_PlayerData.m_CurrentPet.m_nPetLaserLevel);
        }

        if (attack == CFighter.ST_ATTACK.SHOT)
            AttackShot();
        else if (attack == CFighter.ST_ATTACK.LASER)
            AttackLaser();
    }

    /// <summary>
    /// Performs the same level change spread over frames. It waits 0.5 s after each release before
    /// re-initialising and does not stop attacks first.
    /// </summary>
    private System.Collections.IEnumerator ChangeAttackLevelImpl(int nAddShotLevel, int nAddLaserLevel, CFighter.ST_ATTACK attack)
    {
        if (nAddShotLevel != 0 && m_Fighter.m_PlayerData.m_CurrentPet.m_nPetShotLevel + nAddShotLevel <= 9 && m_Fighter.m_PlayerData.m_CurrentPet.m_nPetShotLevel + nAddShotLevel >= 0)
        {
            ReleaseShot();
            yield return new WaitForSeconds(0.5f);
            m_Fighter.m_PlayerData.m_CurrentPet.m_nPetShotLevel += nAddShotLevel;
            InitShot(m_Fighter.m_PlayerData.m_CurrentPet.m_nPetShotLevel);
        }

        if (nAddLaserLevel != 0 && m_Fighter.m_PlayerData.m_CurrentPet.m_nPetLaserLevel + nAddLaserLevel <= 9 && m_Fighter.m_PlayerData.m_CurrentPet.m_nPetLaserLevel + nAddLaserLevel >= 0)
        {
            ReleaseLaser();
            yield return new WaitForSeconds(0.5f);
            m_Fighter.m_PlayerData.m_CurrentPet.m_nPetLaserLevel += nAddLaserLevel;
            InitLaser(m_Fighter.m_PlayerData.m_CurrentPet.m_nPetLaserLevel);
        }

        yield return null;

        if (attack == CFighter.ST_ATTACK.SHOT)
            AttackShot();
        else if (attack == CFighter.ST_ATTACK.LASER)
            AttackLaser();
    }

    public abstract void AttackShot();
    public abstract void AttackLaser();
    public abstract void StopAttack();

    public virtual void Release()
    {
    }

    public void Idle()
    {
        m_Fighter.Idle();
        m_Ani.Play("Idle");
    }

    public void Default()
    {
        m_Ani.Play("Idle");
    }

    private void OpeningComplete()
    {
        Idle();
        m_Fighter.MiniPetAppear();
        if (CGameSystem.Instance.m_bIsReady == false)
            CGameSystem.Instance.m_bIsReady = true;
        m_Fighter.FighterMode(true);
        StartPetSkill();
    }

    public void Opening()
    {
        // The opening plays at half speed, and its completion runs OpeningComplete.
        m_Ani["Opening"].speed = 0.5f;
        CUtil.PlayAnimationWithCompleteDelegate(this, m_Ani, "Opening", OpeningComplete);
    }

    private void DieComplete()
    {
        m_Fighter.DieComplete();
    }

    public void Die()
    {
        // Pet skills are stopped before the death animation starts, and DieComplete then notifies
        // the fighter.
        StopPetSkill();
        m_Ani["Die"].speed = 0.5f;
        CUtil.PlayAnimationWithCompleteDelegate(this, m_Ani, "Die", DieComplete);
    }

    private void BombBackComplete()
    {
        Idle();
    }

    private void BombComplete()
    {
        CUtil.PlayAnimationWithCompleteDelegate(this, m_Ani, "BombAttackBack", BombBackComplete);
    }

    public void Bomb()
    {
        // The clips play in a chain: BombAttack, then BombAttackBack, then Idle, each started when
        // the previous clip completes.
        CUtil.PlayAnimationWithCompleteDelegate(this, m_Ani, "BombAttack", BombComplete);
    }

    public void PlayAttackShotSound(float delayTime)
    {
        // Adds up the elapsed time passed in and plays the first shot clip only once the total
        // exceeds a third of that clip's length. For example, a 0.6 s clip sounds at most once per
        // 0.2 s of accumulated time.
        m_fAttackSoundTime += delayTime;
        if (m_fAttackSoundTime > m_AudioClipShot[0].length / 3.0f)
        {
            CGameSystem.Instance.PlayAudio(m_AudioClipShot[0], 0.1f);
            m_fAttackSoundTime = 0f;
        }
    }

    #region Pet Skill

    public void StartPetSkill()
    {
        if (m_bHirowSkill == true)
        {
            StartHirowSkill();
        }
        if (m_bKiniroSkill == true)
        {
            StartKiniroSkill();
        }
    }

    private void StartHirowSkill()
    {
        if (CGameSystem.Instance.IsUI == false)
        {
            m_Fighter.m_PlayerUIData.m_bSkill = true;
        }
        else
        {
            // The coroutine is started by name so that StopHirowSkill can stop it with
            // StopCoroutine(string).
            StartCoroutine("HirowSkillShow");
        }
    }

    private void StartKiniroSkill()
    {
        // Activating the protector first runs its controller's OnEnable, which reparents it, and
        // only then does Set apply the count and speed.
        m_Fighter.m_Protector.gameObject.SetActive(true);
        m_Fighter.m_Protector.Set(m_nProtectorCount, m_fProtectorSpeed);
    }

    public void StopPetSkill()
    {
        if (m_bHirowSkill == true)
        {
            StopHirowSkill();
        }

        if (m_bKiniroSkill == true)
        {
            StopKiniroSkill();
        }
    }

    private void StopHirowSkill()
    {
        // In UI mode only the reactivation loop stops; the effect object keeps whatever active
        // state it has.
        if (CGameSystem.Instance.IsUI)
        {
            StopCoroutine("HirowSkillShow");
        }
        else
        {
            m_Fighter.m_PlayerUIData.m_bSkill = false;
            m_Fighter.m_HirowSkillEffect.SetActive(false);
        }
    }

    private System.Collections.IEnumerator HirowSkillShow()
    {
        // Reactivates the effect every 2 s, so it is shown again if anything hid it. The loop runs
        // until it is stopped by name.
        while (true)
        {
            m_Fighter.m_HirowSkillEffect.SetActive(true);
            yield return new WaitForSeconds(2f);
        }
    }

    private void StopKiniroSkill()
    {
        m_Fighter.m_Protector.gameObject.SetActive(false);
    }

    #endregion
}
