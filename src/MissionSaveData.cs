using UnityEngine;

/// <summary>
/// Saved progress for one mission: its current level, count so far and state.
/// </summary>
public class MissionSaveData
{
    public int exeCount;
    public int missionLevel;
    public MissionState state;
}
