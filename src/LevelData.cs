/*
 * Holds one level's settings as a scene component and copies that level's saved progress from
 * GameData.seasonDatas into its own fields on Start, on enable and every frame, unless
 * isNeedUpdate is false. While the saved level is locked and GameData.allStarCount has reached
 * lockNeedStarNum, it unlocks the level, marks it new in GameData and saves both flags through
 * CommonUtil. LevelTask and TaskType describe per-level goals, and only each task's isFinished
 * flag is copied from saved data. GetPlayerCount picks a racer count from a three-entry array
 * using the device rating from EquipmentRate.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelTask
{
    public bool isFinished = false;
    public TaskType type;
    public int exeCount = 0;
}

/// <summary>
/// Each alias takes the number of the name it copies, so NoDamage equals UnDamage (1) and LimitTime
/// equals FinishTime (6); both spellings compare and serialize the same.
/// </summary>
public enum TaskType
{
    NONE = 0,
    UnDamage,
    NoDamage = UnDamage,
    GetCoin,
    SpiralCount,
    Spiral = SpiralCount,
    KnockedCount,
    Knocked = KnockedCount,
    RollerCount,
    Roller = RollerCount,
    FinishTime,
    LimitTime = FinishTime,
    DamageCount,
    UseMotor,
    UseWeapon,
}

public class LevelData : MonoBehaviour {
    public bool isNeedUpdate = true;
    public int seasonIndex = 0;
    public int levelIndex = 0;
    public string levelScene = null;
    public string levelName = null;
    public string levelMap = null;
    public LevelType levelType;
    public int lapCount;
    public int[] playerCount;
    public float limitTime = 0;
    public float[] positionTimes;
    public float recordTime = 0;
    public bool isReverse = false;
    public int spawnIndex = 0;
    public int playerRank = 0;
    public int starCount = 0;
    public bool isLock;
    public int lockNeedStarNum = 0;
    public int startValue = 0;
    public CostInfo unLockCost;
    public bool isNew;

    public LevelTask[] tasks;
    public LevelAIInfo[] aiInfos;

    /// <summary>
    /// The fields below hold race state that is hidden from the Inspector; this class never sets
    /// them.
    /// </summary>
    [HideInInspector]
    public int DamageCount = 0;
    [HideInInspector]
    public int SpiralCount = 0;
    [HideInInspector]
    public int RollerCount = 0;
    [HideInInspector]
    public int KnockedCount = 0;
    [HideInInspector]
    public int GetCoinCount = 0;
    [HideInInspector]
    public int CurrentSpeed = 0;
    [HideInInspector]
    public float CurrentTime = 0;
    [HideInInspector]
    public int CurrentRank;
    [HideInInspector]
    public int CurrentLap = 0;
    [HideInInspector]
    public int CurrentPlayerCount;
    [HideInInspector]
    public int CountDownTime = 4;
    [HideInInspector]
    public float CurrentCountDownTime = 0;
    [HideInInspector]
    public float CurrentNitrogenCount = 0;
    [HideInInspector]
    public float OverTime = 0;
    [HideInInspector]
    public int OverRank;
    [HideInInspector]
    public bool isPrewarm = false;
    [HideInInspector]
    public bool isResetGame = false;
    [HideInInspector]
    public bool isWrongWay = false;
    [HideInInspector]
    public bool isFail = false;

    /// <summary>
    /// Start and OnEnable run Update at once, so the fields hold saved progress before the first
    /// frame after loading or re-enabling.
    /// </summary>
    private void Start()
    {
        Update();
    }

    private void OnEnable()
    {
        Update();
    }

    private void Update()
    {
        if (!isNeedUpdate)
            return;

        // Every read indexes GameData by seasonIndex and levelIndex, so both must be in range of
        // the saved arrays or the read throws.
        playerRank = GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].playerRank;
        recordTime = GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].recordTime;

        if (GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].isLock)
        {
            // Example: with lockNeedStarNum 12 and 12 stars in total, the level unlocks and is
            // flagged new; for season 1, level 2 the keys written are Season1Level2Lock and
            // Season1Level2New.
            if (GameData.allStarCount >= lockNeedStarNum)
            {
                GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].isLock = false;
                GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].isNew = true;

                CommonUtil.SetDataBool("Season" + seasonIndex + "Level" + levelIndex + "Lock", GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].isLock);
                CommonUtil.SetDataBool("Season" + seasonIndex + "Level" + levelIndex + "New", GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].isNew);
            }
        }

        // These copies come after the unlock step, so the component shows the changed flags in the
        // same frame.
        isLock = GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].isLock;
        isNew = GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].isNew;

        starCount = GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].starCount;

        // The loop runs over this component's task list, so the saved task array must be at least
        // as long.
        for (int i = 0; i < tasks.Length; ++i)
        {
            tasks[i].isFinished = GameData.seasonDatas[seasonIndex].levelDatas[levelIndex].tasks[i].isFinished;
        }
    }

    public int GetPlayerCount()
    {
        // Index 0 is also the fallback for any rating other than the three handled, and the Mid
        // and Low cases need playerCount to have three entries.
        int playerCount = this.playerCount[0];

        switch (EquipmentRate.GetEPR())
        {
            case EquipmentRate.EPR.Hight:
                playerCount = this.playerCount[0];
                break;
            case EquipmentRate.EPR.Mid:
                playerCount = this.playerCount[1];
                break;
            case EquipmentRate.EPR.Low:
                playerCount = this.playerCount[2];
                break;
            default:
                break;
        }

        return playerCount;
    }
}
