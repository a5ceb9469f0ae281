/*
 * Pairs a daily slot's chosen definition index with its saved progress.
 */
using UnityEngine;

public class DailyMissionSaveData
{
    public int missionIndex;
    public MissionSaveData missionData;
}
