/*
 * Holds one shared, lazily created object that carries values between game screens: a current and
 * previous STATE, load and reward fields, and a nested Result of scores. Callers switch screens
 * through SetState, which hands back the state being left, and fill the load fields in one
 * setLoadInfo call.
 */
using UnityEngine;

public class CCarrier
{
    public enum STATE
    {
        START = 0,
        DEFAULT,
        INGAME_TUTORIAL,
        INGAME_SINGLE_PLAY,
        INGAME_MULTI_PLAY,
        INGAME_SPECIAL_MATCH,
        UI_RESULT_SINGLE_PLAY,
        UI_RESULT_MULTI_PLAY_WIN,
        UI_RESULT_MULTI_PLAY_LOSE,
        UI_RESULT_SPECIAL_MATCH,
        UI_EXIT_SINGLE_PLAY,
        UI_EXIT_MULTI_PLAY,
        UI_EXIT_SPECIAL_MATCH,
        UI_EXIT_TUTORIAL,
        /// <summary>
        /// MAX_STATE sits before INIT, so INIT's numeric value is one past MAX_STATE.
        /// </summary>
        MAX_STATE,
        INIT
    }

    /// <summary>
    /// Created on the first read of Instance, then returned by every later read.
    /// </summary>
    private static CCarrier _instance = null;

    STATE prevstate;
    STATE state;

    public bool isLevelUp;
    public int lvShowReward;
    public bool isBestScore;
    public int specialMatchType = 0;
    public int specialMatchIdx = 0;
    public int retGold;
    public int retJewel;
    public uint firstRoundMBossHP;
    public int retMPIdx1;
    public int retMPIdx2;
    public uint obtainGold;
    public int levelBefore;
    public byte bombCnt;
    public int continueCount;
    public ushort hpgauge;
    public ushort mapIdx;
    public byte playerPos;
    public byte mapDifficulty;
    public byte mapFlip;
    public byte[] itemInfo;
    public ushort rewardItem;

    public Result playResult;

    public CCarrier()
    {
        state = STATE.START;
        prevstate = STATE.START;
        isLevelUp = false;
        // A new Result starts with every score and gold field at zero.
        playResult = new Result();
    }

    public static CCarrier Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CCarrier();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Saves the outgoing state before switching; from START, SetState(DEFAULT) returns START, and
    /// State() then gives DEFAULT.
    /// </summary>
    public STATE SetState(STATE newstate)
    {
        prevstate = state;
        state = newstate;
        return prevstate;
    }

    public STATE State()
    {
        return state;
    }

    public void setLoadInfo(byte bombCnt, ushort hpgauge, ushort mapIdx, byte playerPos, byte mapDifficulty, byte mapFlip, uint mbossHP, byte[] itemInfo)
    {
        firstRoundMBossHP = mbossHP;
        this.bombCnt = bombCnt;
        this.hpgauge = hpgauge;
        this.mapIdx = mapIdx;
        this.playerPos = playerPos;
        this.mapDifficulty = mapDifficulty;
        this.mapFlip = mapFlip;
        // Keeps the caller's array reference, not a copy, so later writes to that array are seen
        // here.
        this.itemInfo = itemInfo;
    }

    public class Result
    {
        public uint score;
        public uint otherScore;
        public uint highScore;
        public uint obtainGold;
        public uint levelBonus;
        public uint otherGold;
        public uint round;

        public int eventGold;
        public int eventExp;
    }
}
