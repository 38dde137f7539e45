/*
 * Drives a playable character that belongs to a CFighter. Init caches components, sets the Player
 * sorting layer on its renderers, loads skill timing from the server character table when that
 * data is set, and starts the SkillImpl coroutine. SkillImpl fills a cooldown gauge until the
 * skill is ready; while m_bSkillRun is true it drains a duration gauge and then calls SkillEnd.
 * SkillRun fires the skill through the overridable Skill. Bomb and Die chain animations through
 * CUtil completion callbacks, and Die ends the running skill before replaying Opening and then
 * Idle.
 */
using UnityEngine;
using System.Collections;

public abstract class CCharacter : MonoBehaviour
{
    public CPet                 m_Pet;

    public int                  m_nID;
    public AudioClip[]          m_AudioClipDie;
    public AudioClip[]          m_AudioClipBomb;
    public AudioClip            m_AudioClipAppear;
    public AudioClip[]          m_AudioClipItem;

    public Transform            m_Transform;
    public GameObject           m_This;
    public Animation            m_Ani;
    public CFighter             m_Fighter;
    public GameObject           m_Bomb;

    /// <summary>
    /// Cooldown in seconds before the skill is ready, loaded from skillCoolTime; when it is not
    /// above zero at the end of Init, SkillImpl is never started.
    /// </summary>
    public float                m_fSkillWaitTime;
    /// <summary>
    /// Skill duration in seconds: a table value times 0.1, so 25 gives 2.5. SkillImpl counts
    /// fSkillTime down from it.
    /// </summary>
    public float                m_fSkillTime;

    public int                  m_nShotCount;
    public int                  m_nShotDamage;
    public float                m_fShotDelay;

    // 리코셰 공주 , 마리안
    public bool                 m_bSkillRun;
    public bool                 m_bMagnetic;

    // 덜팅
    public bool                 m_bStealth;
    public int                  m_nShieldCount;

    //사샤
    public bool                 m_bShot;

    // 보우
    public int                  m_nSkillDamage;

    // 보우
    public int                  m_nSkillType;

    // 팔라딘
    public bool                 m_bIncreaseDamage;
    public int                  m_nIncreaseDamage;
    
    // Slow
    bool                        m_bSlow;

    /// <summary>
    /// Cooldown time accumulated by SkillImpl; SkillRun, SkillEnd and Die reset it to zero.
    /// </summary>
    private float               m_fTimer = 0;
    protected int               m_nCharacterIndex;
    protected int               m_nCharacterLevel;
    
    #region ProtectedAccessors
    public bool slow
    {
        get
        {
            return m_bSlow;
        }
        set
        {
            m_bSlow = value;
        }
    }
    #endregion



