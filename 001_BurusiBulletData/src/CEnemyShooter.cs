/*
 * Runs an enemy's bullet patterns from an inspector-edited array of CBulletSequence entries. Each
 * entry names a pattern, a muzzle, a bullet type, damage, a start delay and a float parameter list
 * whose slot meanings differ by pattern. StartAttack launches entries not chained to another, and
 * StartBulletPattern maps each pattern value to one coroutine. A firing coroutine waits the
 * entry's delay, calls StartWithCoroutine, fires bullets obtained from
 * CBulletManager.Instance.Pop, and calls StartWaitedCoroutine after its last turn. Those two calls
 * notify the owning enemy and launch entries chained to start alongside or after it. Every firing
 * loop pauses while the enemy's collider is disabled, and player-aimed angles are degrees with 0
 * straight up and 90 to the right.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CEnemyShooter : MonoBehaviour
{
    public string m_description;

    /// <summary>
    /// Sequence table. An entry's array index is its id: other entries' chain fields refer to it,
    /// and it is the index passed to the coroutines, StartAttack(int), SetCallback and the enemy's
    /// StartAttack/EndAttack notifications.
    /// </summary>
    public CBulletSequence[] m_BulletSequence;

    /// <summary>
    /// Muzzle points selected by each entry's m_nPositionIndex. If an entry's index is not below
    /// Length, its coroutine ends at once. It then fires nothing, never waits its delay, never
    /// notifies the enemy and never launches the entries chained to it.
    /// </summary>
    public Transform[] m_ShootingTransform;
    /// <summary>
    /// Scratch vector shared by all running coroutines. Each use writes it and reads it before the
    /// next yield, so one coroutine never reads a value left by another.
    /// </summary>
    private Vector2 m_vecTemp = Vector2.zero;

    /// <summary>
    /// Owning enemy. When set, its IsBoss flag is passed to Pop, a disabled m_Collider holds
    /// firing, it receives StartAttack/EndAttack for each entry, and it is handed to every bullet's
    /// Set. When null, Pop gets false, firing never pauses, and -2 angle parameters are not
    /// resolved.
    /// </summary>
    public CEnemyBase m_Enemy;
    /// <summary>
    /// Player transform, looked up by tag in Start, OnEnable and StartAttack. Aimed patterns
    /// measure from the muzzle to its position at the moment each shot or turn is fired, so the aim
    /// follows the player.
    /// </summary>
    private Transform m_Player;

    public int m_nIndex;

    /// <summary>
    /// Multiplier applied to m_Enemy.m_Dir when an entry's angle parameter is -2 in the NWay,
    /// NWay2, NWay3, Random and Direction patterns.
    /// </summary>
    float angleValue = 0.704501f;
    /// <summary>
    /// Scratch spawn position for NWayBullet3, the one pattern that spawns bullets away from the
    /// muzzle point.
    /// </summary>
    private Vector2 m_vecDirection;

    /// <summary>
    /// Takes m_Enemy from the same GameObject when it is not assigned, resolves the player, and
    /// starts firing at once only when CGameSystem reports IsUI. Otherwise nothing fires until
    /// StartAttack is called from elsewhere.
    /// </summary>
    public void Start()
    {
        if (m_Enemy == null)
        {
            m_Enemy = GetComponent<CEnemyBase>();
        }

        m_Player = GameObject.FindGameObjectWithTag("Player").transform;

        if (CGameSystem.Instance.IsUI)
        {
            StartAttack();
        }
    }

    /// <summary>
    /// Repeats the enemy and player lookup each time the component is enabled, so a re-enabled
    /// shooter aims at whichever object carries the Player tag at that moment.
    /// </summary>
    void OnEnable()
    {
        if (m_Enemy == null)
        {
            m_Enemy = GetComponent<CEnemyBase>();
        }

        m_Player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    /// <summary>
    /// Starts every root entry, meaning one whose start-with and wait indices are both -1; the
    /// others are started later by the chain calls of the entries they name. A second call starts
    /// each root again, so two coroutines then fire the same entry in parallel.
    /// </summary>
    public void StartAttack()
    {
        if (m_Enemy == null)
        {
            m_Enemy = GetComponent<CEnemyBase>();
        }

        m_Player = GameObject.FindGameObjectWithTag("Player").transform;

        // Example: with entry 0 at -1/-1, entry 1 starting with 0 and entry 2 waiting on 0, only
        // entry 0 starts here. Entry 1 starts once 0's delay has passed, and entry 2 starts after
        // 0's last turn, each then waiting its own delay.
        for (int i = 0; i < m_BulletSequence.Length; ++i)
        {
            if (m_BulletSequence[i].m_nStartWithSequenceIndex == -1 &&
                m_BulletSequence[i].m_nWaitSequenceIndex == -1)
            {
                StartBulletPattern(i, m_BulletSequence[i]);
            }
        }
    }

    /// <summary>
    /// Starts one entry directly, ignoring its own chain fields. Entries chained to it still follow
    /// through its StartWithCoroutine and StartWaitedCoroutine calls. nIndex must lie within
    /// m_BulletSequence.
    /// </summary>
    public void StartAttack(int nIndex)
    {
        StartBulletPattern(nIndex, m_BulletSequence[nIndex]);
    }

    /// <summary>
    /// Stores the enemy that receives ShooterDirection with the muzzle index and the shot direction
    /// each time this entry fires; firing coroutines check it for null before every call.
    /// </summary>
    public void SetCallback(int nIndex, CEnemyBase enemy)
    {
        m_BulletSequence[nIndex].m_CallbackEnemy = enemy;
    }

    /// <summary>
    /// Starts the entry's coroutine on this MonoBehaviour, so it stops when the GameObject is
    /// deactivated or destroyed. A pattern value with no case starts nothing, and entries waiting
    /// on that entry then never start.
    /// </summary>
    void StartBulletPattern(int index, CBulletSequence sequence)
    {
        switch (sequence.m_ShootPatternIndex)
        {
            case CBulletSequence.SHOOT_PATTERN.AIM:
                StartCoroutine(AimBullet(index, sequence));
                break;
            case CBulletSequence.SHOOT_PATTERN.NWAY:
                StartCoroutine(NWayBullet(index, sequence));
                break;
            case CBulletSequence.SHOOT_PATTERN.NWAY_2:
                StartCoroutine(NWayBullet2(index, sequence));
                break;
            case CBulletSequence.SHOOT_PATTERN.NWAY_3:
                StartCoroutine(NWayBullet3(index, sequence));
                break;
            case CBulletSequence.SHOOT_PATTERN.TORNADO:
                StartCoroutine(TornadoBullet(index, sequence));
                break;
            case CBulletSequence.SHOOT_PATTERN.CIRCLE:
                StartCoroutine(CircleBullet(index, sequence));
                break;
            case CBulletSequence.SHOOT_PATTERN.CIRCLE_2:
                StartCoroutine(CircleBullet2(index, sequence));
                break;
            case CBulletSequence.SHOOT_PATTERN.RANDOM:
                StartCoroutine(RandomBullet(index, sequence));
                break;
            case CBulletSequence.SHOOT_PATTERN.DIRECTION:
                StartCoroutine(DirectionBullet(index, sequence));
                break;
            case CBulletSequence.SHOOT_PATTERN.ROTATION:
                StartCoroutine(RotationBullet(index, sequence));
                break;
            case CBulletSequence.SHOOT_PATTERN.AIM_ROTATION:
                StartCoroutine(AimRotationBullet(index, sequence));
                break;
            case CBulletSequence.SHOOT_PATTERN.MUCHI:
                StartCoroutine(MuchiBullet(index, sequence));
                break;
            case CBulletSequence.SHOOT_PATTERN.MUCHI_WAY:
                StartCoroutine(MuchiWayBullet(index, sequence));
                break;
            case CBulletSequence.SHOOT_PATTERN.MUCHI_ROTATION:
                StartCoroutine(MuchiRotationBullet(index, sequence));
                break;
            case CBulletSequence.SHOOT_PATTERN.MUCHI_ROTATION2:
                StartCoroutine(MuchiRotation2Bullet(index, sequence));
                break;
            case CBulletSequence.SHOOT_PATTERN.ROTATION_WAY:
                StartCoroutine(RotationWayBullet(index, sequence));
                break;
            case CBulletSequence.SHOOT_PATTERN.MUCHI_WAY2:
                StartCoroutine(MuchiWay2Bullet(index, sequence));
                break;
            case CBulletSequence.SHOOT_PATTERN.TORNADO2:
                StartCoroutine(Tornado2Bullet(index, sequence));
                break;
        }
    }

    /// <summary>
    /// Called once an entry's start delay has passed. It tells the enemy the entry began firing
    /// from its muzzle, then starts every entry whose m_nStartWithSequenceIndex equals index. Those
    /// entries begin their own delays now, so their timing is measured from this entry's first
    /// turn, not from StartAttack.
    /// </summary>
    void StartWithCoroutine(int index)
    {
        // Without an enemy the notification is skipped, but chained entries still start.
        if (m_Enemy != null)
        {
            m_Enemy.StartAttack(index, m_BulletSequence[index].m_nPositionIndex);
        }

        // An entry that sets both chain fields is started once by each kind of call, so it runs
        // twice.
        for (int i = 0; i < m_BulletSequence.Length; ++i)
        {
            if (index == m_BulletSequence[i].m_nStartWithSequenceIndex)
            {
                StartBulletPattern(i, m_BulletSequence[i]);
            }
        }
    }

    /// <summary>
    /// Called after an entry's last turn and its trailing delay. It tells the enemy the entry
    /// ended, then starts every entry whose m_nWaitSequenceIndex equals index. This is how entries
    /// play one after another.
    /// </summary>
    void StartWaitedCoroutine(int index)
    {
        if (m_Enemy != null)
        {
            m_Enemy.EndAttack(index, m_BulletSequence[index].m_nPositionIndex);
        }

        for (int i = 0; i < m_BulletSequence.Length; ++i)
        {
            if (index == m_BulletSequence[i].m_nWaitSequenceIndex)
            {
                StartBulletPattern(i, m_BulletSequence[i]);
            }
        }
    }

    /// <summary>
    /// Fires nTurnCount turns of nBulletCount single bullets, each aimed at the player's current
    /// position and spaced fBulletDelay apart, with fTurnDelay after each turn. The direction goes
    /// to bullet.Set as a normalized vector rather than an angle, together with the three division
    /// settings.
    /// </summary>
    IEnumerator AimBullet(int index, CBulletSequence sequence)
    {
        float fSpeed = sequence.m_fShootPatternParameter[0];
        float fVelocity = sequence.m_fShootPatternParameter[1];
        // (int) truncates toward zero, so 2.9 in slot 2 gives 2 turns. A count of 0 or less skips
        // the loop, but both chain calls still happen.
        int nTurnCount = (int)sequence.m_fShootPatternParameter[2];
        float fTurnDelay = sequence.m_fShootPatternParameter[3];
        int nBulletCount = (int)sequence.m_fShootPatternParameter[4];
        float fBulletDelay = sequence.m_fShootPatternParameter[5];
        int nDivisionCount = (int)sequence.m_fShootPatternParameter[6];
        int nDivisionAngle = (int)sequence.m_fShootPatternParameter[7];
        float fDivisionTime = sequence.m_fShootPatternParameter[8];

        if (sequence.m_nPositionIndex >= m_ShootingTransform.Length) yield break;

        yield return new WaitForSeconds(sequence.m_fSequenceDelay);

        StartWithCoroutine(index);

        for (int i = 0; i < nTurnCount; ++i)
        {
            for (int j = 0; j < nBulletCount; ++j)
            {
                // Holds this shot while the owning enemy's collider is off, checking once per
                // physics step. The counters do not advance meanwhile, so shots are delayed, not
                // dropped.
                while (m_Enemy != null && m_Enemy.m_Collider != null && m_Enemy.m_Collider.enabled == false)
                {
                    yield return new WaitForFixedUpdate();
                }

                // Pop receives the enemy's IsBoss flag, or false without an enemy. A null result
                // skips the shot but still waits fBulletDelay, so a failed Pop thins the stream
                // without shifting its timing.
                CBullet bullet = (CBullet)CBulletManager.Instance.Pop(m_Enemy != null ? m_Enemy.IsBoss : false);
                if (bullet != null)
                {
                    bullet.m_Transform.position = m_ShootingTransform[sequence.m_nPositionIndex].position;
                    // Direction is player minus muzzle. Example: muzzle (0,2) and player (3,-2)
                    // give (3,-4), normalized to (0.6,-0.8). Without a player the bullet flies
                    // straight down.
                    if(m_Player != null)
                        m_vecTemp.Set(m_Player.position.x - m_ShootingTransform[sequence.m_nPositionIndex].position.x
                                , m_Player.position.y - m_ShootingTransform[sequence.m_nPositionIndex].position.y);
                    else
                        m_vecTemp.Set(0.0f, -1.0f);
                    m_vecTemp.Normalize();
                    bullet.Set(m_Enemy, sequence.m_nBulletIndex, sequence.m_nBulletDamage, ref m_vecTemp, fSpeed, fVelocity
                        , nDivisionCount, nDivisionAngle, fDivisionTime);

                    // The callback receives the same normalized vector by ref, before the next
                    // shot overwrites it.
                    if(sequence.m_CallbackEnemy != null)
                    {
                        sequence.m_CallbackEnemy.ShooterDirection(sequence.m_nPositionIndex, ref m_vecTemp);
                    }
                   
                    bullet.m_This.SetActive(true);
                }
                yield return new WaitForSeconds(fBulletDelay);
            }

            // The turn delay also runs after the last turn, so entries waiting on this one start
            // that much later.
            yield return new WaitForSeconds(fTurnDelay);
        }

        // Reached only when every turn completes. If the GameObject is deactivated mid-pattern the
        // coroutine stops, and waiting entries are never started.
        StartWaitedCoroutine(index);
    }

    /// <summary>
    /// Fires fans of nBulletCount bullets with no wait between bullets of a fan. It fires
    /// nTurnCount fans per group with fTurnDelay between them, and nTurnOfTurnCount groups with the
    /// group delay after each. The fan centre is the fixed angle in slot 6, the player when that
    /// slot is -1, or the enemy's m_Dir times angleValue when it is -2.
    /// </summary>
    IEnumerator NWayBullet(int index, CBulletSequence sequence)
    {
        float fSpeed = sequence.m_fShootPatternParameter[0];
        float fVelocity = sequence.m_fShootPatternParameter[1];
        int nTurnOfTurnCount = (int)sequence.m_fShootPatternParameter[2];
        float fTurnOfTrunDelay = sequence.m_fShootPatternParameter[3];
        int nTurnCount = (int)sequence.m_fShootPatternParameter[4];
        float fTurnDelay = sequence.m_fShootPatternParameter[5];
        int nAngle = (int)sequence.m_fShootPatternParameter[6];
        int nBulletCount = (int)sequence.m_fShootPatternParameter[7];
        int nBulletAngle = (int)sequence.m_fShootPatternParameter[8];
        int nDivisionCount = (int)sequence.m_fShootPatternParameter[9];
        int nDivisionAngle = (int)sequence.m_fShootPatternParameter[10];
        float fDivisionTime = sequence.m_fShootPatternParameter[11];

        // nCheck keeps the raw slot-6 value. nAngle is overwritten by aiming and could no longer
        // be tested for -1 or -2.
        int nCheck = nAngle;
        int nAngleBullet = 0;

        if (sequence.m_nPositionIndex >= m_ShootingTransform.Length) yield break;

        yield return new WaitForSeconds(sequence.m_fSequenceDelay);

        StartWithCoroutine(index);

        for (int t = 0; t < nTurnOfTurnCount; ++t)
        {
            for (int i = 0; i < nTurnCount; ++i)
            {
                for (int j = 0; j < nBulletCount; ++j)
                {
                    // If the collider turns off midway, the rest of the fan spawns in a later
                    // physics step. Because the centre is recomputed for every bullet, those
                    // remaining bullets aim at where the player is by then.
                    while (m_Enemy != null && m_Enemy.m_Collider != null && m_Enemy.m_Collider.enabled == false)
                    {
                        yield return new WaitForFixedUpdate();
                    }

                    CBullet bullet = (CBullet)CBulletManager.Instance.Pop(m_Enemy != null ? m_Enemy.IsBoss : false);
                    if (bullet != null)
                    {
                        // With -1 and no player, or -2 and no enemy, nAngle keeps that raw value
                        // and the fan centres on -1 or -2 degrees.
                        if (nCheck == -1 && m_Player != null)
                        {
                            m_vecTemp.Set(m_Player.position.x - m_ShootingTransform[sequence.m_nPositionIndex].position.x
                               , m_Player.position.y - m_ShootingTransform[sequence.m_nPositionIndex].position.y);
                            // -Atan2(-dx, dy) in degrees gives 0 for a target straight above, 90
                            // to the right, -90 to the left and ±180 below. The cast to int
                            // truncates toward zero.
                            nAngle = (int)(-Mathf.Atan2(-m_vecTemp.x, m_vecTemp.y) * Mathf.Rad2Deg);
                        }
                        else if(m_Enemy != null && nCheck == -2)
                        {
                            nAngle = (int)(m_Enemy.m_Dir * angleValue);
                        }

                        // Odd counts put one bullet on the centre: 3 bullets 15 apart around 0
                        // give -15, 0, 15. Even counts add half a step so the centre falls between
                        // two bullets: 4 bullets 10 apart give -15, -5, 5, 15. The half step uses
                        // integer division, so a step of 15 shifts by 7.
                        if (nBulletCount % 2 == 1)
                        {
                            nAngleBullet = (nAngle - (nBulletCount / 2) * nBulletAngle) + j * nBulletAngle;
                        }
                        else
                        {
                            nAngleBullet = (nAngle - (nBulletCount / 2) * nBulletAngle) + j * nBulletAngle + nBulletAngle / 2;
                        }

                        bullet.m_Transform.position = m_ShootingTransform[sequence.m_nPositionIndex].position;
                        bullet.Set(m_Enemy, sequence.m_nBulletIndex, sequence.m_nBulletDamage, nAngleBullet, fSpeed, fVelocity
                            , nDivisionCount, nDivisionAngle, fDivisionTime);

                        if (sequence.m_CallbackEnemy != null)
                        {
                            sequence.m_CallbackEnemy.ShooterDirection(sequence.m_nPositionIndex, nAngleBullet);
                        }

                        bullet.m_This.SetActive(true);
                    }
                    
                }

                yield return new WaitForSeconds(fTurnDelay);
            }

            // The group delay follows every group, including the last, before the waiting entries
            // start.
            yield return new WaitForSeconds(fTurnOfTrunDelay);
        }

        StartWaitedCoroutine(index);
    }

    /// <summary>
    /// Works like NWayBullet, but the fan centre is chosen once per turn and can move. Aimed and
    /// m_Dir-based centres get a random offset when nRandomAngleRange is positive, and a fixed
    /// centre is jittered around nAngle. With no random range, a fixed centre sweeps by
    /// nAngleDirectionValue each turn and reverses after each group.
    /// </summary>
    IEnumerator NWayBullet2(int index, CBulletSequence sequence)
    {
        float fSpeed = sequence.m_fShootPatternParameter[0];
        float fVelocity = sequence.m_fShootPatternParameter[1];
        int nTurnOfTurnCount = (int)sequence.m_fShootPatternParameter[2];
        float fTurnOfTrunDelay = sequence.m_fShootPatternParameter[3];
        int nTurnCount = (int)sequence.m_fShootPatternParameter[4];
        float fTurnDelay = sequence.m_fShootPatternParameter[5];
        int nAngle = (int)sequence.m_fShootPatternParameter[6];
        int nBulletCount = (int)sequence.m_fShootPatternParameter[7];
        int nBulletAngle = (int)sequence.m_fShootPatternParameter[8];
        int nRandomAngleRange = (int)sequence.m_fShootPatternParameter[9];
        int nAngleDirectionValue = (int)sequence.m_fShootPatternParameter[10];
        int nDivisionCount = (int)sequence.m_fShootPatternParameter[11];
        int nDivisionAngle = (int)sequence.m_fShootPatternParameter[12];
        float fDivisionTime = sequence.m_fShootPatternParameter[13];

        // nAngleDirection carries the centre from turn to turn and group to group. It restarts
        // from nAngle at a group start only when a random range is set.
        int nCheck = nAngle;
        int nAngleBullet = 0;
        int nAngleDirection = nAngle;
        if (sequence.m_nPositionIndex >= m_ShootingTransform.Length) yield break;

        yield return new WaitForSeconds(sequence.m_fSequenceDelay);

        // nDirection flips sign after every group, so the sweep goes back over the same arc.
        int nDirection = 1;
        StartWithCoroutine(index);

        for (int t = 0; t < nTurnOfTurnCount; ++t)
        {
            if(nRandomAngleRange > 0)
            {
                nAngleDirection = nAngle;
            }
            for (int i = 0; i < nTurnCount; ++i)
            {
                // A -1 parameter without a player, or -2 without an enemy, falls through to the
                // later branches, which treat -1 or -2 as a plain fixed angle.
                if(nCheck == -1 && m_Player != null)
                {
                    m_vecTemp.Set(m_Player.position.x - m_ShootingTransform[sequence.m_nPositionIndex].position.x
                               , m_Player.position.y - m_ShootingTransform[sequence.m_nPositionIndex].position.y);
                    nAngleDirection = (int)(-Mathf.Atan2(-m_vecTemp.x, m_vecTemp.y) * Mathf.Rad2Deg);
                    if(nRandomAngleRange > 0)
                    {
                        // Integer Random.Range excludes its maximum, so a range of 5 adds -5 to 4
                        // degrees.
                        nAngleDirection += Random.Range(-nRandomAngleRange, nRandomAngleRange);
                    }
                }else if(m_Enemy != null && nCheck == -2)
                {
                    nAngleDirection = (int)(m_Enemy.m_Dir * angleValue);
                    if(nRandomAngleRange > 0)
                    {
                        nAngleDirection += Random.Range(-nRandomAngleRange, nRandomAngleRange);
                    }
                }
                else if(nRandomAngleRange > 0)
                {
                    nAngleDirection = nAngle  + Random.Range(-nRandomAngleRange, nRandomAngleRange);
                }
                else
                {
                    // Sweep example: nAngle 0, step 10 and three turns per group give centres 10,
                    // 20, 30 for the first group, then 20, 10, 0, then 10, 20, 30 again. The first
                    // turn already moves by one step.
                    nAngleDirection += (nDirection * nAngleDirectionValue);
                }

                // Every bullet of the fan uses the same centre chosen above, even if a collider
                // pause splits the fan across physics steps.
                for (int j = 0; j < nBulletCount; ++j)
                {
                    while (m_Enemy != null && m_Enemy.m_Collider != null && m_Enemy.m_Collider.enabled == false)
                    {
                        yield return new WaitForFixedUpdate();
                    }

                    CBullet bullet = (CBullet)CBulletManager.Instance.Pop(m_Enemy != null ? m_Enemy.IsBoss : false);
                    if (bullet != null)
                    {
                        if (nBulletCount % 2 == 1)
                        {
                            nAngleBullet = nAngleDirection - (nBulletCount / 2) * nBulletAngle + j * nBulletAngle;
                        }
                        else
                        {
                            nAngleBullet = nAngleDirection - (nBulletCount / 2) * nBulletAngle + j * nBulletAngle + nBulletAngle / 2;
                        }

                        bullet.m_Transform.position = m_ShootingTransform[sequence.m_nPositionIndex].position;
                        bullet.Set(m_Enemy, sequence.m_nBulletIndex, sequence.m_nBulletDamage, nAngleBullet, fSpeed, fVelocity
                            , nDivisionCount, nDivisionAngle, fDivisionTime);
                        bullet.m_This.SetActive(true);

                        if (sequence.m_CallbackEnemy != null)
                        {
                            sequence.m_CallbackEnemy.ShooterDirection(sequence.m_nPositionIndex, nAngleBullet);
                        }
                    }
                    
                }

                yield return new WaitForSeconds(fTurnDelay);
            }

            yield return new WaitForSeconds(fTurnOfTrunDelay);
            // Flipped after the group delay, so the next group's first turn steps in the opposite
            // direction.
            nDirection *= -1;
        }

        StartWaitedCoroutine(index);
    }

    /// <summary>
    /// Uses the same centre selection and sweep as NWayBullet2, but each bullet spawns at a
    /// distance from the muzzle along its own direction, so a fan begins as an arc instead of a
    /// point.
    /// </summary>
    IEnumerator NWayBullet3(int index, CBulletSequence sequence)
    {
        float fSpeed = sequence.m_fShootPatternParameter[0];
        float fVelocity = sequence.m_fShootPatternParameter[1];
        int nTurnOfTurnCount = (int)sequence.m_fShootPatternParameter[2];
        float fTurnOfTrunDelay = sequence.m_fShootPatternParameter[3];
        int nTurnCount = (int)sequence.m_fShootPatternParameter[4];
        float fTurnDelay = sequence.m_fShootPatternParameter[5];
        int nAngle = (int)sequence.m_fShootPatternParameter[6];
        int nBulletCount = (int)sequence.m_fShootPatternParameter[7];
        int nBulletAngle = (int)sequence.m_fShootPatternParameter[8];
        int nRandomAngleRange = (int)sequence.m_fShootPatternParameter[9];
        int nAngleDirectionValue = (int)sequence.m_fShootPatternParameter[10];
        // Slot 11 scales the spawn offset; because of it the division slots sit one later than in
        // NWayBullet2.
        float fDistance = sequence.m_fShootPatternParameter[11];
        int nDivisionCount = (int)sequence.m_fShootPatternParameter[12];
        int nDivisionAngle = (int)sequence.m_fShootPatternParameter[13];
        float fDivisionTime = sequence.m_fShootPatternParameter[14];

        int nCheck = nAngle;
        int nAngleBullet = 0;
        int nAngleDirection = nAngle;
        if (sequence.m_nPositionIndex >= m_ShootingTransform.Length) yield break;

        yield return new WaitForSeconds(sequence.m_fSequenceDelay);

        int nDirection = 1;
        StartWithCoroutine(index);

        for (int t = 0; t < nTurnOfTurnCount; ++t)
        {
            if (nRandomAngleRange > 0)
            {
                nAngleDirection = nAngle;
            }
            for (int i = 0; i < nTurnCount; ++i)
            {
                if (nCheck == -1 && m_Player != null)
                {
                    m_vecTemp.Set(m_Player.position.x - m_ShootingTransform[sequence.m_nPositionIndex].position.x
                               , m_Player.position.y - m_ShootingTransform[sequence.m_nPositionIndex].position.y);
                    nAngleDirection = (int)(-Mathf.Atan2(-m_vecTemp.x, m_vecTemp.y) * Mathf.Rad2Deg);
                    if (nRandomAngleRange > 0)
                    {
                        nAngleDirection += Random.Range(-nRandomAngleRange, nRandomAngleRange);
                    }
                }
                else if (m_Enemy != null && nCheck == -2)
                {
                    nAngleDirection = (int)(m_Enemy.m_Dir * angleValue);
                    if (nRandomAngleRange > 0)
                    {
                        nAngleDirection += Random.Range(-nRandomAngleRange, nRandomAngleRange);
                    }
                }
                else if (nRandomAngleRange > 0)
                {
                    nAngleDirection = nAngle + Random.Range(-nRandomAngleRange, nRandomAngleRange);
                }
                else
                {
                    nAngleDirection += (nDirection * nAngleDirectionValue);
                }

                for (int j = 0; j < nBulletCount; ++j)
                {
                    while (m_Enemy != null && m_Enemy.m_Collider != null && m_Enemy.m_Collider.enabled == false)
                    {
                        yield return new WaitForFixedUpdate();
                    }

                    CBullet bullet = (CBullet)CBulletManager.Instance.Pop(m_Enemy != null ? m_Enemy.IsBoss : false);
                    if (bullet != null)
                    {
                        if (nBulletCount % 2 == 1)
                        {
                            nAngleBullet = nAngleDirection - (nBulletCount / 2) * nBulletAngle + j * nBulletAngle;
                        }
                        else
                        {
                            nAngleBullet = nAngleDirection - (nBulletCount / 2) * nBulletAngle + j * nBulletAngle + nBulletAngle / 2;
                        }

                        // Wraps the angle into 0..359 for the table lookups. C# % keeps the sign
                        // of its left operand, so a second correction is needed: -400 gives -40 %
                        // 360 = -40, then 320, and -800 gives -440 % 360 = -80, then 280.
                        int nAngleIndex = (360 + nAngleBullet) % 360;
                        if (nAngleIndex < 0)
                            nAngleIndex = 360 + nAngleIndex;
                        if (nAngleIndex >= 360) nAngleIndex = 359;
                        
                        // The offset is the table entry for that degree times 0.001 times
                        // fDistance, from the sine table for x and the cosine table for y. The
                        // extra % Length keeps each index inside its table whatever that table's
                        // length.
                        m_vecDirection.Set(m_ShootingTransform[sequence.m_nPositionIndex].position.x + CUtil.m_SinTable[nAngleIndex % CUtil.m_SinTable.Length] * 0.001f * fDistance
                            , m_ShootingTransform[sequence.m_nPositionIndex].position.y + CUtil.m_CosTable[nAngleIndex % CUtil.m_CosTable.Length] * 0.001f * fDistance);
                        bullet.m_Transform.position = m_vecDirection;
                        bullet.Set(m_Enemy, sequence.m_nBulletIndex, sequence.m_nBulletDamage, nAngleBullet, fSpeed, fVelocity
                            , nDivisionCount, nDivisionAngle, fDivisionTime);
                        bullet.m_This.SetActive(true);

                        if (sequence.m_CallbackEnemy != null)
                        {
                            sequence.m_CallbackEnemy.ShooterDirection(sequence.m_nPositionIndex, nAngleBullet);
                        }
                    }

                }

                yield return new WaitForSeconds(fTurnDelay);
            }

            yield return new WaitForSeconds(fTurnOfTrunDelay);
            nDirection *= -1;
        }

        StartWaitedCoroutine(index);
    }

    /// <summary>
    /// Fires nBulletCount single bullets fBulletDelay apart per turn, stepping the angle by
    /// nBulletAngle before each shot. Each bullet gets fAngleVelocity instead of division settings.
    /// Between turns there is no wait beyond the last bullet's delay.
    /// </summary>
    IEnumerator TornadoBullet(int index, CBulletSequence sequence)
    {
        float fSpeed = sequence.m_fShootPatternParameter[0];
        float fVelocity = sequence.m_fShootPatternParameter[1];
        int nAngle = (int)sequence.m_fShootPatternParameter[2];
        float fAngleVelocity = sequence.m_fShootPatternParameter[3];
        int nTurnCount = (int)sequence.m_fShootPatternParameter[4];
        int nTurnDirection = (int)sequence.m_fShootPatternParameter[5];
        int nBulletCount = (int)sequence.m_fShootPatternParameter[6];
        float fBulletDelay = sequence.m_fShootPatternParameter[7];
        int nBulletAngle = (int)sequence.m_fShootPatternParameter[8];

        // nAngleBullet persists across turns; after each turn the code decides whether it keeps
        // going from there or restarts.
        int nAngleBullet = nAngle;

        if (sequence.m_nPositionIndex >= m_ShootingTransform.Length) yield break;

        yield return new WaitForSeconds(sequence.m_fSequenceDelay);

        StartWithCoroutine(index);
        int nDirection = 1;
        for (int i = 0; i < nTurnCount; ++i)
        {
            for (int j = 0; j < nBulletCount; ++j)
            {
                while (m_Enemy != null && m_Enemy.m_Collider != null && m_Enemy.m_Collider.enabled == false)
                {
                    yield return new WaitForFixedUpdate();
                }

                CBullet bullet = (CBullet)CBulletManager.Instance.Pop(m_Enemy != null ? m_Enemy.IsBoss : false);
                if (bullet != null)
                {
                    // The step is added before firing, so the first bullet flies at nAngle +
                    // nBulletAngle, not at nAngle. Only bullets actually obtained advance the
                    // angle; a null Pop leaves it in place.
                    nAngleBullet += nDirection * (nBulletAngle);

                    bullet.m_Transform.position = m_ShootingTransform[sequence.m_nPositionIndex].position;
                    bullet.Set(m_Enemy, sequence.m_nBulletIndex, sequence.m_nBulletDamage, nAngleBullet, fSpeed, fVelocity, fAngleVelocity);
                    bullet.m_This.SetActive(true);

                    if (sequence.m_CallbackEnemy != null)
                    {
                        sequence.m_CallbackEnemy.ShooterDirection(sequence.m_nPositionIndex, nAngleBullet);
                    }
                }
                yield return new WaitForSeconds(fBulletDelay);
            }

            // nTurnDirection 1 reverses the step so the next turn sweeps back: start 0, step 10
            // and three bullets give 10, 20, 30, then 20, 10, 0. Any other value resets to nAngle,
            // so every turn repeats 10, 20, 30.
            if (nTurnDirection == 1)
            {
                nDirection *= -1;
            }
            else
            {
                nAngleBullet = nAngle;
            }
        }

        StartWaitedCoroutine(index);
    }

    /// <summary>
    /// Fires nTurnCount rings of nBulletCount bullets spread over 360 degrees around nAngle, with
    /// fTurnDelay between rings. Each ring spawns in one frame unless a collider pause splits it.
    /// Bullets get only speed and velocity.
    /// </summary>
    IEnumerator CircleBullet(int index, CBulletSequence sequence)
    {
        float fSpeed = sequence.m_fShootPatternParameter[0];
        float fVelocity = sequence.m_fShootPatternParameter[1];
        int nTurnCount = (int)sequence.m_fShootPatternParameter[2];
        float fTurnDelay = sequence.m_fShootPatternParameter[3];
        int nAngle = (int)sequence.m_fShootPatternParameter[4];
        int nBulletCount = (int)sequence.m_fShootPatternParameter[5];
        // The step is integer. A count of 0 throws DivideByZeroException as soon as StartCoroutine
        // runs the body, and counts that do not divide 360 leave a gap: 7 bullets step 51 degrees,
        // covering 357.
        int nBulletAngle = 360 / nBulletCount;
        int nAngleBullet = 0;

        if (sequence.m_nPositionIndex >= m_ShootingTransform.Length) yield break;

        yield return new WaitForSeconds(sequence.m_fSequenceDelay);

        StartWithCoroutine(index);

        for (int i = 0; i < nTurnCount; ++i)
        {
            for (int j = 0; j < nBulletCount; ++j)
            {
                while (m_Enemy != null && m_Enemy.m_Collider != null && m_Enemy.m_Collider.enabled == false)
                {
                    yield return new WaitForFixedUpdate();
                }

                CBullet bullet = (CBullet)CBulletManager.Instance.Pop(m_Enemy != null ? m_Enemy.IsBoss : false);
                if (bullet != null)
                {
                    // Uses the same centring as the fans. Example: 8 bullets, step 45, nAngle 0
                    // give (0 - 180) + j*45 + 22 = -158, -113, -68, -23, 22, 67, 112, 157, because
                    // 45/2 is 22.
                    if (nBulletCount % 2 == 1)
                    {
                        nAngleBullet = (nAngle - (nBulletCount / 2) * nBulletAngle) + j * nBulletAngle;
                    }
                    else
                    {
                        nAngleBullet = (nAngle - (nBulletCount / 2) * nBulletAngle) + j * nBulletAngle + nBulletAngle / 2;
                    }

                    bullet.m_Transform.position = m_ShootingTransform[sequence.m_nPositionIndex].position;
                    bullet.Set(m_Enemy, sequence.m_nBulletIndex, sequence.m_nBulletDamage, nAngleBullet, fSpeed, fVelocity);
                    bullet.m_This.SetActive(true);

                    if (sequence.m_CallbackEnemy != null)
                    {
                        sequence.m_CallbackEnemy.ShooterDirection(sequence.m_nPositionIndex, nAngleBullet);
                    }
                }
            }

            yield return new WaitForSeconds(fTurnDelay);
        }

        StartWaitedCoroutine(index);
    }

    /// <summary>
    /// Fires the same rings as CircleBullet, but the ring centre turns by nBulletAngleValue after
    /// each ring, so successive rings interleave or spiral.
    /// </summary>
    IEnumerator CircleBullet2(int index, CBulletSequence sequence)
    {
        float fSpeed = sequence.m_fShootPatternParameter[0];
        float fVelocity = sequence.m_fShootPatternParameter[1];
        int nTurnCount = (int)sequence.m_fShootPatternParameter[2];
        float fTurnDelay = sequence.m_fShootPatternParameter[3];
        int nAngle = (int)sequence.m_fShootPatternParameter[4];
        int nBulletCount = (int)sequence.m_fShootPatternParameter[5];
        int nBulletAngle = 360 / nBulletCount;
        int nBulletAngleValue = (int)sequence.m_fShootPatternParameter[6];
        int nAngleBullet = 0;

        if (sequence.m_nPositionIndex >= m_ShootingTransform.Length) yield break;

        yield return new WaitForSeconds(sequence.m_fSequenceDelay);

        StartWithCoroutine(index);

        for (int i = 0; i < nTurnCount; ++i)
        {
            for (int j = 0; j < nBulletCount; ++j)
            {
                while (m_Enemy != null && m_Enemy.m_Collider != null && m_Enemy.m_Collider.enabled == false)
                {
                    yield return new WaitForFixedUpdate();
                }

                CBullet bullet = (CBullet)CBulletManager.Instance.Pop(m_Enemy != null ? m_Enemy.IsBoss : false);
                if (bullet != null)
                {
                    if (nBulletCount % 2 == 1)
                    {
                        nAngleBullet = (nAngle - (nBulletCount / 2) * nBulletAngle) + j * nBulletAngle;
                    }
                    else
                    {
                        nAngleBullet = (nAngle - (nBulletCount / 2) * nBulletAngle) + j * nBulletAngle + nBulletAngle / 2;
                    }

                    bullet.m_Transform.position = m_ShootingTransform[sequence.m_nPositionIndex].position;
                    bullet.Set(m_Enemy, sequence.m_nBulletIndex, sequence.m_nBulletDamage, nAngleBullet, fSpeed, fVelocity);
                    bullet.m_This.SetActive(true);

                    if (sequence.m_CallbackEnemy != null)
                    {
                        sequence.m_CallbackEnemy.ShooterDirection(sequence.m_nPositionIndex, nAngleBullet);
                    }
                }
            }

            // Example: 6 bullets (step 60) with a turn of 30 put ring one at -150, -90, -30, 30,
            // 90, 150 and ring two at -120, -60, 0, 60, 120, 180, filling the gaps.
            nAngle += nBulletAngleValue;
            yield return new WaitForSeconds(fTurnDelay);
        }

        StartWaitedCoroutine(index);
    }

    /// <summary>
    /// Fires nTurnCount bursts of nBulletCount bullets, each burst in one frame. Each bullet gets
    /// its own random angle around the centre and its own random speed and velocity, and the wait
    /// between bursts is random too. The centre follows the same -1 and -2 rules as NWayBullet.
    /// </summary>
    IEnumerator RandomBullet(int index, CBulletSequence sequence)
    {
        float fSpeed = sequence.m_fShootPatternParameter[0];
        float fSpeedRange = sequence.m_fShootPatternParameter[1];
        float fVelocity = sequence.m_fShootPatternParameter[2];
        float fVelocityRange = sequence.m_fShootPatternParameter[3];
        int nAngle = (int)sequence.m_fShootPatternParameter[4];
        int nAngleRange = (int)sequence.m_fShootPatternParameter[5];
        int nTurnCount = (int)sequence.m_fShootPatternParameter[6];
        float fTurnDelay = sequence.m_fShootPatternParameter[7];
        float fTurnDelayRange = sequence.m_fShootPatternParameter[8];
        int nBulletCount = (int)sequence.m_fShootPatternParameter[9];
        int nCheck = nAngle;

        if (sequence.m_nPositionIndex >= m_ShootingTransform.Length) yield break;

        yield return new WaitForSeconds(sequence.m_fSequenceDelay);

        StartWithCoroutine(index);

        for (int i = 0; i < nTurnCount; ++i)
        {
            for (int j = 0; j < nBulletCount; ++j)
            {
                while (m_Enemy != null && m_Enemy.m_Collider != null && m_Enemy.m_Collider.enabled == false)
                {
                    yield return new WaitForFixedUpdate();
                }

                CBullet bullet = (CBullet)CBulletManager.Instance.Pop(m_Enemy != null ? m_Enemy.IsBoss : false);
                if (bullet != null)
                {
                    if (nCheck == -1 && m_Player != null)
                    {
                        m_vecTemp.Set(m_Player.position.x - m_ShootingTransform[sequence.m_nPositionIndex].position.x
                          , m_Player.position.y - m_ShootingTransform[sequence.m_nPositionIndex].position.y);
                        nAngle = (int)(-Mathf.Atan2(-m_vecTemp.x, m_vecTemp.y) * Mathf.Rad2Deg);
                    }else if(m_Enemy != null && nCheck == -2)
                    {
                        nAngle = (int)(m_Enemy.m_Dir * angleValue);
                    }

                    bullet.m_Transform.position = m_ShootingTransform[sequence.m_nPositionIndex].position;
                    // Integer Random.Range excludes its maximum, so an angle range of 10 yields
                    // -10 to 9 and a range of 0 yields 0. The float ranges used for speed,
                    // velocity and delay include both ends.
                    int nDir = nAngle + Random.Range(-nAngleRange, nAngleRange);
                    bullet.Set(m_Enemy, sequence.m_nBulletIndex, sequence.m_nBulletDamage, nDir
                        , fSpeed + Random.Range(-fSpeedRange, fSpeedRange), fVelocity + Random.Range(-fVelocityRange, fVelocityRange));
                    bullet.m_This.SetActive(true);

                    if (sequence.m_CallbackEnemy != null)
                    {
                        sequence.m_CallbackEnemy.ShooterDirection(sequence.m_nPositionIndex, nDir);
                    }
                }
            }

            // The delay jitter is drawn once per burst, so all bullets of a burst share their
            // timing.
            yield return new WaitForSeconds(fTurnDelay + Random.Range(-fTurnDelayRange, fTurnDelayRange));
        }

        StartWaitedCoroutine(index);
    }

    /// <summary>
    /// Fires a stream of single bullets in one direction, fBulletDelay apart, nBulletCount per turn
    /// for nTurnCount turns with fTurnDelay after each. The direction is the fixed slot-2 angle, or
    /// is recomputed for every bullet from the player (-1) or from m_Dir (-2). Each bullet also
    /// gets the division settings.
    /// </summary>
    IEnumerator DirectionBullet(int index, CBulletSequence sequence)
    {
        float fSpeed = sequence.m_fShootPatternParameter[0];
        float fVelocity = sequence.m_fShootPatternParameter[1];
        int nAngle = (int)sequence.m_fShootPatternParameter[2];
        int nTurnCount = (int)sequence.m_fShootPatternParameter[3];
        float fTurnDelay = sequence.m_fShootPatternParameter[4];
        int nBulletCount = (int)sequence.m_fShootPatternParameter[5];
        float fBulletDelay = sequence.m_fShootPatternParameter[6];
        int nDivisionCount = (int)sequence.m_fShootPatternParameter[7];
        int nDivisionAngle = (int)sequence.m_fShootPatternParameter[8];
        float fDivisionTime = sequence.m_fShootPatternParameter[9];
        int nCheck = nAngle;

        if (sequence.m_nPositionIndex >= m_ShootingTransform.Length) yield break;

        yield return new WaitForSeconds(sequence.m_fSequenceDelay);

        StartWithCoroutine(index);

        for (int i = 0; i < nTurnCount; ++i)
        {
            for (int j = 0; j < nBulletCount; ++j)
            {
                while (m_Enemy != null && m_Enemy.m_Collider != null && m_Enemy.m_Collider.enabled == false)
                {
                    yield return new WaitForFixedUpdate();
                }

                CBullet bullet = (CBullet)CBulletManager.Instance.Pop(m_Enemy != null ? m_Enemy.IsBoss : false);
                if (bullet != null)
                {
                    if (nCheck == -1 && m_Player != null)
                    {
                        m_vecTemp.Set(m_Player.position.x - m_ShootingTransform[sequence.m_nPositionIndex].position.x
                          , m_Player.position.y - m_ShootingTransform[sequence.m_nPositionIndex].position.y);
                        nAngle = (int)(-Mathf.Atan2(-m_vecTemp.x, m_vecTemp.y) * Mathf.Rad2Deg);
                    }else if(m_Enemy != null && nCheck == -2)
                    {
                        nAngle = (int)(m_Enemy.m_Dir * angleValue);
                    }

                    bullet.m_Transform.position = m_ShootingTransform[sequence.m_nPositionIndex].position;
                    bullet.Set(m_Enemy, sequence.m_nBulletIndex, sequence.m_nBulletDamage, nAngle, fSpeed, fVelocity
                        , nDivisionCount, nDivisionAngle, fDivisionTime);
                    bullet.m_This.SetActive(true);

                    if (sequence.m_CallbackEnemy != null)
                    {
                        sequence.m_CallbackEnemy.ShooterDirection(sequence.m_nPositionIndex, nAngle);
                    }
                }

                // Because the direction is recomputed after each delay, an aimed stream bends to
                // follow a moving player.
                yield return new WaitForSeconds(fBulletDelay);
            }

            yield return new WaitForSeconds(fTurnDelay);
        }

        StartWaitedCoroutine(index);
    }

    /// <summary>
    /// Fires nTurnCount identical rings starting at 0 degrees, with fAngleVelocity handed to every
    /// bullet. Unlike CircleBullet it has no centre parameter and no half-step offset: 4 bullets
    /// give 0, 90, 180 and 270.
    /// </summary>
    IEnumerator RotationBullet(int index, CBulletSequence sequence)
    {
        float fSpeed = sequence.m_fShootPatternParameter[0];
        float fVelocity = sequence.m_fShootPatternParameter[1];
        int nTurnCount = (int)sequence.m_fShootPatternParameter[2];
        float fTurnDelay = sequence.m_fShootPatternParameter[3];
        float fAngleVelocity = sequence.m_fShootPatternParameter[4];
        int nBulletCount = (int)sequence.m_fShootPatternParameter[5];
        // A count of 0 throws DivideByZeroException when the coroutine starts.
        int nBulletAngle = 360 / nBulletCount;
        int nAngleBullet = 0;

        if (sequence.m_nPositionIndex >= m_ShootingTransform.Length) yield break;

        yield return new WaitForSeconds(sequence.m_fSequenceDelay);

        StartWithCoroutine(index);

        for (int i = 0; i < nTurnCount; ++i)
        {
            for (int j = 0; j < nBulletCount; ++j)
            {
                while (m_Enemy != null && m_Enemy.m_Collider != null && m_Enemy.m_Collider.enabled == false)
                {
                    yield return new WaitForFixedUpdate();
                }

                CBullet bullet = (CBullet)CBulletManager.Instance.Pop(m_Enemy != null ? m_Enemy.IsBoss : false);
                if (bullet != null)
                {
                    nAngleBullet = j * nBulletAngle;

                    bullet.m_Transform.position = m_ShootingTransform[sequence.m_nPositionIndex].position;
                    bullet.Set(m_Enemy, sequence.m_nBulletIndex, sequence.m_nBulletDamage, nAngleBullet, fSpeed, fVelocity, fAngleVelocity);
                    bullet.m_This.SetActive(true);

                    if (sequence.m_CallbackEnemy != null)
                    {
                        sequence.m_CallbackEnemy.ShooterDirection(sequence.m_nPositionIndex, nAngleBullet);
                    }
                }

            }

            yield return new WaitForSeconds(fTurnDelay);
        }

        StartWaitedCoroutine(index);
    }

    IEnumerator AimRotationBullet(int index, CBulletSequence sequence)
    {
        yield return new WaitForSeconds(sequence.m_fSequenceDelay);
        
    }

    /// <summary>
    /// Fires a stream of shots; each shot is one bullet or nRensou bullets side by side. Speed
    /// rises by fSpeedAdd within a turn and resets at each new turn. iBulletSearch 0 or less aims
    /// once per turn, 1 or more re-aims every shot, and 2 with several lanes lets each lane fix its
    /// own aim at the first shot of a turn. A positive iBulletAngle limits how far the angle turns
    /// toward the player per shot.
    /// </summary>
    IEnumerator MuchiBullet(int index, CBulletSequence sequence)
    {
        float fSpeed = sequence.m_fShootPatternParameter[0];
        // fSpeedSave restores the starting speed at each turn, so speeds climb only within a turn:
        // speed 3, add 0.5 and four shots give 3, 3.5, 4 and 4.5 every turn.
        float fSpeedSave = fSpeed;
        float fVelocity = sequence.m_fShootPatternParameter[1];
        int nTurnCount = (int)sequence.m_fShootPatternParameter[2];
        float fTurnDelay = sequence.m_fShootPatternParameter[3];
        int nBulletCount = (int)sequence.m_fShootPatternParameter[4];
        float fBulletDelay = sequence.m_fShootPatternParameter[5];
        float fSpeedAdd = sequence.m_fShootPatternParameter[6];
        int nRensou = (int)sequence.m_fShootPatternParameter[7];
        float fRensouRange = sequence.m_fShootPatternParameter[8];
        int iBulletSearch = (int)sequence.m_fShootPatternParameter[9];
        int iBulletAngle = (int)sequence.m_fShootPatternParameter[10];

        int nAngleBullet = 0;
        // Stays 0 in this pattern, so bullets receive no angular velocity from it.
        float fAngleVelocity = 0.0f;

        // Per-lane aim angles and flags marking whether each lane has fixed its aim this turn.
        // They are used only with iBulletSearch 2, and both are cleared at every turn start.
        int[] iAngleSet = new int[nRensou];
        int[] iAngle = new int[nRensou];

        if (sequence.m_nPositionIndex >= m_ShootingTransform.Length)
            yield break;

        yield return new WaitForSeconds(sequence.m_fSequenceDelay);

        StartWithCoroutine(index);

        // Declared outside the turn loop, so without a player the last aim carries over to later
        // turns; it starts at 0.
        int iBaseAngle = 0;

        for (int i = 0; i < nTurnCount; ++i)
        {
            int nAngle = 0;
            fSpeed = fSpeedSave;

            if (m_Player != null && iBulletSearch <= 0)
            {
                m_vecTemp.Set((float)m_Player.position.x - (float)m_ShootingTransform[sequence.m_nPositionIndex].position.x
                    , (float)m_Player.position.y - (float)m_ShootingTransform[sequence.m_nPositionIndex].position.y);
                iBaseAngle = (int)(-Mathf.Atan2(-m_vecTemp.x, m_vecTemp.y) * Mathf.Rad2Deg);
            }

            for (int p = 0; p < nRensou; p++)
            {
                iAngleSet[p] = 0;
                iAngle[p] = 0;
            }

            for (int j = 0; j < nBulletCount; ++j)
            {
                if (m_Player != null && iBulletSearch >= 1)
                {
                    m_vecTemp.Set((float)m_Player.position.x - (float)m_ShootingTransform[sequence.m_nPositionIndex].position.x
                    , (float)m_Player.position.y - (float)m_ShootingTransform[sequence.m_nPositionIndex].position.y);
                    iBaseAngle = (int)(-Mathf.Atan2(-m_vecTemp.x, m_vecTemp.y) * Mathf.Rad2Deg);
                }

                CBullet bullet;
                if (nRensou <= 1)
                {
                    // Turns iBaseAngle toward the player by at most iBulletAngle degrees per shot
                    // and snaps on arrival: base 0, target 25 and limit 10 give 10, 20, 25. With
                    // iBulletSearch 1 or more the base was just set to the target, so the limit
                    // has an effect only when the aim is taken once per turn.
                    if (iBulletAngle > 0)
                    {
                        m_vecTemp.Set((float)m_Player.position.x - (float)m_ShootingTransform[sequence.m_nPositionIndex].position.x
                           , (float)m_Player.position.y - (float)m_ShootingTransform[sequence.m_nPositionIndex].position.y);
                        nAngle = (int)(-Mathf.Atan2(-m_vecTemp.x, m_vecTemp.y) * Mathf.Rad2Deg);
                        if (iBaseAngle != nAngle)
                        {
                            if (iBaseAngle > nAngle)
                            {
                                iBaseAngle -= iBulletAngle;
                                if (iBaseAngle <= nAngle)
                                {
                                    iBaseAngle = nAngle;
                                }
                            }
                            else
                            {
                                iBaseAngle += iBulletAngle;
                                if (iBaseAngle >= nAngle)
                                {
                                    iBaseAngle = nAngle;
                                }
                            }
                        }
                    }

                    while (m_Enemy != null && m_Enemy.m_Collider != null && m_Enemy.m_Collider.enabled == false)
                    {
                        yield return new WaitForFixedUpdate();
                    }

                    bullet = (CBullet)CBulletManager.Instance.Pop(m_Enemy != null ? m_Enemy.IsBoss : false);
                    if (bullet != null)
                    {
                        bullet.m_Transform.position = m_ShootingTransform[sequence.m_nPositionIndex].position;
                        bullet.Set(m_Enemy, sequence.m_nBulletIndex, sequence.m_nBulletDamage, iBaseAngle, fSpeed, fVelocity, fAngleVelocity);
                        bullet.m_This.SetActive(true);
                        if (sequence.m_CallbackEnemy != null)
                        {
                            sequence.m_CallbackEnemy.ShooterDirection(sequence.m_nPositionIndex, nAngleBullet);
                        }
                    }
                }
                else
                {
                    // Lanes: (bx, by) is the unit vector 90 degrees clockwise from the base
                    // direction in the aiming convention, and the lanes are laid out along it so
                    // they fly side by side.
                    Vector2 pos = (Vector2)m_ShootingTransform[sequence.m_nPositionIndex].position;

                    float bx = Mathf.Sin((float)(iBaseAngle + 90) * Mathf.Deg2Rad);
                    float by = Mathf.Cos((float)(iBaseAngle + 90) * Mathf.Deg2Rad);

                    // Offsets start at fRensouRange * (n/2), minus half a spacing for an even
                    // count, and fall by fRensouRange per lane. Example: 3 lanes with spacing 2
                    // sit at 2, 0, -2, and 4 lanes at 3, 1, -1, -3, centred on the muzzle.
                    int nRensou2 = nRensou / 2;
                    float range = fRensouRange * (float)nRensou2;
                    if ((nRensou & 1) == 0)
                    {
                        range -= fRensouRange / 2.0f;
                    }

                    for (int p = 0; p < nRensou; p++)
                    {
                        Vector2 posw;

                        posw.x = bx * range + pos.x;
                        posw.y = by * range + pos.y;

                        // Lanes fire at their own fixed angle only with iBulletSearch 2; otherwise
                        // every lane takes iBaseAngle and all lanes fly parallel.
                        if (m_Player != null && iBulletSearch == 2)
                        {
                            if (iAngleSet[p] == 0)
                            {
                                m_vecTemp.Set((float)m_Player.position.x - (float)posw.x, (float)m_Player.position.y - (float)posw.y);
                                nAngle = (int)(-Mathf.Atan2(-m_vecTemp.x, m_vecTemp.y) * Mathf.Rad2Deg);
                                iAngle[p] = nAngle;
                                iAngleSet[p] = 1;
                            }
                        }
                        else
                        {
                            iAngle[p] = iBaseAngle;
                        }

                        // The turn limit then applies per lane, measured from that lane's own
                        // position, so lanes can converge on the player.
                        if (iBulletAngle > 0)
                        {
                            m_vecTemp.Set((float)m_Player.position.x - (float)posw.x, (float)m_Player.position.y - (float)posw.y);
                            nAngle = (int)(-Mathf.Atan2(-m_vecTemp.x, m_vecTemp.y) * Mathf.Rad2Deg);
                            if (iAngle[p] != nAngle)
                            {
                                if (iAngle[p] > nAngle)
                                {
                                    iAngle[p] -= iBulletAngle;
                                    if (iAngle[p] <= nAngle)
                                    {
                                        iAngle[p] = nAngle;
                                    }
                                }
                                else
                                {
                                    iAngle[p] += iBulletAngle;
                                    if (iAngle[p] >= nAngle)
                                    {
                                        iAngle[p] = nAngle;
                                    }
                                }
                            }
                        }

                        while (m_Enemy != null && m_Enemy.m_Collider != null && m_Enemy.m_Collider.enabled == false)
                        {
                            yield return new WaitForFixedUpdate();
                        }

                        bullet = (CBullet)CBulletManager.Instance.Pop(m_Enemy != null ? m_Enemy.IsBoss : false);
                        if (bullet != null)
                        {
                            // All lanes of a shot spawn in the same frame unless a collider pause
                            // falls between lanes.
                            bullet.m_Transform.position = posw;
                            bullet.Set(m_Enemy, sequence.m_nBulletIndex, sequence.m_nBulletDamage, iAngle[p], fSpeed, fVelocity, fAngleVelocity);
                            bullet.m_This.SetActive(true);
                            if (sequence.m_CallbackEnemy != null)
                            {
                                sequence.m_CallbackEnemy.ShooterDirection(sequence.m_nPositionIndex, nAngleBullet);
                            }
                        }
                        range -= fRensouRange;
                    }
                }

                fSpeed += fSpeedAdd;
                // A zero or negative fBulletDelay skips the wait, so every shot of the turn, speed
                // ramp included, spawns in one frame.
                if (fBulletDelay > 0.0f)
                {
                    yield return new WaitForSeconds(fBulletDelay);
                }
            }

            yield return new WaitForSeconds(fTurnDelay);
        }

        StartWaitedCoroutine(index);
    }

    /// <summary>
    /// Shares MuchiBullet's stream, speed ramp, iBulletSearch aiming and turn limit. A multi-bullet
    /// shot, though, is an angular fan of nWay bullets from the muzzle, fWayAngleAdd degrees apart
    /// and centred on iBaseAngle.
    /// </summary>
    IEnumerator MuchiWayBullet(int index, CBulletSequence sequence)
    {
        float fSpeed = sequence.m_fShootPatternParameter[0];
        float fSpeedSave = fSpeed;
        float fVelocity = sequence.m_fShootPatternParameter[1];
        int nTurnCount = (int)sequence.m_fShootPatternParameter[2];
        float fTurnDelay = sequence.m_fShootPatternParameter[3];
        int nBulletCount = (int)sequence.m_fShootPatternParameter[4];
        float fBulletDelay = sequence.m_fShootPatternParameter[5];
        float fSpeedAdd = sequence.m_fShootPatternParameter[6];
        int nWay = (int)sequence.m_fShootPatternParameter[7];
        float fWayAngleAdd = sequence.m_fShootPatternParameter[8];
        int iBulletSearch = (int)sequence.m_fShootPatternParameter[9];
        int iBulletAngle = (int)sequence.m_fShootPatternParameter[10];

        int nAngleBullet = 0;
        float fAngleVelocity = 0.0f;

        if (sequence.m_nPositionIndex >= m_ShootingTransform.Length)
            yield break;

        yield return new WaitForSeconds(sequence.m_fSequenceDelay);

        StartWithCoroutine(index);

        int iBaseAngle = 0;

        for (int i = 0; i < nTurnCount; ++i)
        {
            int nAngle = 0;
            fSpeed = fSpeedSave;

            if (m_Player != null && iBulletSearch <= 0)
            {
                m_vecTemp.Set((float)m_Player.position.x - (float)m_ShootingTransform[sequence.m_nPositionIndex].position.x
                    , (float)m_Player.position.y - (float)m_ShootingTransform[sequence.m_nPositionIndex].position.y);
                iBaseAngle = (int)(-Mathf.Atan2(-m_vecTemp.x, m_vecTemp.y) * Mathf.Rad2Deg);
            }

            for (int j = 0; j < nBulletCount; ++j)
            {
                if (m_Player != null && iBulletSearch >= 1)
                {
                    m_vecTemp.Set((float)m_Player.position.x - (float)m_ShootingTransform[sequence.m_nPositionIndex].position.x
                    , (float)m_Player.position.y - (float)m_ShootingTransform[sequence.m_nPositionIndex].position.y);
                    iBaseAngle = (int)(-Mathf.Atan2(-m_vecTemp.x, m_vecTemp.y) * Mathf.Rad2Deg);
                }

                // Here the turn limit adjusts iBaseAngle before either branch, so single shots and
                // fans follow the player at the same limited rate.
                if (iBulletAngle > 0)
                {
                    m_vecTemp.Set((float)m_Player.position.x - (float)m_ShootingTransform[sequence.m_nPositionIndex].position.x
                       , (float)m_Player.position.y - (float)m_ShootingTransform[sequence.m_nPositionIndex].position.y);
                    nAngle = (int)(-Mathf.Atan2(-m_vecTemp.x, m_vecTemp.y) * Mathf.Rad2Deg);
                    if (iBaseAngle != nAngle)
                    {
                        if (iBaseAngle > nAngle)
                        {
                            iBaseAngle -= iBulletAngle;
                            if (iBaseAngle <= nAngle)
                            {
                                iBaseAngle = nAngle;
                            }
                        }
                        else
                        {
                            iBaseAngle += iBulletAngle;
                            if (iBaseAngle >= nAngle)
                            {
                                iBaseAngle = nAngle;
                            }
                        }
                    }
                }

                CBullet bullet;
                if (nWay <= 1)
                {
                    while (m_Enemy != null && m_Enemy.m_Collider != null && m_Enemy.m_Collider.enabled == false)
                    {
                        yield return new WaitForFixedUpdate();
                    }

                    bullet = (CBullet)CBulletManager.Instance.Pop(m_Enemy != null ? m_Enemy.IsBoss : false);
                    if (bullet != null)
                    {
                        bullet.m_Transform.position = m_ShootingTransform[sequence.m_nPositionIndex].position;
                        bullet.Set(m_Enemy, sequence.m_nBulletIndex, sequence.m_nBulletDamage, iBaseAngle, fSpeed, fVelocity, fAngleVelocity);
                        bullet.m_This.SetActive(true);
                        if (sequence.m_CallbackEnemy != null)
                        {
                            sequence.m_CallbackEnemy.ShooterDirection(sequence.m_nPositionIndex, nAngleBullet);
                        }
                    }
                }
                else
                {
                    Vector2 pos = (Vector2)m_ShootingTransform[sequence.m_nPositionIndex].position;

                    // Example: 3 ways 20 apart around base 0 give 20, 0, -20. With 4 ways the
                    // start is 20*2 - 10 = 30, giving 30, 10, -10, -30. The fan uses float degrees
                    // and the float overload of Set.
                    int nWay2 = nWay / 2;
                    float fWayAngle = fWayAngleAdd * nWay2;
                    if ((nWay & 1) == 0)
                    {
                        fWayAngle -= fWayAngleAdd / 2.0f;
                    }
                    fWayAngle += iBaseAngle;

                    for (int p = 0; p < nWay; p++)
                    {
                        while (m_Enemy != null && m_Enemy.m_Collider != null && m_Enemy.m_Collider.enabled == false)
                        {
                            yield return new WaitForFixedUpdate();
                        }

                        bullet = (CBullet)CBulletManager.Instance.Pop(m_Enemy != null ? m_Enemy.IsBoss : false);
                        if (bullet != null)
                        {
                            bullet.m_Transform.position = pos;
                            bullet.Set(m_Enemy, sequence.m_nBulletIndex, sequence.m_nBulletDamage, fWayAngle, fSpeed, fVelocity, fAngleVelocity);
                            bullet.m_This.SetActive(true);
                            if (sequence.m_CallbackEnemy != null)
                            {
                                sequence.m_CallbackEnemy.ShooterDirection(sequence.m_nPositionIndex, nAngleBullet);
                            }
                        }
                        fWayAngle -= fWayAngleAdd;
                    }
                }

                fSpeed += fSpeedAdd;
                if (fBulletDelay > 0.0f)
                {
                    yield return new WaitForSeconds(fBulletDelay);
                }
            }

            yield return new WaitForSeconds(fTurnDelay);
        }

        StartWaitedCoroutine(index);
    }

    /// <summary>
    /// Fires a single bullet or a fan per shot, and the direction turns by iBulletAddAngle after
    /// every shot. The base starts at iBulletFirstAngle. With iBulletSearch 1 or less it is
    /// re-aimed at the player at every turn start; with 2 or 3 the rotation carries across turns,
    /// and 3 also reverses it after each turn.
    /// </summary>
    IEnumerator MuchiRotationBullet(int index, CBulletSequence sequence)
    {
        float fSpeed = sequence.m_fShootPatternParameter[0];
        float fSpeedSave = fSpeed;
        float fVelocity = sequence.m_fShootPatternParameter[1];
        int nTurnCount = (int)sequence.m_fShootPatternParameter[2];
        float fTurnDelay = sequence.m_fShootPatternParameter[3];
        int nBulletCount = (int)sequence.m_fShootPatternParameter[4];
        float fBulletDelay = sequence.m_fShootPatternParameter[5];
        float fSpeedAdd = sequence.m_fShootPatternParameter[6];
        int nWay = (int)sequence.m_fShootPatternParameter[7];
        float fWayAngleAdd = sequence.m_fShootPatternParameter[8];
        int iBulletSearch = (int)sequence.m_fShootPatternParameter[9];
        int iBulletAddAngle = (int)sequence.m_fShootPatternParameter[10];
        int iBulletFirstAngle = (int)sequence.m_fShootPatternParameter[11];

        int nAngleBullet = 0;
        float fAngleVelocity = 0.0f;

        if (sequence.m_nPositionIndex >= m_ShootingTransform.Length)
            yield break;

        yield return new WaitForSeconds(sequence.m_fSequenceDelay);

        StartWithCoroutine(index);

        int iBaseAngle = iBulletFirstAngle;

        for (int i = 0; i < nTurnCount; ++i)
        {
            fSpeed = fSpeedSave;

            if (m_Player != null && iBulletSearch <= 1)
            {
                m_vecTemp.Set((float)m_Player.position.x - (float)m_ShootingTransform[sequence.m_nPositionIndex].position.x
                    , (float)m_Player.position.y - (float)m_ShootingTransform[sequence.m_nPositionIndex].position.y);
                iBaseAngle = (int)(-Mathf.Atan2(-m_vecTemp.x, m_vecTemp.y) * Mathf.Rad2Deg);
                // An even fan has no bullet on its centre, so mode 1 shifts by half a spacing to
                // put one on the player. With 2 ways 20 apart, the bullets fly at base+20 and base
                // instead of base+10 and base-10. The cast truncates the half.
                if (iBulletSearch == 1 && (nWay & 1) == 0)
                {
                    iBaseAngle += (int)(fWayAngleAdd / 2.0f);
                }
            }

            for (int j = 0; j < nBulletCount; ++j)
            {
                CBullet bullet;
                if (nWay <= 1)
                {
                    while (m_Enemy != null && m_Enemy.m_Collider != null && m_Enemy.m_Collider.enabled == false)
                    {
                        yield return new WaitForFixedUpdate();
                    }

                    bullet = (CBullet)CBulletManager.Instance.Pop(m_Enemy != null ? m_Enemy.IsBoss : false);
                    if (bullet != null)
                    {
                        bullet.m_Transform.position = m_ShootingTransform[sequence.m_nPositionIndex].position;
                        bullet.Set(m_Enemy, sequence.m_nBulletIndex, sequence.m_nBulletDamage, iBaseAngle, fSpeed, fVelocity, fAngleVelocity);
                        bullet.m_This.SetActive(true);
                        if (sequence.m_CallbackEnemy != null)
                        {
                            sequence.m_CallbackEnemy.ShooterDirection(sequence.m_nPositionIndex, nAngleBullet);
                        }
                    }
                }
                else
                {
                    Vector2 pos = (Vector2)m_ShootingTransform[sequence.m_nPositionIndex].position;

                    int nWay2 = nWay / 2;
                    float fWayAngle = fWayAngleAdd * nWay2;
                    if ((nWay & 1) == 0)
                    {
                        fWayAngle -= fWayAngleAdd / 2.0f;
                    }
                    fWayAngle += iBaseAngle;

                    for (int p = 0; p < nWay; p++)
                    {
                        while (m_Enemy != null && m_Enemy.m_Collider != null && m_Enemy.m_Collider.enabled == false)
                        {
                            yield return new WaitForFixedUpdate();
                        }

                        bullet = (CBullet)CBulletManager.Instance.Pop(m_Enemy != null ? m_Enemy.IsBoss : false);
                        if (bullet != null)
                        {
                            bullet.m_Transform.position = pos;
                            bullet.Set(m_Enemy, sequence.m_nBulletIndex, sequence.m_nBulletDamage, fWayAngle, fSpeed, fVelocity, fAngleVelocity);
                            bullet.m_This.SetActive(true);
                            if (sequence.m_CallbackEnemy != null)
                            {
                                sequence.m_CallbackEnemy.ShooterDirection(sequence.m_nPositionIndex, nAngleBullet);
                            }
                        }
                        fWayAngle -= fWayAngleAdd;
                    }
                }

                fSpeed += fSpeedAdd;
                // Rotation is applied per shot: a step of 15 and 4 shots fire at 0, 15, 30, 45
                // within one turn.
                iBaseAngle += iBulletAddAngle;
                if (fBulletDelay > 0.0f)
                {
                    yield return new WaitForSeconds(fBulletDelay);
                }
            }

            yield return new WaitForSeconds(fTurnDelay);

            // Mode 3 flips the step each turn. Since that mode never re-aims, the next turn sweeps
            // back from where the last ended: 0, 15, 30, 45, then 60, 45, 30, 15.
            if(iBulletSearch == 3)
            {
                iBulletAddAngle *= -1;
            }
        }

        StartWaitedCoroutine(index);
    }

    /// <summary>
    /// Works like MuchiRotationBullet, but the player aim for iBulletSearch 1 or less is taken
    /// once, before all turns. The base also turns by iBulletAddAngle once per turn instead of per
    /// shot, so every shot of a turn shares one direction.
    /// </summary>
    IEnumerator MuchiRotation2Bullet(int index, CBulletSequence sequence)
    {
        float fSpeed = sequence.m_fShootPatternParameter[0];
        float fSpeedSave = fSpeed;
        float fVelocity = sequence.m_fShootPatternParameter[1];
        int nTurnCount = (int)sequence.m_fShootPatternParameter[2];
        float fTurnDelay = sequence.m_fShootPatternParameter[3];
        int nBulletCount = (int)sequence.m_fShootPatternParameter[4];
        float fBulletDelay = sequence.m_fShootPatternParameter[5];
        float fSpeedAdd = sequence.m_fShootPatternParameter[6];
        int nWay = (int)sequence.m_fShootPatternParameter[7];
        float fWayAngleAdd = sequence.m_fShootPatternParameter[8];
        int iBulletSearch = (int)sequence.m_fShootPatternParameter[9];
        int iBulletAddAngle = (int)sequence.m_fShootPatternParameter[10];
        int iBulletFirstAngle = (int)sequence.m_fShootPatternParameter[11];

        // Holds the next step for mode 3, whose sign alternates with every shot.
        int iBulletSaveAddAngle = iBulletAddAngle;

        int nAngleBullet = 0;

        float fAngleVelocity = 0.0f;

        if (sequence.m_nPositionIndex >= m_ShootingTransform.Length)
            yield break;

        yield return new WaitForSeconds(sequence.m_fSequenceDelay);

        StartWithCoroutine(index);

        int iBaseAngle = iBulletFirstAngle;

        if (m_Player != null && iBulletSearch <= 1)
        {
            m_vecTemp.Set((float)m_Player.position.x - (float)m_ShootingTransform[sequence.m_nPositionIndex].position.x
                , (float)m_Player.position.y - (float)m_ShootingTransform[sequence.m_nPositionIndex].position.y);
            iBaseAngle = (int)(-Mathf.Atan2(-m_vecTemp.x, m_vecTemp.y) * Mathf.Rad2Deg);
            if (iBulletSearch == 1 && (nWay & 1) == 0)
            {
                iBaseAngle += (int)(fWayAngleAdd / 2.0f);
            }
        }

        for (int i = 0; i < nTurnCount; ++i)
        {
            fSpeed = fSpeedSave;

            for (int j = 0; j < nBulletCount; ++j)
            {
                CBullet bullet;
                if (nWay <= 1)
                {
                    while (m_Enemy != null && m_Enemy.m_Collider != null && m_Enemy.m_Collider.enabled == false)
                    {
                        yield return new WaitForFixedUpdate();
                    }

                    bullet = (CBullet)CBulletManager.Instance.Pop(m_Enemy != null ? m_Enemy.IsBoss : false);
                    if (bullet != null)
                    {
                        bullet.m_Transform.position = m_ShootingTransform[sequence.m_nPositionIndex].position;
                        bullet.Set(m_Enemy, sequence.m_nBulletIndex, sequence.m_nBulletDamage, iBaseAngle, fSpeed, fVelocity, fAngleVelocity);
                        bullet.m_This.SetActive(true);
                        if (sequence.m_CallbackEnemy != null)
                        {
                            sequence.m_CallbackEnemy.ShooterDirection(sequence.m_nPositionIndex, nAngleBullet);
                        }
                    }
                }
                else
                {
                    Vector2 pos = (Vector2)m_ShootingTransform[sequence.m_nPositionIndex].position;

                    int nWay2 = nWay / 2;
                    float fWayAngle = fWayAngleAdd * nWay2;
                    if ((nWay & 1) == 0)
                    {
                        fWayAngle -= fWayAngleAdd / 2.0f;
                    }
                    fWayAngle += iBaseAngle;

                    for (int p = 0; p < nWay; p++)
                    {
                        while (m_Enemy != null && m_Enemy.m_Collider != null && m_Enemy.m_Collider.enabled == false)
                        {
                            yield return new WaitForFixedUpdate();
                        }

                        bullet = (CBullet)CBulletManager.Instance.Pop(m_Enemy != null ? m_Enemy.IsBoss : false);
                        if (bullet != null)
                        {
                            bullet.m_Transform.position = pos;
                            bullet.Set(m_Enemy, sequence.m_nBulletIndex, sequence.m_nBulletDamage, fWayAngle, fSpeed, fVelocity, fAngleVelocity);
                            bullet.m_This.SetActive(true);
                            if (sequence.m_CallbackEnemy != null)
                            {
                                sequence.m_CallbackEnemy.ShooterDirection(sequence.m_nPositionIndex, nAngleBullet);
                            }
                        }
                        fWayAngle -= fWayAngleAdd;
                    }
                }

                fSpeed += fSpeedAdd;
                // Mode 3 takes the saved step and then flips the saved value, so the step left at
                // turn end depends on the shot count. With one shot per turn it alternates +A, -A
                // and the base swings between two angles. With two shots it is -A at every turn
                // end and the base drifts steadily by -A.
                if(iBulletSearch == 3)
                {
                    iBulletAddAngle = iBulletSaveAddAngle;
                    iBulletSaveAddAngle *= -1;
                }
                if (fBulletDelay > 0.0f)
                {
                    yield return new WaitForSeconds(fBulletDelay);
                }
            }

            iBaseAngle += iBulletAddAngle;
            yield return new WaitForSeconds(fTurnDelay);
        }

        StartWaitedCoroutine(index);
    }

    /// <summary>
    /// Plays nSet sets. Each set re-aims at the player and sweeps single bullets or fans across an
    /// arc centred on the player, moving one iBulletAddAngle step per turn. The next set sweeps the
    /// other way. Bullets are created with velocity 0, and no parameter slot supplies it.
    /// </summary>
    IEnumerator RotationWayBullet(int index, CBulletSequence sequence)
    {
        float fSpeed = sequence.m_fShootPatternParameter[0];
        float fSpeedSave = fSpeed;

        int nSet = (int)sequence.m_fShootPatternParameter[1];
        float fSetDelay = sequence.m_fShootPatternParameter[2];

        int nTurnCount = (int)sequence.m_fShootPatternParameter[3];
        float fTurnDelay = sequence.m_fShootPatternParameter[4];
        int nBulletCount = (int)sequence.m_fShootPatternParameter[5];
        float fBulletDelay = sequence.m_fShootPatternParameter[6];
        float fSpeedAdd = sequence.m_fShootPatternParameter[7];
        int nWay = (int)sequence.m_fShootPatternParameter[8];
        float fWayAngleAdd = sequence.m_fShootPatternParameter[9];
        int iBulletAddAngle = (int)sequence.m_fShootPatternParameter[10];

        int nAngleBullet = 0;
        float fAngleVelocity = 0.0f;

        if (sequence.m_nPositionIndex >= m_ShootingTransform.Length)
            yield break;

        yield return new WaitForSeconds(sequence.m_fSequenceDelay);

        StartWithCoroutine(index);

        int iBaseAngle = 0;

        for (int p=0; p< nSet; p++)
        {
            if (m_Player != null)
            {
                m_vecTemp.Set((float)m_Player.position.x - (float)m_ShootingTransform[sequence.m_nPositionIndex].position.x
                    , (float)m_Player.position.y - (float)m_ShootingTransform[sequence.m_nPositionIndex].position.y);
                iBaseAngle = (int)(-Mathf.Atan2(-m_vecTemp.x, m_vecTemp.y) * Mathf.Rad2Deg);

                // Backs the start off by half the total sweep so the arc centres on the player.
                // Step 10 over 6 turns is 60, so turns fire at aim-30, aim-20, through aim+20.
                // With the step negated, the next set runs from aim+30 down to aim-20. Without a
                // player the sweep continues from the previous angle.
                int turnAngle = (int)(iBulletAddAngle * nTurnCount);
                iBaseAngle -= (int)(turnAngle / 2);
            }

            for (int i = 0; i < nTurnCount; ++i)
            {
                fSpeed = fSpeedSave;

                for (int j = 0; j < nBulletCount; ++j)
                {
                    CBullet bullet;
                    if (nWay <= 1)
                    {
                        while (m_Enemy != null && m_Enemy.m_Collider != null && m_Enemy.m_Collider.enabled == false)
                        {
                            yield return new WaitForFixedUpdate();
                        }

                        bullet = (CBullet)CBulletManager.Instance.Pop(m_Enemy != null ? m_Enemy.IsBoss : false);
                        if (bullet != null)
                        {
                            bullet.m_Transform.position = m_ShootingTransform[sequence.m_nPositionIndex].position;
                            bullet.Set(m_Enemy, sequence.m_nBulletIndex, sequence.m_nBulletDamage, iBaseAngle, fSpeed, 0, fAngleVelocity);
                            bullet.m_This.SetActive(true);
                            if (sequence.m_CallbackEnemy != null)
                            {
                                sequence.m_CallbackEnemy.ShooterDirection(sequence.m_nPositionIndex, nAngleBullet);
                            }
                        }
                    }
                    else
                    {
                        Vector2 pos = (Vector2)m_ShootingTransform[sequence.m_nPositionIndex].position;

                        int nWay2 = nWay / 2;
                        float fWayAngle = fWayAngleAdd * nWay2;
                        if ((nWay & 1) == 0)
                        {
                            fWayAngle -= fWayAngleAdd / 2.0f;
                        }
                        fWayAngle += iBaseAngle;

                        for (int l = 0; l < nWay; l++)
                        {
                            while (m_Enemy != null && m_Enemy.m_Collider != null && m_Enemy.m_Collider.enabled == false)
                            {
                                yield return new WaitForFixedUpdate();
                            }

                            bullet = (CBullet)CBulletManager.Instance.Pop(m_Enemy != null ? m_Enemy.IsBoss : false);
                            if (bullet != null)
                            {
                                bullet.m_Transform.position = pos;
                                bullet.Set(m_Enemy, sequence.m_nBulletIndex, sequence.m_nBulletDamage, fWayAngle, fSpeed, 0, fAngleVelocity);
                                bullet.m_This.SetActive(true);
                                if (sequence.m_CallbackEnemy != null)
                                {
                                    sequence.m_CallbackEnemy.ShooterDirection(sequence.m_nPositionIndex, nAngleBullet);
                                }
                            }
                            fWayAngle -= fWayAngleAdd;
                        }
                    }

                    fSpeed += fSpeedAdd;
                    if (fBulletDelay > 0.0f)
                    {
                        yield return new WaitForSeconds(fBulletDelay);
                    }
                }

                iBaseAngle += iBulletAddAngle;
                yield return new WaitForSeconds(fTurnDelay);
            }

            iBulletAddAngle = -iBulletAddAngle;
            // fSetDelay is waited after every set, including the last, before the waiting entries
            // start.
            yield return new WaitForSeconds(fSetDelay);
        }

        StartWaitedCoroutine(index);
    }

    /// <summary>
    /// Works like MuchiWayBullet, except iBulletAngleOffset is added to every bullet's direction
    /// but not to the base that aims and turns. Per-shot re-aiming happens only for iBulletSearch 1
    /// to 9. At 10 or more the pattern never aims, so the base stays at 0 unless the turn limit
    /// draws it toward the player.
    /// </summary>
    IEnumerator MuchiWay2Bullet(int index, CBulletSequence sequence)
    {
        float fSpeed = sequence.m_fShootPatternParameter[0];
        float fSpeedSave = fSpeed;
        float fVelocity = sequence.m_fShootPatternParameter[1];
        int nTurnCount = (int)sequence.m_fShootPatternParameter[2];
        float fTurnDelay = sequence.m_fShootPatternParameter[3];
        int nBulletCount = (int)sequence.m_fShootPatternParameter[4];
        float fBulletDelay = sequence.m_fShootPatternParameter[5];
        float fSpeedAdd = sequence.m_fShootPatternParameter[6];
        int nWay = (int)sequence.m_fShootPatternParameter[7];
        float fWayAngleAdd = sequence.m_fShootPatternParameter[8];
        int iBulletSearch = (int)sequence.m_fShootPatternParameter[9];
        int iBulletAngle = (int)sequence.m_fShootPatternParameter[10];
        int iBulletAngleOffset = (int)sequence.m_fShootPatternParameter[11];

        int nAngleBullet = 0;
        float fAngleVelocity = 0.0f;

        if (sequence.m_nPositionIndex >= m_ShootingTransform.Length)
            yield break;

        yield return new WaitForSeconds(sequence.m_fSequenceDelay);

        StartWithCoroutine(index);

        int iBaseAngle = 0;

        for (int i = 0; i < nTurnCount; ++i)
        {
            int nAngle = 0;
            fSpeed = fSpeedSave;
     
            if (m_Player != null && iBulletSearch <= 0)
            {
                m_vecTemp.Set((float)m_Player.position.x - (float)m_ShootingTransform[sequence.m_nPositionIndex].position.x
                    , (float)m_Player.position.y - (float)m_ShootingTransform[sequence.m_nPositionIndex].position.y);
                iBaseAngle = (int)(-Mathf.Atan2(-m_vecTemp.x, m_vecTemp.y) * Mathf.Rad2Deg);
            }

            for (int j = 0; j < nBulletCount; ++j)
            {
                // The upper bound separates re-aim modes from 10 and above, which neither aim per
                // turn nor per shot.
                if (m_Player != null && iBulletSearch <= 9 && iBulletSearch >= 1)
                {
                    m_vecTemp.Set((float)m_Player.position.x - (float)m_ShootingTransform[sequence.m_nPositionIndex].position.x
                    , (float)m_Player.position.y - (float)m_ShootingTransform[sequence.m_nPositionIndex].position.y);
                    iBaseAngle = (int)(-Mathf.Atan2(-m_vecTemp.x, m_vecTemp.y) * Mathf.Rad2Deg);
                }

                if (iBulletAngle > 0)
                {
                    m_vecTemp.Set((float)m_Player.position.x - (float)m_ShootingTransform[sequence.m_nPositionIndex].position.x
                       , (float)m_Player.position.y - (float)m_ShootingTransform[sequence.m_nPositionIndex].position.y);
                    nAngle = (int)(-Mathf.Atan2(-m_vecTemp.x, m_vecTemp.y) * Mathf.Rad2Deg);
                    if (iBaseAngle != nAngle)
                    {
                        if (iBaseAngle > nAngle)
                        {
                            iBaseAngle -= iBulletAngle;
                            if (iBaseAngle <= nAngle)
                            {
                                iBaseAngle = nAngle;
                            }
                        }
                        else
                        {
                            iBaseAngle += iBulletAngle;
                            if (iBaseAngle >= nAngle)
                            {
                                iBaseAngle = nAngle;
                            }
                        }
                    }
                }

                CBullet bullet;
                if (nWay <= 1)
                {
                    while (m_Enemy != null && m_Enemy.m_Collider != null && m_Enemy.m_Collider.enabled == false)
                    {
                        yield return new WaitForFixedUpdate();
                    }

                    bullet = (CBullet)CBulletManager.Instance.Pop(m_Enemy != null ? m_Enemy.IsBoss : false);
                    if (bullet != null)
                    {
                        bullet.m_Transform.position = m_ShootingTransform[sequence.m_nPositionIndex].position;
                        // Example: a base aimed at the player with an offset of 180 fires directly
                        // away from the player.
                        bullet.Set(m_Enemy, sequence.m_nBulletIndex, sequence.m_nBulletDamage, iBaseAngle + iBulletAngleOffset, fSpeed, fVelocity, fAngleVelocity);
                        bullet.m_This.SetActive(true);
                        if (sequence.m_CallbackEnemy != null)
                        {
                            sequence.m_CallbackEnemy.ShooterDirection(sequence.m_nPositionIndex, nAngleBullet);
                        }
                    }
                }
                else
                {
                    Vector2 pos = (Vector2)m_ShootingTransform[sequence.m_nPositionIndex].position;

                    int nWay2 = nWay / 2;
                    float fWayAngle = fWayAngleAdd * nWay2;
                    if ((nWay & 1) == 0)
                    {
                        fWayAngle -= fWayAngleAdd / 2.0f;
                    }
                    fWayAngle += iBaseAngle;

                    for (int p = 0; p < nWay; p++)
                    {
                        while (m_Enemy != null && m_Enemy.m_Collider != null && m_Enemy.m_Collider.enabled == false)
                        {
                            yield return new WaitForFixedUpdate();
                        }

                        bullet = (CBullet)CBulletManager.Instance.Pop(m_Enemy != null ? m_Enemy.IsBoss : false);
                        if (bullet != null)
                        {
                            bullet.m_Transform.position = pos;
                            bullet.Set(m_Enemy, sequence.m_nBulletIndex, sequence.m_nBulletDamage, fWayAngle + iBulletAngleOffset, fSpeed, fVelocity, fAngleVelocity);
                            bullet.m_This.SetActive(true);
                            if (sequence.m_CallbackEnemy != null)
                            {
                                sequence.m_CallbackEnemy.ShooterDirection(sequence.m_nPositionIndex, nAngleBullet);
                            }
                        }
                        fWayAngle -= fWayAngleAdd;
                    }
                }

                fSpeed += fSpeedAdd;
                if (fBulletDelay > 0.0f)
                {
                    yield return new WaitForSeconds(fBulletDelay);
                }
            }

            yield return new WaitForSeconds(fTurnDelay);
        }

        StartWaitedCoroutine(index);
    }

    /// <summary>
    /// Works like TornadoBullet: the angle steps before each shot and either reverses or resets per
    /// turn. It adds a turn delay in slot 5, which moves every later slot one place compared with
    /// TornadoBullet, so parameter lists are not interchangeable between the two.
    /// </summary>
    IEnumerator Tornado2Bullet(int index, CBulletSequence sequence)
    {
        float fSpeed = sequence.m_fShootPatternParameter[0];
        float fVelocity = sequence.m_fShootPatternParameter[1];
        int nAngle = (int)sequence.m_fShootPatternParameter[2];
        float fAngleVelocity = sequence.m_fShootPatternParameter[3];
        int nTurnCount = (int)sequence.m_fShootPatternParameter[4];
        float fTurnDeley = sequence.m_fShootPatternParameter[5];
        int nTurnDirection = (int)sequence.m_fShootPatternParameter[6];
        int nBulletCount = (int)sequence.m_fShootPatternParameter[7];
        float fBulletDelay = sequence.m_fShootPatternParameter[8];
        int nBulletAngle = (int)sequence.m_fShootPatternParameter[9];

        int nAngleBullet = nAngle;
        if (sequence.m_nPositionIndex >= m_ShootingTransform.Length)
            yield break;

        yield return new WaitForSeconds(sequence.m_fSequenceDelay);

        StartWithCoroutine(index);

        int nDirection = 1;

        for (int i = 0; i < nTurnCount; ++i)
        {
            for (int j = 0; j < nBulletCount; ++j)
            {
                while (m_Enemy != null && m_Enemy.m_Collider != null && m_Enemy.m_Collider.enabled == false)
                {
                    yield return new WaitForFixedUpdate();
                }

                CBullet bullet = (CBullet)CBulletManager.Instance.Pop(m_Enemy != null ? m_Enemy.IsBoss : false);
                if (bullet != null)
                {
                    nAngleBullet += nDirection * (nBulletAngle);

                    bullet.m_Transform.position = m_ShootingTransform[sequence.m_nPositionIndex].position;
                    bullet.Set(m_Enemy, sequence.m_nBulletIndex, sequence.m_nBulletDamage, nAngleBullet, fSpeed, fVelocity, fAngleVelocity);
                    bullet.m_This.SetActive(true);

                    if (sequence.m_CallbackEnemy != null)
                    {
                        sequence.m_CallbackEnemy.ShooterDirection(sequence.m_nPositionIndex, nAngleBullet);
                    }
                }
                yield return new WaitForSeconds(fBulletDelay);
            }

            if (nTurnDirection == 1)
            {
                nDirection *= -1;
            }
            else
            {
                nAngleBullet = nAngle;
            }

            // A zero or negative turn delay skips the wait, so the next turn follows straight
            // after the last bullet's delay.
            if(fTurnDeley > 0)
            {
                yield return new WaitForSeconds(fTurnDeley);
            }
        }

        StartWaitedCoroutine(index);
    }
}
