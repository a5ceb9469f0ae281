using System;
using UnityEngine;

/// <summary>
/// Designer-set data for one level of a mission, with its target count and reward.
/// </summary>
[Serializable]
public class MissionInfo
{
    public MissionReward reward;
    public MissionState state;
    public int totalCount;
    public MissionInfoType type;
}
