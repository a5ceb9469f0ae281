using System;
using UnityEngine;

/// <summary>
/// Reward kind and amount given for a finished mission level.
/// </summary>
[Serializable]
public class MissionReward
{
    public int rewardCount;
    public MissionRewardType type;
}
