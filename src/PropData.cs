using UnityEngine;

/// <summary>
/// 比赛道具类型
/// </summary>
public enum PropType
{
    // Roll to Missile follow the prop indexes of GameData.propDatas (Missile is 6, "Prop6Count").
    Roll,
    StartSprint,
    Reserve,
    Shield,
    RevivalSprint,
    Performance,
    Missile,
    // Only rolled by RandomProp.
    Coin,
    Nitrogen,
    Weapon,
    Lock,
    FixMotor,
    SlowCar,
    LapCar,
    TimeCar,
    SpeedCar,
    RollCar,
    SpiralCar,
    JumpCar,
    DashCar,
    MoneyCar,
}

/// <summary>
/// 道具数据
/// </summary>
[System.Serializable]
public class PropInfo
{
    /// <summary>
    /// 道具类型
    /// </summary>
    public PropType type;

    /// <summary>
    /// 道具数值
    /// </summary>
    public float value;
}

/// <summary>
/// 道具保存数据
/// </summary>
public class PropSaveData
{
    /// <summary>
    /// 道具数量
    /// </summary>
    public int propCount;

    /// <summary>
    /// 是否免费
    /// </summary>
    public bool isFree;

}

/// <summary>
/// Mirrors a GameData.propDatas entry for display; propIndex must be a valid index there.
/// </summary>
public class PropData : MonoBehaviour
{
    /// <summary>
    /// 当前列表中道具的编号
    /// </summary>
    public int propIndex;

    /// <summary>
    /// 道具类型
    /// </summary>
    public PropInfo propInfo;

    /// <summary>
    /// 购买成本
    /// </summary>
    public CostInfo buyCost;

    /// <summary>
    /// 道具数量
    /// </summary>
    public int propCount;

    /// <summary>
    /// 是否免费
    /// </summary>
    public bool isFree;

    void Start()
    {
        LoadData();
    }

    void OnEnable()
    {
        LoadData();
    }

    void Update()
    {
        // Reloaded every frame so purchases or use elsewhere appear without notification.
        LoadData();
    }

    /// <summary>
    /// 载入数据
    /// </summary>
    public void LoadData()
    {
        propCount = GameData.propDatas[propIndex].propCount;
        isFree = GameData.propDatas[propIndex].isFree;
    }
}