    public virtual void Init(CFighter fighter, int nCharacterIndex,int nCharacterLevel)
    {
        m_Transform     = transform;
        m_This          = gameObject;

        m_nCharacterIndex = nCharacterIndex;
        m_nCharacterLevel = nCharacterLevel;
        
        m_Fighter = fighter;
        m_Ani     = GetComponent<Animation>();

        m_bAvailableSkill    = false;

        // Change Layer
        Renderer[] renderers = GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].sortingLayerName = "Player";
        }

        // 데이터 초기화...
        m_bStealth = false;
        m_bMagnetic = false;
        m_bSkillRun = false;

        m_fTimer = 0;

        // This row is read only when IsSetServerData is true; otherwise the skill fields keep
        // their inspector values.
        var nCharacterData = BP2Net.Instance.tblCharacter["Characters"][(int)m_nCharacterIndex];
        if (m_nCharacterIndex == (int)Helpers.CHARACTER_INDEX.BIRD ||                // 루
            m_nCharacterIndex == (int)Helpers.CHARACTER_INDEX.DOPO  ||               // 도포
            m_nCharacterIndex == (int)Helpers.CHARACTER_INDEX.PLUTON )               // 폴론         
        {
            if (CGameSystem.Instance.IsSetServerData)
            {
                m_fSkillWaitTime = (float)nCharacterData["skillCoolTime"].AsInt;
                m_nShotDamage    = BP2Net.Instance.GetIntFromSplitString(nCharacterData["skillDmg"], m_nCharacterLevel);
                m_fSkillTime     = 0.1f * BP2Net.Instance.GetIntFromSplitString(nCharacterData["skillDuration"], m_nCharacterLevel);
                m_fShotDelay     = 0.1f * BP2Net.Instance.GetIntFromSplitString(nCharacterData["skillFrequency"], m_nCharacterLevel);

                // Truncated count of shots across the duration. Example: duration 25 gives 2.5 s
                // and frequency 10 gives 1.0 s, so the count is 1 + 2 = 3.
                m_nShotCount = (1 + (int)(m_fSkillTime / m_fShotDelay));
            }
        }
        else if (m_nCharacterIndex == (int)Helpers.CHARACTER_INDEX.MARIANDEMEUT ||        // 보우
                 m_nCharacterIndex == (int)Helpers.CHARACTER_INDEX.BEAR )                   // 빛돌이 
        {
            if (CGameSystem.Instance.IsSetServerData)
            {
                m_fSkillWaitTime = (float)nCharacterData["skillCoolTime"].AsInt;
                m_nShotDamage    = BP2Net.Instance.GetIntFromSplitString(nCharacterData["skillDmg"], m_nCharacterLevel);
                
                m_nSkillType   = 1;
                m_fSkillTime   = 0.1f * BP2Net.Instance.GetIntFromSplitString(nCharacterData["skillDuration"], m_nCharacterLevel);
            }
            else
            {
                // Without server data this branch sets only m_nSkillDamage and leaves m_nSkillType
                // and the timing fields untouched.
                m_nSkillDamage = 50; 
            }
        }
        else
        {
            if (CGameSystem.Instance.IsSetServerData)
            {
                m_fSkillWaitTime = (float)nCharacterData["skillCoolTime"].AsInt;
                m_fSkillTime = 0.1f * BP2Net.Instance.GetIntFromSplitString(nCharacterData["skillDuration"], m_nCharacterLevel);
            }
        }


        // 값이 0 이하면 실행하지 않는다.
        if (m_fSkillWaitTime > 0f)
            StartCoroutine("SkillImpl");

    }

    public virtual void Release()
    {

    }
    
    /// <summary>
    /// Zeroing fSkillTime makes the next SkillImpl pass see it at or below zero and call
    /// SkillEnd(false). Outside a running skill this does nothing.
    /// </summary>
    public void SkillStop()
    {
        if (m_bSkillRun == true)
        {
            fSkillTime = 0;
        }
    }

    /// <summary>
    /// Remaining time of the current run; SkillImpl refills it from m_fSkillTime after each
    /// SkillEnd.
    /// </summary>
    private float fSkillTime;
    IEnumerator SkillImpl() /// 스킬의 타이머...
    {
        fSkillTime = m_fSkillTime;

        while (true)
        {
            if (m_bSkillRun == false)
            {
                // m_bAvailableSkill latches, so the HUD, the ready sound and the wait effect
                // appear once per cooldown, until SkillRun clears the latch.
                if (m_fTimer >= m_fSkillWaitTime)
                {
                    if (m_bAvailableSkill == false)
                    {
                        m_bAvailableSkill = true;

                        if(m_Fighter.m_PlayerType == CFighter.PLAYERTYPE.PLAYER)
                        {
                            CGameUI.Instance.ShowDoubleTab(true);
                            CGameUI.Instance.m_ControlBox.Show(true, CGameUIControlBox.ControlBoxState.Skill);
                            CGameSystem.Instance.PlayAudio(m_Fighter.m_AudioClipSkill[(int)CFighter.AUDIO_SKILL.READY]);
                        }
                        m_Fighter.m_PlayerUIData.m_Skill.m_SkillWaitEffect.SetActive(true);
                    }
                }
                else
                {
                    // The cooldown freezes while the stage-clear object is active, but the gauge
                    // is still refreshed. Example: a 10 s wait with 4 s accumulated shows 0.4.
                    if(CGameSystem.Instance.m_Ground.m_StageClear.activeSelf == false)
                        m_fTimer += Time.deltaTime;
                    
                    m_Fighter.m_PlayerUIData.SetSkillGauge(m_fTimer / m_fSkillWaitTime);
                }
            }
            else
            {
                fSkillTime -= Time.deltaTime;
                // During a run the gauge drains from 1 toward 0 as fSkillTime falls.
                m_Fighter.m_PlayerUIData.SetSkillGauge(fSkillTime / m_fSkillTime);
                if(fSkillTime <= 0)
                {
                    SkillEnd(false);
                    fSkillTime = m_fSkillTime;
                }
            }
            
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }

    // HUD 버튼을 활성화 한다.. 버튼을 처음에 누르면 SkillRun 을 호출한다...
    bool m_bAvailableSkill;
    /// <summary>
    /// True from the end of the cooldown until the next SkillRun.
    /// </summary>
    public bool IsAvailableSkill()
    {
        return m_bAvailableSkill;
    }

    /// <summary>
    /// Trigger point for the skill: shows the fighter's skill effect, restarts the cooldown and
    /// clears the ready latch before the overridable Skill runs.
    /// </summary>
    public void SkillRun()
    {
        m_Fighter.m_SkillEffect.SetActive(true);
        
        m_bAvailableSkill = false;
        m_fTimer          = 0;

        Skill();
    }
    
    /// <summary>
    /// Restores the default control box for the local player. It fires the special laser only for
    /// MARIANDEMEUT and BEAR, matched here on m_nID rather than on the m_nCharacterIndex used in
    /// Init, then enables the skill UI and plays the fire sound.
    /// </summary>
    protected virtual void Skill()
    {
        if(m_Fighter.m_PlayerType == CFighter.PLAYERTYPE.PLAYER)
        {
            CGameUI.Instance.ShowDoubleTab(false);
            CGameUI.Instance.m_ControlBox.Show(true, CGameUIControlBox.ControlBoxState.Default);
        }

        // HERO SKIll 스킬 데이터가 먼저 셋팅 되어 잇어아하는 상황?
        if (m_Fighter.m_SpecialLaserSkill != null)
        {
            if (m_nID == (int)Helpers.CHARACTER_INDEX.MARIANDEMEUT ||         // 보우
                 m_nID == (int)Helpers.CHARACTER_INDEX.BEAR )                   // 빛돌이 
            {
                m_Fighter.m_SpecialLaserSkill.m_Transform.position = m_Fighter.m_Transform.position;
                m_Fighter.m_SpecialLaserSkill.Attack();
            }
        }
        
        m_Fighter.m_PlayerUIData.m_Skill.EnableSkill(true);

        CGameSystem.Instance.PlayAudio(m_Fighter.m_AudioClipSkill[(int)CFighter.AUDIO_SKILL.FIRE]);
    }
        
    /// <summary>
    /// In multiplayer the local player reports the end through BP2NetClient. The laser stops for
    /// the same two characters, and the cooldown restarts from zero with the skill UI and the wait
    /// effect hidden.
    /// </summary>
    protected virtual void SkillEnd(bool bDirect)
    {
        if (CCarrier.Instance.State() == CCarrier.STATE.INGAME_MULTI_PLAY)
        {
            if (m_Fighter.m_PlayerType == CFighter.PLAYERTYPE.PLAYER)
            {
                BP2NetClient.Instance.SkillEnd(true);
            }
        }

        if (m_Fighter.m_SpecialLaserSkill != null)
        {
            if (m_nID == (int)Helpers.CHARACTER_INDEX.MARIANDEMEUT ||         // 보우
                 m_nID == (int)Helpers.CHARACTER_INDEX.BEAR )                   // 빛돌이 
            {
                m_Fighter.m_SpecialLaserSkill.StopAttack();   
            }
        }

        m_fTimer = 0;
        m_Fighter.m_PlayerUIData.m_Skill.EnableSkill(false);
        m_Fighter.m_PlayerUIData.m_Skill.m_SkillWaitEffect.SetActive(false);
    }

    #region Bomb
    protected virtual void BombBackComplete()
    {
        Idle();
    }

    /// <summary>
    /// Runs when BombAttack finishes. It spawns the bomb prefab at the world origin with this
    /// fighter assigned, shakes the camera, then plays BombAttackBack, which returns to Idle.
    /// </summary>
    protected virtual void BombComplete()
    {
        (Instantiate(m_Bomb, Vector3.zero, m_Bomb.transform.rotation) as GameObject).GetComponent<CCharacterBomb>().m_Fighter = m_Fighter;

        CGameSystem.Instance.m_CameraShake.Shake();
        CGameSystem.Instance.PlayAudio(m_AudioClipBomb[1], 0.5f);
        CUtil.PlayAnimationWithCompleteDelegate(this, m_Ani, "BombAttackBack", BombBackComplete);
    }

    protected void DestroyBullet()
    {
        CGameSystem.Instance.DestroyAllBullet(false);
    }

    public virtual void GetAmber()
    {

    }

    /// <summary>
    /// Bullets are cleared at once through DestroyBullet, before the animation completes.
    /// m_AudioClipBomb needs at least three clips.
    /// </summary>
    public void Bomb()
    {
        CGameSystem.Instance.PlayAudio(m_AudioClipBomb[2], 0.5f);
        CGameSystem.Instance.PlayAudio(m_AudioClipBomb[0], 0.3f);
        CUtil.PlayAnimationWithCompleteDelegate(this, m_Ani, "BombAttack", BombComplete);
        DestroyBullet();
    }
    #endregion

    #region Opening
    public void Idle()
    {
        m_Ani.Play("Idle");
    }


    /// <summary>
    /// Plays the entrance at half speed and returns to Idle on completion; the appear sound follows
    /// 0.5 s later, and only for the local player.
    /// </summary>
    public void Opening()
    {
        m_Ani["Opening"].speed = 0.5f;
        CUtil.PlayAnimationWithCompleteDelegate(this, m_Ani, "Opening", OpeningComplete);

        StartCoroutine(OpeningSound());
    }

    IEnumerator OpeningSound()
    {
        yield return new WaitForSeconds(0.5f);

        if (m_Fighter.m_PlayerType == CFighter.PLAYERTYPE.PLAYER)
        {
            CGameSystem.Instance.PlayAudio(m_AudioClipAppear, 0.5f);
        }
    }
    #endregion

    #region Die
    private void OpeningComplete()
    {
        Idle();
    }


    private void DieComplete()
    {
        Opening();
    }

    /// <summary>
    /// Ends the skill and stops SkillImpl first; stopping it by name works because Init started it
    /// with the same string. The Die animation runs at half speed, a second die clip plays 0.15 s
    /// later, and completion chains into Opening. m_AudioClipDie needs two entries.
    /// </summary>
    public void Die()
    {
        m_fTimer = 0;
        SkillEnd(true);
        StopCoroutine("SkillImpl");
        m_Ani["Die"].speed = 0.5f;
        CGameSystem.Instance.PlayAudio(m_AudioClipDie[0]);
        StartCoroutine(DieImpl(0.15f));
        CUtil.PlayAnimationWithCompleteDelegate(this, m_Ani, "Die", DieComplete);
    }
    #endregion

    IEnumerator DieImpl(float delay)
    {
        yield return new WaitForSeconds(delay);
        CGameSystem.Instance.PlayAudio(m_AudioClipDie[1]);
    }

}
